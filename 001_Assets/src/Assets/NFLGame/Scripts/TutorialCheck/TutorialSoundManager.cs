/*
 * A scene singleton that owns an officer voice source on this object and a background music source
 * on the child "BackGroundMusic". The public PlayOfficerClip plays a clip by index from
 * OfficerClips. Sailor clips load from the path table in Wars_Values, and the music setup is
 * private here.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 教学声音管理器，实现场景中的绝大多数声音的播放
/// </summary>
public class TutorialSoundManager : MonoBehaviour
{
    //声音资源索引路径
    private Wars_ResourcePath path;

    //类实例
    public static TutorialSoundManager _instance;
    //官员2DAudioSouce
    private AudioSource OfficerSource;
	//背景音
    private AudioSource BgMusicSource;

    //官员语音列表
    public List<AudioClip> OfficerClips;
    //背景切歌
    public AudioClip BgClip;
    //水手语音
    public List<AudioClip> SailorClips;

    void Awake()
    {
        // A static reference; if several instances wake, the last one wins.
        _instance = this;

        path = Wars_Values.dataPath;

        // Replaced in Awake, so any sailor clips assigned in the inspector are dropped.
        SailorClips = new List<AudioClip>();


        if (OfficerSource == null)
        {
            OfficerSource = transform.GetComponent<AudioSource>();
        }

        if (BgMusicSource == null)
        {
            BgMusicSource = transform.FindChild("BackGroundMusic").GetComponent<AudioSource>();
        }
    }


    /// <summary>
    /// 初始化水手声音
    /// </summary>
    private void InitOfficerClips()
    {
        //目前总共有13个水手的声音
        for (int i = 0; i < 13; i++)
        {
            // Needs at least 13 sailor paths. The "as" cast adds null when the loaded object is
            // not an AudioClip.
            AudioClip clip = Wars_Values.LoadObject(LoadAssetType.sound, path.sailorSoundPath[i]) as AudioClip;
            SailorClips.Add(clip);
        }
    }

    /// <summary>
    /// 播放官员声音
    /// </summary>
    /// <param name="clipIndex"></param>
    public void PlayOfficerClip(int clipIndex)
    {
        if (!OfficerSource.enabled) OfficerSource.enabled = true;

        // The index must lie within OfficerClips, or the list indexer throws
        // ArgumentOutOfRangeException.
        OfficerSource.clip = OfficerClips[clipIndex];

        OfficerSource.Play();
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    private void PlayBgMusic()
    {
        if (!BgMusicSource.enabled) BgMusicSource.enabled = true;

        BgMusicSource.clip = BgClip;
        BgMusicSource.loop = true;
        // The music loops at 30% volume.
        BgMusicSource.volume = 0.3f;
        BgMusicSource.Play();
    }
}
