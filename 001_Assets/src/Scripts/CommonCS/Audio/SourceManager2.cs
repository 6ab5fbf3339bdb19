/*
 * Plays music on one looping source, short 2D sounds on one source per name, and positioned sounds
 * from pools of reusable objects. The music and sound switches start from PlayerPrefs and then
 * follow EventClass switch events. A pooled sound is taken from its list or created, played, and
 * returned inactive by a coroutine once its clip length has passed. ClearAllSourceObjs stops those
 * coroutines, destroys the pooled objects and empties the pools. Clips load through Wars_Values by
 * name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SourceManager2 : MonoBehaviour
{
    public static SourceManager2 ins = null;

    /// <summary>
    /// The names PreReload3DBulletSourceObjs warms with one pooled object each; Play3DBulletSound
    /// also accepts other names.
    /// </summary>
    private static readonly string[] BulletSoundNames =
    {
        "he_small", "he_medium", "he_large", "ap_light", "ap_medium", "ap_weight", "torpedo_bomb", "into_the_water",
        "ShellToWater_small", "ShellToWater_mid", "ShellToWater_large", "Ricochet_light", "Ricochet_medium", "Ricochet_weight"
    };

    public string MenuMusicName = string.Empty;

    private AudioSource m_MusicSource;
    private string m_MusicName = string.Empty;
    private bool m_IsMusicOn;
    private bool m_IsAudioOn;
    /// <summary>
    /// Parent of every pooled object, so ClearAllSourceObjs can destroy them in one pass; the
    /// per-name 2D sources sit directly under this object and are not destroyed there.
    /// </summary>
    private Transform m_3DSoundRoot;
    /// <summary>
    /// One AudioSource per name, created on first play and never removed.
    /// </summary>
    private Dictionary<string, AudioSource> m_AudioSourceDic = new Dictionary<string, AudioSource>();
    /// <summary>
    /// Pools keyed by sound name hold inactive objects; an object is out of its pool while it
    /// plays.
    /// </summary>
    private Dictionary<string, List<GameObject>> m_BulletSoundDic = new Dictionary<string, List<GameObject>>();
    private Dictionary<string, List<GameObject>> m_GunSoundDic = new Dictionary<string, List<GameObject>>();
    private Dictionary<string, List<GameObject>> m_Other3DSoundDic = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        ins = this;
        // The manager, its sources and its pools persist across scene loads.
        DontDestroyOnLoad(gameObject);
        m_MusicSource = gameObject.AddComponent<AudioSource>();
        m_MusicSource.loop = true;
        m_3DSoundRoot = new GameObject("3DSounds").transform;
        m_3DSoundRoot.SetParent(transform, false);
        // A missing key counts as on; any stored value other than 1 counts as off.
        m_IsMusicOn = PlayerPrefs.GetInt("NFLMusic", 1) == 1;
        m_IsAudioOn = PlayerPrefs.GetInt("NFLAudio", 1) == 1;
        EventClass.OnMusicSwitchChange += OnMusicSwitchChange;
        EventClass.OnAudioSwitchChange += OnAudioSwitchChange;
    }

    void OnDestroy()
    {
        EventClass.OnMusicSwitchChange -= OnMusicSwitchChange;
        EventClass.OnAudioSwitchChange -= OnAudioSwitchChange;
        if (ins == this)
        {
            ins = null;
        }
    }

    void OnMusicSwitchChange(int state)
    {
        m_IsMusicOn = state == 1;
        // Stop rewinds, so turning music back on restarts the current track; nothing plays if no
        // track has been requested yet.
        if (!m_IsMusicOn)
        {
            m_MusicSource.Stop();
        }
        else if (m_MusicName != string.Empty && !m_MusicSource.isPlaying)
        {
            m_MusicSource.Play();
        }
    }

    void OnAudioSwitchChange(int state)
    {
        m_IsAudioOn = state == 1;
        if (!m_IsAudioOn)
        {
            // Pooled sounds already playing are not stopped and still return to their pools;
            // turning sound back on restarts nothing.
            foreach (AudioSource source in m_AudioSourceDic.Values)
            {
                source.Stop();
            }
        }
    }

    public void PlayMusicSound2(string musicName)
    {
        // A request for the track already playing is ignored so it does not restart; the same name
        // while stopped reloads and plays it.
        if (m_MusicName == musicName && m_MusicSource.isPlaying)
        {
            return;
        }
        m_MusicName = musicName;
        // The name and clip are stored even with music off, so a later switch event can start
        // them.
        m_MusicSource.clip = LoadClip(musicName);
        if (m_IsMusicOn)
        {
            m_MusicSource.Play();
        }
    }

    public void PlayAudioSound(string soundName)
    {
        if (!m_IsAudioOn)
        {
            return;
        }
        AudioSource source;
        if (!m_AudioSourceDic.TryGetValue(soundName, out source))
        {
            // The source is created on first use; a later call while it plays restarts the clip
            // from the beginning.
            GameObject soundObj = new GameObject(soundName);
            soundObj.transform.SetParent(transform, false);
            source = soundObj.AddComponent<AudioSource>();
            source.clip = LoadClip(soundName);
            m_AudioSourceDic.Add(soundName, source);
        }
        source.Play();
    }

    public void StopAudioSound(string soundName)
    {
        AudioSource source;
        if (m_AudioSourceDic.TryGetValue(soundName, out source))
        {
            source.Stop();
        }
    }

    public bool GetAudioSoundStatus(string soundName)
    {
        AudioSource source;
        return m_AudioSourceDic.TryGetValue(soundName, out source) && source.isPlaying;
    }

    public void Play3DBulletSound(string soundName, Vector3 pos)
    {
        Play3DSound(m_BulletSoundDic, soundName, pos);
    }

    public void Play3DGunSound(Wars_LocalGunData gunL, Vector3 pos, Vector3 forward)
    {
        GameObject soundObj = Play3DSound(m_GunSoundDic, gunL.gunData.SoundUse, pos);
        if (soundObj != null)
        {
            soundObj.transform.forward = forward;
        }
    }

    public void PlayOther3DSound(string soundName, Vector3 pos)
    {
        Play3DSound(m_Other3DSoundDic, soundName, pos);
    }

    public void PreReload3DBulletSourceObjs()
    {
        foreach (string soundName in BulletSoundNames)
        {
            PreReload(m_BulletSoundDic, soundName);
        }
    }

    public void PreReload3DGunSourceObjs(int gunID)
    {
        PreReload(m_GunSoundDic, Wars_Values.GunInfo(gunID).SoundUse);
    }

    public void ReBackToBulletSoundDic(string soundName, GameObject soundObj)
    {
        ReBack(m_BulletSoundDic, soundName, soundObj);
    }

    public void ReBackToGunSoundDic(string soundName, GameObject soundObj)
    {
        ReBack(m_GunSoundDic, soundName, soundObj);
    }

    public void ReBackToOther3DSoundDic(string soundName, GameObject soundObj)
    {
        ReBack(m_Other3DSoundDic, soundName, soundObj);
    }

    public void ClearAllSourceObjs()
    {
        StopAllCoroutines();
        foreach (Transform soundTrans in m_3DSoundRoot)
        {
            Destroy(soundTrans.gameObject);
        }
        m_BulletSoundDic.Clear();
        m_GunSoundDic.Clear();
        m_Other3DSoundDic.Clear();
    }

    private GameObject Play3DSound(Dictionary<string, List<GameObject>> soundDic, string soundName, Vector3 pos)
    {
        // Returns null when sound is off or the name is empty, so Play3DGunSound checks the result
        // before using it.
        if (!m_IsAudioOn || string.IsNullOrEmpty(soundName))
        {
            return null;
        }
        List<GameObject> pool = GetPool(soundDic, soundName);
        GameObject soundObj;
        if (pool.Count > 0)
        {
            // The last pooled object is reused; an empty pool creates a new one, so a pool grows
            // to the most copies of a sound that played at once.
            soundObj = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
        }
        else
        {
            soundObj = CreateSoundObj(soundName);
        }
        soundObj.transform.position = pos;
        soundObj.SetActive(true);
        AudioSource source = soundObj.GetComponent<AudioSource>();
        source.Play();
        // WaitForSeconds uses scaled time: a 2.5 s clip returns after 2.5 scaled seconds, and a
        // missing clip gives 0, returning the object after about a frame.
        StartCoroutine(ReBackAfterPlay(soundDic, soundName, soundObj, source.clip != null ? source.clip.length : 0f));
        return soundObj;
    }

    private IEnumerator ReBackAfterPlay(Dictionary<string, List<GameObject>> soundDic, string soundName, GameObject soundObj, float length)
    {
        yield return new WaitForSeconds(length);
        ReBack(soundDic, soundName, soundObj);
    }

    private void PreReload(Dictionary<string, List<GameObject>> soundDic, string soundName)
    {
        // Adds an object only to an empty pool, so repeated warm-ups add nothing more.
        if (!string.IsNullOrEmpty(soundName) && GetPool(soundDic, soundName).Count == 0)
        {
            GetPool(soundDic, soundName).Add(CreateSoundObj(soundName));
        }
    }

    private void ReBack(Dictionary<string, List<GameObject>> soundDic, string soundName, GameObject soundObj)
    {
        // Unity's null check also skips an object that has already been destroyed.
        if (soundObj == null)
        {
            return;
        }
        soundObj.SetActive(false);
        GetPool(soundDic, soundName).Add(soundObj);
    }

    private List<GameObject> GetPool(Dictionary<string, List<GameObject>> soundDic, string soundName)
    {
        List<GameObject> pool;
        if (!soundDic.TryGetValue(soundName, out pool))
        {
            pool = new List<GameObject>();
            soundDic.Add(soundName, pool);
        }
        return pool;
    }

    private GameObject CreateSoundObj(string soundName)
    {
        GameObject soundObj = new GameObject(soundName);
        soundObj.transform.SetParent(m_3DSoundRoot, false);
        soundObj.AddComponent<AudioSource>().clip = LoadClip(soundName);
        soundObj.SetActive(false);
        return soundObj;
    }

    private AudioClip LoadClip(string soundName)
    {
        string path;
        if (!Wars_Values.AudioPathDic.TryGetValue(soundName, out path))
        {
            path = soundName;
        }
        // A name missing from AudioPathDic is used as the path itself; with no asset-bundle
        // handler the clip is null and the source plays nothing.
        return Wars_Values.ab_handler == null ? null : Wars_Values.LoadObject(LoadAssetType.sound, path) as AudioClip;
    }
}
