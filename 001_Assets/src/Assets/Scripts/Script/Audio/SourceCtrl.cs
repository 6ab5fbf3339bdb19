/*
 * Each time the object is enabled, checks that it has an AudioSource with a clip; if not, it logs
 * the name set through SetSoundName and destroys the object. For a non-looping clip it starts a
 * coroutine that counts down the clip length plus a margin, frame by frame.
 */
using UnityEngine;
using System.Collections;

public class SourceCtrl : MonoBehaviour
{
    string _soundName;
    private float timer = 0f;

    void OnEnable()
    {
        AudioSource asc = gameObject.GetComponent<AudioSource>();
        if (asc != null)
        {
            if (asc.clip == null)
            {
                Debug.LogError("The sound Clip is null!! file name: " + _soundName);
                DestroyObject(this.gameObject);
            }
            else if (!asc.loop)
            { //非循环的声音
                // A 2.0 s clip gives a 2.1 s countdown.
                timer = asc.clip.length + 0.1f;//获取当前声音的播放时间,加一点冗余时间确保播放完成
                StopCoroutine(ReturnPool());
                StartCoroutine(ReturnPool());
            }
        }
        else
        {
            Debug.LogError("The sound Clip is null!! file name: " + _soundName);
            DestroyObject(this.gameObject);
        }
    }

    /// <summary>
    /// 设置声音的名称
    /// </summary>
    public void SetSoundName(string soundName)
    {
        _soundName = soundName;
    }

    IEnumerator ReturnPool()
    {
        // The countdown ends once the remaining time is 0.0001 or less.
        while (timer > 0.0001f)
        {
            timer -= Time.deltaTime;
            yield return null;
        }
    }
}
