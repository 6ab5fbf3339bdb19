/*
 * Shows the remaining battle time as mm:ss. Start sends a refresh-remaining-time request with no
 * callback. Show registers a per-second TimeSystem alarm whose tick and time-up callbacks both
 * redraw the text. The alarm id is kept so OnDestroy can remove the clock, and the remove callback
 * resets it to -1 once TimeSystem drops it.
 */
using UnityEngine;
using MsgClass;

public class BattleRemainTime : MonoBehaviour {

    public UnityEngine.UI.Text m_TimeText;
    public int m_RemainTime;
    public bool m_IsBattleOver;
    const float m_PerTime = 1f;
    public float m_CurTime;

    private int m_ClockId = -1;

	void Start () {
        Req_RefreshRemainTime msg = new Req_RefreshRemainTime();
        NetManager.Send(msg, CToSEventCode.RankBattle_RefreshRemainTime_2417, null);
	}
    public void Show(int remainTime)
    {
        TimeSystem.AlarmClock clock = new TimeSystem.AlarmClock();

        clock.TickType = TimeSystem.AlarmClock.AlarmTickType.BySec;
        clock.AlarmTime = remainTime;
        clock.TickCallback = TimerCallBack;
        clock.TimeUpCallback = TimerCallBack;
        clock.RemoveAlarmCallback = RemoveCalllBack;

        m_ClockId = TimeSystem.Instance.AddAlarmClock(ref clock);
    }

    void RemoveCalllBack(int id)
    {
        if (id == m_ClockId)
        {
            m_ClockId = -1;
        }
    }
    private void TimerCallBack(double remainTime, object extraArg)
    {
        // The fraction is truncated, so 125.7 seconds gives 125, which becomes "02:05".
        int time = (int)remainTime;
        int min = time / 60;
        int sec = time % 60;

        m_TimeText.text = min.ToString("D2") + ":" + sec.ToString("D2");

        // Exactly at 120 seconds the "willwin" music plays, unless battleType is 1.
        if (time == 120)
        {
            if (Wars_Values.CombatData.battleType == 1)
            {
                return;
            }
            else
            {
                if (SourceManager2.ins != null)
                {
                    SourceManager2.ins.PlayMusicSound2("willwin");
                }
            }
        }
    }

    void OnDestroy()
    {
        // A value of -1 means no clock is registered, so nothing is removed.
        if(m_ClockId >= 0 && TimeSystem.Instance != null)
        {
            TimeSystem.Instance.RemoveAlarmClock(m_ClockId);
            m_ClockId = -1;
        }
    }
}
