/*
 * Controls the card activity panel: its icon, the reward slots in RewardList, the claim, buy and
 * claimed buttons, and the remaining-validity text. SetCardActivity binds the activity and reward,
 * builds the reward entries and then refreshes the slots and buttons. The reward's state-change
 * delegate later re-runs that slot and button refresh. Players without a card see the buy button,
 * which starts a purchase order for product 1500, while players with a card can claim. The
 * validity text is refreshed from SetButton and through a player-data callback that Awake
 * installs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NorneDor;


public class CardActivityCtrl : MonoBehaviour
{
    public RawImage Act_RawImg = null;
    public Text ValidateTime_Text = null;

    public GameObject But_FirstGet = null;
    public GameObject But_Reward = null;
    public GameObject But_IsRewarded = null;

    Activity curActivity = null;
    ActivityReward activityReward = null;

    List<RewardUIInfo> rewardUIInfoList = new List<RewardUIInfo>();

    /// <summary>
    /// Slot components that SetRewardsUI fills in order; there must be at least as many slots as
    /// reward entries.
    /// </summary>
    public List<CardReward> RewardList = new List<CardReward>();

    public void SetCardActivity(ref Activity targetActivity, ref ActivityReward curActReward)
    {
        // Like the reward below, this is bound only on the first call; later calls keep the first
        // objects.
        if (curActivity == null)
        {
            curActivity = targetActivity;
        }
        if (activityReward == null)
        {
            activityReward = curActReward;
        }
        // Assigned only when empty, so the first handler registered on this reward keeps it.
        if (activityReward._ChangeRewardStateEvent == null)
        {
            activityReward._ChangeRewardStateEvent = ChangeRewardStateEvent;     //注册领取奖励位置，用于及时改变该活动的状态     
        }
        if (!this.transform.parent.gameObject.activeSelf)
        {
            this.transform.parent.gameObject.SetActive(true);
        }
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }

        Act_RawImg.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, curActivity.ActivityIcon) as Texture;

        // InitRewardUIInfoList must run before SetRewardsUI, which only reads the list already
        // built.
        InitRewardUIInfoList();
        SetRewardsUI();
        SetButton();
    }

    /// <summary>
    /// The validity callback is a single assigned delegate in player data. Another instance that
    /// sets it replaces this one, and OnDestroy sets it to null no matter which instance set it.
    /// </summary>
    void Awake()
    {
        UGUIListener.Get(But_Reward).onClick = OnClickRewardGetEvent;
        UGUIListener.Get(But_FirstGet).onClick = OnClickFirstGetEvent;

        //注册下显示时间卡剩余天数回调事件
        Wars_Values.p_data.onValidateTimeChangeEvent = OnValidateTimeChangeEvent;
    }

    void OnDestroy()
    {
        UGUIListener.Get(But_Reward).onClick = null;
        UGUIListener.Get(But_FirstGet).onClick = null;

        //清理回调
        Wars_Values.p_data.onValidateTimeChangeEvent = null;
    }

    void OnValidateTimeChangeEvent()
    {
        UpdateValidateTimeText();
    }

    void OnClickRewardGetEvent(GameObject ob)
    {
        if (curActivity != null)
        {
            // Unlike the special reward item, the claim counter is sent as the constant "1".
            Singleton<ServerEventMgr>.Instance.RequestGetActAward(curActivity.ActivityID, "1", curActivity.ActivityType);

            Wars_Values.p_data.curActivityItemChoiced_RewardID = activityReward.RewardID;
        }
    }

    void OnClickFirstGetEvent(GameObject ob)
    {
        // The order coroutine runs on this component, so it stops if this object is deactivated or
        // destroyed. 1500 is the same product ID that GetProductPrice looks up.
        base.StartCoroutine(MonoSingleton<Purchaser>.Instance.SendOrderToWeb(1500));   //获取首次充值的ID
    }

    void SetButton()
    {
        if (But_Reward == null || But_IsRewarded == null || But_FirstGet == null)
        {
            return;
        }
        // With a card, the claim button shows only for a claimable reward and the claimed badge
        // only for a claimed one; other states leave both unchanged. Without a card, the buy
        // button shows and the claimed badge is left as it was.
        if (Wars_Values.p_data.isCarder)
        {
            if (activityReward.RewardState == RewardState.AllowRewared)
            {
                But_Reward.SetActive(true);
                But_IsRewarded.SetActive(false);
            }
            else if (activityReward.RewardState == RewardState.IsRewared)
            {
                But_Reward.SetActive(false);
                But_IsRewarded.SetActive(true);
            }
            But_FirstGet.SetActive(false);
        }
        else
        {
            But_FirstGet.SetActive(true);
            But_Reward.SetActive(false);
        }

        //更新有效期显示
        UpdateValidateTimeText();
    }

    /// <summary>
    /// Returns the configured RmbPrice of store entry 1500, or 0 when that entry is missing.
    /// </summary>
    float GetProductPrice()
    {
        float productPrice = 0;
        WarsStoreCfg cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsStoreCfg>(CfgType.WarsStore, 1500);
        if (cfg != null)
        {
            productPrice = cfg.RmbPrice;
        }
        return productPrice;
    }

    void ChangeRewardStateEvent()
    {
        // Re-runs slot setup from the existing entries without rebuilding them, then lets the
        // panel re-check this activity type.
        SetButton();
        SetRewardsUI();
        if (ActivityPanel._ins != null)
        {
            ActivityPanel._ins.CheckSpecActIsRewarding(curActivity.ActivityType);
        }
    }

    /// <summary>
    /// Uses the same order as the special reward item: Gold, Silver, Medal and Oil when nonzero,
    /// then every listed item.
    /// </summary>
    void InitRewardUIInfoList()
    {
        rewardUIInfoList.Clear();

        if (activityReward.GoldNum != 0)
        {
            RewardUIInfo tmpRewardUIInfo = new RewardUIInfo();
            tmpRewardUIInfo.rewardType = RewardType.Gold;
            tmpRewardUIInfo.rewardNum = activityReward.GoldNum;
            tmpRewardUIInfo.reward = null;
            rewardUIInfoList.Add(tmpRewardUIInfo);
        }
        if (activityReward.SilverNum != 0)
        {
            RewardUIInfo tmpRewardUIInfo = new RewardUIInfo();
            tmpRewardUIInfo.rewardType = RewardType.Silver;
            tmpRewardUIInfo.rewardNum = activityReward.SilverNum;
            tmpRewardUIInfo.reward = null;
            rewardUIInfoList.Add(tmpRewardUIInfo);
        }
        if (activityReward.MedalNum != 0)
        {
            RewardUIInfo tmpRewardUIInfo = new RewardUIInfo();
            tmpRewardUIInfo.rewardType = RewardType.Medal;
            tmpRewardUIInfo.rewardNum = activityReward.MedalNum;
            tmpRewardUIInfo.reward = null;
            rewardUIInfoList.Add(tmpRewardUIInfo);
        }
        if (activityReward.oilNum != 0)
        {
            RewardUIInfo tmpRewardUIInfo = new RewardUIInfo();
            tmpRewardUIInfo.rewardType = RewardType.Oil;
            tmpRewardUIInfo.rewardNum = activityReward.oilNum;
            tmpRewardUIInfo.reward = null;
            rewardUIInfoList.Add(tmpRewardUIInfo);
        }
        for (int i = 0; i < activityReward.RewardList.Count; i++)
        {
            RewardUIInfo tmpRewardUIInfo = new RewardUIInfo();
            tmpRewardUIInfo.rewardType = RewardType.Item;
            tmpRewardUIInfo.rewardNum = activityReward.RewardList[i].RewardNum;
            tmpRewardUIInfo.reward = activityReward.RewardList[i];

            rewardUIInfoList.Add(tmpRewardUIInfo);
        }
    }

    void SetRewardsUI()
    {
        for (int i = 0; i < rewardUIInfoList.Count; i++)
        {
            RewardList[i].SetCardActRewardUI(rewardUIInfoList[i]);
        }
    }

    /// <summary>
    /// A nonzero ValidateTime shows string 5569 followed by the number, so 12 shows that text plus
    /// "12". Zero shows string 5570.
    /// </summary>
    public void UpdateValidateTimeText()
    {
        //检查玩家是否拥有赛季卡及赛季卡剩余的有效天数
        //赛季卡有效时间大于0
        if (Wars_Values.p_data.ValidateTime != 0)
        {
            ValidateTime_Text.text = Wars_Values.stringsDic[5569] + Wars_Values.p_data.ValidateTime;     //剩余X天
        }
        else
        {
            ValidateTime_Text.text = Wars_Values.stringsDic[5570];          //不可领取
        }
    }
}
