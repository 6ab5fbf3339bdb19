/*
 * Interface for a skill that exposes its WarsSkillCfg, with calls to play, pause, replay and stop
 * it, plus settable timing values.
 */
using System;
using NorneDor;
public interface SkillBase
{
    WarsSkillCfg SkillInfo { get;}
    void Guid();
    void Play();
    void StopSkill();
    void StopCD();
    void Pause();
    void RePlay();
    bool IsCD();
    bool IsInGuide();
    bool IsCanPlay();
    bool CanPlay { get; set; }
    bool IsMypush{get;}
    float GuidTime { get; set; }
    float KeepTime { get; set; }
    float SkillCDTime { get; set; }
    
}
