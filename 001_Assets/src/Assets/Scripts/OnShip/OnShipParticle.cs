/*
 * Shows a ship-mounted particle effect for a set time, using an end-triggered alarm registered
 * with the TimeSystem singleton. Initialization records the effect's local pose under its ship
 * root, then parks it under a hidden holder and deactivates it. Play replaces any running alarm,
 * moves the effect back onto the ship at the recorded pose and restarts it. RemoveClock is the
 * alarm's remove callback: it clears the id and calls Stop, which parks the effect and deactivates
 * it after 0.8 s unless Play ran again meanwhile. m_ClockId of -1 means no alarm is registered.
 */
using UnityEngine;

using System.Collections;
using static TimeSystem;

public class OnShipParticle : MonoBehaviour
{
	public int m_ClockId = -1;
    public ParticleSystem ShipParticle;
    public Transform _ship;
    public Vector3 _pos;
    public Vector3 _rot;

    public Transform _hideObject;

    public bool _init;

    private AlarmClock _clock;

    private bool IsInPlay; //在播放时候，其他时钟又触发了停止

    public void Initialization(Transform hiddenObject)
    {
        // A second call must not capture the pose again, because the effect is now parented to the
        // hidden holder and its root and local pose would be wrong; it only stops the effect.
        if (_init)
        {
            this.Stop();
            return;
        }
        _init = true;

        ShipParticle = this.GetComponent<ParticleSystem>();
        _hideObject = hiddenObject;
        // The root of the hierarchy at first initialization; Play reparents to it.
        _ship = transform.root;
        _pos = transform.localPosition;
        _rot = transform.localEulerAngles;
        transform.parent = _hideObject;
        gameObject.SetActive(false);
    }

    public void Play(int duration)
    {
        // Play does nothing until Initialization has run, since the pose and hidden holder are
        // unset before then.
        if (!_init)
            return;

        if (MonoSingleton<TimeSystem>.Instance == null)
        {
            return;
        }
        // Each effect keeps at most one alarm: an existing one is removed first, so a new duration
        // restarts the countdown instead of running alongside it.
        if (m_ClockId == -1)
        {
            _clock = new AlarmClock();
            _clock.TickType = AlarmClock.AlarmTickType.ByEnd;
            _clock.AlarmTime = duration;
            _clock.RemoveAlarmCallback = this.RemoveClock;
            m_ClockId = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref _clock);
        }
        else
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockId);

            _clock = new AlarmClock();
            _clock.TickType = AlarmClock.AlarmTickType.ByEnd;
            _clock.AlarmTime = duration;
            _clock.RemoveAlarmCallback = this.RemoveClock;
            m_ClockId = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref _clock);
        }

        // Setting this before anything else makes any CloseParticle still waiting skip its
        // deactivation.
        IsInPlay = true;

        StopCoroutine(CloseParticle());

        // Stopping first makes Play(true) start the effect and its child systems from the
        // beginning.
        ShipParticle.Stop();

        transform.SetParent(_ship);
        transform.localPosition = _pos;
        transform.localEulerAngles = _rot;
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
        ShipParticle.Play(true);
    }

    public void OnDestroy()
    {
        if (MonoSingleton<TimeSystem>.Instance == null || m_ClockId < 0)
        {
            return;
        }
        MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockId);
    }

    public void Stop()
    {
        IsInPlay = false;
        // An inactive object is left alone, since Unity cannot start a coroutine on an inactive
        // GameObject.
        if (gameObject.activeSelf)
        {
            ShipParticle.Stop();
            transform.parent = _hideObject;
            StartCoroutine(CloseParticle());
        }
    }

    IEnumerator CloseParticle()
    {
        // Stop halts emission but live particles remain; the wait lets them play out before the
        // object is hidden.
        yield return new WaitForSeconds(0.8f);

        if (!IsInPlay)
            gameObject.SetActive(false);
    }
    public void RemoveClock(int id)
    {
        // The alarm is removed only if the id is the one this effect holds.
        if(id == m_ClockId && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockId);
        }
        m_ClockId = -1;
        Stop();
    }

    public void RevivedStopParticle()
    {
        // With no alarm registered there is nothing to end, so the call does nothing.
        if (m_ClockId == -1)
        {
            return;

        }
        MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockId);
        m_ClockId = -1;
        Stop();
    }
}
