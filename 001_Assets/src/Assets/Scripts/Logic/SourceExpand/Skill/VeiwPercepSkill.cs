/*
 * Defines the concrete skills, each a SkillTrigger subclass that wraps the base timer logic with
 * seat checks, event broadcasts and sound. Most Play overrides return early unless Setid matches
 * the local player's or observer's seat, then run base.Play and announce the skill through
 * MesgerEvent with the skill or its seat id. Sounds go through SourceManager2 and start only for
 * the local player's seat when not already playing. SpeedMaintain and TorpedoFilled send an event
 * after the base check and return CanPlay as it stands then, not a fixed true.
 */
using UnityEngine;
using UnityEngine.UI;

public class VeiwPercepSkill : SkillTrigger  {
    public override bool IsMypush
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Only the local player's own skill passes; with no player set the seat check is skipped.
    /// After the base check passes it announces readiness with VeiwPercepSkillIsCanPlay and returns
    /// true.
    /// </summary>
    public override bool IsCanPlay()
    {
        if (NFLSceneManager.player != null && Setid != NFLSceneManager.player.seatID)
        {
            return false;
        }
        if (!base.IsCanPlay())
        {
            return false;
        }
        MesgerEvent.SendMessageEvt<SkillTrigger>(MesgerEvent.EventEnum.VeiwPercepSkillIsCanPlay, this);
        return true;
    }

    public override void StopCD()
    {
        base.StopCD();
        // Re-runs the readiness check once the cooldown clears, so the ready event goes out again
        // when the skill is usable.
        IsCanPlay();
    }

    public override void Play()
    {
        //判断这个技能是否为我播放的技能
        if (NFLSceneManager.observer!=null && Setid != NFLSceneManager.observer.seatID)
        {
            return;
        }
        
        // Gated on the observer's seat rather than the player's, unlike IsCanPlay; with no
        // observer set every seat plays.
        base.Play();
        MesgerEvent.SendMessageEvt<SkillTrigger>(MesgerEvent.EventEnum.VeiwPercepSkillPlay, this);

    }
}

public class SpeedMaintain : SkillTrigger
{
    public override bool IsCanPlay()
    {
        if (!base.IsCanPlay())
        {

            return false;
        }
        MesgerEvent.SendMessageEvt<SkillTrigger>(MesgerEvent.EventEnum.SkillSpeedIsCanPlay, this);
        // Returns whatever CanPlay holds after the event is sent; StopCD resets it to false.
        return CanPlay;
    }

    public override void Play()
    {
        base.Play();

        MesgerEvent.SendMessageEvt<int>(MesgerEvent.EventEnum.SkillSpeedMaintain,Setid);
       
    }
}

/// <summary>
/// 鱼雷装填
/// </summary>
public class TorpedoFilled:SkillTrigger
{
    public override bool IsCanPlay()
    {
        if (!base.IsCanPlay())
        {
            return false;
        }

        MesgerEvent.SendMessageEvt<int, SkillTrigger>(MesgerEvent.EventEnum.TorpedoFilledIsCanPlay,Setid,this);
        return CanPlay;
    }

    public override void Play()
    {
        // NFLSceneManager.player is dereferenced without a null check, so a player must be set;
        // other seats return before any timer starts.
        if (Setid != NFLSceneManager.player.seatID)
            return;

        base.Play();
        MesgerEvent.SendMessageEvt<int, SkillTrigger>(MesgerEvent.EventEnum.TorpedoFilled, Setid,this);
        if (Setid==NFLSceneManager.player.seatID &&!SourceManager2.ins.GetAudioSoundStatus("Torpedo_loading"))
        {
            SourceManager2.ins.PlayAudioSound("Torpedo_loading");
        }
    }
}

/// <summary>
/// 疾速梅赛德斯
/// </summary>
public class RapidMercedes:SkillTrigger
{
    public override void Play()
    {
        if (Setid != NFLSceneManager.player.seatID)
            return;

        base.Play();
        MesgerEvent.SendMessageEvt<int>(MesgerEvent.EventEnum.RapidMercedesPlay, Setid);

        if (Setid == NFLSceneManager.player.seatID && !SourceManager2.ins.GetAudioSoundStatus("Spin"))
        {
            SourceManager2.ins.PlayAudioSound("Spin");
        }
    }

