/*
 * Draws one activity reward card: its icon, a set of reward slots and one of three action buttons.
 * SetFirstRewardItem stores the activity and reward, rebuilds the display list, picks a slot
 * layout by entry count, sets the buttons and hooks the reward's state-change handler.
 * isFirstReward selects one of two button schemes. The top-up scheme shows a top-up or claim
 * button; the purchase scheme shows a buy button with a price label. When the reward's state
 * changes while the activity panel is active, the buttons are redrawn. A claim then makes the
 * activity panel rebuild its first-pay item, and the red-dot check runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class FirstRewardItem : MonoBehaviour {

	public RawImage RewardIcon;

	public GameObject But_FirstPay;
	public GameObject But_GetReward;
	public GameObject But_Pay;
	
	//两个礼物和下面四个都是道具系统中可以使用用于绘制UI的数据结构：UIInfo
	private Activity activity;
	private ActivityReward activityReward;	//用于绘制Item
	
	private List<RewardUIInfo> rewardUIInfoList = new List<RewardUIInfo>();
	/// <summary>
	/// Slot layouts for one, two, three, and four or more entries; SetRewardsUI points
	/// rewardUIObjList at one of them.
	/// </summary>
	public List<ActivityRewardUI> rewardUIObjList1 = new List<ActivityRewardUI>();

	public List<ActivityRewardUI> rewardUIObjList2 = new List<ActivityRewardUI>();

	public List<ActivityRewardUI> rewardUIObjList3 = new List<ActivityRewardUI>();


	public List<ActivityRewardUI> rewardUIObjList4 = new List<ActivityRewardUI>();
	[HideInInspector] public List<ActivityRewardUI> rewardUIObjList = new List<ActivityRewardUI>();
	
	/// <summary>
	/// Kept so the state-change handler redraws with the same button scheme as the initial setup.
	/// </summary>
	private bool isFirstReward;

	void Awake()
	{
		// Each button is optional; a missing one is neither bound here nor cleared in OnDestroy.
		if(But_FirstPay != null)
			UGUIListener.Get(But_FirstPay).onClick = OnFirstPayClick;

		if(But_GetReward != null)
			UGUIListener.Get(But_GetReward).onClick = OnGetRewardButClick;

		if(But_Pay != null)
			UGUIListener.Get(But_Pay).onClick = OnPayButClick;
	}

	void OnDestroy()
	{
		if(But_FirstPay != null)
		UGUIListener.Get(But_FirstPay).onClick = null;

		if(But_GetReward != null)
		UGUIListener.Get(But_GetReward).onClick = null;

		if(But_Pay != null)
		UGUIListener.Get(But_Pay).onClick = null;
	}

	void OnFirstPayClick(GameObject ob)
	{
		ActivityPanel ap = UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel");
		UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").FastBuyGold(ap, true);
	}

	void OnGetRewardButClick(GameObject ob)
	{
		if(activity != null)
		{
			// The claim request sends the reward's Counter as a string and records its RewardID in
			// shared player data.
			Singleton<ServerEventMgr>.Instance.RequestGetActAward(activity.ActivityID, activityReward.Counter.ToString(), activity.ActivityType);
			Wars_Values.p_data.curActivityItemChoiced_RewardID = activityReward.RewardID;
		}
	}

	void OnPayButClick(GameObject ob)
	{
		// The first integer of RewardID is the price. If p_moneyG is at least that, the
		// confirm-buy panel opens; otherwise the store's quick top-up opens.
		List<int> intStringTemps = ActivityReward.ParseRewardID(activityReward.RewardID, RewardIDType.IntType);
		if(Wars_Values.p_data.p_moneyG >= intStringTemps[0])
		{
			if(activity != null)
			{
				ActivityPanel._ins.activityConfirmBuyPanel.ShowActConfirmBuyPanel(ref activity, ref activityReward);
			}
		}
		else
		{
			ActivityPanel ap = UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel");
			UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").FastBuyGold(ap, true);
		}
	}

	public void SetFirstRewardItem(ref Activity curActivity, ref ActivityReward curActReward, bool isFirstReward)
	{
		gameObject.SetActive(true);
		activity = curActivity;
		activityReward = curActReward;
		this.isFirstReward = isFirstReward;
		RewardIcon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.None,activityReward.Icon2) as Texture;

		InitRewardUIInfoList();
		SetRewardsUI();
		SetButton(isFirstReward);

		// Assignment replaces any earlier handler on this reward, so the card most recently set up
		// for it receives its state changes.
		activityReward._ChangeRewardStateEvent = ChangeRewardStateEvent;
	}

	void InitRewardUIInfoList()
	{
		rewardUIInfoList.Clear();
		// Same order as the panel version: gold, silver, medal, oil, then items, with zero amounts
		// skipped.
		if (activityReward.GoldNum != 0) {
			RewardUIInfo reward = new RewardUIInfo();
			reward.rewardType = RewardType.Gold;
			reward.rewardNum = activityReward.GoldNum;
			reward.reward = null;
			rewardUIInfoList.Add(reward);
		}
		if (activityReward.SilverNum != 0) {
			RewardUIInfo reward = new RewardUIInfo();
			reward.rewardType = RewardType.Silver;
			reward.rewardNum = activityReward.SilverNum;
			reward.reward = null;
			rewardUIInfoList.Add(reward);
		}
		if (activityReward.MedalNum != 0) {
			RewardUIInfo reward = new RewardUIInfo();
			reward.rewardType = RewardType.Medal;
			reward.rewardNum = activityReward.MedalNum;
			reward.reward = null;
			rewardUIInfoList.Add(reward);
		}
		if (activityReward.oilNum != 0) {
			RewardUIInfo reward = new RewardUIInfo();
			reward.rewardType = RewardType.Oil;
			reward.rewardNum = activityReward.oilNum;
			reward.reward = null;
			rewardUIInfoList.Add(reward);
		}
		for (int i = 0; i < activityReward.RewardList.Count; i++) {
			RewardUIInfo reward = new RewardUIInfo();
			reward.rewardType = RewardType.Item;
			reward.rewardNum = activityReward.RewardList[i].RewardNum;
			reward.reward = activityReward.RewardList[i];
			rewardUIInfoList.Add(reward);
		}
	}

	void SetRewardsUI()
	{
		ResetRewardObjs();
		// The layout is chosen by entry count; zero entries or more than four fall to
		// rewardUIObjList4. The loop stops at the shorter list, so e.g. six entries into four
		// slots draw only the first four.
		switch (rewardUIInfoList.Count) {
		case 1:
			rewardUIObjList = rewardUIObjList1;
			break;
		case 2: 
			rewardUIObjList = rewardUIObjList2;
			break;
		case 3:
			rewardUIObjList = rewardUIObjList3;
			break;
		case 4:
		default:
			rewardUIObjList = rewardUIObjList4;
			break;
		}

		//遍历UIInfo布置UI
		for (int i = 0; i < rewardUIInfoList.Count && i < rewardUIObjList.Count; i++)
		{
			rewardUIObjList[i].SetRewardUI(rewardUIInfoList[i]);
		}
	}

	void ResetRewardObjs()
	{
		// Every slot in all four layouts is deactivated before one layout is filled, so a layout
		// used for a previous count does not stay visible.
		for (int i = 0; i < rewardUIObjList1.Count; i++)
		{
			if (rewardUIObjList1[i].transform.gameObject.activeSelf)
			{
				rewardUIObjList1[i].transform.gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < rewardUIObjList2.Count; i++)
		{
			if (rewardUIObjList2[i].transform.gameObject.activeSelf)
			{
				rewardUIObjList2[i].transform.gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < rewardUIObjList3.Count; i++)
		{
			if (rewardUIObjList3[i].transform.gameObject.activeSelf)
			{
				rewardUIObjList3[i].transform.gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < rewardUIObjList4.Count; i++)
		{
			if (rewardUIObjList4[i].transform.gameObject.activeSelf)
			{
				rewardUIObjList4[i].transform.gameObject.SetActive(false);
			}
		}
 
	}

	/**
	 * set button by Activity Type
	 * firstReward
	 *  NotCompleted:显示首充按钮
	 *  NotAwarded:显示首充按钮
	 *  AllowRewared:显示领取按钮
	 *  IsRewared:隐藏所有按钮
	 * not firstReward
	 *  NotCompleted:显示购买按钮
	 *  NotAwarded:显示购买按钮
	 *  AllowRewared:显示购买按钮
	 *  IsRewared:隐藏所有按钮
	 */
	void SetButton(bool isFirstReward)
	{
		if (isFirstReward)
		{
			switch (activityReward.RewardState)
			{
			case RewardState.NotCompleted:
				But_FirstPay.SetActive(true);
				But_GetReward.SetActive(false);
				But_Pay.SetActive(false);
				break;
			case RewardState.NotAwarded:
				But_FirstPay.SetActive(true);
				But_GetReward.SetActive(false);
				But_Pay.SetActive(false);
				break;
			case RewardState.AllowRewared:
				But_FirstPay.SetActive(false);
				But_GetReward.SetActive(true);
				But_Pay.SetActive(false);
				break;
			case RewardState.IsRewared:
				But_FirstPay.SetActive(false);
				But_GetReward.SetActive(false);
				But_Pay.SetActive(false);
				break;
			}
		}
		else
		{
			switch (activityReward.RewardState)
			{
			case RewardState.NotCompleted:
				But_FirstPay.SetActive(false);
				But_GetReward.SetActive(false);
				But_Pay.SetActive(true);
				break;
			case RewardState.NotAwarded:
				But_FirstPay.SetActive(false);
				But_GetReward.SetActive(false);
				But_Pay.SetActive(true);
				break;
			case RewardState.AllowRewared:
				But_FirstPay.SetActive(false);
				But_GetReward.SetActive(false);
				But_Pay.SetActive(true);
				break;
			case RewardState.IsRewared:
				But_FirstPay.SetActive(false);
				But_GetReward.SetActive(false);
				But_Pay.SetActive(false);
				break;
			}
		}

		// Whenever the buy button ends up active, its label is rebuilt as string 5566, then the
		// parsed price, then string 5567.
		if (But_Pay.activeSelf)
		{
			List<int> intStringTemps = ActivityReward.ParseRewardID(activityReward.RewardID, RewardIDType.IntType);
			string sss = Wars_Values.stringsDic[5566] + intStringTemps[0].ToString() + Wars_Values.stringsDic[5567];
			UnityEngine.UI.Text text = But_Pay.transform.GetComponentInChildren<UnityEngine.UI.Text>();
			if(text != null)
			{
				text.text = sss;
			}
		}
	}

	void ChangeRewardStateEvent()
	{
		if (UIManager.ins == null)
		{
			return;
		}
		if (!UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").gameObject.activeSelf)
		{
			return;
		}
		SetButton(isFirstReward);

		//如果状态改变时是领取操作，那么重新载入首页FirstPayRewardItem数据
		if (activityReward.RewardState == RewardState.IsRewared)
		{
			List<ActivityReward> curActRewardList = activity.ActivityRewardList;
			ActivityPanel._ins.ShowFirstPayRewardItem(ref activity, ref curActRewardList);
		}

		//此方法用于判断是否在首页显示红点
		if (ActivityPanel._ins != null)
		{
			ActivityPanel._ins.CheckSpecActIsRewarding(activity.ActivityType);
		}
	}

	public void HideFirstRewardItem()
	{
		gameObject.SetActive(false);
	}
}
