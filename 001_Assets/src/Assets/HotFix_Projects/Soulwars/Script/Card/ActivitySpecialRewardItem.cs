/*
 * Drives one special activity reward entry that is visible only while its reward can be claimed.
 * SetSpecialRewardItem binds the activity and reward, hooks the reward's state-change delegate,
 * and sets the texts and buttons. For activity type 5 it also schedules an alarm in the shared
 * TimeSystem at a clock hour taken from the reward ID. A click on the claim button sends the claim
 * request, ChangeRewardStateEvent hides the entry once the reward is claimed, and the alarm
 * callback marks it claimed. The alarm ID is state shared by SetClock, the removal callback and
 * OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ActivitySpecialRewardItem : MonoBehaviour
{
    public RawImage Act_Bg = null;
    public Text Act_Tip = null;
    public Text ActReward_Name = null;

    public GameObject But_NotCompleted = null;
    public GameObject But_NotRewarded = null;
    public GameObject But_AllowRewarded = null;
    public GameObject But_IsRewarded = null;

    Activity activity = null;
    ActivityReward activityReward = null;

    /// <summary>
    /// Reused for every alarm registration. Awake creates it, and SetClock recreates it if it is
    /// null.
    /// </summary>
    TimeSystem.AlarmClock clock;
    /// <summary>
    /// -1 means no alarm is registered; any value &gt;= 0 is the ID returned by AddAlarmClock.
    /// </summary>
    int _clockID = -1;

    /// <summary>
    /// Built by InitRewardUIInfoList in display order and read by SetRewardsUI.
    /// </summary>
    List<RewardUIInfo> rewardUIInfoList = new List<RewardUIInfo>();
    /// <summary>
    /// Four preset slot layouts, one for each reward count from 1 to 4. rewardUIObjList points at
    /// whichever one SetRewardsUI picks.
    /// </summary>
    public List<ActivityRewardUI> rewardUIObjList1 = new List<ActivityRewardUI>();
    public List<ActivityRewardUI> rewardUIObjList2 = new List<ActivityRewardUI>();
    public List<ActivityRewardUI> rewardUIObjList3 = new List<ActivityRewardUI>();
    public List<ActivityRewardUI> rewardUIObjList4 = new List<ActivityRewardUI>();

    public List<ActivityRewardUI> rewardUIObjList = new List<ActivityRewardUI>();

    void Awake()
    {
        clock = new TimeSystem.AlarmClock();

        if (But_AllowRewarded != null)
        {
            UGUIListener.Get(But_AllowRewarded).onClick = OnButCick;
        }
    }

    void OnDestroy()
    {
        // Removes the alarm only if one is registered and the TimeSystem instance still exists. It
        // then marks the ID empty so the removal is not repeated.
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



    void OnButCick(GameObject ob)
    {
        if (activity != null)
        {
            // The reward's Counter is sent as a string together with the activity ID and type, and
            // the reward ID is kept in player data as the currently chosen reward.
            Singleton<ServerEventMgr>.Instance.RequestGetActAward(activity.ActivityID, activityReward.Counter.ToString(), activity.ActivityType);

            Wars_Values.p_data.curActivityItemChoiced_RewardID = activityReward.RewardID;
            // For activity type 5, this also closes the horse-race lamp whose ID ActivityManager
            // holds, when that ID is positive.
            if (activity.ActivityType == 5 && ActivityManager.ins.OilHorseLampID > 0)
            {
                Horseracelamp.CloseHorseRL(ActivityManager.ins.OilHorseLampID);
            }
        }
    }

    public void SetSpecialRewardItem(ref Activity curActivity, ref ActivityReward curActReward)
    {
        // The activity and reward are bound only on the first call; later calls keep the first
        // pair even if different objects are passed.
        if (activity == null)
        {
            activity = curActivity;
        }
        if (activityReward == null)
        {
            activityReward = curActReward;
        }
        // The delegate is assigned only when empty, so whichever handler registers first on this
        // reward keeps it.
        if (activityReward._ChangeRewardStateEvent == null)
        {
            activityReward._ChangeRewardStateEvent = ChangeRewardStateEvent;     //注册领取奖励位置，用于及时改变该活动的状态     
        }
        if (activityReward.RewardState == RewardState.AllowRewared)
        {   //允许领取时显示UI，否则不显示
            // The parent may have been hidden as a whole, so it is re-enabled before this entry
            // can become visible.
            if (!this.transform.parent.gameObject.activeSelf)
            {
                this.transform.parent.gameObject.SetActive(true);
            }
            this.gameObject.SetActive(true);

            Act_Bg.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, activity.ActivityIcon) as Texture;

            // The title is read from the argument, while the icon and reward tip come from the
            // stored fields. These differ only if a later call passed a different activity.
            Act_Tip.text = curActivity.ActivityName;
            ActReward_Name.text = activityReward.RewardTip;

            SetButton();


            //开启计时器
            SetClock();
        }
        else if (this.gameObject != null)
        {
            //活动已达成，奖励不允许领取时不显示
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds entries in a fixed order (Gold, Silver, Medal, Oil, then each listed item) and skips
    /// any currency whose amount is zero. For example, Gold 100, Silver 0, Medal 0, Oil 20 and two
    /// items give four entries: Gold 100, Oil 20, item, item.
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
        // The entry count picks the layout: 3 entries use rewardUIObjList3, and zero or more than
        // four entries fall to rewardUIObjList4.
        switch (rewardUIInfoList.Count)
        {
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
        // The loop is bounded by both counts. With six entries and four slots only the first four
        // are shown, and slots without an entry keep whatever they showed before.
        for (int i = 0; i < rewardUIInfoList.Count && i < rewardUIObjList.Count; i++)
        {
            rewardUIObjList[i].SetRewardUI(rewardUIInfoList[i]);
        }
    }

    void SetButton()
    {
        // All four buttons must be assigned; otherwise no button state is changed.
        if (But_NotCompleted == null || But_NotRewarded == null || But_AllowRewarded == null || But_IsRewarded == null)
        {
            return;
        }
        // Exactly one of the four buttons is active for each listed state; any other state leaves
        // the buttons as they were.
        switch (activityReward.RewardState)
        {
            case RewardState.NotCompleted:
                {
                    But_NotCompleted.SetActive(true);
                    But_NotRewarded.SetActive(false);
                    But_AllowRewarded.SetActive(false);
                    But_IsRewarded.SetActive(false);
                    break;
                }
            case RewardState.NotAwarded:
                {
                    But_NotCompleted.SetActive(false);
                    But_NotRewarded.SetActive(true);
                    But_AllowRewarded.SetActive(false);
                    But_IsRewarded.SetActive(false);
                    break;
                }
            case RewardState.AllowRewared:
                {
                    But_NotCompleted.SetActive(false);
                    But_NotRewarded.SetActive(false);
                    But_AllowRewarded.SetActive(true);
                    But_IsRewarded.SetActive(false);
                    break;
                }
            case RewardState.IsRewared:
                {
                    But_NotCompleted.SetActive(false);
                    But_NotRewarded.SetActive(false);
                    But_AllowRewarded.SetActive(false);
                    But_IsRewarded.SetActive(true);
                    break;
                }
        }
    }

    void ChangeRewardStateEvent()
    {
        // Does nothing while UIManager has no instance, even if the panel exists.
        if (UIManager.ins == null)
        {
            return;
        }
        if (ActivityPanel._ins != null)
        {
            // The panel re-checks this activity type first. Then, if the reward is claimed, the
            // oil activity background is reset with 0 and this entry is hidden.
            ActivityPanel._ins.CheckSpecActIsRewarding(activity.ActivityType);

            if (activityReward.RewardState == RewardState.IsRewared)
            {
                ActivityPanel._ins.ActOilBgSetting.SetOilActBg(ref activity, 0);

                transform.gameObject.SetActive(false);
            }
        }
    }

    void SetClock()
    {
        // Only activity type 5 gets an alarm; for any other type, no alarm is set up.
        if (activity.ActivityType == 5)
        {
            // Element 1 of the parsed reward ID is used as an hour, so the list needs at least two
            // elements. For example, a value of 20 gives 20:00:00 on the current server day, which
            // is then converted back to a server timestamp.
            List<int> rewardArray = ActivityReward.ParseRewardID(activityReward.RewardID, RewardIDType.IntArrayType);

            double time = MonoSingleton<TimeSystem>.Instance.GetServerTime();
            DateTime ClientTime = GamePlayUtility.UnixTimeStampToSpecificDateTime(time);
            DateTime countTime = new DateTime(ClientTime.Year, ClientTime.Month, ClientTime.Day, rewardArray[1], 0, 0);
            double countTimeStamp = GamePlayUtility.ServerDateTimeToServerTimeStamp(countTime);

            // Any existing alarm is removed first, so repeated calls leave only one registered
            // alarm for this entry.
            if (_clockID >= 0)
            {
                MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            }

            if (clock == null)
            {
                clock = new TimeSystem.AlarmClock();
            }
            // The same clock object is reconfigured with the computed timestamp and both
            // callbacks, then registered again; the returned ID is kept for later removal.
            clock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
            clock.AlarmTime = countTimeStamp;
            clock.TimeUpCallback = _alarmCallBack;
            clock.RemoveAlarmCallback = _removeClockCallBack;

            _clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clock);
        }
    }
    /// <summary>
    /// Runs when the scheduled alarm fires for type 5. It marks the reward claimed locally, asks
    /// the manager and panel to re-check and redraw, then closes the lamp as OnButCick does.
    /// </summary>
    private void _alarmCallBack(double timeLeft, object extraArg)
    {
        if (activity.ActivityType == 5)
        {
            activityReward.RewardState = RewardState.IsRewared;

            if (ActivityManager.ins != null)
            {
                ActivityManager.ins.CheckPlayOilActIswearding();
            }
            if (ActivityPanel._ins != null)
            {
                ActivityPanel._ins.ShowRewardType2();
            }

            if (ActivityManager.ins.OilHorseLampID > 0)
            {
                Horseracelamp.CloseHorseRL(ActivityManager.ins.OilHorseLampID);
            }
        }
    }
    /// <summary>
    /// Registered as the clock's removal callback. The ID is cleared only if it still matches this
    /// entry's current alarm, so removing an older alarm does not lose a newer one.
    /// </summary>
    private void _removeClockCallBack(int id)
    {
        if (_clockID == id)
        {
            _clockID = -1;
        }
    }

}