    public override void StopSkill()
    {
        base.StopSkill();
        // The stop event is sent before the null checks, so it goes out even when SourceManager2
        // or the player is gone; only stopping the sound depends on them.
        MesgerEvent.SendMessageEvt<int>(MesgerEvent.EventEnum.RapidMercedesStop, Setid);
        if (SourceManager2.ins == null || NFLSceneManager.player == null)
        {
            return;
        }
        if (Setid == NFLSceneManager.player.seatID && SourceManager2.ins.GetAudioSoundStatus("Spin")&& SourceManager2.ins != null)
        {
            SourceManager2.ins.StopAudioSound("Spin");
        }
    }
}
/// <summary>
/// 超级雷达
/// </summary>
public class Distancedetection:SkillTrigger
{
    public override void Play()
    {
        // No seat check: the timers and DistancedetectionPlay run for every seat, and only the
        // sound is limited to the local player.
        base.Play();
        MesgerEvent.SendMessageEvt<int>(MesgerEvent.EventEnum.DistancedetectionPlay, Setid);
        if (Setid == NFLSceneManager.player.seatID && !SourceManager2.ins.GetAudioSoundStatus("Super_detection"))
        {
            //播放超级侦察机的音效
            SourceManager2.ins.PlayAudioSound("Super_detection");
        }
    }
    public override void StopSkill()
    {
        // With no player set, as after NFLSceneManager.OnDestroy, this returns without restarting
        // the cooldown or sending DistancedetectionStop.
        if (NFLSceneManager.player == null)
        {
            return;
        }
        base.StopSkill();
        MesgerEvent.SendMessageEvt<int>(MesgerEvent.EventEnum.DistancedetectionStop, Setid);
    }
}
/// <summary>
/// 拉出烟幕
/// </summary>
public class Pullsmoke : SkillTrigger
{
    const string EffectPath = "Prefabs/SkillPrefab/PullSmoke";
    GameObject EffectPrefab;
    GameObject Effect;
    PullSmoke m_Particle;
    public override void Play()
    {
        base.Play();

        // Loaded from Resources on the first Play and kept for later ones.
        if (EffectPrefab == null)
            EffectPrefab = Resources.Load(EffectPath) as GameObject;

        // One effect per skill: while Effect exists a repeat Play only restarts the timers; a
        // destroyed Effect compares equal to null under Unity's equality, so a new one is made
        // then.
        if (EffectPrefab!=null&&Effect==null)
        {
            Effect = Object.Instantiate(EffectPrefab);
            m_Particle = Effect.GetComponent<PullSmoke>();
            MesgerEvent.SendMessageEvt<int, PullSmoke>(MesgerEvent.EventEnum.PullsmokePlay,Setid,m_Particle);
            if (Setid == NFLSceneManager.player.seatID && !SourceManager2.ins.GetAudioSoundStatus("Pull_cigarette"))
            {
                SourceManager2.ins.PlayAudioSound("Pull_cigarette");
            }
        }
    }

    public override void StopSkill()
    {
        base.StopSkill();
        // The effect is not destroyed here; the skill and its PullSmoke component are handed to
        // PullsmokeStop listeners.
        if (Effect!=null&&m_Particle!=null)
        {
            MesgerEvent.SendMessageEvt<SkillTrigger, PullSmoke>(MesgerEvent.EventEnum.PullsmokeStop,this, m_Particle);
        }
    }

}
/// <summary>
/// 弹药加速装填
/// </summary>
public class Accelerated_filling:SkillTrigger
{
    public override void Play()
    {
        if (Setid != NFLSceneManager.player.seatID)
            return;

        base.Play();
        MesgerEvent.SendMessageEvt<SkillTrigger>(MesgerEvent.EventEnum.Accelerated_fillingPlay, this);
        if (Setid == NFLSceneManager.player.seatID&&!SourceManager2.ins.GetAudioSoundStatus("Acceleration_loading"))
        {
            SourceManager2.ins.PlayAudioSound("Acceleration_loading");
        }
    }
}
/// <summary>
/// 精确射击
/// </summary>
public class Precision_shot:SkillTrigger
{
    
    public override void Play()
    {
        // As in Distancedetection, there is no seat gate: timers and Precision_shotPlay run for
        // any seat.
        base.Play();
        MesgerEvent.SendMessageEvt<SkillTrigger>(MesgerEvent.EventEnum.Precision_shotPlay, this);
        if (Setid == NFLSceneManager.player.seatID && !SourceManager2.ins.GetAudioSoundStatus("Precision_shooting"))
        {

            SourceManager2.ins.PlayAudioSound("Precision_shooting");
        }
    }
    public override void StopSkill()
    {
        base.StopSkill();
        MesgerEvent.SendMessageEvt<SkillTrigger>(MesgerEvent.EventEnum.Precision_shotStop, this);
    }
}

public class WaterSurface_Observe : SkillTrigger
{
    WaterSurfObserveColider cs;
    public override bool IsMypush
    {
        get
        {
            return true;
        }
    }


    public override bool IsCanPlay()
    {
        // Only the local player's own skill passes; with no player the check is skipped.
        if (NFLSceneManager.player!=null&&Setid!=NFLSceneManager.player.seatID)
        {
            return false;
        }
        // Creates the observation collider once, as a child of the player's ship linked back to
        // this skill; if one already exists, cs stays null on this instance. Returns true without
        // calling base.IsCanPlay, so cooldown and guide do not block it.
        if (WaterSurfObserveColider._ins==null && NFLSceneManager.player != null)
        {
            GameObject go = new GameObject();
            go.name = "WaterSurface_ObserveConlider";
            cs = go.AddComponent<WaterSurfObserveColider>();
            cs.WaterSurfSkill = this;
            go.transform.SetParent(NFLSceneManager.player.transform, false);
        }
        return true;
    }

    public override void Play()
    {
        if (NFLSceneManager.observer!=null&&Setid!=NFLSceneManager.observer.seatID)
        {
            return;
        }
        base.Play();
        if (cs!=null)
        {
            // Shows the stored string for the collider's direction, passing 6 as the second
            // argument; a missing string key skips the message, and with cs null nothing is shown.
            switch (cs.Dir)
            {
                case WaterSurfObserveColider.Directtion.Forward:
                    if (Wars_Values.stringsDic.ContainsKey(15025))
                    {
                        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[15025], 6);
                    }
                    break;
                case WaterSurfObserveColider.Directtion.Left:
                    if (Wars_Values.stringsDic.ContainsKey(15027))
                    {
                        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[15027], 6);
                    }
                    break;
                case WaterSurfObserveColider.Directtion.Right:
                    if (Wars_Values.stringsDic.ContainsKey(15028))
                    {
                        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[15028], 6);
                    }
                    break;
                case WaterSurfObserveColider.Directtion.Back:
                    if (Wars_Values.stringsDic.ContainsKey(15026))
                    {
                        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[15026], 6);
                    }
                    break;
                default:
                    break;
            }

        }
    }

    public override void StopCD()
    {
        base.StopCD();
        if (cs != null)
        {
            cs.IsOne = false;
        }
    }

}
