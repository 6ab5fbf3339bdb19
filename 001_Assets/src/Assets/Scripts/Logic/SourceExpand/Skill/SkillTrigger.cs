/*
 * Holds the timing state of one skill and runs three countdowns on TimeSystem alarm clocks: guide,
 * keep (effect duration) and cooldown. Guid starts the guide and cooldown clocks, Play starts the
 * keep and cooldown clocks, and StopSkill restarts the cooldown. Each tick callback writes the
 * seconds left back into GuidTime, KeepTime or SkillCDTime and passes them to the matching public
 * delegate; the over callbacks reset that state and fire the Over delegate. IsCanPlay is false
 * while a cooldown or guide runs. CreateSkill must run first, since the guide and keep checks read
 * SkillInfo.
 */
using NorneDor;
using static TimeSystem;
using UnityEngine;
[System.Serializable]
public class SkillTrigger : SkillBase
{
    WarsSkillCfg m_SkillInfo;
    float m_GuidTime;
    float m_KeepTime;
    float m_SkillCDTime;
    bool m_CanPlay;
    AlarmClock _clockCD;
    AlarmClock _clockGuid;
    AlarmClock _clockKeep;

    public SkillTimeDelegate TimeTickCD;
    public SkillTimeDelegate TimeTickCDOver;


    public SkillTimeDelegate TimeTickGuid;
    public SkillTimeDelegate TimeTickGuidOver;

    public SkillTimeDelegate TimeTickKeep;
    public SkillTimeDelegate TimeTickKeepOver;

    /// <summary>
    /// Seat id of the owning ship; the subclasses compare it with the local player's or observer's
    /// seatID.
    /// </summary>
    public int Setid=-1;
    //船上火炮的缺口id和炮塔id
    public int gunSetID = -1;
    public int gunbarrelID = -1;

    /// <summary>
    /// Ids of the registered clocks; -1 means no clock of that kind is held.
    /// </summary>
    int m_ClockidCD=-1;
    int m_ClockidGuid=-1;
    int m_ClockidKeep=-1;

    public virtual bool CanPlay
    {
        get
        {
            return m_CanPlay;
        }

        set
        {
            m_CanPlay = value;
        }
    }

    public virtual bool IsMypush
    {
        get
        {
            return false;
        }
        
    }

    /// <summary>
    /// 只读属性
    /// </summary>
    public WarsSkillCfg SkillInfo
    {
        get
        {
            return m_SkillInfo;
        }
    }

    public virtual float GuidTime
    {
        get
        {
            return m_GuidTime;
        }

        set
        {
            m_GuidTime = value;
        }
    }

    public virtual float KeepTime
    {
        get
        {
            return m_KeepTime;
        }

        set
        {
            m_KeepTime = value;
        }
    }

