/*
 * Shows the player's fuel count, a bar scaled to that count, and a countdown to the next recovery,
 * all updated from server messages. Start sends a recover-fuel request. The reply arrives as a
 * C_PlayerWarsInfoChg event that sets the count and the last recovery time. Below the maximum, the
 * reply schedules clockFuel to tick every second until lastRecoverFuelTime +
 * RecoverEnergyInterval, and then sends another request. Requests less than one second apart are
 * postponed through clockRequestDelay.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class FuelSystem : MonoBehaviour
{
    public const int FuelLimitMsg = 2157; /// "體力已經補充完畢"
    public const int FuelMsg = 2194;

    public Text EnergyLabelText;
    public Text PlayerEnergyText;
    public Text PlayerEnergyMaxText;
    public Text EnergyCounterText;
    public GameObject EnergyBar;

    /// <summary> 主角色當前體力 </summary>
    public int PlayerEnergy;

    /// <summary> 上次恢復體力的時間 </summary>
    public int lastRecoverFuelTime;

    /// <summary> 體力系統回滿需要多久 </summary>
    public double RecoverEnergyInterval = 360;

    /// <summary> 體力條的長 </summary>
    public float EnergyBarWidth = 176;

    /// <summary> 角色體力最大值 </summary>
    public int PlayerEnergyMax = 120;

    /// <summary> 額外體力上限 </summary>
    public static int FuelLimit = 600;

    /// <summary> 時鐘實體 </summary>
    TimeSystem.AlarmClock clockFuel = new TimeSystem.AlarmClock();

    /// <summary> 客戶端可以發送下一次體力請求的時間 </summary>
    private const float _maxRequestCDTime = 1.0f;
    /// <summary>
    /// This is the server time before which a new request is postponed. At 0, the first request
    /// goes out at once.
    /// </summary>
    private double _ableToRequestTime = 0;
    /// <summary> 用於延遲發送請求的時鐘實體 </summary>
    private TimeSystem.AlarmClock clockRequestDelay = new TimeSystem.AlarmClock();

    public void UpdateEnergyUI()
    {
        if (PlayerEnergy >= PlayerEnergyMax)
        {
            // The TimeSystem instance is checked first because it may not exist when this runs.
            if (MonoSingleton<TimeSystem>.Instance)
                MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(clockFuel);
            string atFuelLimitMsg;
            if (Wars_Values.stringsDic.TryGetValue(FuelLimitMsg, out atFuelLimitMsg))
            {
                EnergyCounterText.text = atFuelLimitMsg;
            }
        }
        
        _refreshEnergyAndBar();
    }

    void _addDelegate()
    {
        EventClass.AddListener(SToCEventCode.C_PlayerWarsInfoChg, _receivePlayerWarsInfoChg);
    }

    void _removeDelegate()
    {
        EventClass.RemoveListener(SToCEventCode.C_PlayerWarsInfoChg, _receivePlayerWarsInfoChg);
    }

    void _requestRecoverFuel()
    {
        // A request made during the cooldown is rescheduled rather than dropped. Removing the old
        // delay clock first leaves at most one pending retry. Example: a request sent at server
        // time 100.0 sets the limit to 101.0, so a call at 100.4 is fired at 101.0.
        if (MonoSingleton<TimeSystem>.Instance.GetServerTime() < _ableToRequestTime)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(clockRequestDelay);
            clockRequestDelay.AlarmTime = _ableToRequestTime;
            clockRequestDelay.TimeUpCallback = _fuelRequestDelayClockOver;
            clockRequestDelay.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
            clockRequestDelay.RemoveAlarmCallback = _removefuelClock;
            MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clockRequestDelay);
            return;
        }

        MonoSingleton<TimeSystem>.Instance.RequestServerTime();

        try
        {
            MsgClass.Req_RecoverFuel msgData = new MsgClass.Req_RecoverFuel();
            NetManager.Send(msgData, CToSEventCode.Req_RecoverFuel);
        }
        catch (System.Exception e)
        {
            throw e;
        }

        // The one-second cooldown is measured from the current server time after the request is
        // sent.
        _ableToRequestTime = MonoSingleton<TimeSystem>.Instance.GetServerTime() + _maxRequestCDTime;
    }

    void _receivePlayerWarsInfoChg(SessionData sd)
    {
        MsgClass.Ans_PlayerWarsInfoChg msgAnswerData = sd.getData<MsgClass.Ans_PlayerWarsInfoChg>();

        if (msgAnswerData == null)
        {
            return;
        }

        // The event also carries other goods types, and only fuel updates are handled here.
        if ((NorneDor.GoodsType)msgAnswerData.goodsType != NorneDor.GoodsType.FUEL)
        {
            return;
        }

        PlayerEnergy = msgAnswerData.num;
        lastRecoverFuelTime = msgAnswerData.param;
        _refreshEnergyAndBar();

        if (PlayerEnergy < PlayerEnergyMax)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(clockFuel);
            // Example: a last recovery at 1000 with an interval of 360 makes the clock end at
            // 1360. The clock ticks the countdown each second until then, and the reply to the
            // next request restarts it.
            clockFuel.AlarmTime = lastRecoverFuelTime + RecoverEnergyInterval;
            clockFuel.TickCallback = _fuelClockTick;
            clockFuel.TimeUpCallback = _fuelClockOver;
            clockFuel.TickType = TimeSystem.AlarmClock.AlarmTickType.BySec;
            clockFuel.RemoveAlarmCallback = _removefuelClock;
            MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clockFuel);
        }
        else
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(clockFuel);
            string atFuelLimitMsg;
            if (Wars_Values.stringsDic.TryGetValue(FuelLimitMsg, out atFuelLimitMsg))
            {
                EnergyCounterText.text = atFuelLimitMsg;
            }
        }
    }

    void _refreshEnergyAndBar()
    {
        PlayerEnergyText.text = PlayerEnergy.ToString();
        
        RectTransform barRect = (RectTransform)EnergyBar.transform;
        // The bar width scales with energy and is capped at EnergyBarWidth. With a width of 176
        // and a maximum of 120, 60 energy gives 88 and 150 energy gives 176.
        float barRatio = (float)PlayerEnergy / PlayerEnergyMax <= 1 ? EnergyBarWidth * PlayerEnergy / PlayerEnergyMax : EnergyBarWidth;
        barRect.sizeDelta = new Vector2(barRatio, barRect.sizeDelta.y);
    }

    void _fuelRequestDelayClockOver(double timeLeft, object extraArg)
    {
        _requestRecoverFuel();
    }

    void _fuelClockTick(double timeLeft, object extraArg)
    {
        // The remaining time is truncated to whole seconds and shown as mm:ss, so 125.7 becomes
        // "02:05". Minutes have no upper limit, so 3600 shows as "60:00".
        int timeSec = (int)timeLeft;
        int timeMinute = timeSec / 60;
        
        timeSec = timeSec % 60;
        EnergyCounterText.text = timeMinute.ToString("D2") + ":" + timeSec.ToString("D2");
    }

    void _fuelClockOver(double timeLeft, object extraArg)
    {
        int timeSec = (int)timeLeft;
        int timeMinute = timeSec / 60;

        timeSec = timeSec % 60;
        EnergyCounterText.text = timeMinute.ToString("D2") + ":" + timeSec.ToString("D2");
        // When the countdown ends, a new request is sent, and the server's reply sets the next
        // countdown.
        _requestRecoverFuel();
    }

    void _removefuelClock(int id)
    { }

    void Awake()
    {
        // The listener is registered in Awake so the reply to the request sent in Start is not
        // missed.
        _addDelegate();
        string atFuelMsg;
        if (Wars_Values.stringsDic.TryGetValue(FuelMsg, out atFuelMsg))
        {
            EnergyLabelText.text = atFuelMsg;
        }
        // The maximum label is set only once, so later changes to PlayerEnergyMax do not appear
        // here.
        PlayerEnergyMaxText.text = PlayerEnergyMax.ToString();
    }

    void Start()
    {
        _requestRecoverFuel();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        // Both clocks are removed only if a TimeSystem instance exists, while the event listener
        // is always removed.
        if (MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(clockFuel);
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(clockRequestDelay);
        }

        _removeDelegate();
    }
}
