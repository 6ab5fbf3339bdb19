/*
 * Drives a settings panel for graphics quality, music, sound effects, water effects, menu chat,
 * ship control mode and camera sensitivity. Each choice is stored in PlayerPrefs under an
 * NFL-prefixed key and saved at once. Awake wires the buttons, and every OnEnable reloads stored
 * values through InitShow, writing defaults for keys not yet present. On/off settings treat 1 as
 * on and any other value as off. Changes reach other systems through EventClass callbacks,
 * OceanControlSystem or BattleCamera. Quality and control buttons carry their array index through
 * UIContext, which their click handlers read back.
 */
using UnityEngine;
using UnityEngine.UI;
public class WarsSetting : MonoBehaviour {
    public GameObject m_CloseBtn;
    public GameObject m_Close2Btn;
    public GameObject m_ExitGameBtn;
    /// <summary>
    /// The index in this array is the level passed to QualitySettings, so its order must match the
    /// project's quality levels.
    /// </summary>
    public GameObject[] m_Qualitys;
    public GameObject m_MusicBtn;
    public GameObject m_MusicOff;
    public GameObject m_MusicOn;
    public GameObject m_AudioBtn;
    public GameObject m_AudioOff;
    public GameObject m_AudioOn;
    public GameObject m_MenuChatBtn;
    public GameObject m_MenuChatOff;
    public GameObject m_MenuChatOn;
    public GameObject m_WaterFXBtn;
    public GameObject m_WaterFXOff;
    public GameObject m_WaterFXOn;
    /// <summary>
    /// The index in this array is the control mode value saved under NFLShipOperateType and
    /// highlighted by ShowOperateType.
    /// </summary>
    public GameObject[] m_Operations;
    public GameObject m_ExitBattleBtn;
    public Slider m_Slider;
    public GameObject Mask;

    /// <summary>
    /// Holds -1 only until InitShow runs, which loads either a stored level or the engine's current
    /// one on every enable.
    /// </summary>
    private int m_CurQuality = -1;
    private int m_CurOperateType;

    public float m_SliderMin = 0.01f;
    public float m_SliderMax = 20f;

    private float m_CurSensitivity;
    private float m_DefaultSensitivity = 5;

    public int m_DefaultMenuChat = 1;

    private int m_CurMenuChat = 1;

    /// <summary>
    /// Seconds the quality-change message box stays up before HideChangeQualityBox closes it.
    /// </summary>
    private float m_WaitTime = 2;

    public RectTransform m_QualitySelectBK;
    /// <summary>
    /// Local offset given to the highlight after it is moved under the selected quality button's
    /// parent.
    /// </summary>
    private Vector2 m_QualitySelectBKPos = new Vector2(0, -0.44f);
    public int m_DefaultMusic = 1;
    private int m_CurMusic = 1;

    public int m_DefaultAudio = 1;
    private int m_CurAudio = 1;

    private int m_CurWaterFX = 1;
    /// <summary>
    /// This field is never assigned, so it stays 0 and water effects start off when no NFLWaterFX
    /// key exists.
    /// </summary>
    private int m_DefaultWaterFX;

    public RectTransform m_OperateSelectBK;
    private Vector2 m_OperateSelectBKPos = new Vector2(0, 1);

    private void Awake()
    {
        AddDelegate();
        // The range defaults to 0.01 to 20; a stored sensitivity outside it is clamped when
        // InitShow assigns it to the slider.
        m_Slider.minValue = m_SliderMin;
        m_Slider.maxValue = m_SliderMax;
    }

    private void AddDelegate()
    {
        UGUIListener.Get(m_CloseBtn).onClick = OnClickCloseBtn;
        UGUIListener.Get(m_Close2Btn).onClick = OnClickCloseBtn;
        UGUIListener.Get(m_ExitGameBtn).onClick = OnClickExitGameBtn;
        UGUIListener.Get(Mask).onClick = OnClickCloseBtn;
        //画面品质
        for (int i = 0; i < m_Qualitys.Length; i++)
        {
            UGUIListener.Get(m_Qualitys[i]).onClick = OnClickQualityBtn;
            // Stores the button's index as context; OnClickQualityBtn reads it back with
            // UIContext.Get<int>.
            UIContext.Attach(m_Qualitys[i], i);
        }

        //背景音乐
        UGUIListener.Get(m_MusicBtn).onClick = OnClickMusicBtn;

        //游戏音效
        UGUIListener.Get(m_AudioBtn).onClick = OnClickAudioBtn;

        //水面FX
        UGUIListener.Get(m_WaterFXBtn).onClick = OnClickWaterFXBtn;

        UGUIListener.Get(m_MenuChatBtn).onClick = OnClickMenuChatBtn;

        //操作模式
        for (int i = 0; i < m_Operations.Length; i++)
        {
            UGUIListener.Get(m_Operations[i]).onClick = OnClickOperateBtn;
            UIContext.Attach(m_Operations[i], i);
        }

        // Any slider change, whether from a drag or from the assignment in InitShow, saves the
        // value and applies it to the camera.
        m_Slider.onValueChanged.AddListener(a => { OnSliderChanged(); });
    }

