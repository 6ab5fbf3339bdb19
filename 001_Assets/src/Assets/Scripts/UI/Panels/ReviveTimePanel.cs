/*
 * Shows the respawn countdown panel. SetReviveTime closes open map views, passes the timestamp to
 * the minimap and shows the panel in deploy or plain mode based on IsNeedDisploy. It then
 * registers a per-second alarm with TimeSystem. Each tick updates two digit sprites and plays a
 * sound, and in deploy mode the first tick captures the total remaining time that Update uses to
 * fill the slider. At time-up, deploy mode allows deployment and opens the ship map, and the panel
 * then closes. _clockID tracks the registered alarm so closing, destroying and the remove callback
 * stay consistent.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using NorneDor;

public class ReviveTimePanel : MonoBehaviour {

	public Image DigitTens;						//显示倒计时十位数图
	public Image DigitOnes;						//显示倒计时个位数图
	public Text ReviveTimeText;
	public GameObject ClockBg1;                 //非重生界面的ClockBg
	public GameObject ClockBg2;                 //重生界面的ClockBg
	public GameObject Bg;

	/// <summary>
	/// Indexed by digit value, so it needs ten sprites ordered 0 to 9.
	/// </summary>
	public List<Sprite> NumberList;				//十位个位数图集合	



	/// <summary>
	/// Key in stringsDic for the title text set in Awake.
	/// </summary>
	public const int ReviveTimeMag = 2144;		//字库ID

	/// <summary>
	/// Total countdown length captured on the first tick; Update uses it as the slider's
	/// denominator.
	/// </summary>
	private double  reSpawnTime;

	public Slider  slider;

	public GameObject DeployBtn;

	MinimapPanel minimapanel;

	/// <summary>
	/// Seconds elapsed since the first tick, driving the slider.
	/// </summary>
	private float timer;

    /// <summary>
    /// -1 means no alarm is registered.
    /// </summary>
    private int _clockID = -1;
    /// <summary>
    /// While true, the panel waits for the first tick to capture the total and Update does nothing.
    /// </summary>
    private bool isFirst = true;

	public void CloseReviveUI()
	{
		gameObject.SetActive(false);

		// Removes the alarm only if one is registered, then marks it gone so later calls do not
		// remove it again.
		if (MonoSingleton<TimeSystem>.Instance != null && _clockID >= 0)
		{
			MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
			_clockID = -1;
		}
	}

	public void SetReviveTime(double timeStamp)
    {
		if (UIManager.ins != null)
		{
			minimapanel = UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel");
		}
        if (UIManager.ins != null && UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn") != null)
        {
            // Ship maps are closed only when the minimap reports them open; other map types switch
            // the aircraft panel back to the ship and hide it.
            if(Wars_Values.currentMapType == BattleMapType.Ship)
            {
                if (minimapanel != null && minimapanel.GetMapOpenState())//如果TAB开启，则关闭mapopenbtn中的地图
                {
                    UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn").CloseShipMap(false);
                }
            }
            else
            {
                UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").GotoPlaneMap(false);
                UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").SetVisible(false);
                UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").ResetToLookShip();
            }
        }

        if(minimapanel != null)
        {
            minimapanel.ReBornTimeStamp = timeStamp;
        }

        if(minimapanel != null)
        {
            minimapanel.isAllowDeploy = false; //重生的时候才置false
        }
       

        gameObject.SetActive(true);

        //是否需要重生部署
        if (Wars_Values.CombatData.IsNeedDisploy == 1)
        {
            DeployBtn.gameObject.SetActive(true);
            slider.gameObject.SetActive(true);

            ClockBg1.SetActive(false);
            ClockBg2.SetActive(true);
            Bg.SetActive(true);

            // Deploy mode re-arms the capture so the slider restarts from the next tick's
            // remaining time.
            isFirst = true;

            if (UIManager.ins != null && UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn") != null)
            {
                UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn").HideSomeUIElements(true);
            }
        }
        else
        {
            DeployBtn.gameObject.SetActive(false);
            slider.gameObject.SetActive(false);

            ClockBg1.SetActive(true);
            ClockBg2.SetActive(false);
            Bg.SetActive(true);

            // Plain mode skips the capture, so reSpawnTime and the slider are not used.
            isFirst = false;
        }

        // BySec makes the tick callback fire once a second; the returned ID is kept for removal.
        TimeSystem.AlarmClock clock = new TimeSystem.AlarmClock();
        clock.AlarmTime = timeStamp;
        clock.TickType = TimeSystem.AlarmClock.AlarmTickType.BySec;
        clock.TickCallback = _tickCallBack;
        clock.TimeUpCallback = _alarmCallBack;
        clock.RemoveAlarmCallback = _removeClockCallBack;
        _clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clock);
    }

    //倒计时事件
    void _tickCallBack(double timeLeft, object extraArg)
    {
        // The first tick's remaining time becomes the slider total, and the timer restarts.
        if (isFirst)
        {
            reSpawnTime = timeLeft;
            isFirst = false;
            timer = 0.0f;

            if (minimapanel != null)
            {
                minimapanel.RemainTime = reSpawnTime;
            }
        }

        int digitValue = 0;

        // Digits are drawn only below 100 seconds; 37.6 gives tens 3 and ones 7, and the sound
        // plays on each such tick.
        if (timeLeft < 100)
        {
            digitValue = (int)(timeLeft / 10);
            DigitTens.sprite = NumberList[digitValue];
            digitValue = (int)(timeLeft % 10);
            DigitOnes.sprite = NumberList[digitValue];

            SourceManager2.ins.PlayAudioSound("Countdown");
        }
    }

    void Update()
    {
        if (isFirst)
        {
            return;
        }
        // The slider fills as timer over total, so 5 of 20 seconds gives 0.25; it stops changing
        // once timer passes the total.
        if (slider.gameObject.activeSelf)
        {
            timer += Time.deltaTime;

            if(timer <= reSpawnTime)
            {
                slider.value = timer / (float)reSpawnTime;
            }
        }
        else
        {
            // A hidden slider keeps the timer at zero.
            timer = 0.0f;
        }

    }

    //复活事件
    void _alarmCallBack(double timeLeft, object extraArg)
    {
        int digitValue = 0;

        // Repeats the digit update for the final value before closing.
        if (timeLeft < 100)
        {
            digitValue = (int)(timeLeft / 10);
            DigitTens.sprite = NumberList[digitValue];
            digitValue = (int)(timeLeft % 10);
            DigitOnes.sprite = NumberList[digitValue];
        }

        // In deploy mode, time-up hides the ship-switch panel, allows deployment and opens the
        // ship map to pick a point.
        if (Wars_Values.CombatData.IsNeedDisploy == 1)
        {
            if(BattleCamera._ins != null)
            {
                BattleCamera._ins.HideCutShipPanel();
            }
            
            if (minimapanel != null)
            {
                minimapanel.isAllowDeploy = true;
            }
            if (UIManager.ins != null && UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn") != null)
            {
                UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn").OpenShipMap();
            }
        }

        // Closing the panel also removes the alarm and clears _clockID.
        CloseReviveUI();
    }
    // 倒计时被移除回调，当吞掉登录超时消息时通过逻辑层来关闭界面，倒计时框架层可能还没调用倒计时事件，此时需将ID清为无效，通过调用关闭界面来移除
    void _removeClockCallBack(int id)
    {
        // Clears the ID only when the removed alarm is this panel's, so a later close does not
        // remove it a second time.
        if (_clockID == id)
        {
            _clockID = -1;
        }
    }

    void Awake()
	{
		string st;

		// The title keeps its prefab text if the key is missing.
		if (Wars_Values.stringsDic.TryGetValue(ReviveTimeMag, out st))
		{
			ReviveTimeText.text = st;
		}

		UGUIListener.Get(DeployBtn).onClick = OnChoiceDeployPointClickEvent;
	}

    void OnDestroy()
    {
        // Removes a still-registered alarm so TimeSystem does not call back into a destroyed
        // panel.
        if (_clockID >= 0 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            _clockID = -1;
        }

        UGUIListener.Get(DeployBtn).onClick = null;
    }

	/// <summary>
	/// The deploy button hides the ship-switch panel, sets isAllowDeploy to false and opens the
	/// ship map. It then closes the panel through CloseReviveUI, which also removes the alarm.
	/// </summary>
	void OnChoiceDeployPointClickEvent(GameObject obj)
	{
        if (BattleCamera._ins != null)
        {
            BattleCamera._ins.HideCutShipPanel();
        }

		if (minimapanel != null)
		{
			minimapanel.isAllowDeploy = false;
		}

        if (UIManager.ins != null && UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn") != null)
        {
            UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn").OpenShipMap();
        }

        CloseReviveUI();
        gameObject.SetActive(false);
    }

}
