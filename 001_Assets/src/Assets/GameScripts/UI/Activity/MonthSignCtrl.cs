// 月签到活动: 按天显示签到奖励与是否已签, 领取当天的签到奖励
using System.Collections.Generic;
using UnityEngine;

public class MonthSignCtrl : MonoBehaviour
{
    /// <summary>
    /// DayRewardList and SignedMarkList are read in step with the activity's reward list: slot i
    /// shows reward i and its signed mark. SignedMarkList needs at least as many entries as
    /// DayRewardList.
    /// </summary>
    public List<ActivityRewardUI> DayRewardList;
    public List<GameObject> SignedMarkList;
    public GameObject But_Sign;
    public GameObject But_IsSigned;

    private Activity curActivity = null;

    /// <summary>
    /// This has to run before the sign button can be clicked, because the click handler reads
    /// curActivity. Each call replaces the activity the panel shows.
    /// </summary>
    public void SetMonthSignActPanel(ref Activity targetActivity)
    {
        curActivity = targetActivity;
        for (int i = 0; i < curActivity.ActivityRewardList.Count; i++)
        {
            // The callback is assigned with =, not +=, so this panel replaces any earlier handler
            // on each reward. A state change on any reward then redraws the whole panel.
            curActivity.ActivityRewardList[i]._ChangeRewardStateEvent = ChangeRewardStateEvent;
        }
        SetSignInfo();
    }

    void Awake()
    {
        UGUIListener.Get(But_Sign).onClick = OnClickSignEvent;
    }

    void OnDestroy()
    {
        UGUIListener.Get(But_Sign).onClick = null;
    }

    void OnClickSignEvent(GameObject ob)
    {
        // Only the first reward in the AllowRewared state is claimed. Its Counter goes to the
        // server as a string, along with the activity's ID and type.
        ActivityReward reward = GetAllowReward();
        if (reward != null)
        {
            Singleton<ServerEventMgr>.Instance.RequestGetActAward(curActivity.ActivityID, reward.Counter.ToString(), curActivity.ActivityType);
            Wars_Values.p_data.curActivityItemChoiced_RewardID = reward.RewardID;
        }
    }

    void ChangeRewardStateEvent()
    {
        // Unity's overloaded == is true for a destroyed component. A reward callback that fires
        // after this panel is gone therefore does nothing, instead of touching destroyed objects.
        if (this == null)
        {
            return;
        }
        SetSignInfo();
        if (ActivityPanel._ins != null)
        {
            ActivityPanel._ins.CheckSpecActIsRewarding(curActivity.ActivityType);
        }
    }

    void SetSignInfo()
    {
        List<ActivityReward> rewardList = curActivity.ActivityRewardList;
        // Surplus UI slots are hidden and unmarked. For example, 31 slots and 28 rewards leave
        // slots 28 to 30 empty. Rewards beyond the slot count are never shown.
        for (int i = 0; i < DayRewardList.Count; i++)
        {
            if (i < rewardList.Count)
            {
                DayRewardList[i].SetRewardUI(GetDayRewardUIInfo(rewardList[i]));
                SignedMarkList[i].SetActive(rewardList[i].RewardState == RewardState.IsRewared);
            }
            else
            {
                DayRewardList[i].HideRewardUI();
                SignedMarkList[i].SetActive(false);
            }
        }
        // The sign button and the signed button are exclusive. Sign shows only while some reward
        // can be claimed.
        bool canSign = GetAllowReward() != null;
        But_Sign.SetActive(canSign);
        But_IsSigned.SetActive(!canSign);
    }

    ActivityReward GetAllowReward()
    {
        // List.Find returns null when no reward matches. Callers treat null as "nothing to sign
        // today".
        return curActivity.ActivityRewardList.Find(t => { return t.RewardState == RewardState.AllowRewared; });
    }

    //每天显示一项奖励: 物品优先, 其次金币、银币、勋章、燃油
    RewardUIInfo GetDayRewardUIInfo(ActivityReward reward)
    {
        RewardUIInfo info = new RewardUIInfo();
        if (reward.RewardList.Count > 0)
        {
            info.rewardType = RewardType.Item;
            info.rewardNum = reward.RewardList[0].RewardNum;
            info.reward = reward.RewardList[0];
        }
        else if (reward.GoldNum != 0)
        {
            info.rewardType = RewardType.Gold;
            info.rewardNum = reward.GoldNum;
        }
        else if (reward.SilverNum != 0)
        {
            info.rewardType = RewardType.Silver;
            info.rewardNum = reward.SilverNum;
        }
        else if (reward.MedalNum != 0)
        {
            info.rewardType = RewardType.Medal;
            info.rewardNum = reward.MedalNum;
        }
        else
        {
            // Oil is also the fallback when the reward has no items and zero gold, silver and
            // medals. In that case oilNum is shown, even if it is zero.
            info.rewardType = RewardType.Oil;
            info.rewardNum = reward.oilNum;
        }
        return info;
    }
}
