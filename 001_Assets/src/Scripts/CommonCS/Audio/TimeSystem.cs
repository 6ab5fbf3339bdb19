/*
 * Keeps an estimate of server time in Unix seconds, runs countdown alarms against it and notifies
 * listeners when the server date changes. Server time is the device clock at startup, plus real
 * time since then, plus an offset that each sync reply sets, so it keeps counting between syncs.
 * Each frame, Update checks every alarm and fires its tick or time-up callbacks, then compares the
 * current date with the last one seen.
 */
using System;
using System.Collections.Generic;
using MsgClass;
using UnityEngine;

public class TimeSystem : MonoSingleton<TimeSystem>
{
    public delegate void TimerDelegate(double timeLeft, object extraArg);
    public delegate void RemoveTimerDelegate(int id);

    public static class DurationTimeStamp
    {
        public const int DAY = 86400;
    }

    public class AlarmClock
    {
        public enum AlarmTickType
        {
            ByEnd,
            BySec,
        }

        public int ID = -1;
        public double AlarmTime;
        public double CountSeconds;
        public AlarmTickType TickType = AlarmTickType.ByEnd;
        public TimerDelegate TickCallback;
        public TimerDelegate TimeUpCallback;
        public RemoveTimerDelegate RemoveAlarmCallback;
        public object TimeUpArg;
        /// <summary>
        /// Server time of the next per-second tick; 0 makes the first tick fire on the first check.
        /// </summary>
        internal double m_NextTickTime;
    }

    private List<AlarmClock> m_AlarmClocks = new List<AlarmClock>();
    private List<DelegateVoid> m_NextDayCallbacks = new List<DelegateVoid>();
    private int m_LastClockID = 0;
    private double m_LocalStartTime;
    private double m_TimeOffset;
    private DateTime m_ServerDate;

    void Awake()
    {
        // Unix seconds at app start; adding realtimeSinceStartup later gives the current device
        // time.
        m_LocalStartTime = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds - Time.realtimeSinceStartup;
        m_ServerDate = GetServerDate();
        NetManager.AddListener(SToCEventCode.C_SyncTime, _receiveSyncTime);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        NetManager.RemoveListener(SToCEventCode.C_SyncTime, _receiveSyncTime);
    }

    void Update()
    {
        double now = GetServerTime();
        // A copy is walked so callbacks may add or remove alarms; an alarm removed during this
        // pass is skipped.
        foreach (AlarmClock clock in m_AlarmClocks.ToArray())
        {
            if (!m_AlarmClocks.Contains(clock))
            {
                continue;
            }
            double timeLeft = clock.AlarmTime - now;
            if (timeLeft <= 0)
            {
                // The clock is removed before its callbacks run, so a time-up callback may add it
                // again for a new countdown.
                m_AlarmClocks.Remove(clock);
                if (clock.RemoveAlarmCallback != null)
                {
                    clock.RemoveAlarmCallback(clock.ID);
                }
                if (clock.TimeUpCallback != null)
                {
                    clock.TimeUpCallback(0, clock.TimeUpArg);
                }
            }
            else if (clock.TickType == AlarmClock.AlarmTickType.BySec && now >= clock.m_NextTickTime)
            {
                // Ticks come at most once per second of server time; a frame gap longer than a
                // second still gives only one tick.
                clock.m_NextTickTime = now + 1;
                if (clock.TickCallback != null)
                {
                    clock.TickCallback(timeLeft, clock.TimeUpArg);
                }
            }
        }

        DateTime serverDate = GetServerDate();
        // Callbacks run once per date change, over a copy so that they may unregister themselves.
        if (serverDate != m_ServerDate)
        {
            m_ServerDate = serverDate;
            foreach (DelegateVoid callback in m_NextDayCallbacks.ToArray())
            {
                callback();
            }
        }
    }

    public double GetServerTime()
    {
        return m_LocalStartTime + Time.realtimeSinceStartup + m_TimeOffset;
    }

    // The server's time zone less this device's, in seconds: a server time stamp read as local time gives the server's wall clock.
    public double GetTimeOffset()
    {
        // Example: timeOffset 8 on a device at UTC+1 gives 8*3600 - 3600 = 25200.
        return Wars_Values.p_data.timeOffset * 3600 - TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalSeconds;
    }

    public void FirstRequestServerTime()
    {
        RequestServerTime();
    }

    public void RequestServerTime()
    {
        NetManager.Send(new Req_SyncTime(), CToSEventCode.S_SyncTime);
    }

    private void _receiveSyncTime(SessionData sd)
    {
        Ans_SyncTime ans = sd.getData<Ans_SyncTime>();
        if (ans == null)
        {
            return;
        }
        // Chosen so that GetServerTime equals ans.time now: device time 1000 with a reply of 1030
        // gives an offset of 30.
        m_TimeOffset = ans.time - (m_LocalStartTime + Time.realtimeSinceStartup);
        // Resetting the stored date keeps a jump across midnight caused by the sync from firing
        // the next-day callbacks.
        m_ServerDate = GetServerDate();
    }

    public int AddAlarmClock(ref AlarmClock clock)
    {
        // A positive CountSeconds counts from now and overwrites AlarmTime; otherwise AlarmTime is
        // an absolute server time, and one already past fires on the next Update.
        if (clock.CountSeconds > 0)
        {
            clock.AlarmTime = GetServerTime() + clock.CountSeconds;
        }
        // IDs start at 1 and grow with each call, so -1 marks a clock never added.
        clock.ID = ++m_LastClockID;
        clock.m_NextTickTime = 0;
        m_AlarmClocks.Add(clock);
        return clock.ID;
    }

    public void RemoveAlarmClock(int id)
    {
        AlarmClock clock = m_AlarmClocks.Find(c => c.ID == id);
        if (clock != null)
        {
            RemoveAlarmClock(clock);
        }
    }

    public void RemoveAlarmClock(AlarmClock clock)
    {
        // Removing a clock this way calls neither RemoveAlarmCallback nor TimeUpCallback.
        m_AlarmClocks.Remove(clock);
    }

    public void AddNextDayCallback(DelegateVoid callback)
    {
        m_NextDayCallbacks.Add(callback);
    }

    public void RemoveNextDayCallback(DelegateVoid callback)
    {
        m_NextDayCallbacks.Remove(callback);
    }

    private DateTime GetServerDate()
    {
        return GamePlayUtility.UnixTimeStampToSpecificDateTime(GetServerTime()).Date;
    }
}
