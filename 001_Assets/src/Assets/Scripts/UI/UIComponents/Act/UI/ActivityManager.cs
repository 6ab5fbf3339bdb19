/*
 * Builds the list of activities to show from Wars_Values.p_data.m_ActivityInfoList at Start, when
 * player activity info is already present, and again on each GetPlayerActInfo server event. From
 * that list it turns on the main menu's event prompt whenever any reward is AllowRewared. Two
 * TimeSystem alarm clocks make rewards claimable on time: one waits for the next hour window of
 * the type-5 activity, the other for the type-4 reward's timestamp. Each clock callback marks its
 * reward, refreshes an active ActivityPanel and rechecks the prompt; OnDestroy removes the clocks,
 * the listener and the type-5 lamp.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityManager : MonoBehaviour
{

    /// <summary>
    /// Set to the most recently awoken instance; OnDestroy and the type-5 check read OilHorseLampID
    /// through it.
    /// </summary>
    public static ActivityManager ins;
    /// <summary>
    /// IDs returned by AddAlarmClock; -1 means no clock is registered. The removal callbacks and
    /// OnDestroy reset them to -1.
    /// </summary>
    private int _clockID = -1;
    private int _clockID2 = -1;
    /// <summary>
    /// Single clock objects that are reused and reconfigured before each AddAlarmClock call.
    /// </summary>
    private TimeSystem.AlarmClock clock;

    /// <summary>
    /// The type-5 reward whose window start the first clock waits for; _alarmCallBack marks it
    /// claimable.
    /// </summary>
    private ActivityReward curActOilReward;
    private Activity curOilActivity;
    /// <summary>
    /// Handle from Horseracelamp.OpenHorseRaceLamp; only a positive value is treated as an open
    /// lamp and closed.
    /// </summary>
    public int OilHorseLampID = -2;

    
    private TimeSystem.AlarmClock clock2;

    /// <summary>
    /// Type-4 reward with a running countdown, found by CheckPlayTimeActIswearding and read by
    /// _alarmCallBack2.
    /// </summary>
    private ActivityReward actTimeReward;
    List<Activity> ShowActivityInfoList = new List<Activity>();
    void Awake()
    {
        ins = this;
        clock = new TimeSystem.AlarmClock();
        clock2 = new TimeSystem.AlarmClock();
        //注册事件
        EventClass.AddListener(SToCEventCode.GetPlayerActInfo, _receiveGetPlayerActInfo);
    }
    void OnDestroy()
    {
        // Clocks are removed only when one is registered and TimeSystem still exists, so teardown
        // never calls into a missing TimeSystem.
        if (_clockID >= 0 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            _clockID = -1;
        }
        if (_clockID2 >= 0 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID2);
            _clockID2 = -1;
        }
        if (ins.OilHorseLampID > 0)
        {
            Horseracelamp.CloseHorseRL(ins.OilHorseLampID);
        }
        //取消事件
        EventClass.RemoveListener(SToCEventCode.GetPlayerActInfo, _receiveGetPlayerActInfo);
    }
    void Start()
    {
        // Filtering reads m_ActivityInfoList after the two ServerEventMgr calls; when no player
        // info has arrived yet, the GetPlayerActInfo event builds the list later.
        if (Wars_Values.p_data.PlayerActInfoList != null && Wars_Values.p_data.PlayerActInfoList.Count > 0)
        {
            Singleton<ServerEventMgr>.Instance.InitActivityInfoList();
            Singleton<ServerEventMgr>.Instance.UpdatePlayerActInfoList();
            ShowActivityInfoList = GetShowActivityInfoList(ref Wars_Values.p_data.m_ActivityInfoList);
            // Runs before ShowRedPrompt, so an in-window type-5 reward already counts as claimable
            // when the prompt is set.
            CheckPlayOilActIswearding();
            ShowRedPrompt();
        }
    }
    /// <summary>
    /// Rebuilds the list on each server update and refreshes the prompt and the type-4 countdown;
    /// the type-5 window check is not rerun here.
    /// </summary>
    private void _receiveGetPlayerActInfo(SessionData sd)
    {
        Singleton<ServerEventMgr>.Instance.InitActivityInfoList();
        Singleton<ServerEventMgr>.Instance.UpdatePlayerActInfoList();
        ShowActivityInfoList = GetShowActivityInfoList(ref Wars_Values.p_data.m_ActivityInfoList);
        ShowRedPrompt();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Builds a fresh filtered list rather than using ShowActivityInfoList, then returns the ID of
    /// the first type-11 activity that has any AllowRewared reward, or -1 when there is none.
    /// </summary>
    public int GetMonSignActReward()
    {
        int actID = -1;
        List<Activity> curActInfoList = GetShowActivityInfoList(ref Wars_Values.p_data.m_ActivityInfoList);
        var monSignActivity = curActInfoList.Find(t => t.ActivityType == 11);
        if (monSignActivity != null)
        {
            for (int i = 0; i < monSignActivity.ActivityRewardList.Count; i++)
            {
                if (monSignActivity.ActivityRewardList[i].RewardState == RewardState.AllowRewared)
                {
                    actID = monSignActivity.ActivityID;
                    break;
                }
            }
        }
        return actID;
    }
    /// <summary>
    /// The timer check comes first, so a type-4 reward whose time has already passed is marked
    /// AllowRewared before the prompt scan.
    /// </summary>
    public void ShowRedPrompt()
    {
        CheckPlayTimeActIswearding();
        CheckActivityIsRewarding();
        
    }
    public void CheckActivityIsRewarding()
    {
        // The prompt is cleared first and set on the first claimable reward found, so an empty
        // list or no claimable reward leaves it off.
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").SetEventPrompt(false);
        for (int i = 0; i < ShowActivityInfoList.Count; i++)
        {
            for (int j = 0; j < ShowActivityInfoList[i].ActivityRewardList.Count; j++)
            {
                if (ShowActivityInfoList[i].ActivityRewardList[j].RewardState == RewardState.AllowRewared)
                {
                    UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").SetEventPrompt(true);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Drops activities by their times and finished type-6 entries, then orders the rest by
    /// ascending Weight, with ties ordered by ActivityBeginTime. Example: weights A=2, B=1, C=2
    /// sort to B, A, C; groups 1:[B] and 2:[A, C] are formed, and the weight-2 group is reordered
    /// by begin time.
    /// </summary>
    public List<Activity> GetShowActivityInfoList(ref List<Activity> activityInfoList)
    {
        List<Activity> curActInfoList = new List<Activity>();
        for (int i = 0; i < activityInfoList.Count; i++)
        {
            if (GamePlayUtility.CheckCurrentTime(activityInfoList[i].ActivityEndReceiveTime) > 0 || GamePlayUtility.CheckCurrentTime(activityInfoList[i].ActivityBeginTime) < 0)
            {
                continue;
            }
            //判断是否有已经领完了大奖的年货节
            if (activityInfoList[i].ActivityType == 6)
            {
                // Only the last reward is checked, and the reward list must be non-empty, or the
                // index is -1 and the list throws.
                if (activityInfoList[i].ActivityRewardList[activityInfoList[i].ActivityRewardList.Count - 1].RewardState == RewardState.IsRewared)
                {
                    continue;
                }
            }
           
            curActInfoList.Add(activityInfoList[i]);
          
        }
        // List.Sort is not stable, so equal weights come out in no fixed order; the grouping below
        // gives each tie a begin-time order.
        curActInfoList.Sort((x, y) => x.Weight.CompareTo(y.Weight));

        Dictionary<int, List<Activity>> dicWeight =new Dictionary<int, List<Activity>>();
        dicWeight.Clear();
        for (int i = 0; i < curActInfoList.Count; i++)
        {
            int weight = curActInfoList[i].Weight;
            if(!dicWeight.ContainsKey(weight))
            {
                List<Activity> tmplist =new List<Activity>();
                tmplist.Add(curActInfoList[i]);
                dicWeight.Add(weight, tmplist);
            }
            else
            {
                dicWeight[weight].Add(curActInfoList[i]);
            }
        }
        List<Activity> showInfolist = new List<Activity>();
        foreach (int key in dicWeight.Keys)
        {
            if (dicWeight[key].Count == 1)
            {
                showInfolist.Add(dicWeight[key][0]);
            }
            else if (dicWeight[key].Count > 1)
            {
                dicWeight[key].Sort((x, y) => GamePlayUtility.CompareTime1ToTime2(x.ActivityBeginTime, y.ActivityBeginTime));
                showInfolist.AddRange(dicWeight[key]);
            }
        }
       
        return showInfolist;
    }
    /// <summary>
    /// Handles the first type-5 activity: each RewardID is an hour window "start-end", so "12-14"
    /// gives [12, 14]. Claimed rewards and windows whose end hour has passed are skipped. The first
    /// remaining window either gets a clock set for its start or, if the current hour lies inside
    /// it, becomes claimable and opens the lamp; the loop stops at that match.
    /// </summary>
    public void CheckPlayOilActIswearding()
    {
        curOilActivity = ShowActivityInfoList.Find(t => t.ActivityType == 5);
        if (curOilActivity != null)
        {
            // Returns early without TimeSystem, which supplies both the current hour and the
            // clock.
            if (MonoSingleton<TimeSystem>.Instance == null)
            {
                return;
            }
            double curServerTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();
            
            DateTime curTime = GamePlayUtility.UnixTimeStampToSpecificDateTime(curServerTime);
            int timeCount = 0;
            for (int i = 0; i < curOilActivity.ActivityRewardList.Count; i++)
            {
                List<int> tmpList = ActivityReward.ParseRewardID(curOilActivity.ActivityRewardList[i].RewardID, RewardIDType.IntArrayType);
                if (curOilActivity.ActivityRewardList[i].RewardState == RewardState.IsRewared)
                {
                    continue;
                }
               
                    // Comparisons use whole hours, so the window "12-14" stays open up to
                    // 13:59:59.
                    if (curTime.Hour >= (tmpList[1]))
                    {
                        continue;
                    }
                    else if (curTime.Hour < tmpList[0])
                    {
                        curActOilReward = curOilActivity.ActivityRewardList[i];
                        // Seconds until the start hour: at 10:30:15 with start 12, (12-10)*3600 -
                        // 30*60 - 15 = 5385.
                        timeCount = ((tmpList[0] - curTime.Hour) * 60 * 60) - (curTime.Minute * 60) - (curTime.Second);
                        if (curActOilReward != null)
                        {
                            // Any earlier clock is removed so only one window clock is pending;
                            // _clockID is then overwritten with the new ID.
                            if (_clockID >= 0)
                            {
                                MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
                            }
                            curActOilReward.RewardState = RewardState.NotCompleted;
                            clock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
                            clock.CountSeconds = timeCount;
                            clock.TimeUpCallback = _alarmCallBack;
                            clock.RemoveAlarmCallback = _removeClockCallBack;
                            _clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clock);
                            
                            // A lamp still recorded from an earlier window is closed while this
                            // window waits.
                            if (ins.OilHorseLampID > 0)
                            {
                                Horseracelamp.CloseHorseRL(ins.OilHorseLampID);
                            }
                           

                            break;
                        }

                    }
                    else if (curTime.Hour >= tmpList[0] && curTime.Hour < tmpList[1])
                    {
                        curOilActivity.ActivityRewardList[i].RewardState = RewardState.AllowRewared;
                        // LampParamList[2] picks the lamp mode: -1 starts it at the current server
                        // time, a positive value starts it at a computed time, and any other value
                        // opens no lamp.
                        if (Convert.ToInt32(curOilActivity.LampParamList[2]) == -1)
                        {
                            //永久播放
                            OilHorseLampID = Horseracelamp.OpenHorseRaceLamp(MonoSingleton<TimeSystem>.Instance.GetServerTime(), Convert.ToInt32(curOilActivity.LampParamList[1]), Convert.ToInt32(curOilActivity.LampParamList[2]), Convert.ToInt32(curOilActivity.LampParamList[3]));
                        }
                        else if (Convert.ToInt32(curOilActivity.LampParamList[2]) >0)
                        {
                            // Counted play starts LampParamList[0] minutes after the window's
                            // start hour on the current day: start 12 with "5" gives 12:05:00.
                            DateTime tmpTime = new DateTime(curTime.Year,curTime.Month, curTime.Day, tmpList[0], 0, 0);
                            DateTime playTime = tmpTime.AddSeconds(Convert.ToDouble(curOilActivity.LampParamList[0]) * 60);
                            //按次数播放
                            OilHorseLampID = Horseracelamp.OpenHorseRaceLamp(GamePlayUtility.ServerDateTimeToServerTimeStamp(playTime), Convert.ToInt32(curOilActivity.LampParamList[1]), Convert.ToInt32(curOilActivity.LampParamList[2]), Convert.ToInt32(curOilActivity.LampParamList[3]));
                        }
                     
                        break;
                    }
                
                
            }

        }
    }

    /// <summary>
    /// Fires at the window start: marks the pending reward claimable, opens the lamp the same way
    /// the in-window branch does, refreshes ActivityPanel when it is active and rechecks the menu
    /// prompt.
    /// </summary>
    void _alarmCallBack(double timeLeft, object extraArg)
    {
        curActOilReward.RewardState = RewardState.AllowRewared;
        if (Convert.ToInt32(curOilActivity.LampParamList[2]) == -1)
        {
            //永久播放
            OilHorseLampID = Horseracelamp.OpenHorseRaceLamp(MonoSingleton<TimeSystem>.Instance.GetServerTime(), Convert.ToInt32(curOilActivity.LampParamList[1]), Convert.ToInt32(curOilActivity.LampParamList[2]), Convert.ToInt32(curOilActivity.LampParamList[3]));
        }
        else if (Convert.ToInt32(curOilActivity.LampParamList[2]) > 0)
        {
            double curServerTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();

            DateTime curTime = GamePlayUtility.UnixTimeStampToSpecificDateTime(curServerTime);
            // The start hour comes from the stored reward's RewardID.
            List<int> tmpList = ActivityReward.ParseRewardID(curActOilReward.RewardID, RewardIDType.IntArrayType);
            DateTime tmpTime = new DateTime(curTime.Year, curTime.Month, curTime.Day, tmpList[0], 0, 0);
            DateTime playTime = tmpTime.AddSeconds(Convert.ToDouble(curOilActivity.LampParamList[0]) * 60);
            //按次数播放
            OilHorseLampID = Horseracelamp.OpenHorseRaceLamp(GamePlayUtility.ServerDateTimeToServerTimeStamp(playTime), Convert.ToInt32(curOilActivity.LampParamList[1]), Convert.ToInt32(curOilActivity.LampParamList[2]), Convert.ToInt32(curOilActivity.LampParamList[3]));
        }
        if (UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").gameObject != null && UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").gameObject.activeSelf)
        {
            UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").CheckSpecActIsRewarding(5);
            UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").ActOilBgSetting.SetOilActBg(ref curOilActivity, 1); 
            UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").SpecialRewardItem.SetSpecialRewardItem(ref curOilActivity, ref curActOilReward);
        }
        CheckActivityIsRewarding();
    }

    /// <summary>
    /// Handles the first type-4 activity's first reward with a non-zero TimeStamp, read as a Unix
    /// time: if that time has passed, the reward is marked AllowRewared at once; otherwise a clock
    /// counts down the remaining seconds.
    /// </summary>
    public void CheckPlayTimeActIswearding()
    {
        Activity curTimeActivity = ShowActivityInfoList.Find(t => t.ActivityType == 4);
        //是否有限时奖励活动
        if (curTimeActivity == null)
        {
            return;
        }
        actTimeReward = curTimeActivity.ActivityRewardList.Find(t => t.TimeStamp != 0);
        //是否有正在倒计时的限时奖项
        if (actTimeReward == null)
        {
            return;
        }
        if (MonoSingleton<TimeSystem>.Instance == null)
        {
            return;
        }
        double curServerTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();
        DateTime curTime = GamePlayUtility.UnixTimeStampToSpecificDateTime(curServerTime);

        DateTime endTime = GamePlayUtility.UnixTimeStampToSpecificDateTime(actTimeReward.TimeStamp);
        if (DateTime.Compare(curTime, endTime) >= 0)
        {
            actTimeReward.RewardState = RewardState.AllowRewared;
            // Zeroing TimeStamp fires its change delegate and keeps later calls from picking this
            // reward again.
            actTimeReward.TimeStamp = 0;
        }
        else
        {
            if (_clockID2 >= 0)
            {
                MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID2);
            }
            // Example: an end time 90 seconds after the current server time gives CountSeconds 90.
            TimeSpan ts2 = endTime - curTime;
            clock2.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
            clock2.CountSeconds = ts2.TotalSeconds;
            clock2.TimeUpCallback = _alarmCallBack2;
            clock2.RemoveAlarmCallback = _removeClockCallBack2;
            _clockID2 = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clock2);
        }

    }
    void _alarmCallBack2(double timeLeft, object extraArg)
    {
        // actTimeReward stays null when no type-4 countdown was found, and a later check can reset
        // it to null.
        if (actTimeReward == null)
        {
            return;
        }
        actTimeReward.RewardState = RewardState.AllowRewared;
        if (UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel") != null && UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").gameObject.activeSelf)
        {
            UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").CheckSpecActIsRewarding(4);
        }
        CheckActivityIsRewarding();
    }
    /// <summary>
    /// Clears the ID only when it matches, so a removal notice for a replaced clock cannot wipe a
    /// newer registration.
    /// </summary>
    private void _removeClockCallBack(int id)
    {
        if (_clockID == id)
        {
            _clockID = -1;
        }
    }
    /// <summary>
    /// The same ID check, for the type-4 clock.
    /// </summary>
    private void _removeClockCallBack2(int id)
    {
        if (_clockID2 == id)
        {
            _clockID2 = -1;
        }
    }
}
