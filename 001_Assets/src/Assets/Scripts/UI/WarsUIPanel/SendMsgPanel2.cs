/*
 * Runs a chat panel with three channel tabs, a send box with a per-channel cooldown, and a
 * toggleable list of nine quick phrases. Tab index (0 to 2) and server channel ID (3, 2, 5) are
 * translated both ways by two mapping methods, and m_LastIndex holds the selected tab. Incoming
 * messages arrive through the updateChatChannel event, which either refreshes the visible rows or
 * lights a "Prompt" marker on another tab. Rows come from per-channel lists in
 * Wars_Values.p_data.BattleInfoDic and are shown through Info_Battle instances kept in
 * _chatObjQueue in display order. Sending goes through OnSendBtnClick, which starts a TimeSystem
 * alarm that blocks further sends until it fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SendMsgPanel2 : BaseUIClass
{
	/// <summary>
	/// Set in Awake to the most recently awakened instance.
	/// </summary>
	public static SendMsgPanel2 _ins;

	public GameObject QuickBtn;

	public Text ChannelNameText;

	public InputField InputFieldObj;

	public GameObject SendBtn;

	private List<MsgClass.Ans_Chat> curChatInfoList;

	public Transform MsgInfoParentTrans;

	public Scrollbar MsgInfoScrollbar;

	public Transform QuickInfoParentTrans;

	public Scrollbar QuickInfoScrollbar;

	private GameObject QuickInfoPrefab;

	[HideInInspector]
	public int m_LastIndex = -1;

	/// <summary>
	/// Row objects under MsgInfoParentTrans in the order they were shown, oldest at the front, so
	/// the oldest can be recycled once the list holds 50 entries.
	/// </summary>
	private Queue<GameObject> _chatObjQueue = new Queue<GameObject>();

	[HideInInspector]
	public bool isQuickShow;

	private TimeSystem.AlarmClock clock;

	[HideInInspector]
	public bool isCoolDown;

	private GameObject BattleInfoPrefab;

	public bool NeedBottom = true;

	/// <summary>
	/// Cooldown seconds indexed by slot, not by channel: channel 3 uses slot 0, channel 2 slot 1,
	/// channel 5 slot 2.
	/// </summary>
	private float[] SendMsg_CDs = new float[3]
	{
		2f,
		2f,
		3f
	};

	/// <summary>
	/// ID of the pending alarm in TimeSystem, or -1 when there is none; _removeClockCallBack resets
	/// it.
	/// </summary>
	private int _clockID = -1;

	/// <summary>
	/// Tab buttons in tab-index order; each needs "Choiced", "Text" and "Prompt" children, and
	/// AddDelegate attaches its index through UIContext for OnTopBtnClick.
	/// </summary>
	public GameObject[] TopBtns = new GameObject[3];

	public GameObject BgObj;

	/// <summary>
	/// Showing rebuilds the tab state, hides the quick list and hides the SMSPanelForBattle2 panel;
	/// hiding deactivates this object and shows that panel again.
	/// </summary>
	public override void SetVisible(bool isVisible)
	{
		if (isVisible)
		{
			Init();
			BgObj.SetActive(true);
			UIManager.ins.GetCompByName<SMSPanel2>("SMSPanelForBattle2").SetVisible(false);
			SetQuickInfosParent(false);
		}
		else
		{
			Reset();
			BgObj.SetActive(false);
			UIManager.ins.GetCompByName<SMSPanel2>("SMSPanelForBattle2").SetVisible(true);
		}
	}

	private void Awake()
	{
		_ins = this;
		// Subscribed in Awake and unsubscribed in OnDestroy, so the handler stays registered while
		// the panel is hidden; it checks activeSelf itself.
		Singleton<ServerEventMgr>.Instance.updateChatChannel += updateChatChannelEvent;
		AddDelegate();
	}

	private void OnDestroy()
	{
		Singleton<ServerEventMgr>.Instance.updateChatChannel -= updateChatChannelEvent;
		RemoveDelegate();
		// The TimeSystem null check covers teardown order, when that singleton may already be
		// gone.
		if (_clockID > -1 && MonoSingleton<TimeSystem>.Instance != null)
		{
			MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
		}
		_chatObjQueue.Clear();
	}

	private void updateChatChannelEvent(MsgClass.Ans_Chat curChatInfo)
	{
		// While hidden nothing is marked; Init rebuilds the rows from BattleInfoDic the next time
		// the panel is shown.
		if (base.gameObject.activeSelf)
		{
			// A message for the open channel clears that tab's marker and updates the rows; a
			// message for any other channel marks its tab instead.
			if (curChatInfo.channel == GetChannelIDByGroupIndex(m_LastIndex))
			{
				ShowPrompt(GetGroupIndexByChannelID(curChatInfo.channel), isShow: false);
				UpdateCurrentGroup(m_LastIndex);
			}
			else
			{
				ShowPrompt(GetGroupIndexByChannelID(curChatInfo.channel), isShow: true);
			}
			// Channel 2 messages also mark tab 0 (channel 3) unless channel 3 is open. Example:
			// with tab 1 open, a channel 2 message hides tab 1's marker, adds a row, then shows
			// tab 0's marker.
			if (curChatInfo.channel == 2)
			{
				if (GetChannelIDByGroupIndex(m_LastIndex) == 3)
				{
					ShowPrompt(0, isShow: false);
				}
				else
				{
					ShowPrompt(0, isShow: true);
				}
			}
		}
	}

	private void ShowPrompt(int groupIndex, bool isShow)
	{
		// groupIndex is expected in 0 to 2, as GetGroupIndexByChannelID gives for channels 2, 3
		// and 5.
		GameObject gameObject = TopBtns[groupIndex].transform.FindChild("Prompt").gameObject;
		if (gameObject != null)
		{
			gameObject.SetActive(isShow);
		}
	}

	private void AddDelegate()
	{
		for (int i = 0; i < TopBtns.Length; i++)
		{
			UIContext.Attach(TopBtns[i], i);
			UGUIListener.Get(TopBtns[i]).onClick = OnTopBtnClick;
		}
		if (QuickBtn != null)
		{
			UGUIListener.Get(QuickBtn).onClick = OnQuickBtnClick;
		}
		if (SendBtn != null)
		{
			UGUIListener.Get(SendBtn).onClick = OnSendBtnClick;
		}
		if (BgObj != null)
		{
			// The pointer entering the background area closes the panel.
			UGUIListener.Get(BgObj).onEnter = OnOtherZoneEnterEvent;
		}
	}

	private void RemoveDelegate()
	{
		for (int i = 0; i < TopBtns.Length; i++)
		{
			UIContext.Dettach(TopBtns[i]);
			UGUIListener.Get(TopBtns[i]).onClick = null;
		}
		if (QuickBtn != null)
		{
			UGUIListener.Get(QuickBtn).onClick = null;
		}
		if (SendBtn != null)
		{
			UGUIListener.Get(SendBtn).onClick = null;
		}
		if (BgObj != null)
		{
			UGUIListener.Get(BgObj).onEnter = null;
		}
	}

	private void OnOtherZoneEnterEvent(GameObject obj)
	{
		SetVisible(isVisible: false);
	}

	private void OnQuickBtnClick(GameObject obj)
	{
		// The first click shows the quick list and hides the message rows; the next click reverses
		// both.
		if (!isQuickShow)
		{
			SetQuickInfosParent(true);
			QuickInfoScrollbar.value = 1f;
			if (MsgInfoParentTrans.gameObject.activeSelf)
			{
				MsgInfoParentTrans.gameObject.SetActive(false);
			}
			// The nine entries are built only once and kept as children for later opens.
			if (QuickInfoParentTrans.childCount != 0)
			{
				return;
			}
			if (QuickInfoPrefab == null)
			{
				QuickInfoPrefab = (Resources.Load("Prefabs/UI/QuickInfo") as GameObject);
			}
			// num is raised before each use, so entries get IDs 11000 to 11008, and their
			// background flag alternates starting with false.
			int num = 10999;
			bool showBg = false;
			for (int i = 0; i < 9; i++)
			{
				num++;
				GameObject obj2 = UnityEngine.Object.Instantiate(QuickInfoPrefab);
				obj2.transform.SetParent(QuickInfoParentTrans);
				obj2.transform.localEulerAngles = Vector3.zero;
				obj2.transform.localScale = Vector3.one;
				obj2.GetComponent<QuickInfo>().ShowQuickInfo(num, showBg);
				showBg = !showBg;
			}
		}
		else
		{
			SetQuickInfosParent(false);
			if (!MsgInfoParentTrans.gameObject.activeSelf)
			{
				MsgInfoParentTrans.gameObject.SetActive(true);
			}
		}
	}

	public void SetQuickInfosParent(bool isShow)
	{
		// The grandparent of QuickInfoParentTrans is what gets toggled; isQuickShow mirrors it for
		// OnQuickBtnClick.
		QuickInfoParentTrans.parent.parent.gameObject.SetActive(isShow);
		isQuickShow = isShow;
	}

	private void OnSendBtnClick(GameObject obj)
	{
		// Any non-zero ban timestamp blocks sending and shows string 5730.
		if (Wars_Values.p_data.ChatBanTimeStamp != 0.0)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5730]);
			return;
		}
		string text = InputFieldObj.text;
		int num = GetChannelIDByGroupIndex(m_LastIndex);
		// During cooldown nothing is sent and the panel stays open; CheckSendMsgCDTime below then
		// reports the cooldown.
		if (!isCoolDown)
		{
			switch (num)
			{
			// Channel 2 needs teamInfo; without it error 5512 is shown, and the panel still
			// closes.
			case 2:
				if (Wars_Values.p_data.teamInfo == null)
				{
					MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5512);
				}
				else
				{
					Singleton<ServerEventMgr>.Instance.RequestChatInfo(2, text, 0, 4, string.Empty);
				}
				break;
			case 3:
				Singleton<ServerEventMgr>.Instance.RequestChatInfo(3, text, 3, 0, string.Empty);
				break;
			// Channel 5 sends nothing and only shows string 5543.
			case 5:
				MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5543]);
				break;
			}
			InputFieldObj.text = string.Empty;
			SetQuickInfosParent(false);
			SetVisible(false);
		}
		// Called after the send attempt with the original text, so a cooldown starts whenever that
		// text was non-empty and no cooldown was running.
		CheckSendMsgCDTime(text, num);
	}

	/// <summary>
	/// Returns whether sending is now blocked. When already blocked, it shows error 5533 and
	/// returns true. For an empty message it returns false without starting a clock. Otherwise it
	/// replaces any pending alarm with one lasting the channel's cooldown (for example 3 seconds
	/// for channel 5) and returns true; _timeUpCallBack clears the flag when the alarm fires.
	/// </summary>
	public bool CheckSendMsgCDTime(string sendMsg, int channelID)
	{
		if (isCoolDown)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5533);
		}
		else
		{
			if (string.IsNullOrEmpty(sendMsg))
			{
				return isCoolDown;
			}
			if (_clockID > -1)
			{
				MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
			}
			clock = new TimeSystem.AlarmClock();
			switch (channelID)
			{
			case 2:
				// Channel IDs other than 2, 3 and 5 leave CountSeconds at its default.
				clock.CountSeconds = SendMsg_CDs[1];
				break;
			case 3:
				clock.CountSeconds = SendMsg_CDs[0];
				break;
			case 5:
				clock.CountSeconds = SendMsg_CDs[2];
				break;
			}
			clock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
			clock.TimeUpCallback = _timeUpCallBack;
			clock.RemoveAlarmCallback = _removeClockCallBack;
			_clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clock);
			isCoolDown = true;
		}
		return isCoolDown;
	}

	private void _timeUpCallBack(double timeLeft, object extraArg)
	{
		isCoolDown = false;
	}

	private void _removeClockCallBack(int id)
	{
		if (_clockID == id)
		{
			_clockID = -1;
		}
	}

	private void OnTopBtnClick(GameObject obj)
	{
		// Reads the tab index attached in AddDelegate. m_LastIndex is updated only after the two
		// calls, because ChnageTopBtnsStatus still needs the previous tab to deselect it.
		int groupIndex = UIContext.Get<int>(obj);
		ChnageTopBtnsStatus(groupIndex);
		ShowWhichGroup(groupIndex);
		m_LastIndex = groupIndex;
	}

	private void ChnageTopBtnsStatus(int newIndex)
	{
		if (m_LastIndex >= 0)
		{
			TopBtns[m_LastIndex].transform.FindChild("Choiced").gameObject.SetActive(false);
			Text component = TopBtns[m_LastIndex].transform.FindChild("Text").GetComponent<Text>();
			component.text = "<color=#BECDD5FF>" + GetChannelNameByGroupIndex(m_LastIndex) + "</color>";
		}
		TopBtns[newIndex].transform.FindChild("Choiced").gameObject.SetActive(true);
		Text component2 = TopBtns[newIndex].transform.FindChild("Text").GetComponent<Text>();
		component2.text = "<color=#E4ECF4FF>" + GetChannelNameByGroupIndex(newIndex) + "</color>";
	}

	private void ShowWhichGroup(int newIndex)
	{
		ChannelNameText.text = "[" + GetChannelNameByGroupIndex(newIndex) + "]";
		// Tab 1 without a team only shows error 5512; the tab still opens.
		if (newIndex == 1 && Wars_Values.p_data.teamInfo == null)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5512);
		}
		if (newIndex == 2)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5543]);
		}
		// Clearing the list forces UpdateCurrentGroup to rebuild all rows for the new channel.
		curChatInfoList = null;
		ShowPrompt(newIndex, isShow: false);
		UpdateCurrentGroup(newIndex);
	}

	/// <summary>
	/// With no cached list, it destroys all rows, loads the channel's list from BattleInfoDic and
	/// creates one row per entry. The cached list is the same object the dictionary holds, so later
	/// calls see new entries and render only the last one. At exactly 50 entries the oldest row is
	/// reused, below 50 a new row is added, and above 50 nothing changes.
	/// </summary>
	private void UpdateCurrentGroup(int groupIndex)
	{
		if (curChatInfoList == null)
		{
			foreach (Transform item in MsgInfoParentTrans)
			{
				if (item != null)
				{
					UnityEngine.Object.Destroy(item.gameObject);
				}
			}
			_chatObjQueue.Clear();
			int channelIDByGroupIndex = GetChannelIDByGroupIndex(groupIndex);
			if (Wars_Values.p_data.BattleInfoDic.TryGetValue(channelIDByGroupIndex, out curChatInfoList))
			{
				for (int i = 0; i < curChatInfoList.Count; i++)
				{
					CloneOneNewChat(curChatInfoList[i]);
				}
			}
			NeedBottom = true;
		}
		else if (curChatInfoList.Count == 50)
		{
			SetOneNewChat(curChatInfoList[curChatInfoList.Count - 1]);
		}
		else if (curChatInfoList.Count < 50)
		{
			CloneOneNewChat(curChatInfoList[curChatInfoList.Count - 1]);
		}
	}

	private void Update()
	{
		// While NeedBottom is set, the scrollbar is forced back to 0 every frame; the tolerance
		// skips rewriting a value already at the bottom.
		if (NeedBottom && MsgInfoScrollbar.value > 0.0001f)
		{
			MsgInfoScrollbar.value = 0f;
		}
	}

	private void CloneOneNewChat(MsgClass.Ans_Chat curNewChatInfo)
	{
		if (BattleInfoPrefab == null)
		{
			BattleInfoPrefab = (Resources.Load("Prefabs/UI/Info_Battle") as GameObject);
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(BattleInfoPrefab);
		gameObject.transform.SetParent(MsgInfoParentTrans);
		gameObject.transform.localEulerAngles = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		gameObject.GetComponent<BattleInfoCtrl>().SetBattleInfoBar(curNewChatInfo);
		// Enqueued at the back so the queue keeps display order.
		_chatObjQueue.Enqueue(gameObject);
	}

	private void SetOneNewChat(MsgClass.Ans_Chat curNewChatInfo)
	{
		GameObject gameObject = _chatObjQueue.Dequeue();
		// Reparenting out and back makes the recycled row the last sibling, so the oldest row
		// reappears at the end with the new content.
		gameObject.transform.SetParent(MsgInfoParentTrans.parent);
		gameObject.transform.SetParent(MsgInfoParentTrans);
		gameObject.transform.localEulerAngles = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		gameObject.GetComponent<BattleInfoCtrl>().SetBattleInfoBar(curNewChatInfo);
		_chatObjQueue.Enqueue(gameObject);
	}

	private string GetChannelNameByGroupIndex(int groupIndex)
	{
		string result = string.Empty;
		switch (groupIndex)
		{
		case 0:
			result = Wars_Values.stringsDic[5510];
			break;
		case 1:
			result = Wars_Values.stringsDic[5503];
			break;
		case 2:
			result = Wars_Values.stringsDic[5504];
			break;
		}
		return result;
	}

	private void Init()
	{
		for (int i = 0; i < TopBtns.Length; i++)
		{
			TopBtns[i].transform.FindChild("Choiced").gameObject.SetActive(false);
			Text component = TopBtns[i].transform.FindChild("Text").GetComponent<Text>();
			component.text = "<color=#BECDD5FF>" + GetChannelNameByGroupIndex(i) + "</color>";
		}
		base.gameObject.SetActive(true);
		if (!MsgInfoParentTrans.gameObject.activeSelf)
		{
			MsgInfoParentTrans.gameObject.SetActive(true);
		}
		GameObject obj = null;
		// A previous index of -1 (never opened) or 0 selects tab 0; values above 2 leave obj null.
		if (m_LastIndex <= 0)
		{
			obj = TopBtns[0];
		}
		else if (m_LastIndex == 1)
		{
			obj = TopBtns[1];
		}
		else if (m_LastIndex == 2)
		{
			obj = TopBtns[2];
		}
		// Goes through the click handler so the selected tab's highlight, title and rows are
		// rebuilt each time the panel opens.
		OnTopBtnClick(obj);
		isQuickShow = false;
		NeedBottom = true;
	}

	private void Reset()
	{
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Inverse of GetChannelIDByGroupIndex; any other channel gives -1.
	/// </summary>
	private int GetGroupIndexByChannelID(int channelID)
	{
		int result = -1;
		switch (channelID)
		{
		case 2:
			result = 1;
			break;
		case 3:
			result = 0;
			break;
		case 5:
			result = 2;
			break;
		}
		return result;
	}

	/// <summary>
	/// Tab 0 maps to channel 3, tab 1 to channel 2 and tab 2 to channel 5; any other index gives
	/// -1.
	/// </summary>
	public int GetChannelIDByGroupIndex(int groupIndex)
	{
		int result = -1;
		switch (groupIndex)
		{
		case 0:
			result = 3;
			break;
		case 1:
			result = 2;
			break;
		case 2:
			result = 5;
			break;
		}
		return result;
	}
}