    private void OnSliderChanged()
    {
        DebugHandler.Log("OnSliderChanged");
        PlayerPrefs.SetFloat("NFLSensitivity", m_Slider.value);
        PlayerPrefs.Save();
        // The same slider value is passed for both parameters.
        BattleCamera.SetCameraSensitive(m_Slider.value, m_Slider.value);
    }

    private void RemoveDelegate()
    {
        UGUIListener.Get(m_CloseBtn).onClick = null;
        UGUIListener.Get(m_Close2Btn).onClick = null;
        UGUIListener.Get(m_ExitGameBtn).onClick = null;
        UGUIListener.Get(Mask).onClick = null;
        //画面品质
        for (int i = 0; i < m_Qualitys.Length; i++)
        {
            UGUIListener.Get(m_Qualitys[i]).onClick = null;
            UIContext.Dettach(m_Qualitys[i]);
        }

        //背景音乐
        UGUIListener.Get(m_MusicBtn).onClick = null;

        //游戏音效
        UGUIListener.Get(m_AudioBtn).onClick = null;

        //水面FX
        UGUIListener.Get(m_WaterFXBtn).onClick = null;

        UGUIListener.Get(m_MenuChatBtn).onClick = null;

        //操作模式
        for (int i = 0; i < m_Operations.Length; i++)
        {
            UGUIListener.Get(m_Operations[i]).onClick = null;
            UIContext.Dettach(m_Operations[i]);
        }
        m_Slider.onValueChanged.RemoveListener(a => { OnSliderChanged(); });
    }

    private void OnDestroy()
    {
        RemoveDelegate();
    }

    // Use this for initialization
    public void OnEnable()
    {
        // Runs on every enable, so the panel reflects the stored settings each time it is
        // reopened.
        Init();
    }

    private void Init()
    {
        InitShow();
    }
    private void InitShow()
    {
        //画面品质
        if (PlayerPrefs.HasKey("NFLQuality"))
        {
            m_CurQuality = PlayerPrefs.GetInt("NFLQuality");
        }
        else
        {
            // First run: the engine's current level becomes the stored choice.
            m_CurQuality = QualitySettings.GetQualityLevel();
            PlayerPrefs.SetInt("NFLQuality", m_CurQuality);
            PlayerPrefs.Save();
        }
        // m_CurQuality must be a valid index into m_Qualitys, or ShowQualitys throws.
        ShowQualitys(m_CurQuality);
        //背景音乐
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
        // Only 1 counts as on; any other stored value shows the off state.
        m_MusicOn.SetActive(1 == m_CurMusic);
        m_MusicOff.SetActive(1 != m_CurMusic);

        //游戏音效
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
        m_AudioOff.SetActive(1 != m_CurAudio);

        //水面FX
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
        m_WaterFXOff.SetActive(1 != m_CurWaterFX);
        // Applies the stored water setting every time the panel opens, not only when the button is
        // clicked.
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
        m_MenuChatOff.SetActive(1 != m_CurMenuChat);
        // Listeners receive the stored menu chat value on every open, not only when it changes.
        if (null != EventClass.OnMenuChatSwitchChange)
        {
            EventClass.OnMenuChatSwitchChange(m_CurMenuChat);
        }

        //操作模式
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
        // Assigning the value raises onValueChanged when it differs, which saves it again. The
        // next line applies it to the camera even when the value did not change.
        m_Slider.value = m_CurSensitivity;
        BattleCamera.SetCameraSensitive(m_Slider.value, m_Slider.value);
    }

    private void OnClickMenuChatBtn(GameObject ob)
    {
        DebugHandler.Log("OnClickMenuChatBtn");
        // Toggle: 1 becomes 0, and any other value becomes 1.
        m_CurMenuChat = (m_CurMenuChat == 1) ? 0 : 1;
        PlayerPrefs.SetInt("NFLMenuChat", m_CurMenuChat);
        PlayerPrefs.Save();
        m_MenuChatOn.SetActive(1 == m_CurMenuChat);
        m_MenuChatOff.SetActive(1 != m_CurMenuChat);
        if (null != EventClass.OnMenuChatSwitchChange)
        {
            EventClass.OnMenuChatSwitchChange(m_CurMenuChat);
        }
    }

