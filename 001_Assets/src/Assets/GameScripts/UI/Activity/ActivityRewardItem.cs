/*
 * Shows one reward row of an activity: its name, up to one icon slot per reward part, a button
 * that matches the reward state, a progress text, and a countdown for activity type 4.
 * SetActivityRewardItem is the entry point. It stores the activity and reward, fills the icon
 * slots, subscribes to the reward's state and timestamp events, and arms the countdown before
 * setting the buttons and progress. The countdown is an alarm registered with TimeSystem whose ID
 * is kept in _clockID, and OnDestroy removes it. Pressing the claim button sends a server request
 * and records which reward was chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Data for one icon slot: the reward kind, its amount, and the item record when the kind is Item
/// (null for currencies).
/// </summary>
public class RewardUIInfo
{
    public RewardType rewardType;
    public int rewardNum;
    public Reward reward;
}

public class ActivityRewardItem : MonoBehaviour
{

    public Text RewardItemName;

    public GameObject But_NotCompleted;

    public GameObject But_NotRewarded;

    public GameObject But_AllowRewarded;

    public GameObject But_IsRewarded;

    private Activity activity;

    private ActivityReward activityReward;

    public Text RemainTime_Text;

    //  countdown clock 
    private int _clockID = -1;

    private TimeSystem.AlarmClock clock;

    public Text OtherText;

    private bool isAllow = false;

    /// <summary>
    /// Rebuilt by InitRewardUIInfoList each time the row is set up.
    /// </summary>
    private List<RewardUIInfo> rewardUIInfoList = new List<RewardUIInfo>();
    /// <summary>
    /// Prebuilt icon slots filled by index from rewardUIInfoList.
    /// </summary>
    public List<ActivityRewardUI> rewardUIObjList = new List<ActivityRewardUI>();


    private void Awake()
    {
        // The countdown text stays hidden until the first tick writes a value.
        RemainTime_Text.gameObject.SetActive(false);

        clock = new TimeSystem.AlarmClock();

        if (But_AllowRewarded != null)
        {
            UGUIListener.Get(But_AllowRewarded).onClick = OnButCick;
        }
    }

    private void OnDestroy()
    {
        // remove clock listener
        if (_clockID >= 0 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            _clockID = -1;
        }

        if (But_AllowRewarded != null)
        {
            UGUIListener.Get(But_AllowRewarded).onClick = null;
        }
    }

    private void OnButCick(GameObject ob)
    {
        if (activity != null)
        {
            // Sends the activity ID, the reward's Counter as a string and the activity type, then
            // records the RewardID as the chosen reward.
            Singleton<ServerEventMgr>.Instance.RequestGetActAward(activity.ActivityID, activityReward.Counter.ToString(), activity.ActivityType);

            Wars_Values.p_data.curActivityItemChoiced_RewardID = activityReward.RewardID;
        }
    }

    /// <summary>
    /// Must be called before any event or clock callback, because those read activity and
    /// activityReward.
    /// </summary>
    public void SetActivityRewardItem(ref Activity curActivity, ref ActivityReward curActivityReward)
    {
        activity = curActivity;
        activityReward = curActivityReward;

        RewardItemName.text = activityReward.RewardTip;

        InitRewardUIInfoList();
        SetRewardsUI();

        // Assigns rather than adds the handlers, so the reward notifies only the latest row bound
        // to it.
        activityReward._ChangeRewardStateEvent = ChangeRewardStateEvent;
        activityReward._ChangeTimeStampEvent = ChangeTimeStampEvent;

        SetPlayTimeActClock(ref activity);

        SetButton();
        SetActProgressInfo();
    }

    /// <summary>
    /// For activity types 3, 8 and 9, shows progress as "current/target", using the RewardID as the
    /// target. For example, type 3 with cmulateDays 5 and RewardID 7 shows "5/7". The text is
    /// hidden once the reward is claimed and for all other types.
    /// </summary>
    private void SetActProgressInfo()
    {
        if (activity.ActivityType == 3 || activity.ActivityType == 8 || activity.ActivityType == 9)
        {
            if (activityReward.RewardState != RewardState.IsRewared)
            {
                if (!OtherText.gameObject.activeSelf)
                {
                    OtherText.gameObject.SetActive(true);
                }
                var RewardIDStr = activityReward.RewardID;
                string textStr = null;
                switch (activity.ActivityType)
                {
                    case 3:
                        textStr = Wars_Values.p_data.cmulateDays + "/" + RewardIDStr;
                        break;

                    case 8:
                        textStr = Wars_Values.p_data.PlayerCumulativeGold + "/" + RewardIDStr;
                        break;

                    case 9:
                        textStr = Wars_Values.p_data.p_level + "/" + RewardIDStr;
                        break;
                }
                OtherText.text = textStr;
            }
            else
            {
                OtherText.gameObject.SetActive(false);
            }
        }
        else
        {
            OtherText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds slots in the fixed order gold, silver, medal, oil, then each item, and skips
    /// currencies with an amount of 0. For example, gold 100, oil 0 and two items give three slots:
    /// Gold, Item and Item.
    /// </summary>
    private void InitRewardUIInfoList()
    {
        rewardUIInfoList.Clear();

        if (activityReward.GoldNum != 0)
        {
            RewardUIInfo rewardUIInfo = new RewardUIInfo();
            rewardUIInfo.rewardType = RewardType.Gold;
            rewardUIInfo.rewardNum = activityReward.GoldNum;
            rewardUIInfo.reward = null;
            rewardUIInfoList.Add(rewardUIInfo);
        }
        if (activityReward.SilverNum != 0)
        {
            RewardUIInfo SilverUIInfo = new RewardUIInfo();
            SilverUIInfo.rewardType = RewardType.Silver;
            SilverUIInfo.rewardNum = activityReward.SilverNum;
            SilverUIInfo.reward = null;
            rewardUIInfoList.Add(SilverUIInfo);
        }
        if (activityReward.MedalNum != 0)
        {
            RewardUIInfo MedalUIInfo = new RewardUIInfo();
            MedalUIInfo.rewardType = RewardType.Medal;
            MedalUIInfo.rewardNum = activityReward.MedalNum;
            MedalUIInfo.reward = null;
            rewardUIInfoList.Add(MedalUIInfo);
        }
        if (activityReward.oilNum != 0)
        {
            RewardUIInfo OilUIInfo = new RewardUIInfo();
            OilUIInfo.rewardType = RewardType.Oil;
            OilUIInfo.rewardNum = activityReward.oilNum;
            OilUIInfo.reward = null;
            rewardUIInfoList.Add(OilUIInfo);
        }
        for (int i = 0; i < activityReward.RewardList.Count; i++)
        {
            RewardUIInfo itemRewardUIInfo = new RewardUIInfo();
            itemRewardUIInfo.rewardType = RewardType.Item;
            itemRewardUIInfo.rewardNum = activityReward.RewardList[i].RewardNum;
            itemRewardUIInfo.reward = activityReward.RewardList[i];
            rewardUIInfoList.Add(itemRewardUIInfo);
        }
    }

    private void SetRewardsUI()
    {
        // Fills slots by index, so rewardUIObjList needs at least as many entries as
        // rewardUIInfoList; extra slots are not touched.
        for (int i = 0; i < rewardUIInfoList.Count; i++)
        {
            rewardUIObjList[i].SetRewardUI(rewardUIInfoList[i]);
        }
    }

    /// <summary>
    /// Runs when the reward's state changes. It returns early when the UI manager or the activity
    /// panel cannot be found, so rows updating with no panel open do nothing.
    /// </summary>
    private void ChangeRewardStateEvent()
    {
        if (UIManager.ins == null)
        {
            return;
        }

        if (UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel") == null)
        {
            return;
        }

        SetButton();

        if (ActivityPanel._ins != null)
        {

            // Refreshes the menu badge for this activity type on the panel.
            ActivityPanel._ins.CheckSpecActIsRewarding(activity.ActivityType);
        }

        if (activityReward.RewardState == RewardState.IsRewared)
        {
            if (OtherText != null)
            {
                OtherText.gameObject.SetActive(false);
            }
        }
    }

    private void ChangeTimeStampEvent()
    {
        SetPlayTimeActClock(ref activity);
    }

    //设置计时器
    public void SetPlayTimeActClock(ref Activity curActivity)
    {
        if (curActivity.ActivityType == 4)
        {
            if (activityReward.TimeStamp != 0)
            {
                double secNum = MonoSingleton<TimeSystem>.Instance.GetServerTime();

                DateTime curSystemTime = GamePlayUtility.UnixTimeStampToSpecificDateTime(secNum);

                DateTime endTime = GamePlayUtility.UnixTimeStampToSpecificDateTime(activityReward.TimeStamp);

                activityReward.RewardState = RewardState.NotCompleted;

                if (DateTime.Compare(curSystemTime, endTime) >= 0)
                {
                    activityReward.RewardState = RewardState.AllowRewared;
                    activityReward.TimeStamp = 0;

                    if (RemainTime_Text != null)
                    {
                        RemainTime_Text.gameObject.SetActive(false);
                    }
                }
                else
                {
                    activityReward.RewardState = RewardState.NotAwarded;

                    // Removes any earlier alarm before adding the new one, so a timestamp change
                    // leaves only one alarm active.
                    if (_clockID >= 0)
                    {
                        MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
                    }

                    if (clock == null)
                    {
                        clock = new TimeSystem.AlarmClock();
                    }

                    clock.TickType = TimeSystem.AlarmClock.AlarmTickType.BySec;
                    clock.AlarmTime = activityReward.TimeStamp;
                    clock.TickCallback = _tickCallBack;
                    clock.TimeUpCallback = _alarmCallBack;
                    clock.RemoveAlarmCallback = _removeClockCallBack;
                    // TimeSystem returns the new alarm's ID, which is kept for later removal.
                    _clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clock);
                }
            }
        }
    }

    /// <summary>
    /// Formats the remaining time as hh:mm:ss, truncating fractional seconds. For example, 3725.9
    /// gives 3725, which is 1 h, 2 min and 5 s, shown as "01:02:05". Hours are not capped, so 100
    /// hours prints as "100".
    /// </summary>
    private void _tickCallBack(double timeLeft, object extraArg)
    {

        int totalsec = (int)timeLeft;

        int hours = totalsec / 3600;

        int orgMintues = (totalsec - hours * 3600) / 60;
        int sec = (totalsec - hours * 3600) % 60;

        // Integer % keeps the sign of the dividend, so a negative time left would give a negative
        // second count; it is made positive here.
        if (sec < 0)
        {
            sec = -sec;
        }

        string hoursStr = null;
        string minuteStr = null;
        string secondStr = null;
        if (hours < 10)
        {
            hoursStr = "0" + hours;
        }
        else
        {
            hoursStr = "" + hours;
        }

        if (orgMintues < 10)
        {
            minuteStr = "0" + orgMintues;
        }
        else
        {
            minuteStr = "" + orgMintues;
        }

        if (sec < 10)
        {
            secondStr = "0" + sec;
        }
        else
        {
            secondStr = "" + sec;
        }

        string resultStr = "" + hoursStr + ":" + minuteStr + ":" + secondStr;

        if (activity.ActivityType == 4)
        {
            if (RemainTime_Text == null)
            {
                return;
            }

            RemainTime_Text.gameObject.SetActive(true);

            RemainTime_Text.text = resultStr;
        }
        else
        {
            RemainTime_Text.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// When the alarm fires, the reward becomes claimable and its timestamp is cleared, so a later
    /// SetPlayTimeActClock does not set a new alarm.
    /// </summary>
    private void _alarmCallBack(double timeLeft, object extraArg)
    {
        activityReward.TimeStamp = 0;
        activityReward.RewardState = RewardState.AllowRewared;

        if (RemainTime_Text != null)
        {
            RemainTime_Text.gameObject.SetActive(false);
        }
    }

    private void DelayChangeRewardState()
    {
        if (activity == null)
        {
            return;

        }

        if (activity.ActivityType == 4)
        {
            if (activityReward != null && activityReward.TimeStamp == 0)
            {
                Debug.Log("4.计时结束，延迟1秒变成可领取状态！");
                activityReward.RewardState = RewardState.AllowRewared;
                RemainTime_Text.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the stored ID only when the removed alarm is this row's, so removal of other rows'
    /// alarms is ignored.
    /// </summary>
    private void _removeClockCallBack(int id)
    {
        if (_clockID == id)
        {
            _clockID = -1;
        }
    }

    /// <summary>
    /// Shows exactly the button for the current state and hides the other three. Buttons that are
    /// null are skipped, and a state outside the four listed leaves every button as it was.
    /// </summary>
    private void SetButton()
    {
        switch (activityReward.RewardState)
        {
            case RewardState.NotCompleted:

                if (But_NotCompleted != null)
                {
                    But_NotCompleted.SetActive(true);
                }
                if (But_NotRewarded != null)
                {
                    But_NotRewarded.SetActive(false);
                }
                if (But_AllowRewarded != null)
                {
                    But_AllowRewarded.SetActive(false);
                }
                if (But_IsRewarded != null)
                {
                    But_IsRewarded.SetActive(false);

                }
                break;
            case RewardState.NotAwarded:

                if (But_NotCompleted != null)
                {
                    But_NotCompleted.SetActive(false);
                }
                if (But_NotRewarded != null)
                {
                    But_NotRewarded.SetActive(true);
                }
                if (But_AllowRewarded != null)
                {
                    But_AllowRewarded.SetActive(false);
                }
                if (But_IsRewarded != null)
                {
                    But_IsRewarded.SetActive(false);
                }
                break;
            case RewardState.AllowRewared:

                if (But_NotCompleted != null)
                {
                    But_NotCompleted.SetActive(false);
                }
                if (But_NotRewarded != null)
                {
                    But_NotRewarded.SetActive(false);
                }
                if (But_AllowRewarded != null)
                {
                    But_AllowRewarded.SetActive(true);
                }
                if (But_IsRewarded != null)
                {
                    But_IsRewarded.SetActive(false);
                }
                break;
            case RewardState.IsRewared:

                if (But_NotCompleted != null)
                {
                    But_NotCompleted.SetActive(false);
                }
                if (But_NotRewarded != null)
                {
                    But_NotRewarded.SetActive(false);
                }
                if (But_AllowRewarded != null)
                {
                    But_AllowRewarded.SetActive(false);
                }
                if (But_IsRewarded != null)
                {
                    But_IsRewarded.SetActive(true);
                }
                break;
        }
    }
}
