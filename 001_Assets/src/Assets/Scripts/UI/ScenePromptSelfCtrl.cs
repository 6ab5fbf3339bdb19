/*
 * Shows a timed prompt in the scene. It plays its sound when enabled, turns its icon toward the
 * camera each frame, and destroys itself and its linked map prompt when an end-triggered alarm
 * expires.
 */
using UnityEngine;
using static TimeSystem;

public class ScenePromptSelfCtrl : MonoBehaviour
{
    public Transform iconTrans;

    private int _clockID = -1;
    private AlarmClock clock;

    private GameObject mapPrompt;

    public string soundName;

    public void SetScenePrompt(GameObject curMapPrompt)
    {
        mapPrompt = curMapPrompt;
        // A repeat call removes the earlier alarm, so the lifetime restarts from the new call.
        if (_clockID > -1)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
        }
        clock = new AlarmClock();
        if (UIManager.ins != null)
        {
            // The lifetime comes from MinimapPanel; with no UIManager, CountSeconds keeps its
            // default.
            clock.CountSeconds = UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").commandPromptLifeTime;
        }
        clock.TickType = AlarmClock.AlarmTickType.ByEnd;
        clock.TimeUpCallback = _timeUpCallBack;
        clock.RemoveAlarmCallback = _removeClockCallBack;
        _clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clock);
    }
    void OnEnable()
    {
        SourceManager2.ins.PlayAudioSound(soundName);
    }
    void Update()
    {
        Vector3 vec = Camera.main.transform.position - iconTrans.position;
        vec.x = vec.z = 0.0f;
        iconTrans.LookAt(Camera.main.transform.position - vec);
    }
    private void _timeUpCallBack(double timeLeft, object extraArg)
    {
        Destroy(mapPrompt);
        Destroy(gameObject);
    }
    /// <summary>
    /// The id is cleared only for this prompt's own alarm, so OnDestroy does not remove an alarm
    /// that is already gone.
    /// </summary>
    private void _removeClockCallBack(int id)
    {
        if (_clockID == id)
        {
            _clockID = -1;
        }
    }

    private void OnDestroy()
    {
        // An alarm still registered at destruction is removed, so its callback cannot run on a
        // destroyed object.
        if (_clockID > -1  && MonoSingleton<TimeSystem>.Instance!=null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
        }

    }
}
