/*
 * Drives the robot deployment part of the minimap UI: a choose-point button, a deploy button, a
 * waiting button, a respawn progress slider and two ammo toggles for the main and secondary guns.
 * ShowBotDeployContent fetches the MinimapPanel, resets the buttons and, while deploying is not
 * yet allowed, registers an alarm clock with TimeSystem for the panel's rebirth timestamp. The
 * first tick of that clock records the seconds left, Update then fills the slider from that value,
 * and the time-up callback allows deployment and sends the deploy request if the player already
 * pressed deploy. Ammo choices are stored in PlayerPrefs and restored into the toggles by
 * InitGunTypeBtns.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinimapBotDeployContentCtrl : MonoBehaviour
{
    public GameObject ChoiceBtn;                                        //选择部署点按钮
    [HideInInspector]
    public bool isChoiceBtnClick = false;

    public GameObject DeployBtn;                                        //部署按钮
    public GameObject DeployingBtn;                                     //倒计时中不可部署
    public Slider slider;                                               //进度条

    public GameObject MainGunBtn;                                       //主炮弹药类型按钮
    public GameObject SecondGunBtn;                                     //副炮弹药类型按钮
    public Sprite AP_On;                                                //穿甲弹图标
    public Sprite AP_Off;                                               //穿甲弹图标
    public Sprite HE_On;                                                //高爆弹图标
    public Sprite HE_Off;                                               //高爆弹图标

    private double remainTime;                                          //机器人倒计时时间
    private MinimapPanel minimapanel;

    /// <summary>
    /// 0 means HE and 1 means AP, matching the values the up handlers save to PlayerPrefs.
    /// </summary>
    private int targetMainGunUseType;                                   //主炮默认使用弹药类型
    private int targetSecondGunUseType;                                 //副炮默认使用弹药类型

    /// <summary>
    /// Seconds added up by Update while deployment is not allowed; it returns to 0 only once
    /// deployment is allowed.
    /// </summary>
    private float timer;
    /// <summary>
    /// Seconds left on the alarm clock, taken from its first tick only, so the slider can be
    /// extrapolated locally between ticks.
    /// </summary>
    private float timeLeft;                                             //定时器倒计时剩余时间
    /// <summary>
    /// Id of the active TimeSystem alarm clock, or -1 when none is registered.
    /// </summary>
    private int _clockID = -1;
    /// <summary>
    /// When true, the next clock tick overwrites timeLeft; it is then cleared so later ticks are
    /// ignored.
    /// </summary>
    private bool isFirst = true;

    private void Awake()
    {
        // Deploy uses a click, while the gun buttons use separate down and up handlers so the
        // pressed sprite shows while the button is held.
        UGUIListener.Get(DeployBtn).onClick = OnDeployBtnClickEvent;

        UGUIListener.Get(MainGunBtn).onDown = OnMainGunDownEvent;
        UGUIListener.Get(MainGunBtn).onUp = OnMainGunUpEvent;

        UGUIListener.Get(SecondGunBtn).onDown = OnSecondGunDownEvent;
        UGUIListener.Get(SecondGunBtn).onUp = OnSecondGunUpEvent;

        if (Wars_SceneManage._ins != null)
        {
            // Lets the scene manager re-sync both ammo toggles with the saved PlayerPrefs values.
            Wars_SceneManage._ins.changeGunBulletTypeEvent = InitGunTypeBtns;
        }

        if (MonoSingleton<TimeSystem>.Instance != null && _clockID >= 0)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            _clockID = -1;
        }
    }

    private void OnDestroy()
    {
        // Clears every handler assigned in Awake and any registered clock, so no callback reaches
        // this destroyed component.
        UGUIListener.Get(DeployBtn).onClick = null;

        UGUIListener.Get(MainGunBtn).onDown = null;
        UGUIListener.Get(MainGunBtn).onUp = null;
        UGUIListener.Get(SecondGunBtn).onDown = null;
        UGUIListener.Get(SecondGunBtn).onUp = null;
        if (Wars_SceneManage._ins != null)
        {
            Wars_SceneManage._ins.changeGunBulletTypeEvent = null;
        }

        if (MonoSingleton<TimeSystem>.Instance != null && _clockID >= 0)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            _clockID = -1;
        }
    }

    private void OnDeployBtnClickEvent(GameObject obj)
    {
        // Once the countdown has finished, the request goes out at once for the point chosen on
        // the minimap panel.
        if (minimapanel.isAllowDeploy)
        {
            Wars_SceneManage._ins.RequestBattleDeploy(minimapanel.curChoicedPointID);
        }
        else
        {
            // During the countdown, the waiting button appears instead; _alarmCallBack checks it
            // and sends the deploy request automatically when time is up.
            DeployingBtn.SetActive(true);
            DeployBtn.SetActive(false);
        }
    }

    //点炮按钮切换弹药类型
    private void OnMainGunDownEvent(GameObject obj)
    {
        // Only the visible child (HE or AP) changes to its On sprite, giving press feedback; the
        // real switch happens on release.
        if (MainGunBtn.transform.Find("HE").gameObject.activeSelf == true)
        {
            MainGunBtn.transform.Find("HE").GetComponent<Image>().sprite = HE_On;
        }
        else
        {
            MainGunBtn.transform.Find("AP").GetComponent<Image>().sprite = AP_On;
        }
    }
    private void OnMainGunUpEvent(GameObject obj)
    {
        // Release flips which child is visible and resets both to Off sprites, e.g. HE shown
        // becomes AP shown with type 1, and AP shown becomes HE shown with type 0.
        if (MainGunBtn.transform.Find("HE").gameObject.activeSelf == true)
        {
            MainGunBtn.transform.Find("HE").gameObject.SetActive(false);
            MainGunBtn.transform.Find("HE").GetComponent<Image>().sprite = HE_Off;
            MainGunBtn.transform.Find("AP").GetComponent<Image>().sprite = AP_Off;
            MainGunBtn.transform.Find("AP").gameObject.SetActive(true);

            targetMainGunUseType = 1;
        }
        else
        {
            MainGunBtn.transform.Find("AP").gameObject.SetActive(false);
            MainGunBtn.transform.Find("AP").GetComponent<Image>().sprite = AP_Off;
            MainGunBtn.transform.Find("HE").GetComponent<Image>().sprite = HE_Off;
            MainGunBtn.transform.Find("HE").gameObject.SetActive(true);

            targetMainGunUseType = 0;
        }


        // Saved immediately so InitGunTypeBtns restores the same choice the next time the content
        // is shown.
        PlayerPrefs.SetInt("NFLMainGunType", targetMainGunUseType);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Same press and release toggle as the main gun, stored under its own PlayerPrefs key.
    /// </summary>
    private void OnSecondGunDownEvent(GameObject obj)
    {
        if (SecondGunBtn.transform.Find("HE").gameObject.activeSelf == true)
        {
            SecondGunBtn.transform.Find("HE").GetComponent<Image>().sprite = HE_On;
        }
        else
        {
            SecondGunBtn.transform.Find("AP").GetComponent<Image>().sprite = AP_On;
        }
    }
    private void OnSecondGunUpEvent(GameObject obj)
    {
        if (SecondGunBtn.transform.Find("HE").gameObject.activeSelf == true)
        {
            SecondGunBtn.transform.Find("HE").gameObject.SetActive(false);
            SecondGunBtn.transform.Find("HE").GetComponent<Image>().sprite = HE_Off;
            SecondGunBtn.transform.Find("AP").GetComponent<Image>().sprite = AP_Off;
            SecondGunBtn.transform.Find("AP").gameObject.SetActive(true);

            targetSecondGunUseType = 1;
        }
        else
        {
            SecondGunBtn.transform.Find("AP").gameObject.SetActive(false);
            SecondGunBtn.transform.Find("AP").GetComponent<Image>().sprite = AP_Off;
            SecondGunBtn.transform.Find("HE").GetComponent<Image>().sprite = HE_Off;
            SecondGunBtn.transform.Find("HE").gameObject.SetActive(true);

            targetSecondGunUseType = 0;
        }

        PlayerPrefs.SetInt("NFLSecGunType", targetSecondGunUseType);
        PlayerPrefs.Save();
    }

    //显示机器人部署内容
    public void ShowBotDeployContent()
    {
        // Update reads minimapanel without a check, and this method is where minimapanel is
        // assigned.
        gameObject.SetActive(true);
        if (UIManager.ins != null)
        {
            minimapanel = UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel");
        }

        ChoiceBtn.SetActive(true);
        if (minimapanel != null)
        {
            // Shows the list of capture points the player can pick from; ChoiceBtn stays visible
            // until ShowDeployBtn replaces it.
            minimapanel.ShowAvailableCapPointList(true);
        }
        isChoiceBtnClick = true;

        DeployBtn.SetActive(false);
        DeployingBtn.SetActive(false);
        // Starts or skips the respawn countdown, depending on whether the panel already allows
        // deployment.
        SetRespawnProgressSliderValue();

        //初始化配置
        InitGunTypeBtns();
    }

    //显示部署按钮
    public void ShowDeployBtn()
    {
        // Only acts while the deploy button is hidden, so repeated calls do not reset the button
        // state.
        if (DeployBtn.activeSelf == false)
        {
            ChoiceBtn.SetActive(false);
            DeployBtn.SetActive(true);
            DeployingBtn.SetActive(false);
        }
    }

    //显示已部署
    public void ShowDeployedBtn()
    {
        // Only the waiting button is left visible.
        ChoiceBtn.SetActive(false);
        DeployBtn.SetActive(false);
        DeployingBtn.SetActive(true);
    }

    private void SetRespawnProgressSliderValue()
    {
        if (minimapanel != null)
        {
            if (minimapanel.isAllowDeploy != true)
            {
                // Re-arms the first-tick capture so the new clock supplies a fresh timeLeft.
                isFirst = true;

                // Drops any earlier clock first, so two countdowns never run at once for this
                // component.
                if (MonoSingleton<TimeSystem>.Instance != null && _clockID >= 0)
                {
                    MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
                    _clockID = -1;
                }

                TimeSystem.AlarmClock clock = new TimeSystem.AlarmClock();
                // The clock fires at the panel's rebirth timestamp, ticking once per second until
                // then.
                clock.AlarmTime = minimapanel.ReBornTimeStamp;
                clock.TickType = TimeSystem.AlarmClock.AlarmTickType.BySec;
                clock.TickCallback = new TimeSystem.TimerDelegate(_tickCallBack);
                clock.TimeUpCallback = new TimeSystem.TimerDelegate(_alarmCallBack);
                clock.RemoveAlarmCallback = new TimeSystem.RemoveTimerDelegate(_removeClockCallBack);

                // The clock is passed by ref, and the returned id is kept so it can be removed
                // later.
                _clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clock);
            }
            else
            {
                // No countdown is needed, so later ticks must not change timeLeft.
                isFirst = false;
            }
        }
    }

    private void _tickCallBack(double timeLeft, object extraArg)
    {
        if (isFirst)
        {
            this.timeLeft = (float)timeLeft;
            isFirst = false;
        }
    }

    void Update()
    {
        // Shows the slider and advances the local timer every frame while the respawn countdown
        // runs.
        if (minimapanel.isAllowDeploy != true)
        {
            if (slider.gameObject.activeSelf == false)
            {
                slider.gameObject.SetActive(true);
            }
            timer = timer + Time.deltaTime;
            // Stops moving the slider once the local timer passes the captured seconds left;
            // _alarmCallBack then sets it to full.
            if (timer <= timeLeft)
            {
                // With RemainTime 10, timeLeft 6 and timer 2, the value is (10 - 6 + 2) / 10 =
                // 0.6, so the bar starts at the part already elapsed.
                slider.value = ((float)minimapanel.RemainTime - timeLeft + timer) / (float)minimapanel.RemainTime;
            }
        }
        else
        {
            // Resets the timer so the next countdown starts from zero.
            timer = 0f;
        }
    }

    private void _alarmCallBack(double timeLeft, object extraArg)
    {
        // Fills the bar and marks the panel as deployable, so later deploy clicks send the request
        // at once.
        slider.value = 1f;
        minimapanel.isAllowDeploy = true;
        // The visible waiting button means deploy was pressed during the countdown, so the pending
        // request is sent now.
        if (DeployingBtn.activeSelf)
        {
            Wars_SceneManage._ins.RequestBattleDeploy(minimapanel.curChoicedPointID);
        }
    }

    private void _removeClockCallBack(int id)
    {
        // Clears the id only when it is for the current clock, so removing an older clock leaves a
        // newer id intact.
        if (_clockID == id)
        {
            _clockID = -1;
        }
    }

    //初始化炮类型
    private void InitGunTypeBtns()
    {
        //主炮数据获取
        if (PlayerPrefs.HasKey("NFLMainGunType"))
        {
            // With no saved key, the field keeps its current value, which starts at 0 (HE).
            targetMainGunUseType = PlayerPrefs.GetInt("NFLMainGunType");
        }
        //副炮数据获取
        if (PlayerPrefs.HasKey("NFLSecGunType"))
        {
            targetSecondGunUseType = PlayerPrefs.GetInt("NFLSecGunType");
        }

        // Only 0 and 1 change the children; any other stored value leaves the toggle as it is.
        if (targetMainGunUseType == 0)
        {
            MainGunBtn.transform.Find("AP").gameObject.SetActive(false);
            MainGunBtn.transform.Find("HE").gameObject.SetActive(true);
        }
        else if (targetMainGunUseType == 1)
        {
            MainGunBtn.transform.Find("AP").gameObject.SetActive(true);
            MainGunBtn.transform.Find("HE").gameObject.SetActive(false);
        }

        if (targetSecondGunUseType == 0)
        {
            SecondGunBtn.transform.Find("AP").gameObject.SetActive(false);
            SecondGunBtn.transform.Find("HE").gameObject.SetActive(true);
        }
        else if (targetSecondGunUseType == 1)
        {
            SecondGunBtn.transform.Find("AP").gameObject.SetActive(true);
            SecondGunBtn.transform.Find("HE").gameObject.SetActive(false);
        }
    }

    //隐藏机器人部署内容
    public void HideBotDeployContent()
    {
        // Only deactivates the object; a registered clock stays in TimeSystem until it fires, is
        // replaced, or the component is destroyed.
        gameObject.SetActive(false);
    }
}
