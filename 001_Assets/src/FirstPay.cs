/*
 * Drives a first-top-up activity panel. It has a top-up reward and then three packages that unlock
 * one after another. SetFirstPayPanel maps reward 0 to the top-up and rewards 1 to 3 to the
 * packages. It normalizes their states so only the next unclaimed stage is buyable, then fills
 * each section and hooks a state-change handler on each reward. Each handler redraws its section
 * while the activity panel is active, unlocks the next package once its own reward is claimed, and
 * reruns the red-dot check. Clicks either request the top-up reward, open a purchase confirmation
 * when p_moneyG covers the price, or show an error message for locked stages.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class FirstPay : MonoBehaviour {

	public Text BuyTip;
	
	public RawImage FirstPay_Bg;
	
	public GameObject First_GrayBtn;
	public GameObject First_GreenBtn;
	public GameObject First_Purchased;
	/// <summary>
	/// Reward at index 1 of the activity's reward list, the package right after the top-up;
	/// P2Reward and P3Reward hold indices 2 and 3.
	/// </summary>
	private ActivityReward P1Reward;
	
	public GameObject Sceond_GrayBtn;
	public GameObject Sceond_GreenBtn;
	public GameObject Sceond_Purchased;
	private ActivityReward P2Reward;
	
	public Text Third_Name;
	public GameObject Third_GrayBtn;
	public GameObject Third_GreenBtn;
	public GameObject Third_Purchased;
	private ActivityReward P3Reward;
	
	
	public Text Gold_Num;
	public GameObject ChargeBtn;
	public GameObject RewardBtn;
	public GameObject Rewarded;
	
	/// <summary>
	/// Reward at index 0, the top-up reward; its state gates all three packages and the charge,
	/// claim and claimed widgets.
	/// </summary>
	private ActivityReward PayReward;


	/// <summary>
	/// Per-section display lists are cleared and rebuilt by InitRewardUIInfoList on every
	/// SetFirstPayPanel call; entry i is drawn into slot i of the matching GameObject list.
	/// </summary>
	private List<RewardUIInfo> rewardUIInfoListForFirst = new List<RewardUIInfo>();
	public List<GameObject> FisrtRewardObjList=new List<GameObject>();
	
	private List<RewardUIInfo> rewardUIInfoListForSecond=new List<RewardUIInfo>();
	public List<GameObject> SecondRewardObjList=new List<GameObject>();
	
	private List<RewardUIInfo> rewardUIInfoListForThird = new List<RewardUIInfo>();
	public List<GameObject> ThirdRewardObjList=new List<GameObject>();
	
	
	private List<RewardUIInfo> rewardUIInfoListForPay = new List<RewardUIInfo>();

	/// <summary>
	/// Set by SetFirstPayPanel; the reward-claim click and the confirm-buy path check it for null
	/// before using it.
	/// </summary>
	private Activity curAct;
	private List<ActivityReward> curActRewardList=new List<ActivityReward>();
	
	


	void Awake () 
	{
		AddDelegate();
	}
	
	void OnDestroy()
	{
		RemoveDelegate();
	}
	
	void AddDelegate()
	{
		// Handlers are bound once per instance here and set back to null in OnDestroy.
		UGUIListener.Get(ChargeBtn).onClick = OnPayBtnClickEvent;
		UGUIListener.Get(RewardBtn).onClick = OnRewardBtnClickEvent;
		UGUIListener.Get(First_GrayBtn).onClick = OnFirstGrayBtnClickEvent;
		UGUIListener.Get(First_GreenBtn).onClick  = OnFirstGreenBtnClickEvent;
		UGUIListener.Get(Sceond_GrayBtn).onClick = OnSecondGrayBtnClickEvent;
		UGUIListener.Get(Sceond_GreenBtn).onClick = OnSecondGreenBtnClickEvent;
		UGUIListener.Get(Third_GrayBtn).onClick = OnThirdGrayBtnClickEvent;
		UGUIListener.Get(Third_GreenBtn).onClick = OnThirdGreenBtnClickEvent;
	}
	
	void RemoveDelegate()
	{
		UGUIListener.Get(ChargeBtn).onClick = null;
		UGUIListener.Get(RewardBtn).onClick = null;
		UGUIListener.Get(First_GrayBtn).onClick = null;
		UGUIListener.Get(First_GreenBtn).onClick  = null;
		UGUIListener.Get(Sceond_GrayBtn).onClick = null;
		UGUIListener.Get(Sceond_GreenBtn).onClick = null;
		UGUIListener.Get(Third_GrayBtn).onClick = null;
		UGUIListener.Get(Third_GreenBtn).onClick = null;
	}
	
	//首充按钮事件(未完成成状态)
	
	
	void OnPayBtnClickEvent(GameObject obj)
	{
		// Sends the player to the store panel's quick top-up, passing the activity panel and true.
		ActivityPanel ap = UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel");
		UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").FastBuyGold(ap, true);
	}
	
	void OnRewardBtnClickEvent(GameObject obj)
	{
		//向服务器请求可领取的首充豪礼
		if (curAct != null)
		{
			// The claim request identifies the reward by its Counter as a string, and the chosen
			// RewardID is also stored in shared player data.
			Singleton<ServerEventMgr>.Instance.RequestGetActAward(curAct.ActivityID, PayReward.Counter.ToString(),
			                                                      curAct.ActivityType);
			Wars_Values.p_data.curActivityItemChoiced_RewardID=PayReward.RewardID;
		}
		
	}


	//第一个礼包按钮事件
	
	void OnFirstGrayBtnClickEvent(GameObject obj)	//未达成状态
	{
		// The gray first-package button only reacts while the top-up is NotCompleted, showing
		// message 5713; in any other state the click does nothing.
		if (PayReward.RewardState==RewardState.NotCompleted) 
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5713);
			return;
		}
	}
	
	
	void OnFirstGreenBtnClickEvent(GameObject obj)	//可达成状态下，点击确认购买
	{
		// Green buttons are only shown in AllowRewared, so they go straight to the price check.
		ShowSecondPayPanel(ref P1Reward);
	}
	
	
	//第二个礼包按钮事件
	
	void OnSecondGrayBtnClickEvent(GameObject obj)	//未达成状态
	{
		if (PayReward.RewardState==RewardState.NotCompleted) 
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5713);
			return;
		}
		// With the top-up done, the second package stays locked until the first is IsRewared;
		// NotCompleted or AllowRewared there shows message 5714.
		if (P1Reward.RewardState==RewardState.NotCompleted||
		    P1Reward.RewardState==RewardState.AllowRewared) 
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5714);
			return;
		}
	}
	
	
	void OnSecondGreenBtnClickEvent(GameObject obj)	//可达成状态
	{
		ShowSecondPayPanel(ref P2Reward);
	}
	
	
	//第三个礼包按钮事件
	
	void OnThirdGrayBtnClickEvent(GameObject obj)	//未达成状态
	{
		if (PayReward.RewardState==RewardState.NotCompleted) 
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5713);
			return;
		}
		// Same chain one step later: the third package waits until the second package is
		// IsRewared.
		if (P2Reward.RewardState==RewardState.NotCompleted||
		    P2Reward.RewardState==RewardState.AllowRewared) 
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5714);
			return;
		}
	}
	
	
	void OnThirdGreenBtnClickEvent(GameObject obj)	//可达成状态
	{
		ShowSecondPayPanel(ref P3Reward);
	}
	

	void ShowSecondPayPanel(ref ActivityReward curActReward)
	{
		// The first integer parsed from RewardID is the price, the same number printed on the
		// package buttons. E.g. price 300 with p_moneyG 250 opens the go-to-store check panel.
		// With p_moneyG 300 or more, the confirm-buy panel opens with this activity and reward.
		List<int> intStringTemps = ActivityReward.ParseRewardID(curActReward.RewardID, RewardIDType.IntType);
		int buyNum=intStringTemps[0];
		if(Wars_Values.p_data.p_moneyG >= buyNum)
		{
			if(curAct != null)
			{
				ActivityPanel._ins.activityConfirmBuyPanel.ShowActConfirmBuyPanel(ref curAct,ref curActReward);
			}
		}
		else
		{
			UIManager.ins.SetUIVisible<GoToStoreCheckPanel>("ActivityGoToStoreCheckPanel", true);
		}
	}
	
	
	//外部数据显示过来
	public void SetFirstPayPanel(ref Activity curActivity)
	{
		// Precondition: the activity's reward list has at least four entries, otherwise the index
		// reads below throw.
		curAct=curActivity;
		curActRewardList=curActivity.ActivityRewardList;
		PayReward=curActRewardList[0];
		P1Reward=curActRewardList[1];
		P2Reward=curActRewardList[2];
		P3Reward=curActRewardList[3];
		//点击了一次首充按钮
		if (PayReward.RewardState==RewardState.IsRewared) 
		{
			//点击了一次按钮B
			if(P1Reward.RewardState==RewardState.IsRewared)
			{
				//点击了一次按钮C
				if(P2Reward.RewardState==RewardState.IsRewared){
					//点击了一次按钮D
					if (P3Reward.RewardState==RewardState.IsRewared) 
					{
					}
					else
					{
						// Top-up and first two packages claimed: the third becomes buyable unless
						// it is already claimed.
						P3Reward.RewardState=RewardState.AllowRewared;
					}
				}
				else
				{
					// Top-up and first package claimed: the second becomes buyable and the third
					// is locked, whatever states they arrived with.
					P2Reward.RewardState=RewardState.AllowRewared;
					P3Reward.RewardState=RewardState.NotCompleted;
				}
			}
			else
			{
				// Top-up claimed but first package not: the first becomes buyable and the later
				// two are locked.
				P1Reward.RewardState=RewardState.AllowRewared;
					P2Reward.RewardState=RewardState.NotCompleted;
					P3Reward.RewardState=RewardState.NotCompleted;
			}
		}
		else
		{
			// Top-up not claimed: all three packages are forced to NotCompleted, which keeps their
			// gray buttons showing.
			P1Reward.RewardState=RewardState.NotCompleted;
			P2Reward.RewardState=RewardState.NotCompleted;
			P3Reward.RewardState=RewardState.NotCompleted;
		}
		



		
		FirstPay_Bg.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.None,curAct.ActivityIcon) as Texture;
		// BuyTip shows string 5716 only while the top-up is NotCompleted; any other top-up state
		// hides it.
		if (PayReward.RewardState!=RewardState.NotCompleted)
		{
			if (BuyTip.gameObject!=null) 
			{
				BuyTip.gameObject.SetActive(false);
			}
			
		}
		else
		{
			if (BuyTip.gameObject!=null) 
			{
				BuyTip.gameObject.SetActive(true);
			}
			BuyTip.text=Wars_Values.stringsDic[5716];
		}
		
		
		
		// Sections are filled only after the normalization above, so each button set reflects the
		// unlock chain.
		InitFisrtPay();
		InitFirstPackage();
		InitSecondPackage();
		InitThirdPackage();
	}
	
	
	void InitFisrtPay()
	{
		InitRewardUIInfoList(ref rewardUIInfoListForPay, ref PayReward);
		RewardUIInfo gold = null;
		// Only a gold entry feeds Gold_Num; if the top-up has no gold, the label keeps its
		// previous text.
		gold = rewardUIInfoListForPay.Find(t=>t.rewardType == RewardType.Gold);
		if (gold != null) {
			Gold_Num.text = gold.rewardNum.ToString();
		}
		
		SetFirstPayButs();
		
		// Assignment replaces any handler previously set on this reward, so the most recent
		// SetFirstPayPanel call owns its state changes.
		PayReward._ChangeRewardStateEvent = OnPayRewardStateChangeEvent;
		
	}
	
	private void OnPayRewardStateChangeEvent()
	{
		// State changes are ignored while there is no UIManager or the activity panel is hidden;
		// the next SetFirstPayPanel call redraws from the current states.
		if (UIManager.ins == null)
		{
			return;
		}
		if (!UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").gameObject.activeSelf)
		{
			return;
		}
		SetFirstPayButs();
		if (PayReward.RewardState!=RewardState.NotCompleted) 
		{
			if (BuyTip.gameObject!=null) 
			{
				BuyTip.gameObject.SetActive(false);
			}
		}
		// Claiming the top-up unlocks the first package; this handler does not redraw the first
		// package's buttons itself.
		if (PayReward.RewardState==RewardState.IsRewared) 
		{
			P1Reward.RewardState=RewardState.AllowRewared;
		}
		//此方法用于判断是否在首页显示红点
		if (ActivityPanel._ins != null)
		{
			// Rechecks whether this activity type still has something to claim, for the red dot on
			// the home page.
			ActivityPanel._ins.CheckSpecActIsRewarding(curAct.ActivityType);
		}
	}
	
	void SetFirstPayButs()
	{
		// NotAwarded is shown like IsRewared, as already claimed; a state outside these four
		// leaves all three widgets as they were.
		if (curActRewardList[0].RewardState== RewardState.NotCompleted) {
			ChargeBtn.SetActive(true);
			RewardBtn.SetActive(false);
			Rewarded.SetActive(false);
		}else if (curActRewardList[0].RewardState== RewardState.AllowRewared) {
			
			ChargeBtn.SetActive(false);
			RewardBtn.SetActive(true);
			Rewarded.SetActive(false);
		}else if (curActRewardList[0].RewardState== RewardState.IsRewared||
		          curActRewardList[0].RewardState== RewardState.NotAwarded) {
			
			
			ChargeBtn.SetActive(false);
			RewardBtn.SetActive(false);
			Rewarded.SetActive(true);
		}
	}
	
	
	void InitFirstPackage()
	{
		InitRewardUIInfoList(ref rewardUIInfoListForFirst, ref P1Reward);
		//遍历UIInfo布置UI
		for (int i = 0; i < rewardUIInfoListForFirst.Count; i++) {
			GameObject tempObj=FisrtRewardObjList[i];
			tempObj.GetComponent<ActivityRewardUI>().SetRewardUI(rewardUIInfoListForFirst[i]);
		}
		
		SetFirstPackageButs();
		
		P1Reward._ChangeRewardStateEvent = OnP1RewardStateChangeEvent;
		
		
	}
	
	void OnP1RewardStateChangeEvent()
	{
		if (UIManager.ins == null)
		{
			return;
		}
		if (!UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").gameObject.activeSelf)
		{
			return;
		}
		SetFirstPackageButs();
		// Claiming the first package unlocks the second.
		if (P1Reward.RewardState==RewardState.IsRewared) 
		{
			P2Reward.RewardState=RewardState.AllowRewared;
		}
		//此方法用于判断是否在首页显示红点
		if (ActivityPanel._ins != null)
		{
			ActivityPanel._ins.CheckSpecActIsRewarding(curAct.ActivityType);
		}
	}
	
	void SetFirstPackageButs()
	{
		// The price s is written on whichever of the gray or green button is shown, through its
		// child named Text; the claimed state shows no price.
		List<int> intStringTemps = ActivityReward.ParseRewardID(curActRewardList[1].RewardID, RewardIDType.IntType);
		string s=intStringTemps[0].ToString();
		if (First_GrayBtn==null||First_GreenBtn==null||First_Purchased==null) 
		{
			return;
		}
		if (curActRewardList[1].RewardState== RewardState.NotCompleted) {
			First_GrayBtn.SetActive(true);
			
			First_GrayBtn.transform.FindChild ("Text").GetComponent<Text>().text=s;
			First_GreenBtn.SetActive(false);
			First_Purchased.SetActive(false);
		}else if (curActRewardList[1].RewardState== RewardState.AllowRewared) {
			
			First_GrayBtn.SetActive(false);
			First_GreenBtn.SetActive(true);
			
			First_GreenBtn.transform.FindChild ("Text").GetComponent<Text>().text=s;
			First_Purchased.SetActive(false);
		}
		else if (curActRewardList[1].RewardState== RewardState.IsRewared||
		         curActRewardList[1].RewardState== RewardState.NotAwarded) {
			
			First_GrayBtn.SetActive(false);
			First_GreenBtn.SetActive(false);
			First_Purchased.SetActive(true);
		}
		
	}

	void InitSecondPackage()
	{
		InitRewardUIInfoList(ref rewardUIInfoListForSecond, ref P2Reward);
		//遍历UIInfo布置UI
		for (int i = 0; i < rewardUIInfoListForSecond.Count; i++) {
			GameObject tempObj=SecondRewardObjList[i];
			tempObj.GetComponent<ActivityRewardUI>().SetRewardUI(rewardUIInfoListForSecond[i]);
			
			
		}
		
		SetSecondPackageButs();
		
		P2Reward._ChangeRewardStateEvent = OnP2RewardStateChangeEvent;
		
	}
	
	void OnP2RewardStateChangeEvent()
	{
		if (UIManager.ins == null)
		{
			return;
		}
		if (!UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").gameObject.activeSelf)
		{
			return;
		}
		SetSecondPackageButs();
		// Claiming the second package unlocks the third.
		if (P2Reward.RewardState==RewardState.IsRewared) 
		{
			P3Reward.RewardState=RewardState.AllowRewared;
		}
		//此方法用于判断是否在首页显示红点
		if (ActivityPanel._ins != null)
		{
			ActivityPanel._ins.CheckSpecActIsRewarding(curAct.ActivityType);
		}
	}
	
	void SetSecondPackageButs()
	{
		List<int> intStringTemps = ActivityReward.ParseRewardID(curActRewardList[2].RewardID, RewardIDType.IntType);
		string s=intStringTemps[0].ToString();
		if (Sceond_GrayBtn==null||Sceond_GreenBtn==null||Sceond_Purchased==null) 
		{
			return;
		}
		if (curActRewardList[2].RewardState== RewardState.NotCompleted) {
			Sceond_GrayBtn.SetActive(true);
			Sceond_GrayBtn.transform.FindChild ("Text").GetComponent<Text>().text=s;
			Sceond_GreenBtn.SetActive(false);
			Sceond_Purchased.SetActive(false);
		}else if (curActRewardList[2].RewardState== RewardState.AllowRewared) {
			Sceond_GrayBtn.SetActive(false);
			Sceond_GreenBtn.SetActive(true);
			Sceond_GreenBtn.transform.FindChild ("Text").GetComponent<Text>().text=s;
			Sceond_Purchased.SetActive(false);
		}
		else if (curActRewardList[2].RewardState== RewardState.IsRewared||
		         curActRewardList[2].RewardState== RewardState.NotAwarded)
		{
			Sceond_GrayBtn.SetActive(false);
			Sceond_GreenBtn.SetActive(false);
			Sceond_Purchased.SetActive(true);
		}
		
	}
	
	void InitThirdPackage()
	{
		InitRewardUIInfoList(ref rewardUIInfoListForThird, ref P3Reward);
		// The third package shows a name only when it holds exactly one entry; with any other
		// count Third_Name keeps its previous text.
		if (rewardUIInfoListForThird.Count==1) 
		{
			Third_Name.text=rewardUIInfoListForThird[0].reward.RewardName;
		}
		
		SetThirdPackageButs();
		
		P3Reward._ChangeRewardStateEvent = OnP3RewardStateChangeEvent;
		
		
	}
	
	void OnP3RewardStateChangeEvent()
	{
		if (UIManager.ins == null)
		{
			return;
		}
		if (!UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").gameObject.activeSelf)
		{
			return;
		}
		SetThirdPackageButs();
		// Once the last package is claimed, the activity panel is set visible again.
		if (P3Reward.RewardState==RewardState.IsRewared) 
		{
			UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").SetVisible(true);
		}
		//此方法用于判断是否在首页显示红点
		if (ActivityPanel._ins != null)
		{
			ActivityPanel._ins.CheckSpecActIsRewarding(curAct.ActivityType);
		}
	}
	
	void SetThirdPackageButs()
	{
		List<int> intStringTemps = ActivityReward.ParseRewardID(curActRewardList[3].RewardID, RewardIDType.IntType);
		string s=intStringTemps[0].ToString();
		if (Third_GrayBtn==null||Third_GreenBtn==null||Third_Purchased==null) 
		{
			return;
		}
		if (curActRewardList[3].RewardState== RewardState.NotCompleted) {
			Third_GrayBtn.SetActive(true);
			Third_GrayBtn.transform.FindChild ("Text").GetComponent<Text>().text=s;
			Third_GreenBtn.SetActive(false);
			Third_Purchased.SetActive(false);
		}else if (curActRewardList[3].RewardState== RewardState.AllowRewared) {
			Third_GrayBtn.SetActive(false);
			Third_GreenBtn.SetActive(true);
			Third_GreenBtn.transform.FindChild ("Text").GetComponent<Text>().text=s;
			Third_Purchased.SetActive(false);
		}
		else if (curActRewardList[3].RewardState== RewardState.IsRewared||
		         curActRewardList[3].RewardState== RewardState.NotAwarded) {
			
			Third_GrayBtn.SetActive(false);
			Third_GreenBtn.SetActive(false);
			Third_Purchased.SetActive(true);
		}
		
	}
	
	
	void InitRewardUIInfoList(ref List<RewardUIInfo> curRewardUIInfoList,ref ActivityReward curActReward) {
		//此方法旨在清空或构建一个用于绘制礼包列表的UIInfo数据列表
		curRewardUIInfoList.Clear();
		// Entries are added in a fixed order: gold, silver, medal, oil, then each item in
		// RewardList, and zero amounts are skipped. E.g. GoldNum 100, SilverNum 0 and two items
		// give three entries: gold, item, item.
		if (curActReward.GoldNum != 0) {
			RewardUIInfo reward = new RewardUIInfo();
			reward.rewardType = RewardType.Gold;
			reward.rewardNum = curActReward.GoldNum;
			reward.reward = null;
			curRewardUIInfoList.Add(reward);
		}
		if (curActReward.SilverNum != 0) {
			RewardUIInfo reward = new RewardUIInfo();
			reward.rewardType = RewardType.Silver;
			reward.rewardNum = curActReward.SilverNum;
			reward.reward = null;
			curRewardUIInfoList.Add(reward);
		}
		if (curActReward.MedalNum != 0) {
			RewardUIInfo reward = new RewardUIInfo();
			reward.rewardType = RewardType.Medal;
			reward.rewardNum = curActReward.MedalNum;
			reward.reward = null;
			curRewardUIInfoList.Add(reward);
		}
		if (curActReward.oilNum != 0) {
			RewardUIInfo reward = new RewardUIInfo();
			reward.rewardType = RewardType.Oil;
			reward.rewardNum = curActReward.oilNum;
			reward.reward = null;
			curRewardUIInfoList.Add(reward);
		}
		// Item entries keep a reference to their source reward, so its RewardName can be read
		// later, as InitThirdPackage does.
		for (int i = 0; i < curActReward.RewardList.Count; i++) {
			RewardUIInfo reward = new RewardUIInfo();
			reward.rewardType = RewardType.Item;
			reward.rewardNum = curActReward.RewardList[i].RewardNum;
			reward.reward = curActReward.RewardList[i];
			curRewardUIInfoList.Add(reward);
		}
		
	}
	
}