    public virtual float SkillCDTime
    {
        get
        {
            return m_SkillCDTime;
        }

        set
        {
            m_SkillCDTime = value;
        }
    }
    /// <summary>
    /// 技能结束
    /// </summary>
    public virtual void StopSkill()
    {
        SetCDTime(SkillCDTime);
    }
    /// <summary>
    /// 技能效果被其他技能打断，CD清除并且停止持续时间
    /// </summary>
    public void ClearSkill()
    {
        // With no cooldown left this returns at once, leaving any guide or keep clock running.
        if (SkillCDTime <= 0)
            return;
        // StopSkill re-registers the cooldown clock with the remaining time and the StopCD at the
        // end removes it again, so afterwards no clock of any kind is held and all three times are
        // 0.
        StopSkill();
        if (m_ClockidGuid >= 0 && MonoSingleton<TimeSystem>.Instance != null)
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockidGuid);
        m_ClockidGuid = -1;
        if (m_ClockidKeep >= 0 && MonoSingleton<TimeSystem>.Instance != null)
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockidKeep);
        m_ClockidKeep = -1;
        GuidTime = 0;
        KeepTime = 0;
        StopCD();
    }

    /// <summary>
    /// 技能CD结束 
    /// </summary>
    public virtual void StopCD()
    {
        if (m_ClockidCD >= 0&&MonoSingleton<TimeSystem>.Instance!=null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockidCD);
        }
        m_ClockidCD = -1;
        SkillCDTime = 0;
        // StopCD always resets CanPlay to false; SpeedMaintain and TorpedoFilled return CanPlay
        // from IsCanPlay.
        m_CanPlay=false;
        
    }
    /// <summary>
    /// 开始技能引导
    /// </summary>
    public virtual void Guid()
    {
        SetGuidTime(GuidTime);
        SetCDTime(SkillCDTime);
    }
    /// <summary>
    /// 暂停技能效果
    /// </summary>
    public virtual void Pause()
    {

    }
    /// <summary>
    /// 再次开始技能效果
    /// </summary>
    public virtual void RePlay()
    {

    }
    /// <summary>
    /// 技能能够播放
    /// </summary>
    /// <returns></returns>
    public virtual bool IsCanPlay()
    {
        if (IsCD() || IsInGuide())
        {
            return false;
        }
        return true;
    }
    /// <summary>
    ///是否在CD
    /// </summary>
    /// <returns></returns>
    public virtual bool IsCD()
    {
        // Either a positive remaining time or a stored clock id above 0 counts as cooling down.
        if (SkillCDTime>0|| m_ClockidCD>0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 是否在引导
    /// </summary>
    /// <returns></returns>
    public virtual bool IsInGuide()
    {
        // Guiding means 0 < GuidTime <= SetupTime: with SetupTime 3, a GuidTime of 2.4 is guiding
        // while 0 or 4 is not.
        if (GuidTime>0 && GuidTime <= SkillInfo.SetupTime)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 根据技能ID 创建技能Trigger
    /// </summary>
    /// <param name="SkillID"></param>
    public virtual void CreateSkill(int SkillID)
    {
        m_SkillInfo= CfgMgr.Instance.GetFromUniqueDic<WarsSkillCfg>(CfgType.WarsSkill, SkillID);
    }
    /// <summary>
    /// 用Cfg直接创建
    /// </summary>
    /// <param name="SkillCfg"></param>
    public virtual void CreateSkill(WarsSkillCfg SkillCfg)
    {
        m_SkillInfo = SkillCfg;
    }

    /// <summary>
    /// 技能播放
    /// </summary>
    public virtual void Play()
    {
        SetKeepTime(KeepTime);
        SetCDTime(SkillCDTime);
    }

    /// <summary>
    /// 记录CD时间
    /// </summary>
    /// <param name="CDTime"></param>
    void SetCDTime(float CDTime)
    {
        // A non-positive length starts nothing and leaves any running cooldown clock in place.
        if (CDTime <= 0)
        {
            return;
        }
        if (m_ClockidCD > 0 && MonoSingleton<TimeSystem>.Instance!=null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockidCD);
        }
        _clockCD = new AlarmClock();
        _clockCD.TickType = AlarmClock.AlarmTickType.BySec;
        float Ceil = CDTime ;
        _clockCD.CountSeconds = Ceil;
        SkillCDTime = Ceil;
        _clockCD.TickCallback = CacuLateCDLiftTime;
        _clockCD.RemoveAlarmCallback = CDTimeOver;
        if (MonoSingleton<TimeSystem>.Instance!=null)
        {
            // Without a TimeSystem no clock is registered and no tick or over callback runs, so
            // SkillCDTime keeps the full length until StopCD.
            m_ClockidCD = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref _clockCD);
        }
    }

    void CDTimeOver(int Clockid)
    {
        if (TimeTickCDOver != null)
        {
            // Listeners run before StopCD, so they still see the cooldown clock id stored.
            TimeTickCDOver(Clockid);
        }
        StopCD();
    }

    void CacuLateCDLiftTime(double timeleft, object extraArg)
    {
        // Each tick overwrites the cooldown with the seconds left reported by the clock, narrowed
        // from double to float.
        SkillCDTime = (float)timeleft;

        if (TimeTickCD!=null)
        {
            TimeTickCD(SkillCDTime);
        }
    }

    void SetGuidTime(float GuidTime)
    {
        if (GuidTime <= 0)
        {
            
            return;
        }
        if (m_ClockidGuid > 0 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockidGuid);
        }
        _clockGuid = new AlarmClock();
        _clockGuid.TickType = AlarmClock.AlarmTickType.BySec;
        float Ceil = GuidTime ;
        _clockGuid.CountSeconds = Ceil;
        GuidTime = Ceil;
        _clockGuid.TickCallback = CacuLateGuidLiftTime;
        _clockGuid.RemoveAlarmCallback = GuidTimeOver;
       
        // Unlike SetCDTime, this registers without a null check, so a TimeSystem instance must
        // exist.
        m_ClockidGuid=MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref _clockGuid);
    }

    void GuidTimeOver(int Clockid)
    {
        // The id and time are cleared before notifying, so a TimeTickGuidOver listener already
        // sees IsInGuide as false.
        m_ClockidGuid = -1;
        GuidTime = 0;

        if (TimeTickGuidOver!=null)
        {
            TimeTickGuidOver(Clockid);
        }

        if (m_ClockidGuid > 0 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockidGuid);
        }
    }

    void CacuLateGuidLiftTime(double timeleft, object extraArg)
    {
        GuidTime = (float)timeleft;
        if (TimeTickGuid != null)
        {

            TimeTickGuid(GuidTime);
        }
   }

    void SetKeepTime(float KeepTime)
    {
        // The gate reads the configured KeepTime from SkillInfo, while the countdown length is the
        // argument passed from Play.
        if (SkillInfo.KeepTime <= 0)
        {

            return;
        }

        if (m_ClockidKeep > 0 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockidKeep);
        }

        _clockKeep = new AlarmClock();
        _clockKeep = new AlarmClock();
        _clockKeep.TickType = AlarmClock.AlarmTickType.BySec;
        float Ceil = KeepTime ;
        _clockKeep.CountSeconds = Ceil;
        KeepTime = Ceil;
        _clockKeep.TickCallback = CacuLateKeepLiftTime;
        _clockKeep.RemoveAlarmCallback = KeepTimeOver;

        // Registered without a null check, as with the guide clock.
        m_ClockidKeep = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref _clockKeep);
    }

    void KeepTimeOver(int Clockid)
    {
        // Keep state is reset before TimeTickKeepOver fires.
        m_ClockidKeep = -1;
        KeepTime = 0;
        if (TimeTickKeepOver!=null)
        {
            TimeTickKeepOver(Clockid);
        }
        if (m_ClockidKeep > 0 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockidKeep);
        }
    }

    void CacuLateKeepLiftTime(double timeleft, object extraArg)
    {
        KeepTime = (float)timeleft;

        if (TimeTickKeep!=null)
        {
            TimeTickKeep(KeepTime);
        }

    }
}
