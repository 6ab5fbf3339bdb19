/*
 * Runs a settings panel that loads saved options from PlayerPrefs, shows them on toggles,
 * selection highlights and a slider, and pushes them to the engine and to EventClass listeners.
 * Awake wires the click handlers and fills labels from Wars_Values.stringsDic, and Start registers
 * the network handlers; each SetVisible(true) then re-runs InitShow so the panel reflects stored
 * values. Each toggle handler flips a 0/1 value, saves it at once and raises the same event
 * InitShow raises, so stored state, visuals and listeners stay in step. A code sub-panel sends the
 * typed code to the server and closes on the success reply, while error replies go to
 * ErrorMessage. OnDestroy detaches what Awake and Start attached.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : BaseUIClass
{
    /// <summary>
    /// Keys into Wars_Values.stringsDic used in Awake for the sub-panel labels; a missing key
    /// leaves that label's text unchanged.
    /// </summary>
    public const int ConfirmMsg = 34;
    public const int CancelMsg = 102;
    public const int ExchangeTitleMsg = 2164;
    public const int PlzInputCodeMsg = 2165;
    public const int ExchangeTipMsg = 2166;
    public const int ExchangeSuccessMsg = 2167;

    public GameObject m_CloseBtn;
    public GameObject m_CancelBtn;
    public GameObject BgObj;
    public Image m_TutorialBtn;     
    public GameObject m_GiftBagBtn;
    public GameObject m_ChangeAccountBtn;
    /// <summary>
    /// Element i is tagged with i in AddDelegate and that index is passed straight to
    /// QualitySettings.SetQualityLevel, so button i selects quality level i.
    /// </summary>
    public GameObject[] m_Qualitys;
    public GameObject m_MusicBtn;   public GameObject m_MusicOff;   public GameObject m_MusicOn;
    public GameObject m_AudioBtn;   public GameObject m_AudioOff;   public GameObject m_AudioOn;
    public GameObject m_MenuChatBtn; public GameObject m_MenuChatOff; public GameObject m_MenuChatOn;
    public GameObject m_WaterFXBtn; public GameObject m_WaterFXOff; public GameObject m_WaterFXOn;
    /// <summary>
    /// Element i is tagged with i and stored as operate type i, both in m_CurOperateType and in
    /// PlayerPrefs.
    /// </summary>
    public GameObject[] m_Operations;
    public Slider m_Slider;

    public Text ExchangeTitle;
    public Text PlzInputCode;
    public Text ExchangeTip;
    public Text ECConfirm;
    public Text ECCancel;
    public InputField ExchangeCode;

    public GameObject ECConfirmBtn;
    public GameObject ECCancelBtn;
    public GameObject ECCloseBtn;
    public GameObject ExchangePanel;
    /// <summary>
    /// Child named BlackBK under ExchangePanel; when found, clicking it closes the sub-panel like
    /// the cancel and close buttons.
    /// </summary>
    private GameObject Exchange_Bg;

    public Image m_NormalBtnImage;
    public Image m_GrayBtnImage;

    /// <summary>
    /// Stays -1 until InitShow loads a level, so no button index matches it before then.
    /// </summary>
    private int m_CurQuality = -1;
    private int m_CurOperateType;
    private float m_CurSensitivity;
    
    
    /// <summary>
    /// Range given to m_Slider in Awake; Unity's Slider clamps any value set later, including a
    /// stored sensitivity, into this range.
    /// </summary>
    public float m_SliderMin  = 0.01f;
    public float m_SliderMax = 20f;

    /// <summary>
    /// Written to PlayerPrefs only the first time the panel opens with no NFLSensitivity key.
    /// </summary>
    private float m_DefaultSensitivity = 5;
    public RectTransform m_QualitySelectBK;
    /// <summary>
    /// Position applied to the quality highlight after it is moved under a new parent and
    /// normalized.
    /// </summary>
    private Vector2 m_QualitySelectBKPos = new Vector2(0, -0.44f);
    /// <summary>
    /// Seconds the quality-change message box stays up before HideChangeQualityBox advances it.
    /// </summary>
    private float m_WaitTime = 2;

    /// <summary>
    /// Toggles treat 1 as on; any other stored value is shown as off.
    /// </summary>
    public int m_DefaultMusic = 1;
    private int m_CurMusic = 1;

    public int m_DefaultMenuChat = 1;
    private int m_CurMenuChat = 1;

    public int m_DefaultAudio = 1;
    private int m_CurAudio = 1;

    /// <summary>
    /// Used only when no NFLWaterFX key exists; otherwise InitShow replaces m_CurWaterFX with the
    /// stored value.
    /// </summary>
    private int m_DefaultWaterFX = 0;
    private int m_CurWaterFX = 1;
    
    public RectTransform m_OperateSelectBK;
    private Vector2 m_OperateSelectBKPos = new Vector2(0, 1);

    void Awake()
    {
        // Must run before AddDelegate, which checks Exchange_Bg for null to decide whether to hook
        // it.
        Exchange_Bg = ExchangePanel.transform.FindChild("BlackBK").gameObject;
        this.AddDelegate();
        // Range is set here, before InitShow assigns the stored value, so that value is clamped to
        // these bounds.
        this.m_Slider.minValue = this.m_SliderMin;
        this.m_Slider.maxValue = this.m_SliderMax;
        string tempStr;
        if (Wars_Values.stringsDic.TryGetValue(ExchangeTitleMsg, out tempStr))
            ExchangeTitle.text = tempStr;
        if (Wars_Values.stringsDic.TryGetValue(PlzInputCodeMsg, out tempStr))
            PlzInputCode.text = tempStr;
        if (Wars_Values.stringsDic.TryGetValue(ExchangeTipMsg, out tempStr))
            ExchangeTip.text = tempStr;
        if (Wars_Values.stringsDic.TryGetValue(ConfirmMsg, out tempStr))
            ECConfirm.text = tempStr;
        if (Wars_Values.stringsDic.TryGetValue(CancelMsg, out tempStr))
            ECCancel.text = tempStr;
    }

    void Start()
    {
        // Registered here and removed in OnDestroy, so code replies are handled for as long as the
        // panel object exists.
        _addNetworkEvent();

        // Restricts the code field to letters and digits.
        ExchangeCode.characterValidation = InputField.CharacterValidation.Alphanumeric;
        ExchangeCode.contentType = InputField.ContentType.Alphanumeric;
    }

    private void AddDelegate()
    {
        // The cancel button, close button and background all share the handler that hides the
        // panel through UIManager.
        UGUIListener.Get(this.m_CancelBtn).onClick = OnClickCloseBtn;
        UGUIListener.Get(this.m_CloseBtn).onClick = OnClickCloseBtn;
        UGUIListener.Get(this.BgObj).onClick = OnClickCloseBtn;
        UGUIListener.Get(m_TutorialBtn.gameObject).onClick = OnClickTutorialBtn;
        UGUIListener.Get(this.m_GiftBagBtn).onClick = OnClickGiftBagBtn;
        UGUIListener.Get(this.m_ChangeAccountBtn).onClick = OnClickChangeAccountBtn;

        for (int i = 0;i < m_Qualitys.Length;i++)
        {
            UGUIListener.Get(m_Qualitys[i]).onClick = OnClickQualityBtn;
            // Storing the index on the object lets one shared handler tell which quality button
            // was clicked.
            UIContext.Attach(m_Qualitys[i], i);
        }

        UGUIListener.Get(this.m_MusicBtn).onClick = OnClickMusicBtn;
        UGUIListener.Get(this.m_AudioBtn).onClick = OnClickAudioBtn;

        UGUIListener.Get(this.m_WaterFXBtn).onClick = OnClickWaterFXBtn;

        UGUIListener.Get(this.m_MenuChatBtn).onClick = OnClickMenuChatBtn;

        for (int i = 0; i < m_Operations.Length; i++)
        {
            UGUIListener.Get(m_Operations[i]).onClick = OnClickOperateBtn;
            UIContext.Attach(m_Operations[i], i);
        }

        UGUIListener.Get(ECConfirmBtn).onClick = OnECConfirmClick;
        UGUIListener.Get(ECCancelBtn).onClick = OnECCloseClick;
        UGUIListener.Get(ECCloseBtn).onClick = OnECCloseClick;
        if (Exchange_Bg != null)
            UGUIListener.Get(Exchange_Bg).onClick = OnECCloseClick;

        // Each slider change saves and applies the sensitivity at once, including the change
        // caused when InitShow sets the value.
        this.m_Slider.onValueChanged.AddListener((a)=> 
        {
            OnSliderChanged();
        }); 
    }

    void OnSliderChanged()
    {
        DebugHandler.Log("OnSliderChanged");
        PlayerPrefs.SetFloat("NFLSensitivity", m_Slider.value);
        PlayerPrefs.Save();

        // The same value goes to both camera sensitivity arguments.
        BattleCamera.SetCameraSensitive(m_Slider.value, m_Slider.value);
    }

    /// <summary>
    /// Sets each onClick assigned in AddDelegate back to null and detaches the indices stored with
    /// UIContext.
    /// </summary>
    private void RemoveDelegate()
    {
        UGUIListener.Get(this.m_CancelBtn).onClick = null;
        UGUIListener.Get(this.m_CloseBtn).onClick = null;
        UGUIListener.Get(this.BgObj).onClick = null;
        UGUIListener.Get(this.m_TutorialBtn.gameObject).onClick = null;
        UGUIListener.Get(this.m_GiftBagBtn).onClick = null;
        UGUIListener.Get(this.m_ChangeAccountBtn).onClick = null;
        for (int i = 0; i < m_Qualitys.Length; i++)
        {
            UGUIListener.Get(m_Qualitys[i]).onClick = null;
            UIContext.Dettach(m_Qualitys[i]);
        }

        UGUIListener.Get(this.m_MusicBtn).onClick = null;
        UGUIListener.Get(this.m_AudioBtn).onClick = null;
        UGUIListener.Get(this.m_WaterFXBtn).onClick = null;

        UGUIListener.Get(this.m_MenuChatBtn).onClick = null;
        for (int i = 0; i < m_Operations.Length; i++)
        {
            UGUIListener.Get(m_Operations[i]).onClick = null;
            UIContext.Dettach(m_Operations[i]);
        }

        UGUIListener.Get(ECConfirmBtn).onClick = null;
        UGUIListener.Get(ECCancelBtn).onClick = null;
        UGUIListener.Get(ECCloseBtn).onClick = null;
        if (Exchange_Bg != null)
            UGUIListener.Get(Exchange_Bg).onClick = null;

        m_Slider.onValueChanged.RemoveListener((a) =>
        {
            OnSliderChanged();
        });
    }

    void OnDestroy()
    {
        RemoveDelegate();

        _removeNetworkEvent();
    }

    /// <summary>
    /// Showing re-runs Init on every open so toggles reflect current PlayerPrefs; hiding calls
    /// CheckPvpTimeAtClose(true) before the object is deactivated.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            this.gameObject.SetActive(true);
            this.Init();
        }
        else
        {
            Singleton<CommonFunc>.Instance.CheckPvpTimeAtClose(true);
            this.gameObject.SetActive(false);
        }
    }

    private void Init()
    {
        this.InitShow();

        Singleton<CommonFunc>.Instance.CheckPvpTimeAtOpen(); 
        // Read after CheckPvpTimeAtOpen so the flag reflects that call; the grey sprite matches
        // OnClickTutorialBtn ignoring clicks while the flag is true.
        this.m_TutorialBtn.sprite = Wars_Values.p_data.IsShowingPvpWaitTime ? this.m_GrayBtnImage.sprite : this.m_NormalBtnImage.sprite;
    }

    /// <summary>
    /// Each setting follows the same steps: read the PlayerPrefs key, or seed it from the default
    /// and save, then update the visuals and notify the listeners.
    /// </summary>
    void InitShow()
    {
        if (PlayerPrefs.HasKey("NFLQuality"))
        {
            m_CurQuality = PlayerPrefs.GetInt("NFLQuality");
        }
        else
        {
            m_CurQuality = QualitySettings.GetQualityLevel();
            PlayerPrefs.SetInt("NFLQuality", m_CurQuality);
            PlayerPrefs.Save();
        }
        // The false argument is Unity's applyExpensiveChanges flag, so costly changes such as
        // anti-aliasing are not applied immediately.
        QualitySettings.SetQualityLevel(m_CurQuality, false);
        ShowQualitys(m_CurQuality);

        if (PlayerPrefs.HasKey("NFLMusic"))
        {
            m_CurMusic = PlayerPrefs.GetInt("NFLMusic");
        }
        else
        {
            m_CurMusic = m_DefaultMusic;
            PlayerPrefs.SetInt("NFLMusic", m_CurMusic);
            PlayerPrefs.Save();
        }
        // For example, stored 1 shows On and hides Off; stored 0 or any other value shows Off.
        m_MusicOn.SetActive(1 == m_CurMusic);
        m_MusicOff.SetActive(!(1 == m_CurMusic));
        // Raised even when the value is unchanged, so listeners get the stored state each time the
        // panel opens.
        if (EventClass.OnMusicSwitchChange != null)
            EventClass.OnMusicSwitchChange(m_CurMusic);

        if (PlayerPrefs.HasKey("NFLAudio"))
        {
            m_CurAudio = PlayerPrefs.GetInt("NFLAudio");
        }
        else
        {
            m_CurAudio = m_DefaultAudio;
            PlayerPrefs.SetInt("NFLAudio", m_CurAudio);
            PlayerPrefs.Save();
        }
        m_AudioOn.SetActive(1 == m_CurAudio);
        m_AudioOff.SetActive(!(1 == m_CurAudio));
        if (EventClass.OnAudioSwitchChange != null)
            EventClass.OnAudioSwitchChange(m_CurAudio);

        if (PlayerPrefs.HasKey("NFLWaterFX"))
        {
            m_CurWaterFX = PlayerPrefs.GetInt("NFLWaterFX");
        }
        else
        {
            m_CurWaterFX = m_DefaultWaterFX;
            PlayerPrefs.SetInt("NFLWaterFX", m_CurWaterFX);
            PlayerPrefs.Save();
        }
        m_WaterFXOn.SetActive(1 == m_CurWaterFX);
        m_WaterFXOff.SetActive(!(1 == m_CurWaterFX));
        OceanControlSystem.SetOceacnQuality(m_CurWaterFX);

        if (PlayerPrefs.HasKey("NFLMenuChat"))
        {
            m_CurMenuChat = PlayerPrefs.GetInt("NFLMenuChat");
        }
        else
        {
            m_CurMenuChat = m_DefaultMenuChat;
            PlayerPrefs.SetInt("NFLMenuChat", m_CurMenuChat);
            PlayerPrefs.Save();
        }
        m_MenuChatOn.SetActive(1 == m_CurMenuChat);
        m_MenuChatOff.SetActive(!(1 == m_CurMenuChat));
        if (EventClass.OnMenuChatSwitchChange != null)
            EventClass.OnMenuChatSwitchChange(m_CurMenuChat);

        // Read from CommonFunc rather than PlayerPrefs, although OnClickOperateBtn saves choices
        // under NFLShipOperateType.
        m_CurOperateType = (int)Singleton<CommonFunc>.Instance.GetCurShipOperateType();
        ShowOperateType(m_CurOperateType);

        if (PlayerPrefs.HasKey("NFLSensitivity"))
        {
            m_CurSensitivity = PlayerPrefs.GetFloat("NFLSensitivity");
        }
        else
        {
            m_CurSensitivity = m_DefaultSensitivity;
            PlayerPrefs.SetFloat("NFLSensitivity", m_CurSensitivity);
            PlayerPrefs.Save();
        }
        // If this changes the slider value, onValueChanged also saves and applies it; the explicit
        // call below covers the case where the value stays the same.
        m_Slider.value = m_CurSensitivity;
        BattleCamera.SetCameraSensitive(m_Slider.value, m_Slider.value);
    }

    void OnClickCloseBtn(GameObject obj)
    {
        UIManager.ins.SetUIVisible<SettingPanel>("SettingPanel", false);
    }

    void OnClickTutorialBtn(GameObject obj)
    {
        if (Wars_Values.p_data.IsShowingPvpWaitTime) {
            return;
        }
        this.GotoToTutorialScene();
    }

    private void GotoToTutorialScene() {
        this.gameObject.SetActive(false);
        // Resets the key made of the player id followed by "Step" to 0 before loading the Tutorial
        // scene.
        PlayerPrefs.SetInt(Wars_Values.p_data.id.ToString() + "Step", 0);
        PlayerPrefs.Save();
        ChangeScenePanel.GoTo("Tutorial");
    }

    void OnClickGiftBagBtn(GameObject obj)
    {
        ExchangePanel.SetActive(true);
    }

    void OnClickChangeAccountBtn(GameObject obj)
    {
        // Sent before Disconnect so it goes out while the connection is still open; the scene
        // change to TitleWars follows.
        MsgClass.Ans_NormalReturn retData = new MsgClass.Ans_NormalReturn()
        {
            retCode = (int)ENUM_RetCode.SC_SUCC
        };

        NetManager.Send(retData, CToSEventCode.CS_TEST_1, retData);


        NetManager.Disconnect();
        ChangeScenePanel.GoTo("TitleWars");

    }

    void OnClickQualityBtn(GameObject obj)
    {
        // Clicking the current level returns early: no box, no save, no event.
        int clickQuality = UIContext.Get<int>(obj);
        if (clickQuality == m_CurQuality)
            return;

        MessageBoxInfo msgBoxInfo = new MessageBoxInfo()
        {
            isShowOk = false,
            type = MessageBoxType.WaitChangeQuality,
            contentStr = Wars_Values.stringsDic[901]
        };
        MessageBox.Show(msgBoxInfo);
        // Invoke finds the method by its name string, so renaming HideChangeQualityBox would stop
        // this timer from doing anything.
        Invoke("HideChangeQualityBox", m_WaitTime);

        m_CurQuality = clickQuality;
        DebugHandler.Log("quality:" + m_CurQuality.ToString());
        // Example: with level 1 current, clicking button 2 applies level 2, moves the highlight,
        // saves NFLQuality=2 and raises OnQualityChange(2).
        QualitySettings.SetQualityLevel(m_CurQuality, false);
        ShowQualitys(m_CurQuality);

        PlayerPrefs.SetInt("NFLQuality", m_CurQuality);
        PlayerPrefs.Save();

        if (EventClass.OnQualityChange != null)
            EventClass.OnQualityChange(m_CurQuality);
    }
    private void HideChangeQualityBox()
    {
        MessageBox.GotoNext(MessageBoxType.WaitChangeQuality);
    }
    /// <summary>
    /// curQuality must be a valid index into m_Qualitys, including a level loaded from PlayerPrefs.
    /// The one highlight is re-parented under that button's parent and made the last sibling so it
    /// draws on top.
    /// </summary>
    void ShowQualitys(int curQuality)
    {
        m_QualitySelectBK.SetParent(m_Qualitys[curQuality].transform.parent);
        m_QualitySelectBK.SetAsLastSibling();
        Singleton<CommonFunc>.Instance.NormalizeTrans(m_QualitySelectBK);
        m_QualitySelectBK.anchoredPosition = m_QualitySelectBKPos;
    }

    void OnClickMusicBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickMusicBtn");
        // Flips 1 to 0 and any other value to 1, then saves before updating the visuals and
        // listeners.
        m_CurMusic = m_CurMusic == 1 ? 0 : 1;
        
        PlayerPrefs.SetInt("NFLMusic", m_CurMusic);
        PlayerPrefs.Save();

        m_MusicOn.SetActive(1 == m_CurMusic);
        m_MusicOff.SetActive(!(1 == m_CurMusic));

        if (EventClass.OnMusicSwitchChange != null)
            EventClass.OnMusicSwitchChange(m_CurMusic);
    }

    void OnClickMenuChatBtn(GameObject ob)
    {
        DebugHandler.Log("OnClickMenuChatBtn");
        m_CurMenuChat = m_CurMenuChat == 1 ? 0 : 1;

        PlayerPrefs.SetInt("NFLMenuChat", m_CurMenuChat);
        PlayerPrefs.Save();

        m_MenuChatOn.SetActive(1 == m_CurMenuChat);
        m_MenuChatOff.SetActive(!(1 == m_CurMenuChat));

        if (EventClass.OnMenuChatSwitchChange != null)
            EventClass.OnMenuChatSwitchChange(m_CurMenuChat);
    }

    void OnClickAudioBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickAndioBtn");
        m_CurAudio = m_CurAudio == 1 ? 0 : 1;

        PlayerPrefs.SetInt("NFLAudio", m_CurAudio);
        PlayerPrefs.Save();

        m_AudioOn.SetActive(1 == m_CurAudio);
        m_AudioOff.SetActive(!(1 == m_CurAudio));

        if (EventClass.OnAudioSwitchChange != null)
            EventClass.OnAudioSwitchChange(m_CurAudio);
    }

    void OnClickWaterFXBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickWaterBtn");
        m_CurWaterFX = m_CurWaterFX == 1 ? 0 : 1;

        PlayerPrefs.SetInt("NFLWaterFX", m_CurWaterFX);
        PlayerPrefs.Save();

        m_WaterFXOn.SetActive(1 == m_CurWaterFX);
        m_WaterFXOff.SetActive(!(1 == m_CurWaterFX));
        OceanControlSystem.SetOceacnQuality(m_CurWaterFX);
    }

    /// <summary>
    /// Saves the chosen type and moves the highlight; unlike the toggles, no EventClass event is
    /// raised here.
    /// </summary>
    void OnClickOperateBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickOperateBtn");
        m_CurOperateType = UIContext.Get<int>(obj);
        DebugHandler.Log("OperateType:" + m_CurOperateType.ToString());
        PlayerPrefs.SetInt("NFLShipOperateType", m_CurOperateType);
        PlayerPrefs.Save();
        ShowOperateType(m_CurOperateType);
    }

    void OnECConfirmClick(GameObject obj)
    {
        // The text is sent as typed; the waiting box opened by the request is closed by either
        // reply handler.
        string cdKey = ExchangeCode.text;
        _requestGetCDKeyAward(cdKey);
    }
    void OnECCloseClick(GameObject obj)
    {
        ExchangePanel.SetActive(false);
        // Clearing the field means the next open starts empty.
        ExchangeCode.text = string.Empty;
    }

    /// <summary>
    /// Works like ShowQualitys; curType must be a valid index into m_Operations.
    /// </summary>
    void ShowOperateType(int curType)
    {
        m_OperateSelectBK.SetParent(m_Operations[curType].transform.parent);
        m_OperateSelectBK.SetAsLastSibling();
        Singleton<CommonFunc>.Instance.NormalizeTrans(m_OperateSelectBK);
        m_OperateSelectBK.anchoredPosition = m_OperateSelectBKPos;
    }

    #region  NetWork
    private void _addNetworkEvent()
    {//添加协议处理函数
        EventClass.AddListener(SToCEventCode.GetActAwardAns, _receiveGetActAward);
        EventClass.AddErrorListener(SToCEventCode.GetActAwardAns, _receiveGetActAwardError);
    }
    private void _removeNetworkEvent()
    {//移除协议处理函数
        EventClass.RemoveListener(SToCEventCode.GetActAwardAns, _receiveGetActAward);
        EventClass.RemoveErrorListener(SToCEventCode.GetActAwardAns, _receiveGetActAwardError);
    }
    private void _requestGetCDKeyAward(string key)
    {//发送CGIFT 兑换码请求
        try
        {
            // The waiting box is shown before sending; _receiveGetActAward and
            // _receiveGetActAwardError both advance it with GotoNext.
            Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.RequestCDKeyAwardWaiting);
            // The code travels in param, with actID and actType both 0.
            MsgClass.Req_getActAward data = new MsgClass.Req_getActAward()
            {
                actID = 0,
                param = key,
                actType = 0
            };
            NetManager.Send(data, CToSEventCode.GetActAwardReq, null);
        }
        catch (Exception e)
        {
            throw e;
        }
    }
    private void _receiveGetActAward(SessionData sd)
    {//接收到服务器发回的领取礼品成功消息
        // Success closes the waiting box, hides the sub-panel and clears the input.
        MessageBox.GotoNext(MessageBoxType.RequestCDKeyAwardWaiting);
        if (ExchangePanel != null)
            ExchangePanel.SetActive(false);
        ExchangeCode.text = string.Empty;
    }
    private void _receiveGetActAwardError(SessionData sd)
    {//接收到服务器出错的消息包
        MsgClass.ErrorMes data = sd.getData<MsgClass.ErrorMes>();
        // When the payload is null, the method logs and returns before GotoNext, so the waiting
        // box is not advanced in that case.
        if (data == null)
        {
            DebugHandler.LogError("_receiveGetCDKeyAwardError Failed!! the data is null");
            return;
        }
        // The server's error code goes to ErrorMessage, then the waiting box is advanced.
        MonoSingleton<ErrorMessage>.Instance.SetErrorMsgByServerCode(data.errorCode);
        MessageBox.GotoNext(MessageBoxType.RequestCDKeyAwardWaiting);
    }
    #endregion
}