    private void OnClickCloseBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickCloseBtn");
        gameObject.SetActive(false);
    }

    private void OnClickExitGameBtn(GameObject obj)
    {
        NFLMain.ins.QuitGame();
    }

    private void OnClickQualityBtn(GameObject obj)
    {
        // The index was attached in AddDelegate. Selecting the current level again returns early,
        // so no message box appears and nothing is saved.
        int index = UIContext.Get<int>(obj);
        if (index == m_CurQuality)
        {
            return;
        }
        MessageBox.Show(new MessageBoxInfo()
        {
            isShowOk = false,
            type = MessageBoxType.WaitChangeQuality,
            contentStr = (Wars_Values.stringsDic[901])
        });
        // Invoke finds the method by its name string, so renaming HideChangeQualityBox would stop
        // the box from closing.
        Invoke("HideChangeQualityBox", m_WaitTime);

        m_CurQuality = index;
        DebugHandler.Log("quality:" + m_CurQuality);
        // Passing false asks Unity not to apply expensive changes, such as anti-aliasing, right
        // now.
        QualitySettings.SetQualityLevel(m_CurQuality, false);
        ShowQualitys(m_CurQuality);
        PlayerPrefs.SetInt("NFLQuality", m_CurQuality);
        PlayerPrefs.Save();
        if (null != EventClass.OnQualityChange)
        {
            EventClass.OnQualityChange(m_CurQuality);
        }
    }
    //隐藏“画面质量修改中请稍后再试” 的消息框
    private void HideChangeQualityBox()
    {
        // Uses the same MessageBoxType as the box opened in OnClickQualityBtn.
        MessageBox.GotoNext(MessageBoxType.WaitChangeQuality);
    }
    private void ShowQualitys(int curQuality)
    {
        // Reparents the shared highlight under the chosen button's parent and makes it the last
        // sibling so it draws above that group. NormalizeTrans then runs before the fixed offset
        // is set.
        m_QualitySelectBK.SetParent(m_Qualitys[curQuality].transform.parent);
        m_QualitySelectBK.SetAsLastSibling();
        Singleton<CommonFunc>.Instance.NormalizeTrans(m_QualitySelectBK);
        m_QualitySelectBK.anchoredPosition = m_QualitySelectBKPos;
    }

    private void OnClickMusicBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickMusicBtn");
        m_CurMusic = (m_CurMusic == 1) ? 0 : 1;
        PlayerPrefs.SetInt("NFLMusic", m_CurMusic);
        PlayerPrefs.Save();
        m_MusicOn.SetActive(1 == m_CurMusic);
        m_MusicOff.SetActive(1 != m_CurMusic);
        if (null != EventClass.OnMusicSwitchChange)
        {
            EventClass.OnMusicSwitchChange(m_CurMusic);
        }
    }

    private void OnClickAudioBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickAndioBtn");
        m_CurAudio = (m_CurAudio == 1) ? 0 : 1;
        PlayerPrefs.SetInt("NFLAudio", m_CurAudio);
        PlayerPrefs.Save();
        m_AudioOn.SetActive(1 == m_CurAudio);
        m_AudioOff.SetActive(1 != m_CurAudio);
        if (null != EventClass.OnAudioSwitchChange)
        {//声音开关变化
            EventClass.OnAudioSwitchChange(m_CurAudio);
        }

    }

    private void OnClickWaterFXBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickWaterBtn");
        // Same toggle rule as the other switches: 1 becomes 0, and anything else becomes 1.
        m_CurWaterFX = (m_CurWaterFX == 1) ? 0 : 1;
        PlayerPrefs.SetInt("NFLWaterFX", m_CurWaterFX);
        PlayerPrefs.Save();
        m_WaterFXOn.SetActive(1 == m_CurWaterFX);
        m_WaterFXOff.SetActive(1 != m_CurWaterFX);
        // Water changes go straight to the ocean system; no EventClass callback is raised for
        // them.
        OceanControlSystem.SetOceacnQuality(m_CurWaterFX);
    }

    private void OnClickOperateBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickOperateBtn");
        // Unlike quality, selecting the mode that is already chosen still saves it and redraws the
        // highlight.
        m_CurOperateType = UIContext.Get<int>(obj);
        DebugHandler.Log("OperateType:" + m_CurOperateType);
        PlayerPrefs.SetInt("NFLShipOperateType", m_CurOperateType);
        PlayerPrefs.Save();
        ShowOperateType(m_CurOperateType);
    }
    private void ShowOperateType(int curType)
    {
        // Same reparent-and-offset steps as ShowQualitys; curType must be a valid index into
        // m_Operations.
        m_OperateSelectBK.SetParent(m_Operations[curType].transform.parent);
        m_OperateSelectBK.SetAsLastSibling();
        Singleton<CommonFunc>.Instance.NormalizeTrans(m_OperateSelectBK);
        m_OperateSelectBK.anchoredPosition = m_OperateSelectBKPos;
    }
}
