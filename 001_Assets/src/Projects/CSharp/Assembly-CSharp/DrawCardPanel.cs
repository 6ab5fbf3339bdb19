/*
 * Runs a card-draw screen with a normal pool and a premium pool, each offering two draw options
 * backed by WarsDrawCfg entries 3 and 4 (normal) and 1 and 2 (premium). Init loads those configs
 * and fills the cost labels, then UpdateDrawInfo reads the player's per-pool state from
 * Wars_Values.p_data.DrawInfoDic and runs _checkFree to decide whether a free draw is available,
 * counting down, used up or switched off. Draw button handlers check ticket counts and free state
 * before sending Req_Draw. The Draw reply hands the results to PoolPanel and starts a coroutine
 * that reveals officer and item results one at a time. Awake subscribes to network events and
 * buttons, OnDestroy removes them along with any alarm clocks, and Start fills the promotional
 * slots with Live2D models or static pictures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MsgClass;
using NorneDor;
using UnityEngine;
using UnityEngine.UI;

public class DrawCardPanel : BaseUIClass
{
	/// <summary>
	/// Free-draw state produced by _checkFree: Close means free draws are switched off, OutOfTimes
	/// means the free limit is used up, CD means a cooldown is running, Ready means free draws
	/// remain under a limit, and InfinityReady means there is no limit (RefreshLimit of -1).
	/// </summary>
	public enum CheckDrawResultType
	{
		Close = 0,
		OutOfTimes = 1,
		CD = 2,
		Ready = 3,
		InfinityReady = 4,
	}

	/// <summary>
	/// Keys into Wars_Values.stringsDic and the GamePlayUtility.StringReplaceString templates. The
	/// methods below pass the same numbers as literals, so editing a constant here does not change
	/// what the panel shows.
	/// </summary>
	public const int FreeMsg = 1230;

	public const int DrawMsg = 2099;

	public const int NormaDrawMsg = 2238;

	public const int PremiumDrawMsg = 2239;

	public const int NormalDrawContentMsg = 2240;

	public const int PremiumDrawContentMsg = 2241;

	public const int NormalDrawContentMsg2 = 2242;

	public const int PremiumDrawContentMsg2 = 2243;

	public const int NextFreeMsg = 2244;

	public const int TodayFreeTimesMsg = 2245;

	public const int SkipMsg = 2259;

	public const int NormalPaperWarningMsg = 2261;

	public const int PremiumPaperWarningMsg = 2262;

	/// <summary>
	/// WarsDrawCfg IDs: 3 and 4 are the normal pool's two buttons, and 1 and 2 are the premium
	/// pool's. Init loads them and _requestDraw sends them, also as literals.
	/// </summary>
	public const int DrawID = 3;

	public const int DrawID1 = 4;

	public const int DrawID2 = 1;

	public const int DrawID3 = 2;

	/// <summary>
	/// Matches the literal 4 that Start uses when it pads _live2DObjList.
	/// </summary>
	public const int PromotPicsCount = 4;

	public UnityEngine.UI.Text NormalPaper;

	public UnityEngine.UI.Text NormalTitle;

	public UnityEngine.UI.Text NormalContent;

	public UnityEngine.UI.Text NormalCost1;

	public UnityEngine.UI.Text NormalCost10;

	public UnityEngine.UI.Text NormalFreeTime;

	public UnityEngine.UI.Text NormalDraw1;

	public UnityEngine.UI.Text NormalDraw10;

	public UnityEngine.UI.Text PremiumPaper;

	public UnityEngine.UI.Text PremiumTitle;

	public UnityEngine.UI.Text PremiumContent;

	public UnityEngine.UI.Text PremiumCost1;

	public UnityEngine.UI.Text PremiumCost10;

	public UnityEngine.UI.Text PremiumFreeTime;

	public UnityEngine.UI.Text PremiumDraw1;

	public UnityEngine.UI.Text PremiumDraw10;

	public UnityEngine.UI.Text NormalNew;

	public UnityEngine.UI.Text PremiumNew;

	public UnityEngine.UI.Text SkipText;

	public UnityEngine.GameObject NormalPoolBtn;

	public UnityEngine.GameObject PremiumPoolBtn;

	public UnityEngine.GameObject NormalDraw1Btn;

	public UnityEngine.GameObject NormalDraw10Btn;

	public UnityEngine.GameObject PremiumDraw1Btn;

	public UnityEngine.GameObject PremiumDraw10Btn;

	public UnityEngine.GameObject NormalFreeTag;

	public UnityEngine.GameObject PremiumFreeTag;

	public UnityEngine.GameObject SkipAllBtn;

	public UnityEngine.GameObject AnimationBG;

	/// <summary>
	/// Static picture shown in place of a Live2D model when a rank-5 officer has the Live2DObjID
	/// "null".
	/// </summary>
	public UnityEngine.UI.RawImage RarePic2D;

	public UnityEngine.GameObject ResultLive2DParent;

	/// <summary>
	/// Reveal animators. The draw coroutine treats any one of them being active as an animation in
	/// progress, so hiding the active one is what lets it move on.
	/// </summary>
	public DrawCardAnimatorController NormalAnimation;

	public DrawCardAnimatorController RareAnimation;

	public DrawCardAnimatorController ItemAnimation;

	public OfficerIcon NormalAnimeIcon;

	public OfficerIcon RareAnimeIcon;

	public AttachmentIcon ItemAnimeIcon;

	public OfficerPoolPanel PoolPanel;
	/// <summary>
	/// These lists are indexed by promotional slot. Live2DCamera is also read at index 4 for the
	/// draw-result model, so it needs at least five entries.
	/// </summary>
	public List<UnityEngine.UI.RawImage> OfficerIconList;
	public List<UnityEngine.GameObject> Live2DParentList;
	public List<UnityEngine.GameObject> SkipSingle;
	public UnityEngine.GameObject SkipRareCardDisplay;
	public List<UnityEngine.GameObject> CloseSingle;
	public List<UnityEngine.Camera> Live2DCamera;

	/// <summary>
	/// Store config IDs passed to _showBuyPaperUI when a paid draw lacks tickets.
	/// </summary>
	public int NormalPaperGoodsID = 1306;

	public int PremiumPaperGoodsID = 1307;

	/// <summary>
	/// Animation times passed to JumpTo by the skip handlers. Single skips use the officer time for
	/// both the normal and rare animators, and SkipCardAnimeTime is only used by _onSkipRareCard.
	/// </summary>
	public float SkipOfficerAnimeTime = 4.2f;

	public float SkipCardAnimeTime = 7.3f;

	public float SkipItemAnimeTime = 1.68f;

	/// <summary>
	/// One Live2D object per promotional slot; Start pads the list with nulls so each slot index
	/// exists.
	/// </summary>
	private List<L2DObject> _live2DObjList = new List<L2DObject>();

	private WarsDrawCfg _drawData;

	private WarsDrawCfg _drawData1;

	private WarsDrawCfg _drawData2;

	private WarsDrawCfg _drawData3;

	/// <summary>
	/// One countdown clock per pool. Each clock object is reused, and the matching ID stays -1
	/// while it is not registered with TimeSystem.
	/// </summary>
	private TimeSystem.AlarmClock _freeTimeClock = new TimeSystem.AlarmClock();

	private TimeSystem.AlarmClock _freeTimeClock2 = new TimeSystem.AlarmClock();

	private int _freeTimeClockID = -1;

	private int _freeTimeClockID2 = -1;

	/// <summary>
	/// Index of the next entry in _receivedDrawResult that the reveal coroutine will show.
	/// _onSkipAll sets it to the count to end the loop.
	/// </summary>
	private int _processAnimeCount;

	private L2DObject _resultLive2DObj;

	private PlayerDrawInfo _normalInfo;

	private PlayerDrawInfo _premiumInfo;

	private List<GoodsInfo> _receivedDrawResult;

	/// <summary>
	/// Must run before UpdateDrawInfo, because UpdateDrawInfo and all the button handlers read the
	/// four configs loaded here. DrawCount is inserted into template 2099 for each button label.
	/// </summary>
	public void Init()
	{
		_drawData = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsDrawCfg>(CfgType.WarsDraw, 3);
		_drawData1 = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsDrawCfg>(CfgType.WarsDraw, 4);
		_drawData2 = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsDrawCfg>(CfgType.WarsDraw, 1);
		_drawData3 = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsDrawCfg>(CfgType.WarsDraw, 2);
		NormalDraw1.text = GamePlayUtility.StringReplaceString(2099, _drawData.DrawCount.ToString());
		NormalDraw10.text = GamePlayUtility.StringReplaceString(2099, _drawData1.DrawCount.ToString());
		PremiumDraw1.text = GamePlayUtility.StringReplaceString(2099, _drawData2.DrawCount.ToString());
		PremiumDraw10.text = GamePlayUtility.StringReplaceString(2099, _drawData3.DrawCount.ToString());
		NormalCost1.text = _drawData.CostNum.ToString();
		NormalCost10.text = _drawData1.CostNum.ToString();
		PremiumCost1.text = _drawData2.CostNum.ToString();
		PremiumCost10.text = _drawData3.CostNum.ToString();
		UpdateDrawInfo();
	}

	/// <summary>
	/// Showing the panel reloads the configs and player state each time; hiding it only clears the
	/// normal-pool clock through Reset.
	/// </summary>
	public override void SetVisible(bool isVisible)
	{
		base.gameObject.SetActive(isVisible);
		if (isVisible)
		{
			Init();
		}
		else
		{
			Reset();
		}
	}

	/// <summary>
	/// Removes the clock by its object rather than by ID. Only the normal-pool clock is handled;
	/// _freeTimeClock2 and its ID are left as they are.
	/// </summary>
	public void Reset()
	{
		MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_freeTimeClock);
		_freeTimeClockID = -1;
	}

	/// <summary>
	/// If either pool's entry is missing from DrawInfoDic, it logs and returns before touching any
	/// label, so both pools keep their previous text.
	/// </summary>
	public void UpdateDrawInfo()
	{
		if (!Wars_Values.p_data.DrawInfoDic.TryGetValue(_drawData.DrawType, out _normalInfo))
		{
			UnityEngine.Debug.LogError("There is no data in DrawInfoDic!! type: " + _drawData.DrawType);
			return;
		}
		if (!Wars_Values.p_data.DrawInfoDic.TryGetValue(_drawData2.DrawType, out _premiumInfo))
		{
			UnityEngine.Debug.LogError("There is no data in DrawInfoDic!! type: " + _drawData2.DrawType);
			return;
		}
		NormalPaper.text = _normalInfo.drawItemNum.ToString();
		PremiumPaper.text = _premiumInfo.drawItemNum.ToString();
		// Remaining draws until the cycle node. For example, CycleNodeCount 10 with 7 drawn gives
		// 3, which is put into template 2240. At exactly 1 remaining, the fixed string 2242 is
		// used instead.
		if (_drawData.CycleNodeCount - _normalInfo.nodeDrawnNum == 1)
		{
			string value;
			Wars_Values.stringsDic.TryGetValue(2242, out value);
			NormalContent.text = value;
		}
		else
		{
			NormalContent.text = GamePlayUtility.StringReplaceString(2240, (_drawData.CycleNodeCount - _normalInfo.nodeDrawnNum).ToString());
		}
		if (_drawData2.CycleNodeCount - _premiumInfo.nodeDrawnNum == 1)
		{
			string value2;
			Wars_Values.stringsDic.TryGetValue(2243, out value2);
			PremiumContent.text = value2;
		}
		else
		{
			PremiumContent.text = GamePlayUtility.StringReplaceString(2241, (_drawData2.CycleNodeCount - _premiumInfo.nodeDrawnNum).ToString());
		}
		// Each state sets the free-time label and the free tag. For example, with RefreshLimit 3
		// and freeDrawnNum 1, the label is built from "2" and "3". The CD state leaves the text to
		// the countdown clock callback.
		CheckDrawResultType result = CheckDrawResultType.Close;
		double totalSeconds = 0.0;
		totalSeconds = _checkFree(_drawData, _normalInfo, out result);
		switch (result)
		{
		case CheckDrawResultType.Close:
			NormalFreeTime.text = string.Empty;
			NormalFreeTag.SetActive(false);
			break;
		case CheckDrawResultType.OutOfTimes:
			NormalFreeTime.text = GamePlayUtility.StringReplaceString(2245, (_drawData.RefreshLimit - _normalInfo.freeDrawnNum).ToString(), _drawData.RefreshLimit.ToString());
			NormalFreeTag.SetActive(false);
			break;
		case CheckDrawResultType.CD:
			_setFreeDrawClock(totalSeconds);
			NormalFreeTag.SetActive(false);
			break;
		case CheckDrawResultType.Ready:
			NormalFreeTime.text = GamePlayUtility.StringReplaceString(2245, (_drawData.RefreshLimit - _normalInfo.freeDrawnNum).ToString(), _drawData.RefreshLimit.ToString());
			NormalFreeTag.SetActive(true);
			break;
		case CheckDrawResultType.InfinityReady:
			NormalFreeTime.text = string.Empty;
			NormalFreeTag.SetActive(true);
			break;
		}
		result = CheckDrawResultType.Close;
		totalSeconds = 0.0;
		totalSeconds = _checkFree(_drawData2, _premiumInfo, out result);
		switch (result)
		{
		case CheckDrawResultType.Close:
			PremiumFreeTime.text = string.Empty;
			PremiumFreeTag.SetActive(false);
			break;
		case CheckDrawResultType.OutOfTimes:
			PremiumFreeTime.text = GamePlayUtility.StringReplaceString(2245, (_drawData2.RefreshLimit - _premiumInfo.freeDrawnNum).ToString(), _drawData2.RefreshLimit.ToString());
			PremiumFreeTag.SetActive(false);
			break;
		case CheckDrawResultType.CD:
			_setFreeDrawClock2(totalSeconds);
			PremiumFreeTag.SetActive(false);
			break;
		case CheckDrawResultType.Ready:
			PremiumFreeTime.text = GamePlayUtility.StringReplaceString(2245, (_drawData2.RefreshLimit - _premiumInfo.freeDrawnNum).ToString(), _drawData2.RefreshLimit.ToString());
			PremiumFreeTag.SetActive(true);
			break;
		case CheckDrawResultType.InfinityReady:
			PremiumFreeTime.text = string.Empty;
			PremiumFreeTag.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Removes the clock already registered, if any, before registering again, so repeated
	/// UpdateDrawInfo calls do not stack countdowns. Both the tick and the time-up events use the
	/// same callback, which tells them apart by the time left.
	/// </summary>
	private void _setFreeDrawClock(double totalSeconds)
	{
		if (_freeTimeClockID > -1)
		{
			MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_freeTimeClockID);
		}
		_freeTimeClock.CountSeconds = totalSeconds;
		_freeTimeClock.TickType = TimeSystem.AlarmClock.AlarmTickType.BySec;
		_freeTimeClock.TickCallback = _freeTimeClockCallback;
		_freeTimeClock.TimeUpCallback = _freeTimeClockCallback;
		_freeTimeClock.RemoveAlarmCallback = _removeFreeTimeClockCallBack;
		_freeTimeClockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref _freeTimeClock);
	}

	private void _setFreeDrawClock2(double totalSeconds)
	{
		if (_freeTimeClockID2 > -1)
		{
			MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_freeTimeClockID2);
		}
		_freeTimeClock2.CountSeconds = totalSeconds;
		_freeTimeClock2.TickType = TimeSystem.AlarmClock.AlarmTickType.BySec;
		_freeTimeClock2.TickCallback = _freeTimeClockCallback2;
		_freeTimeClock2.TimeUpCallback = _freeTimeClockCallback2;
		_freeTimeClock2.RemoveAlarmCallback = _removeFreeTimeClockCallBack2;
		_freeTimeClockID2 = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref _freeTimeClock2);
	}

	/// <summary>
	/// Any time left at or below about 0.0001 counts as expired, and the label switches back to the
	/// free count with the tag shown. Otherwise the seconds are rounded and split; for example,
	/// 3725 gives "1:02:05", and 125 gives "02:05" because the hour part is dropped when it is
	/// zero. The result is prefixed with string 2244 and ": ".
	/// </summary>
	private void _freeTimeClockCallback(double timeleft, object extraArg)
	{
		if (timeleft <= 9.999999747378752E-05)
		{
			NormalFreeTime.text = GamePlayUtility.StringReplaceString(2245, (_drawData.RefreshLimit - _normalInfo.freeDrawnNum).ToString(), _drawData.RefreshLimit.ToString());
			NormalFreeTag.SetActive(true);
			return;
		}
		int num = Convert.ToInt32(timeleft);
		int num2 = num / 3600;
		num %= 3600;
		int num3 = num / 60;
		num %= 60;
		string value;
		string text = string.Empty;
		if (num2 > 0)
		{
			text = text + num2 + ":";
		}
		if (num3 >= 10)
		{
			text = text + num3 + ":";
		}
		else
		{
			text = text + "0" + num3 + ":";
		}
		if (num >= 10)
		{
			text += num;
		}
		else
		{
			text = text + "0" + num;
		}
		Wars_Values.stringsDic.TryGetValue(2244, out value);
		NormalFreeTime.text = value + ": " + text;
	}

	/// <summary>
	/// Same countdown formatting as _freeTimeClockCallback, applied to the premium pool's labels
	/// and counters.
	/// </summary>
	private void _freeTimeClockCallback2(double timeleft, object extraArg)
	{
		if (timeleft <= 9.999999747378752E-05)
		{
			PremiumFreeTime.text = GamePlayUtility.StringReplaceString(2245, (_drawData2.RefreshLimit - _premiumInfo.freeDrawnNum).ToString(), _drawData2.RefreshLimit.ToString());
			PremiumFreeTag.SetActive(true);
			return;
		}
		int num = Convert.ToInt32(timeleft);
		int num2 = num / 3600;
		num %= 3600;
		int num3 = num / 60;
		num %= 60;
		string value;
		string text = string.Empty;
		if (num2 > 0)
		{
			text = text + num2 + ":";
		}
		if (num3 >= 10)
		{
			text = text + num3 + ":";
		}
		else
		{
			text = text + "0" + num3 + ":";
		}
		if (num >= 10)
		{
			text += num;
		}
		else
		{
			text = text + "0" + num;
		}
		Wars_Values.stringsDic.TryGetValue(2244, out value);
		PremiumFreeTime.text = value + ": " + text;
	}

	/// <summary>
	/// Clears the stored ID only when the removed clock is the one currently tracked, so a removal
	/// notice for an older registration does not clear a newer ID.
	/// </summary>
	private void _removeFreeTimeClockCallBack(int id)
	{
		if (_freeTimeClockID == id)
		{
			_freeTimeClockID = -1;
		}
	}

	private void _removeFreeTimeClockCallBack2(int id)
	{
		if (_freeTimeClockID2 == id)
		{
			_freeTimeClockID2 = -1;
		}
	}

	/// <summary>
	/// Registered once in Awake and removed in OnDestroy, so the replies are still handled while
	/// the panel is hidden.
	/// </summary>
	private void _addNetworkEvent()
	{
		EventClass.AddListener(SToCEventCode.GetPlayerDraw, _receiveGetPlayerDrawInfo);
		EventClass.AddListener(SToCEventCode.Draw, _receiveDraw);
		EventClass.AddListener(SToCEventCode.NotifyUpdateDraw, _receiveNotifyUpdateDrawInfo);
	}

	private void _removeNetworkEvent()
	{
		EventClass.RemoveListener(SToCEventCode.GetPlayerDraw, _receiveGetPlayerDrawInfo);
		EventClass.RemoveListener(SToCEventCode.Draw, _receiveDraw);
		EventClass.RemoveListener(SToCEventCode.NotifyUpdateDraw, _receiveNotifyUpdateDrawInfo);
	}

	/// <summary>
	/// Assigns onClick instead of adding to it, so calling this again replaces the handlers rather
	/// than doubling them. The SkipSingle and CloseSingle lists may be null.
	/// </summary>
	private void _addDelegate()
	{
		UGUIListener.Get(NormalPoolBtn).onClick = _onNormalPool;
		UGUIListener.Get(PremiumPoolBtn).onClick = _onPremiumPool;
		UGUIListener.Get(NormalDraw1Btn).onClick = _onNormalDraw1;
		UGUIListener.Get(NormalDraw10Btn).onClick = _onNormalDraw10;
		UGUIListener.Get(PremiumDraw1Btn).onClick = _onPremiumDraw1;
		UGUIListener.Get(PremiumDraw10Btn).onClick = _onPremiumDraw10;
		UGUIListener.Get(SkipAllBtn).onClick = _onSkipAll;
		if (SkipSingle != null)
		{
			for (int i = 0; i < SkipSingle.Count; i++)
			{
				UGUIListener.Get(SkipSingle[i]).onClick = _onSkipSingle;
			}
		}
		UGUIListener.Get(SkipRareCardDisplay).onClick = _onSkipRareCard;
		if (CloseSingle != null)
		{
			for (int j = 0; j < CloseSingle.Count; j++)
			{
				UGUIListener.Get(CloseSingle[j]).onClick = _onCloseSingle;
			}
		}
	}

	private void _removeDelegate()
	{
		UGUIListener.Get(NormalPoolBtn).onClick = null;
		UGUIListener.Get(PremiumPoolBtn).onClick = null;
		UGUIListener.Get(NormalDraw1Btn).onClick = null;
		UGUIListener.Get(NormalDraw10Btn).onClick = null;
		UGUIListener.Get(PremiumDraw1Btn).onClick = null;
		UGUIListener.Get(PremiumDraw10Btn).onClick = null;
		UGUIListener.Get(SkipAllBtn).onClick = null;
		if (SkipSingle != null)
		{
			for (int i = 0; i < SkipSingle.Count; i++)
			{
				UGUIListener.Get(SkipSingle[i]).onClick = null;
			}
		}
		UGUIListener.Get(SkipRareCardDisplay).onClick = null;
		if (CloseSingle != null)
		{
			for (int j = 0; j < CloseSingle.Count; j++)
			{
				UGUIListener.Get(CloseSingle[j]).onClick = null;
			}
		}
	}

	/// <summary>
	/// The waiting box shown here is advanced in _receiveDraw by MessageBox.GotoNext. Exceptions
	/// from Send are rethrown unchanged.
	/// </summary>
	private void _requestDraw(int drawID)
	{
		Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.DrawCardWaiting);
		try
		{
			NetManager.Send(new MsgClass.Req_Draw
			{
				drawID = drawID
			}, CToSEventCode.Draw);
		}
		catch (Exception)
		{
			throw;
		}
	}

	private void _receiveGetPlayerDrawInfo(SessionData sd)
	{
		Ans_GetPlayerDrawInfo ans_GetPlayerDrawInfo = sd.getData<Ans_GetPlayerDrawInfo>();
		if (ans_GetPlayerDrawInfo != null)
		{
			UpdateDrawInfo();
		}
	}

	/// <summary>
	/// GotoNext runs before the null check, so the waiting box advances even when the reply carries
	/// no data. A nonzero giftToSpace or drawToSpace marks the bag as full on PoolPanel.
	/// UpdateDrawInfo runs last to refresh the ticket and free-draw labels.
	/// </summary>
	private void _receiveDraw(SessionData sd)
	{
		MessageBox.GotoNext(MessageBoxType.DrawCardWaiting);
		Ans_Draw ans_Draw = sd.getData<Ans_Draw>();
		if (ans_Draw != null)
		{
			_receivedDrawResult = ans_Draw.drawGoodsInfo;
			PoolPanel.SetVisible(true);
			PoolPanel.SetShowType(OfficerPoolPanel.ShowType.DrawResult);
			PoolPanel.SetPoolIconInfo(ans_Draw.drawGoodsInfo);
			if (ans_Draw.giftToSpace != 0 || ans_Draw.drawToSpace != 0)
			{
				PoolPanel.SetBagFull(true);
			}
			StartCoroutine(_processDrawCardAnimation());
			if (SourceManager2.ins != null)
			{
				SourceManager2.ins.PlayAudioSound("UI_Crew_drawing03");
			}
			UpdateDrawInfo();
		}
	}

	private void _receiveNotifyUpdateDrawInfo(SessionData sd)
	{
		Ans_NotifyUpdateDrawInfo ans_NotifyUpdateDrawInfo = sd.getData<Ans_NotifyUpdateDrawInfo>();
		if (ans_NotifyUpdateDrawInfo != null)
		{
			UpdateDrawInfo();
		}
	}

	/// <summary>
	/// Opens PoolPanel in pool mode with the contents of the normal pool, using the PotID from its
	/// first config.
	/// </summary>
	private void _onNormalPool(UnityEngine.GameObject obj)
	{
		PoolPanel.SetVisible(true);
		PoolPanel.SetShowType(OfficerPoolPanel.ShowType.Pool);
		PoolPanel.SetPoolIconInfo(_drawData.PotID);
	}

	private void _onPremiumPool(UnityEngine.GameObject obj)
	{
		PoolPanel.SetVisible(true);
		PoolPanel.SetShowType(OfficerPoolPanel.ShowType.Pool);
		PoolPanel.SetPoolIconInfo(_drawData2.PotID);
	}

	/// <summary>
	/// A draw is blocked only when no free draw is ready and the cost exceeds the tickets held. For
	/// example, with cost 1, 0 tickets and a CD state, the player gets warning 2261 and the buy
	/// panel. In the Ready state, the request is sent no matter how many tickets are held. The
	/// config used is recorded on PoolPanel through SetAgainData.
	/// </summary>
	private void _onNormalDraw1(UnityEngine.GameObject obj)
	{
		CheckDrawResultType result = CheckDrawResultType.Close;
		_checkFree(_drawData, _normalInfo, out result);
		if (result != CheckDrawResultType.Ready && result != CheckDrawResultType.InfinityReady && _drawData.CostNum > _normalInfo.drawItemNum)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(2261);
			_showBuyPaperUI(NormalPaperGoodsID);
		}
		else
		{
			_requestDraw(3);
			PoolPanel.SetAgainData(_drawData);
		}
	}

	/// <summary>
	/// Unlike the single-draw button, this path checks only tickets and never the free-draw state.
	/// </summary>
	private void _onNormalDraw10(UnityEngine.GameObject obj)
	{
		if (_drawData1.CostNum > _normalInfo.drawItemNum)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(2261);
			_showBuyPaperUI(NormalPaperGoodsID);
		}
		else
		{
			_requestDraw(4);
			PoolPanel.SetAgainData(_drawData1);
		}
	}

	private void _onPremiumDraw1(UnityEngine.GameObject obj)
	{
		CheckDrawResultType result = CheckDrawResultType.Close;
		_checkFree(_drawData2, _premiumInfo, out result);
		if (result != CheckDrawResultType.Ready && result != CheckDrawResultType.InfinityReady && _drawData2.CostNum > _premiumInfo.drawItemNum)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(2262);
			_showBuyPaperUI(PremiumPaperGoodsID);
		}
		else
		{
			_requestDraw(1);
			PoolPanel.SetAgainData(_drawData2);
		}
	}

	private void _onPremiumDraw10(UnityEngine.GameObject obj)
	{
		if (_drawData3.CostNum > _premiumInfo.drawItemNum)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(2262);
			_showBuyPaperUI(PremiumPaperGoodsID);
		}
		else
		{
			_requestDraw(2);
			PoolPanel.SetAgainData(_drawData3);
		}
	}

	/// <summary>
	/// Setting the counter to the result count ends the coroutine's loop at its next check. Hiding
	/// all three animators clears its wait condition so that check happens on the next frame.
	/// </summary>
	private void _onSkipAll(UnityEngine.GameObject obj)
	{
		_processAnimeCount = _receivedDrawResult.Count;
		NormalAnimation.gameObject.SetActive(false);
		RareAnimation.gameObject.SetActive(false);
		ItemAnimation.gameObject.SetActive(false);
		AnimationBG.SetActive(false);
		SkipAllBtn.SetActive(false);
	}

	/// <summary>
	/// Only the first active animator is advanced, checked in the order normal, rare, item.
	/// </summary>
	private void _onSkipSingle(UnityEngine.GameObject obj)
	{
		if (NormalAnimation.gameObject.activeSelf)
		{
			NormalAnimation.JumpTo(SkipOfficerAnimeTime);
		}
		else if (RareAnimation.gameObject.activeSelf)
		{
			RareAnimation.JumpTo(SkipOfficerAnimeTime);
		}
		else if (ItemAnimation.gameObject.activeSelf)
		{
			ItemAnimation.JumpTo(SkipItemAnimeTime);
		}
	}

	private void _onSkipRareCard(UnityEngine.GameObject obj)
	{
		RareAnimation.JumpTo(SkipCardAnimeTime);
	}

	/// <summary>
	/// Hiding the active animator lets the reveal coroutine move on to the next result. The
	/// background and skip-all button are hidden as well and are shown again by the next reveal.
	/// </summary>
	private void _onCloseSingle(UnityEngine.GameObject obj)
	{
		if (NormalAnimation.gameObject.activeSelf)
		{
			NormalAnimation.gameObject.SetActive(false);
		}
		else if (RareAnimation.gameObject.activeSelf)
		{
			RareAnimation.gameObject.SetActive(false);
		}
		else if (ItemAnimation.gameObject.activeSelf)
		{
			ItemAnimation.gameObject.SetActive(false);
		}
		AnimationBG.SetActive(false);
		SkipAllBtn.SetActive(false);
	}

	/// <summary>
	/// Destroys the model first and then the hosting GameObject, so both must exist.
	/// </summary>
	private void _deleteL2DObj(L2DObject obj)
	{
		obj.DestroyModel();
		UnityEngine.Object.Destroy(obj.gameObject);
	}

	private void _onClickLive2D(SimpleL2DModel.MotionType type)
	{
	}

	/// <summary>
	/// Starts again from index 0 on each draw reply, and waits one frame at a time while any
	/// animator is active. Results with goodsType 6 are looked up as officers. Those with RankLimit
	/// 5 get the rare animation; others get the normal one. Results with goodsType 3 use the item
	/// animation. Any other type, or an officer missing from config, advances the counter with
	/// nothing shown.
	/// </summary>
	private IEnumerator _processDrawCardAnimation()
	{
		_processAnimeCount = 0;
		while (_processAnimeCount != _receivedDrawResult.Count)
		{
			if (NormalAnimation.gameObject.activeSelf || RareAnimation.gameObject.activeSelf || ItemAnimation.gameObject.activeSelf)
			{
				yield return null;
				continue;
			}
			if (_receivedDrawResult[_processAnimeCount].goodsType == 6)
			{
				WarsOfficerCfg fromUniqueDic = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsOfficerCfg>(CfgType.WarsOfficer, _receivedDrawResult[_processAnimeCount].goodsID);
				if (fromUniqueDic != null)
				{
					if (fromUniqueDic.OfficerData.RankLimit == 5)
					{
						RareAnimation.gameObject.SetActive(true);
						AnimationBG.SetActive(true);
						SkipAllBtn.SetActive(true);
						RareAnimeIcon.SetItem(fromUniqueDic.OfficerData);
						// The literal string "null" marks an officer without a Live2D model. Any
						// earlier result model is destroyed before a new one is created on camera
						// index 4 at scale 2.2.
						if (string.Compare(fromUniqueDic.OfficerData.Live2DObjID, "null") != 0)
						{
							RarePic2D.gameObject.SetActive(false);
							if (_resultLive2DObj != null)
							{
								_deleteL2DObj(_resultLive2DObj);
							}
							_resultLive2DObj = UnityEngine.Object.Instantiate(Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, fromUniqueDic.OfficerData.Live2DObjID) as UnityEngine.GameObject).GetComponent<L2DObject>();
							if (_resultLive2DObj != null)
							{
								ResultLive2DParent.SetActive(true);
								Live2DCamera[4].gameObject.SetActive(true);
								_resultLive2DObj.transform.SetParent(ResultLive2DParent.transform, false);
								_resultLive2DObj.CreateModel(Live2DCamera[4], 2.2f);
								_resultLive2DObj.RegistL2DClickCallback(_onClickLive2D);
							}
						}
						else
						{
							ResultLive2DParent.SetActive(false);
							object obj = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, fromUniqueDic.OfficerData.MaxIconID);
							if (obj != null)
							{
								RarePic2D.gameObject.SetActive(true);
								RarePic2D.texture = obj as UnityEngine.Texture;
							}
						}
					}
					else
					{
						NormalAnimation.gameObject.SetActive(true);
						AnimationBG.SetActive(true);
						SkipAllBtn.SetActive(true);
						NormalAnimeIcon.SetItem(fromUniqueDic.OfficerData);
					}
				}
			}
			else if (_receivedDrawResult[_processAnimeCount].goodsType == 3)
			{
				ItemAnimation.gameObject.SetActive(true);
				AnimationBG.SetActive(true);
				SkipAllBtn.SetActive(true);
				ItemAnimeIcon.SetItemInfo(_receivedDrawResult[_processAnimeCount].goodsID, (GoodsType)_receivedDrawResult[_processAnimeCount].goodsType, _receivedDrawResult[_processAnimeCount].goodsNum.ToString());
			}
			_processAnimeCount++;
		}
	}

	/// <summary>
	/// Only the CD case returns a meaningful value: the seconds left. For example, lastFreeDrawTime
	/// 1000 and RefreshInterval 30 give 1000 + 1800 = 2800, and at server time 2000 that leaves
	/// 800, so the state is CD. A RefreshInterval of -1 or below, or a RefreshLimit of 0, gives
	/// Close. A RefreshLimit of -1 means unlimited, and a lastFreeDrawTime of -1 means no cooldown
	/// applies.
	/// </summary>
	private double _checkFree(WarsDrawCfg data, PlayerDrawInfo info, out CheckDrawResultType result)
	{
		double num = 0.0;
		if (data.RefreshInterval == -1 || data.RefreshLimit == 0)
		{
			result = CheckDrawResultType.Close;
		}
		else if (data.RefreshInterval >= 0)
		{
			if (data.RefreshLimit == -1 || data.RefreshLimit > info.freeDrawnNum)
			{
				if (info.lastFreeDrawTime == -1)
				{
					result = ((data.RefreshLimit != -1) ? CheckDrawResultType.Ready : CheckDrawResultType.InfinityReady);
				}
				else
				{
					num = (double)info.lastFreeDrawTime + (double)data.RefreshInterval * 60.0 - MonoSingleton<TimeSystem>.Instance.GetServerTime();
					if (num > 0.0)
					{
						result = CheckDrawResultType.CD;
					}
					else
					{
						result = ((data.RefreshLimit != -1) ? CheckDrawResultType.Ready : CheckDrawResultType.InfinityReady);
					}
				}
			}
			else
			{
				result = CheckDrawResultType.OutOfTimes;
			}
		}
		else
		{
			result = CheckDrawResultType.Close;
		}
		return num;
	}

	/// <summary>
	/// Opens the confirm-buy panel only when the store config exists; otherwise it does nothing.
	/// </summary>
	private void _showBuyPaperUI(int storeGoodsID)
	{
		WarsStoreCfg fromUniqueDic = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsStoreCfg>(CfgType.WarsStore, storeGoodsID);
		if (fromUniqueDic != null)
		{
			UIManager.ins.GetCompByName<ConfirmBuyPanel>("ConfirmBuyPanel").Init(fromUniqueDic);
		}
	}

	/// <summary>
	/// If a string key is missing, TryGetValue leaves value null and that is written to the label.
	/// Listeners are added here once for the component's lifetime, independent of SetVisible.
	/// </summary>
	private void Awake()
	{
		string value;
		Wars_Values.stringsDic.TryGetValue(2238, out value);
		NormalTitle.text = value;
		Wars_Values.stringsDic.TryGetValue(2239, out value);
		PremiumTitle.text = value;
		Wars_Values.stringsDic.TryGetValue(1230, out value);
		NormalNew.text = value;
		Wars_Values.stringsDic.TryGetValue(1230, out value);
		PremiumNew.text = value;
		Wars_Values.stringsDic.TryGetValue(2259, out value);
		SkipText.text = value;
		_addNetworkEvent();
		_addDelegate();
	}

	/// <summary>
	/// Slots are filled in the dictionary's enumeration order, and filling stops once
	/// OfficerIconList is full. An officer missing from config logs an error but still uses up its
	/// slot, because num increments on every path. Each slot shows either a Live2D model, at the
	/// config's Scale, or the MaxIconID texture.
	/// </summary>
	private void Start()
	{
		if (_live2DObjList.Count < 4)
		{
			for (int i = _live2DObjList.Count; i < 4; i++)
			{
				_live2DObjList.Add(null);
			}
		}
		Dictionary<int, OfficerStorePicCfg> uniqueDic = Singleton<CfgMgr>.Instance.GetUniqueDic<OfficerStorePicCfg>(CfgType.OfficerStorePic);
		if (uniqueDic == null)
		{
			return;
		}
		int num = 0;
		foreach (KeyValuePair<int, OfficerStorePicCfg> item in uniqueDic)
		{
			if (num == OfficerIconList.Count)
			{
				break;
			}
			WarsOfficerCfg fromUniqueDic = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsOfficerCfg>(CfgType.WarsOfficer, item.Value.OfficerID);
			if (fromUniqueDic == null)
			{
				UnityEngine.Debug.LogError("can't find the officer!! ID: " + item.Value.OfficerID);
			}
			else if (string.Compare(fromUniqueDic.OfficerData.Live2DObjID, "null") != 0)
			{
				OfficerIconList[num].gameObject.SetActive(false);
				if (_live2DObjList[num] != null)
				{
					_deleteL2DObj(_live2DObjList[num]);
				}
				_live2DObjList[num] = UnityEngine.Object.Instantiate(Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, fromUniqueDic.OfficerData.Live2DObjID) as UnityEngine.GameObject).GetComponent<L2DObject>();
				if (_live2DObjList[num] != null)
				{
					Live2DParentList[num].SetActive(true);
					Live2DCamera[num].gameObject.SetActive(true);
					_live2DObjList[num].transform.SetParent(Live2DParentList[num].transform, false);
					_live2DObjList[num].CreateModel(Live2DCamera[num], item.Value.Scale);
				}
			}
			else
			{
				Live2DParentList[num].SetActive(false);
				object obj = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, fromUniqueDic.OfficerData.MaxIconID);
				if (obj != null)
				{
					OfficerIconList[num].gameObject.SetActive(true);
					OfficerIconList[num].texture = obj as UnityEngine.Texture;
				}
			}
			num++;
		}
	}

	/// <summary>
	/// The clocks are removed only if TimeSystem still exists, since it may already be gone at
	/// teardown. Both clocks are removed by ID, unlike in Reset.
	/// </summary>
	private void OnDestroy()
	{
		if (MonoSingleton<TimeSystem>.Instance != null)
		{
			if (_freeTimeClockID >= 0)
			{
				MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_freeTimeClockID);
			}
			if (_freeTimeClockID2 >= 0)
			{
				MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_freeTimeClockID2);
			}
		}
		_removeDelegate();
		_removeNetworkEvent();
	}
}
