/*
 * Drives one activity entry that pairs an email-binding form with three reward tiers.
 * SetMailBindRewardItem sorts the given rewards into slots by Counter 1, 2 and 3, fills their
 * icons and amounts, and sets the buttons from each reward's RewardState and the login's email
 * status. Bind validates the typed address and posts it to the login web server in a coroutine
 * with a timeout; closing any result box then locks Bind for 60 seconds through a TimeSystem
 * alarm. Claim buttons send reward requests, and state changes reported through a per-reward
 * callback refresh the buttons.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class MialBindRewardItem : MonoBehaviour
{
	public RawImage Act_Bg;

	public GameObject But1_NotCompleted;

	public GameObject But1_NotRewarded;

	public GameObject But1_AllowRewarded;

	public GameObject But1_IsRewarded;

	/// <summary>
	/// Item cells for tier 1. SetAllRewardsUI fills them only when their count equals the number of
	/// entries built for that reward.
	/// </summary>
	public List<ActivityRewardUI> reward1UIObjs = new List<ActivityRewardUI>();

	public ActivityRewardUI rewrad2UIObjs;

	public GameObject TogleButton2;

	/// <summary>
	/// Gou2 and Gou3 act like radio buttons: at most one is active, and that one picks the reward
	/// claimed by the second claim button.
	/// </summary>
	public GameObject Gou2;

	public ActivityRewardUI reward3UIObjs;

	public GameObject TogleButton3;

	public GameObject Gou3;

	public GameObject But2_NotCompleted;

	public GameObject But2_NotRewarded;

	public GameObject But2_AllowRewarded;

	public GameObject But2_IsRewarded;

	public InputField EamilInputField;

	public Text PlayerEmailText;

	public GameObject But_Bind;

	public GameObject ToggleBtn;

	/// <summary>
	/// This check mark's state chooses the option value sent with the bind request: 2 when active,
	/// 1 when not.
	/// </summary>
	public GameObject Gou;

	public GameObject URL;

	private Text URL_Text;

	private RectTransform URL_UderLine;

	private Activity activity;

	/// <summary>
	/// Reward slots filled by Counter value (1, 2, 3) in SetMailBindRewardItem. The button methods
	/// dereference all three.
	/// </summary>
	private ActivityReward reward1;

	private ActivityReward reward2;

	private ActivityReward reward3;

	private List<RewardUIInfo> rewardUIInfoList = new List<RewardUIInfo>();

	/// <summary>
	/// One list of display entries per reward, rebuilt by InitRewardUIInfoDic and read by
	/// SetAllRewardsUI.
	/// </summary>
	private Dictionary<ActivityReward, List<RewardUIInfo>> rewardUIInfoDic = new Dictionary<ActivityReward, List<RewardUIInfo>>();

	private List<ActivityReward> activityRewards = new List<ActivityReward>();

	/// <summary>
	/// Id of the pending cooldown alarm in TimeSystem, or -1 when none is registered.
	/// </summary>
	private int _clockID = -1;

	/// <summary>
	/// Alarm object reused for every cooldown. SetCDForMailBindBtn passes it by ref to TimeSystem.
	/// </summary>
	private TimeSystem.AlarmClock clock;

	private void Awake()
	{
		this.clock = new TimeSystem.AlarmClock();
		if (this.But_Bind != null)
		{
			UGUIListener.Get(this.But_Bind).onClick = new UGUIListener.VoidDelegate(this.OnBindBtnClick);
		}
		if (this.But1_AllowRewarded != null)
		{
			UGUIListener.Get(this.But1_AllowRewarded).onClick = new UGUIListener.VoidDelegate(this.OnButCick);
		}
		if (this.But2_AllowRewarded != null)
		{
			UGUIListener.Get(this.But2_AllowRewarded).onClick = new UGUIListener.VoidDelegate(this.OnButCick2);
		}
		if (this.ToggleBtn != null)
		{
			UGUIListener.Get(this.ToggleBtn).onClick = new UGUIListener.VoidDelegate(this.OnToggleBtnClick);
		}
		if (this.TogleButton2 != null)
		{
			UGUIListener.Get(this.TogleButton2).onClick = new UGUIListener.VoidDelegate(this.OnToggleBtnClick2);
		}
		if (this.TogleButton3 != null)
		{
			UGUIListener.Get(this.TogleButton3).onClick = new UGUIListener.VoidDelegate(this.OnToggleBtnClick3);
		}
		if (this.URL != null)
		{
			UGUIListener.Get(this.URL).onClick = new UGUIListener.VoidDelegate(this.OnURLClickEvent);
		}
		// Cached for SetURLUnderLine, which sizes the underline to match the link text.
		this.URL_UderLine = this.URL.transform.FindChild("UnderLine").GetComponent<RectTransform>();
		this.URL_Text = this.URL.transform.GetComponent<Text>();
	}

	private void OnDestroy()
	{
		// Drops a pending cooldown alarm so its callback cannot reach this destroyed component.
		// The instance check covers TimeSystem already being gone during teardown.
		if (this._clockID >= 0 && MonoSingleton<TimeSystem>.Instance != null)
		{
			MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(this._clockID);
			this._clockID = -1;
		}
		if (this.But_Bind != null)
		{
			UGUIListener.Get(this.But_Bind).onClick = null;
		}
		if (this.But1_AllowRewarded != null)
		{
			UGUIListener.Get(this.But1_AllowRewarded).onClick = null;
		}
		if (this.But2_AllowRewarded != null)
		{
			UGUIListener.Get(this.But2_AllowRewarded).onClick = null;
		}
		if (this.ToggleBtn != null)
		{
			UGUIListener.Get(this.ToggleBtn).onClick = null;
		}
		if (this.TogleButton2 != null)
		{
			UGUIListener.Get(this.TogleButton2).onClick = null;
		}
		if (this.TogleButton3 != null)
		{
			UGUIListener.Get(this.TogleButton3).onClick = null;
		}
		if (this.URL != null)
		{
			UGUIListener.Get(this.URL).onClick = null;
		}
	}

	private void OnURLClickEvent(GameObject obj)
	{
		// Chooses a link by the current language. Only CH, EN and JP have one, so for any other
		// language nothing opens.
		string empty = string.Empty;
		Language usedLanguage = Singleton<CommonFunc>.Instance.GetUsedLanguage();
		if (usedLanguage != Language.CH)
		{
			if (usedLanguage != Language.EN)
			{
				if (usedLanguage == Language.JP)
				{
					empty = "https://privacy.example/jp";
				}
			}
			else
			{
				empty = "https://privacy.example/";
			}
		}
		else
		{
			empty = "https://privacy.example/zh_tw";
		}
		if (!empty.Equals(string.Empty))
		{
			Application.OpenURL(empty);
		}
	}

	private void OnToggleBtnClick(GameObject obj)
	{
		// Flips the check mark that selects the option value sent by WebEmailBind.
		if (this.Gou.activeSelf)
		{
			this.Gou.SetActive(false);
		}
		else
		{
			this.Gou.SetActive(true);
		}
	}

	/// <summary>
	/// Bind handler used during the 60-second cooldown. It only shows an error message, so no
	/// request is sent.
	/// </summary>
	private void OnBindBtnClick2(GameObject obj)
	{
		MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5741]);
	}

	/// <summary>
	/// Empty input and input failing CheckEmailAdrFormat each get an error message. Only a valid
	/// format starts the request, with a 5-second timeout.
	/// </summary>
	private void OnBindBtnClick(GameObject obj)
	{
		string text = this.EamilInputField.text;
		if (text.Equals(string.Empty))
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5742]);
		}
		else if (this.CheckEmailAdrFormat(text))
		{
			base.StartCoroutine(this.WebEmailBind(5f, text));
		}
		else
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5743]);
		}
	}

	private IEnumerator WebEmailBind(float waitTime, string emailAdr)
	{
		// Masks the UI and shows the connecting box. Each outcome below disables the mask again,
		// either directly or inside the tip methods.
		UIMask.ins.SetEnable(true);
		MessageBoxType boxType = MessageBoxType.ConnectWeb;
		Singleton<CommonFunc>.Instance.ShowSendMsgBox(boxType);
		bool isPassTime = false;
		float beginTime = Time.realtimeSinceStartup;
		float endTime = beginTime;
		WWWForm mailBindForm = new WWWForm();
		mailBindForm.AddField("gameId", 31065);
		mailBindForm.AddField("userID", NetManager.loginInfo.userInfo.UserID);
		mailBindForm.AddField("email", emailAdr);
		int curOption;
		if (this.Gou.activeSelf)
		{
			curOption = 2;
		}
		else
		{
			curOption = 1;
		}
		mailBindForm.AddField("option", curOption);
		mailBindForm.AddField("locale", (int)Singleton<CommonFunc>.Instance.GetUsedLanguage());
		mailBindForm.AddField("expireTime", NetManager.loginInfo.expireTime);
		mailBindForm.AddField("certStr", NetManager.loginInfo.key);
		// Posted to the login server's bind endpoint together with the session's expiry and key
		// taken from the login info.
		string webMailBindUrl = GameSetting.ins.LoginWebUrl + "/account/applyBindEmail";
		using (WWW webMailBindWWW = new WWW(webMailBindUrl, mailBindForm))
		{
			// Polls once per frame. realtimeSinceStartup ignores time scale, so the timeout holds
			// even when game time is paused. With waitTime 5, a request still pending after 5 real
			// seconds is treated as a timeout.
			while (!webMailBindWWW.isDone)
			{
				yield return null;
				endTime = Time.realtimeSinceStartup;
				if (endTime - beginTime > waitTime)
				{
					isPassTime = true;
					break;
				}
			}
			// A timeout shows a tip; otherwise an HTTP error shows the disconnect tip and a
			// response body goes to DealWebMailBindResultInfo. In every case the ConnectWeb box
			// opened at the start is advanced with GotoNext.
			if (isPassTime)
			{
				this.WebConnectPassTimeTips();
				MessageBox.GotoNext(MessageBoxType.ConnectWeb);
			}
			else
			{
				if (webMailBindWWW.isDone)
				{
					if (webMailBindWWW.error != null)
					{
						this.WebDisconnectTips(webMailBindWWW.error);
					}
					else
					{
						UIMask.ins.SetEnable(false);
						string returnInfo = webMailBindWWW.text;
						this.DealWebMailBindResultInfo(returnInfo, emailAdr);
					}
				}
				MessageBox.GotoNext(MessageBoxType.ConnectWeb);
			}
		}
	}

	/// <summary>
	/// OK handler for every result box this class shows. It swaps Bind to OnBindBtnClick2 and
	/// starts the cooldown, so a success, a timeout and an error alike lock Bind for a minute.
	/// </summary>
	private bool OnMessageBoxOKEvent()
	{
		if (this.But_Bind != null)
		{
			UGUIListener.Get(this.But_Bind).onClick = new UGUIListener.VoidDelegate(this.OnBindBtnClick2);
		}
		this.SetCDForMailBindBtn();
		return true;
	}

	/// <summary>
	/// Removes any running alarm first, so repeated OK presses restart the countdown instead of
	/// stacking alarms. The new id then replaces _clockID.
	/// </summary>
	private void SetCDForMailBindBtn()
	{
		if (this._clockID >= 0)
		{
			MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(this._clockID);
		}
		if (this.clock == null)
		{
			this.clock = new TimeSystem.AlarmClock();
		}
		this.clock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
		// The alarm counts 60 seconds. TimeUpCallback restores the normal Bind handler and
		// RemoveAlarmCallback clears _clockID.
		this.clock.CountSeconds = 60.0;
		this.clock.TimeUpCallback = new TimeSystem.TimerDelegate(this._alarmCallBack);
		this.clock.RemoveAlarmCallback = new TimeSystem.RemoveTimerDelegate(this._removeClockCallBack);
		this._clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref this.clock);
	}

	/// <summary>
	/// Ends the cooldown by putting OnBindBtnClick back on Bind.
	/// </summary>
	private void _alarmCallBack(double timeLeft, object extraArg)
	{
		if (this.But_Bind != null)
		{
			UGUIListener.Get(this.But_Bind).onClick = new UGUIListener.VoidDelegate(this.OnBindBtnClick);
		}
	}

	/// <summary>
	/// Clears the id only if it is the alarm this component registered, so a callback for another
	/// id leaves the current one tracked.
	/// </summary>
	private void _removeClockCallBack(int id)
	{
		if (this._clockID == id)
		{
			this._clockID = -1;
		}
	}

	private void WebConnectPassTimeTips()
	{
		MessageBoxInfo messageBoxInfo = new MessageBoxInfo();
		messageBoxInfo.contentStr = Wars_Values.stringsDic[59];
		messageBoxInfo.okDelegate += new VoidDelegate(this.OnMessageBoxOKEvent);
		MessageBox.Show(messageBoxInfo);
		UIMask.ins.SetEnable(false);
	}

	private void WebDisconnectTips(string errorStr)
	{
		MessageBoxInfo messageBoxInfo = new MessageBoxInfo();
		messageBoxInfo.contentStr = Wars_Values.stringsDic[60];
		messageBoxInfo.okDelegate += new VoidDelegate(this.OnMessageBoxOKEvent);
		MessageBox.Show(messageBoxInfo);
		UIMask.ins.SetEnable(false);
	}

	/// <summary>
	/// Reads the integer "ret" from the JSON body. A value of 0 saves the email in the login info
	/// and shows a success box; other values go to WebMailBindException. If "ret" is absent,
	/// GetJsonInt has already shown a message and nothing else happens.
	/// </summary>
	private void DealWebMailBindResultInfo(string returnInfo, string emailAdr)
	{
		JsonData jsonData = JsonMapper.ToObject(returnInfo);
		int retvalue = -20000;
		if (!this.GetJsonInt(ref retvalue, jsonData, new string[]
		{
			"ret"
		}))
		{
			return;
		}
		if (retvalue == 0)
		{
			NetManager.loginInfo.userInfo.Email = emailAdr;
			MessageBoxInfo messageBoxInfo = new MessageBoxInfo();
			messageBoxInfo.contentStr = Wars_Values.stringsDic[5744];
			messageBoxInfo.okDelegate += new VoidDelegate(this.OnMessageBoxOKEvent);
			MessageBox.Show(messageBoxInfo);
		}
		else
		{
			this.WebMailBindException(retvalue);
		}
	}

	/// <summary>
	/// Only -3 and -4 have messages. Any other nonzero code shows no box, so in that case the
	/// cooldown is not started either.
	/// </summary>
	private void WebMailBindException(int retValue)
	{
		string empty = string.Empty;
		switch (retValue)
		{
		case -3:
			empty = Wars_Values.stringsDic[5743];
			break;
		case -4:
			empty = Wars_Values.stringsDic[5745];
			break;
		}
		if (!empty.Equals(string.Empty))
		{
			MessageBoxInfo messageBoxInfo = new MessageBoxInfo();
			messageBoxInfo.contentStr = empty;
			messageBoxInfo.okDelegate += new VoidDelegate(this.OnMessageBoxOKEvent);
			MessageBox.Show(messageBoxInfo);
		}
	}

	/// <summary>
	/// Walks itemNames as a key path from the root: ["ret"] on {"ret":-4} sets result to -4. A
	/// missing key shows a message box and returns false, leaving result unchanged. The final node
	/// is cast with LitJson's int conversion.
	/// </summary>
	private bool GetJsonInt(ref int result, JsonData data, params string[] itemNames)
	{
		JsonData jsonData = null;
		jsonData = data;
		for (int i = 0; i < itemNames.Length; i++)
		{
			if (jsonData.HasKey(itemNames[i]))
			{
				jsonData = jsonData[itemNames[i]];
			}
			else
			{
				string str = Wars_Values.stringsDic[54];
				Singleton<CommonFunc>.Instance.ShowMsgBox(str);
				return false;
			}
		}
		result = (int)jsonData;
		return true;
	}

	/// <summary>
	/// Accepts word-character runs joined by single '-', '_' or '.' before the '@', then a domain
	/// of word runs joined by '.' or '-', ending in one or more dot suffixes of 2 to 6 word
	/// characters. A local part with two dots in a row fails.
	/// </summary>
	private bool CheckEmailAdrFormat(string emailAdr)
	{
		bool flag = false;
		string pattern = "^\\w+([-_.]?\\w+)*@\\w+([\\.-]?\\w+)*(\\.\\w{2,6})+$";
		if (!Regex.IsMatch(emailAdr, pattern))
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		return flag;
	}

	/// <summary>
	/// Claims tier 1 by sending its Counter as text, and records its RewardID in the player data.
	/// Nothing is sent before an activity is set.
	/// </summary>
	private void OnButCick(GameObject ob)
	{
		if (this.activity != null)
		{
			Singleton<ServerEventMgr>.Instance.RequestGetActAward(this.activity.ActivityID, this.reward1.Counter.ToString(), this.activity.ActivityType);
			Wars_Values.p_data.curActivityItemChoiced_RewardID = this.reward1.RewardID;
		}
	}

	/// <summary>
	/// Claims whichever of tiers 2 and 3 is checked. With neither checked it shows error 5771 and
	/// sends nothing.
	/// </summary>
	private void OnButCick2(GameObject ob)
	{
		ActivityReward targetActReward = this.GetTargetActReward();
		if (this.activity != null)
		{
			if (targetActReward == null)
			{
				MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5771);
				return;
			}
			Singleton<ServerEventMgr>.Instance.RequestGetActAward(this.activity.ActivityID, targetActReward.Counter.ToString(), this.activity.ActivityType);
			Wars_Values.p_data.curActivityItemChoiced_RewardID = targetActReward.RewardID;
		}
	}

	private ActivityReward GetTargetActReward()
	{
		ActivityReward result = null;
		if (this.Gou2.activeSelf)
		{
			result = this.reward2;
		}
		else if (this.Gou3.activeSelf)
		{
			result = this.reward3;
		}
		return result;
	}

	/// <summary>
	/// Checking tier 2 unchecks tier 3. Clicking a checked box unchecks it, so both boxes can end
	/// up off.
	/// </summary>
	private void OnToggleBtnClick2(GameObject obj)
	{
		if (this.Gou2.activeSelf)
		{
			this.Gou2.SetActive(false);
		}
		else
		{
			this.Gou2.SetActive(true);
			this.Gou3.SetActive(false);
		}
	}

	private void OnToggleBtnClick3(GameObject obj)
	{
		if (this.Gou3.activeSelf)
		{
			this.Gou3.SetActive(false);
		}
		else
		{
			this.Gou3.SetActive(true);
			this.Gou2.SetActive(false);
		}
	}

	/// <summary>
	/// Keeps the first activity it receives; later calls only replace the reward list. Rewards
	/// whose Counter is not 1, 2 or 3 still get the state callback and UI entries, but no slot. The
	/// list must hold Counters 1, 2 and 3, because the button methods read all three slots.
	/// </summary>
	public void SetMailBindRewardItem(ref Activity curActivity, ref List<ActivityReward> actReawrdList)
	{
		if (this.activity == null)
		{
			this.activity = curActivity;
		}
		this.activityRewards = actReawrdList;
		for (int i = 0; i < this.activityRewards.Count; i++)
		{
			// Each reward reports its state changes back through ChangeRewardStateEvent2.
			this.activityRewards[i]._ChangeRewardStateEvent2 = new ActivityReward.ChangeRewardStateEvent2(this.ChangeRewardStateEvent2);
			int counter = this.activityRewards[i].Counter;
			if (counter != 1)
			{
				if (counter != 2)
				{
					if (counter == 3)
					{
						this.reward3 = this.activityRewards[i];
					}
				}
				else
				{
					this.reward2 = this.activityRewards[i];
				}
			}
			else
			{
				this.reward1 = this.activityRewards[i];
			}
		}
		this.Act_Bg.texture = (GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, this.activity.ActivityIcon) as Texture);
		// InitRewardUIInfoDic must run before SetAllRewardsUI, which reads the dictionary it
		// builds.
		this.InitRewardUIInfoDic();
		this.SetAllRewardsUI();
		this.SetReward1Button();
		this.SetReward2Button();
		this.SetEmailBindState();
		this.SetURLUnderLine();
	}

	/// <summary>
	/// Shows exactly one of the four tier-1 buttons, matching reward1's state. A state outside the
	/// four leaves the buttons as they were.
	/// </summary>
	private void SetReward1Button()
	{
		RewardState rewardState = this.reward1.RewardState;
		if (rewardState != RewardState.NotCompleted)
		{
			if (rewardState != RewardState.NotAwarded)
			{
				if (rewardState != RewardState.AllowRewared)
				{
					if (rewardState == RewardState.IsRewared)
					{
						this.But1_NotCompleted.SetActive(false);
						this.But1_NotRewarded.SetActive(false);
						this.But1_AllowRewarded.SetActive(false);
						this.But1_IsRewarded.SetActive(true);
					}
				}
				else
				{
					this.But1_NotCompleted.SetActive(false);
					this.But1_NotRewarded.SetActive(false);
					this.But1_AllowRewarded.SetActive(true);
					this.But1_IsRewarded.SetActive(false);
				}
			}
			else
			{
				this.But1_NotCompleted.SetActive(false);
				this.But1_NotRewarded.SetActive(true);
				this.But1_AllowRewarded.SetActive(false);
				this.But1_IsRewarded.SetActive(false);
			}
		}
		else
		{
			this.But1_NotCompleted.SetActive(true);
			this.But1_NotRewarded.SetActive(false);
			this.But1_AllowRewarded.SetActive(false);
			this.But1_IsRewarded.SetActive(false);
		}
	}

	/// <summary>
	/// Tiers 2 and 3 share one button set. The three checks run in order and the last match wins.
	/// Both NotCompleted shows NotCompleted; both AllowRewared shows the claim button and both
	/// check boxes; either IsRewared shows IsRewarded. Mixed cases, such as AllowRewared with
	/// NotCompleted, match none and leave the buttons unchanged. But2_NotRewarded is only ever
	/// turned off here.
	/// </summary>
	private void SetReward2Button()
	{
		if (this.reward2.RewardState == RewardState.NotCompleted && this.reward3.RewardState == RewardState.NotCompleted)
		{
			this.But2_NotCompleted.SetActive(true);
			this.But2_NotRewarded.SetActive(false);
			this.But2_AllowRewarded.SetActive(false);
			this.But2_IsRewarded.SetActive(false);
			this.TogleButton2.SetActive(false);
			this.TogleButton3.SetActive(false);
		}
		if (this.reward2.RewardState == RewardState.AllowRewared && this.reward3.RewardState == RewardState.AllowRewared)
		{
			this.But2_NotCompleted.SetActive(false);
			this.But2_NotRewarded.SetActive(false);
			this.But2_AllowRewarded.SetActive(true);
			this.But2_IsRewarded.SetActive(false);
			this.TogleButton2.SetActive(true);
			this.TogleButton3.SetActive(true);
		}
		if (this.reward2.RewardState == RewardState.IsRewared || this.reward3.RewardState == RewardState.IsRewared)
		{
			this.But2_NotCompleted.SetActive(false);
			this.But2_NotRewarded.SetActive(false);
			this.But2_AllowRewarded.SetActive(false);
			this.But2_IsRewarded.SetActive(true);
			this.TogleButton2.SetActive(false);
			this.TogleButton3.SetActive(false);
		}
	}

	/// <summary>
	/// Callback from a reward whose state changed. It does nothing once UIManager.ins is null.
	/// Otherwise it asks ActivityPanel to recheck this activity type, refreshes the button group
	/// owning the reward, then the email area. Any state past NotCompleted sets the email status to
	/// "1".
	/// </summary>
	private void ChangeRewardStateEvent2(ActivityReward curActReward)
	{
		if (UIManager.ins == null)
		{
			return;
		}
		if (ActivityPanel._ins != null)
		{
			ActivityPanel._ins.CheckSpecActIsRewarding(this.activity.ActivityType);
		}
		if (this.reward1 == curActReward)
		{
			this.SetReward1Button();
		}
		else if (this.reward2 == curActReward || this.reward3 == curActReward)
		{
			this.SetReward2Button();
		}
		this.SetEmailBindState();
		if (curActReward.RewardState != RewardState.NotCompleted)
		{
			NetManager.loginInfo.userInfo.EmailStatus = "1";
		}
	}

	/// <summary>
	/// Builds an underline of '_' characters as wide as the link text. With a 7-unit underscore and
	/// 100-unit text, 100/7 ≈ 14.3 rounds to 14, and the loop adds 13 to the first one.
	/// </summary>
	private void SetURLUnderLine()
	{
		Text component = this.URL_UderLine.GetComponent<Text>();
		component.text = "_";
		float preferredWidth = component.preferredWidth;
		this.URL_Text.text = Wars_Values.stringsDic[5751];
		float preferredWidth2 = this.URL_Text.preferredWidth;
		int num = (int)Mathf.Round(preferredWidth2 / preferredWidth);
		for (int i = 1; i < num; i++)
		{
			component.text += "_";
		}
	}

	/// <summary>
	/// A stored email with status "0", and no stored email at all, both show the input, Bind and a
	/// checked option box. Status "1" or "2" shows the masked stored email and hides the form. Any
	/// other status with a stored email leaves the display unchanged.
	/// </summary>
	private void SetEmailBindState()
	{
		if (NetManager.loginInfo.userInfo.Email != null && !NetManager.loginInfo.userInfo.Email.Equals(string.Empty))
		{
			if (NetManager.loginInfo.userInfo.EmailStatus.Equals("0"))
			{
				this.EamilInputField.gameObject.SetActive(true);
				this.PlayerEmailText.gameObject.SetActive(false);
				this.But_Bind.SetActive(true);
				this.ToggleBtn.transform.parent.gameObject.SetActive(true);
				this.Gou.SetActive(true);
			}
			else if (NetManager.loginInfo.userInfo.EmailStatus.Equals("1") || NetManager.loginInfo.userInfo.EmailStatus.Equals("2"))
			{
				this.EamilInputField.gameObject.SetActive(false);
				this.PlayerEmailText.gameObject.SetActive(true);
				this.But_Bind.SetActive(false);
				this.PlayerEmailText.text = this.DealWithPlayerEmail(NetManager.loginInfo.userInfo.Email);
				this.ToggleBtn.transform.parent.gameObject.SetActive(false);
			}
		}
		else
		{
			this.EamilInputField.gameObject.SetActive(true);
			this.PlayerEmailText.gameObject.SetActive(false);
			this.But_Bind.SetActive(true);
			this.ToggleBtn.transform.parent.gameObject.SetActive(true);
			this.Gou.SetActive(true);
		}
	}

	/// <summary>
	/// Expects an '@' in the address. Keeps the first and last character of the part before '@'
	/// with four asterisks between, and keeps the '@' and domain whole. A local part "abcd" becomes
	/// "a****d", and "a" becomes "a****a".
	/// </summary>
	private string DealWithPlayerEmail(string email)
	{
		string result = string.Empty;
		int num = email.IndexOf("@");
		string text = email.Substring(0, num);
		string text2 = text.Substring(0, 1);
		string text3 = text.Substring(text.Length - 1, 1);
		string text4 = text2 + "****" + text3;
		string text5 = email.Substring(num, email.Length - num);
		result = text4 + text5;
		return result;
	}

	/// <summary>
	/// Builds one entry list per reward. A reward already present as a key is skipped, so a
	/// repeated key is built only once.
	/// </summary>
	private void InitRewardUIInfoDic()
	{
		this.rewardUIInfoDic.Clear();
		for (int i = 0; i < this.activityRewards.Count; i++)
		{
			List<RewardUIInfo> list = null;
			if (!this.rewardUIInfoDic.TryGetValue(this.activityRewards[i], out list))
			{
				list = this.InitRewardUIInfoList2(this.activityRewards[i]);
				this.rewardUIInfoDic.Add(this.activityRewards[i], list);
			}
		}
	}

	/// <summary>
	/// Fills each tier's cells only when the sizes fit. Tier 1 needs as many entries as
	/// reward1UIObjs; tiers 2 and 3 need exactly one entry. Otherwise that tier's cells keep their
	/// previous content.
	/// </summary>
	private void SetAllRewardsUI()
	{
		foreach (ActivityReward current in this.rewardUIInfoDic.Keys)
		{
			if (current.Counter == 1)
			{
				if (this.reward1UIObjs.Count == this.rewardUIInfoDic[current].Count)
				{
					for (int i = 0; i < this.rewardUIInfoDic[current].Count; i++)
					{
						this.reward1UIObjs[i].SetRewardUI(this.rewardUIInfoDic[current][i]);
					}
				}
			}
			else if (current.Counter == 2)
			{
				if (this.rewardUIInfoDic[current].Count == 1)
				{
					this.rewrad2UIObjs.SetRewardUI(this.rewardUIInfoDic[current][0]);
				}
			}
			else if (current.Counter == 3 && this.rewardUIInfoDic[current].Count == 1)
			{
				this.reward3UIObjs.SetRewardUI(this.rewardUIInfoDic[current][0]);
			}
		}
	}

	/// <summary>
	/// Currency entries come first in the fixed order gold, silver, medal, oil, each only when
	/// nonzero, followed by one entry per item. Gold 100, oil 5 and two items yield four entries.
	/// </summary>
	private List<RewardUIInfo> InitRewardUIInfoList2(ActivityReward curActReward)
	{
		List<RewardUIInfo> list = new List<RewardUIInfo>();
		if (curActReward.GoldNum != 0)
		{
			list.Add(new RewardUIInfo
			{
				rewardType = RewardType.Gold,
				rewardNum = curActReward.GoldNum,
				reward = null
			});
		}
		if (curActReward.SilverNum != 0)
		{
			list.Add(new RewardUIInfo
			{
				rewardType = RewardType.Silver,
				rewardNum = curActReward.SilverNum,
				reward = null
			});
		}
		if (curActReward.MedalNum != 0)
		{
			list.Add(new RewardUIInfo
			{
				rewardType = RewardType.Medal,
				rewardNum = curActReward.MedalNum,
				reward = null
			});
		}
		if (curActReward.oilNum != 0)
		{
			list.Add(new RewardUIInfo
			{
				rewardType = RewardType.Oil,
				rewardNum = curActReward.oilNum,
				reward = null
			});
		}
		for (int i = 0; i < curActReward.RewardList.Count; i++)
		{
			list.Add(new RewardUIInfo
			{
				rewardType = RewardType.Item,
				rewardNum = curActReward.RewardList[i].RewardNum,
				reward = curActReward.RewardList[i]
			});
		}
		return list;
	}

	/// <summary>
	/// Returns the display name of an entry. Currency types map to fixed strings, items use their
	/// own RewardName, and any other type returns null.
	/// </summary>
	private string GetRewardName(RewardUIInfo curRewardUIInfo)
	{
		string result = null;
		RewardType rewardType = curRewardUIInfo.rewardType;
		if (rewardType != RewardType.Gold)
		{
			if (rewardType != RewardType.Silver)
			{
				if (rewardType != RewardType.Medal)
				{
					if (rewardType != RewardType.Oil)
					{
						if (rewardType == RewardType.Item)
						{
							result = curRewardUIInfo.reward.RewardName;
						}
					}
					else
					{
						result = Wars_Values.stringsDic[5574];
					}
				}
				else
				{
					result = Wars_Values.stringsDic[702];
				}
			}
			else
			{
				result = Wars_Values.stringsDic[2196];
			}
		}
		else
		{
			result = Wars_Values.stringsDic[2195];
		}
		return result;
	}
}
