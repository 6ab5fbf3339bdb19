/*
 * One battle chat ticker bar. SetSMSBar writes a colored channel tag, a shortened sender name and
 * the message, fades the bar in, and arms a TimeSystem alarm. When that alarm ends, the bar fades
 * to 0.5 and a second alarm is armed; when the second alarm ends, the bar is deactivated. A new
 * message on the same bar cancels any pending alarm, so the timing restarts from the latest
 * message. _clockID tracks the single live alarm, with -1 meaning none.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对战中信息 滚动条 
/// </summary>
public class SMSForBattleCtrl : MonoBehaviour
{
	public Text smsText;
    TimeSystem.AlarmClock clock;
    private int _clockID = -1;
	public void SetSMSBar(MsgClass.Ans_Chat oneNewChat)
	{
		string channelType = string.Empty;
		// Only channels 2 and 3 get a tag. Other channels show just the name and message.
		switch(oneNewChat.channel)
		{
		case 2:
			channelType = "<color=#36F697FF>["+Wars_Values.stringsDic[5503]+"]</color>" ;
			break;
		case 3:
            channelType = "<color=#59DEFFFF>[" + Wars_Values.stringsDic[5510] + "]</color>" ;
			break;
		}
		string playerName = GetPlayerName(oneNewChat.fromPlayerName);
        string playerNameColonStr = playerName + ":";
        string message = channelType + playerNameColonStr + oneNewChat.msg;

        UITween.ins.NowToAlpha(smsText.gameObject, 1f, 0.25f);
        smsText.text = message;
        // Cancels the pending alarm first, so a reused bar never has two alarms running.
        if (_clockID > -1 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            _clockID = -1;
        }
        if (clock == null)
        {
            clock = new TimeSystem.AlarmClock();
        }
        // The same AlarmClock object is refilled and re-added each time. CountSeconds is 10 here
        // and 20 in _timeUpCallBack.
        clock.CountSeconds = 10;
        clock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
        clock.TimeUpCallback = _timeUpCallBack;
        clock.RemoveAlarmCallback = _removeClockCallBack;
        _clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clock);
	}

    private void _timeUpCallBack(double timeLeft , object extraArg)
    {
        UITween.ins.NowToAlpha(smsText.gameObject, 0.5f, 0.25f);
        if (_clockID > -1 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            _clockID = -1;
        }
        if (clock == null)
        {
            clock = new TimeSystem.AlarmClock();
        }
        clock.CountSeconds = 20;
        clock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
        clock.TimeUpCallback = _timeUpCallBack2;
        clock.RemoveAlarmCallback = _removeClockCallBack;
        _clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clock);
    }

    private void _timeUpCallBack2(double timeLeft, object extraArg)
    {
        this.gameObject.SetActive(false);
    }

    private void _removeClockCallBack(int id)
    {
        // Clears the ID only when it matches, so removing an older alarm does not drop a newer
        // one.
        if (_clockID == id)
        {
            _clockID = -1;
        }
    }
    void OnDestroy()
    {
        if (_clockID > -1 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            _clockID = -1;
        }
    }

    private string GetPlayerName(string playerName)
    {
        string newName = null;
        // Names longer than 4 characters are cut to 4 plus "...". For example, "Alexander" becomes
        // "Alex...", while "Bob" stays unchanged.
        if (playerName.Length > 4)
        {
            newName = playerName.Substring(0, 4) + "...";
        }
        else
        {
            newName = playerName;
        }
        return newName;
    }
}
