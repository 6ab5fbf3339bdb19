/*
 * Drives the in-battle settings panel, which shows and persists the graphics quality, music, sound
 * effects, water effects, menu chat, ship control scheme and camera sensitivity choices. Awake
 * wires every button and the slider once, and OnDestroy unwires them. Each time SetVisible(true)
 * runs, InitShow reads every value back from PlayerPrefs, or seeds the default, and applies it.
 * Click handlers then flip or replace the current value, save it at once, refresh the on/off
 * visuals and raise the matching EventClass callback if one is set. Control-scheme changes also
 * move the sector image between the scheme objects.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class BattleSettingPanel : BaseUIClass {

    public GameObject m_CloseBtn;
    /// <summary>
    /// Quality buttons; each one's array index is attached as its context value and is used
    /// directly as the QualitySettings level.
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
    /// Control-scheme buttons; a button's index is the scheme value and also selects the entry in
    /// m_OperateTypeObjs, so both arrays must line up.
    /// </summary>
    public GameObject[] m_Operations;
    public delegate void OperateTypeChange(GameObject obj);
    /// <summary>
    /// Raised by ShowOperateType with the scheme object matching the selected index.
    /// </summary>
    public OperateTypeChange operateTypeChangeEvent;
    public GameObject m_ExitBattleBtn;
    public RectTransform m_ContinueTrans;
    public Wars_SceneManage m_SceneManage;
    public GameObject[] m_OperateTypeObjs;

    public Slider m_Slider;
    public GameObject Mask;
    public RectTransform Sector;
    public RectTransform Sectorsmall;

    /// <summary>
    /// Stays -1 until InitShow fills it, so a first quality click always differs from it.
    /// </summary>
    int m_CurQuality = -1;

    /// <summary>
    /// Both bounds are copied onto the slider in Awake.
    /// </summary>
    public float m_SliderMin = 0.01f;           //滑动条最小值
    public float m_SliderMax = 20f;           //滑动条最大值
    private float m_DefaultSensitivity = 5; //默认镜头灵敏度
    /// <summary>
    /// Used for the continue button in invite battles and after _receiveWreck; other battle types
    /// use m_ContinueBtnLeftX.
    /// </summary>
    float m_ContinueBtnRightX = 444.4f;

    public int m_DefaultMenuChat = 1;
    int m_CurMenuChat = 1;
    /// <summary>
    /// Seconds before the quality-change wait box is dismissed through Invoke.
    /// </summary>
    float m_WaitTime = 2;

    /// <summary>
    /// Applied after the highlight is reparented and normalized, so it is relative to the chosen
    /// quality button's parent.
    /// </summary>
    Vector2 m_QualitySelectBKPos = new Vector2(0, -.44f);
    public RectTransform m_QualitySelectBK;

    public int m_DefaultMusic = 1;
    int m_CurMusic = 1;
    public int m_DefaultAudio = 1;
    int m_CurAudio = 1;

    /// <summary>
    /// Never assigned here, so it keeps the int default 0, and on first launch water effects are
    /// saved as off.
    /// </summary>
    int m_DefaultWaterFX;
    int m_CurWaterFX = 1;

    Vector2 m_OperateSelectBKPos = new Vector2(0, 1f);
    public RectTransform m_OperateSelectBK;

    int m_CurOperateType;

    float m_CurSensitivity;
    float m_ContinueBtnLeftX;

    /// <summary>
    /// Set by _receiveWreck; once true, InitShow no longer resets the exit button or the continue
    /// position.
    /// </summary>
    bool m_IsReceiveWreck;

    void Awake() {

        // Listeners are bound once per instance here, not on each show, and are cleared in
        // OnDestroy.
        AddDelegate();
        m_Slider.minValue = m_SliderMin;
        m_Slider.maxValue = m_SliderMax;
    }

    private void AddDelegate() {

        UGUIListener.Get(m_CloseBtn).onClick = OnClickCloseBtn;
        UGUIListener.Get(Mask).onClick = OnClickCloseBtn;
        for (int i = 0; i < m_Qualitys.Length; i++)
        {
            UGUIListener.Get(m_Qualitys[i]).onClick = OnClickQualityBtn;
            // Stores the index so OnClickQualityBtn can read it back with UIContext.Get<int>.
            UIContext.Attach(m_Qualitys[i], i);
        }

        UGUIListener.Get(m_MusicBtn).onClick = OnClickMusicBtn;
        UGUIListener.Get(m_AudioBtn).onClick = OnClickAudioBtn;
        UGUIListener.Get(m_WaterFXBtn).onClick = OnClickWaterFXBtn;
        UGUIListener.Get(m_MenuChatBtn).onClick = OnClickMenuChatBtn;
        for (int i = 0; i < m_Operations.Length; i++)
        {
            UGUIListener.Get(m_Operations[i]).onClick = OnClickOperateBtn;
            UIContext.Attach(m_Operations[i], i);
        }
        UGUIListener.Get(m_ExitBattleBtn).onClick = OnClickExitBattleBtn;
        UGUIListener.Get(m_ContinueTrans.gameObject).onClick = OnClickCloseBtn;
        m_Slider.onValueChanged.AddListener(delegate{ OnSliderChanged(); });
    }

    /// <summary>
    /// Saves the value immediately and feeds it to both camera sensitivity arguments.
    /// </summary>
    void OnSliderChanged() {
        DebugHandler.Log("OnSliderChanged");
        PlayerPrefs.SetFloat("NFLSensitivity", m_Slider.value);
        PlayerPrefs.Save();
        BattleCamera.SetCameraSensitive(m_Slider.value, m_Slider.value);
    }

    void RemoveDelegate() {
        UGUIListener.Get(m_CloseBtn).onClick = null;
        UGUIListener.Get(Mask).onClick = null;
        for (int i = 0; i < m_Qualitys.Length; i++)
        {
            UGUIListener.Get(m_Qualitys[i]).onClick = null;
            UIContext.Dettach(m_Qualitys[i]);
        }

        UGUIListener.Get(m_MusicBtn).onClick = null;
        UGUIListener.Get(m_AudioBtn).onClick = null;
        UGUIListener.Get(m_WaterFXBtn).onClick = null;
        UGUIListener.Get(m_MenuChatBtn).onClick = null;
        for (int i = 0; i < m_Operations.Length; i++)
        {
            UGUIListener.Get(m_Operations[i]).onClick = null;
            UIContext.Dettach(m_Operations[i]);
        }
        UGUIListener.Get(m_ExitBattleBtn).onClick = null;
        UGUIListener.Get(m_ContinueTrans.gameObject).onClick = null;
        m_Slider.onValueChanged.RemoveListener(delegate { OnSliderChanged(); });
    }

    private void OnDestroy() {

        RemoveDelegate();
    }

    /// <summary>
    /// Showing always rebuilds the panel from PlayerPrefs, so a value changed elsewhere is picked
    /// up on the next open.
    /// </summary>
    public override void SetVisible(bool isVisible) {

        if (isVisible)
        {
            this.gameObject.SetActive(true);
            Init();
        }
        else {

            this.gameObject.SetActive(false);
        }
    }

    private void Init() {
        
        InitShow();
    }

    private void InitShow() {

        // Skipped after a wreck so the layout set by _receiveWreck is not overwritten.
        if(!m_IsReceiveWreck)
        {
            InitShowExitBattleBtn();
            // For example, an invite battle puts the continue button at 444.4 on X, and any other
            // type uses the left X.
            float posX = Wars_Values.CombatData.battleType == (int)JoinBattle.InviteBattle ? m_ContinueBtnRightX : m_ContinueBtnLeftX;
            m_ContinueTrans.anchoredPosition = new Vector2(posX, m_ContinueTrans.anchoredPosition.y);
        }

        // Each setting follows the same pattern: read the saved key, or take the default and save
        // it so the key exists next time.
        if (PlayerPrefs.HasKey("NFLQuality")){

            m_CurQuality = PlayerPrefs.GetInt("NFLQuality");
        }
        else 
        {
            // With no saved quality, the level currently active in QualitySettings becomes the
            // stored choice.
            m_CurQuality = QualitySettings.GetQualityLevel();
            PlayerPrefs.SetInt("NFLQuality", m_CurQuality);
            PlayerPrefs.Save();
        }
        ShowQualitys(m_CurQuality);

        if (PlayerPrefs.HasKey("NFLMusic")){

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

        if (PlayerPrefs.HasKey("NFLAudio")){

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
        // The water setting is pushed to the ocean system on every show, not only when it is
        // toggled.
        OceanControlSystem.SetOceacnQuality(m_CurWaterFX);

        if (PlayerPrefs.HasKey("NFLMenuChat")){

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
        // Subscribers get the current menu chat state on every show as well as on each toggle.
        if (EventClass.OnMenuChatSwitchChange != null)
        {
            EventClass.OnMenuChatSwitchChange(m_CurMenuChat);
        }

        // The scheme comes from CommonFunc rather than from a key read here; OnClickOperateBtn
        // saves it under NFLShipOperateType.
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
        // Setting the slider can fire onValueChanged, so OnSliderChanged may run and save the same
        // value again.
        m_Slider.value = m_CurSensitivity;
        BattleCamera.SetCameraSensitive(m_Slider.value, m_Slider.value);
    }

    /// <summary>
    /// Battle types not tested below leave the exit button in whatever state it already had.
    /// </summary>
    private void InitShowExitBattleBtn(){

        if (Wars_Values.CombatData.battleType == (int)JoinBattle.InviteBattle)
        {
            // In invite battles, exit is shown with no team or a team of fewer than 2; a count of
            // 1 shows it and 2 hides it.
            if (Wars_Values.p_data.teamInfo == null)
            {
                m_ExitBattleBtn.SetActive(true);
            }
            else
            {
                m_ExitBattleBtn.SetActive(Wars_Values.p_data.teamInfo.members.Count < 2);
            }
        }
        else if (Wars_Values.CombatData.battleType == (int)JoinBattle.Single)
        {
            m_ExitBattleBtn.SetActive(false);
        }
        else if (Wars_Values.CombatData.battleType == (int)JoinBattle.Match || Wars_Values.CombatData.battleType == (int)JoinBattle.CustomBattle)
        {
            m_ExitBattleBtn.SetActive(false);
        }
    }

    private void OnClickMenuChatBtn(GameObject ob) {

        DebugHandler.Log("OnClickMenuChatBtn");
        // Any value other than 1 becomes 1, so toggling always ends at 0 or 1.
        m_CurMenuChat = m_CurMenuChat == 1 ? 0 : 1;

        PlayerPrefs.SetInt("NFLMenuChat", m_CurMenuChat);
        PlayerPrefs.Save();

        m_MenuChatOn.SetActive(1 == m_CurMenuChat);
        m_MenuChatOff.SetActive(1 != m_CurMenuChat);
        if (EventClass.OnMenuChatSwitchChange != null)
        {
            EventClass.OnMenuChatSwitchChange(m_CurMenuChat);
        }
    }

    private void OnClickCloseBtn(GameObject obj){

        DebugHandler.Log("OnClickCloseBtn");
        UIManager.ins.SetUIVisible<BattleSettingPanel>("BattleSettingPanel", false);
    }

    private void OnClickQualityBtn(GameObject obj) {

        // Clicking the quality already in use does nothing, which avoids a second wait box.
        int tQuality = UIContext.Get<int>(obj);
        if (tQuality == m_CurQuality)
            return;

        // The wait box hides itself through HideChangeQualityBox after m_WaitTime seconds,
        // scheduled by Invoke by method name.
        MessageBox.Show(new MessageBoxInfo() { isShowOk = false, type = MessageBoxType.WaitChangeQuality, contentStr = Wars_Values.stringsDic[901] });
        Invoke("HideChangeQualityBox", m_WaitTime);

        m_CurQuality = tQuality;
        DebugHandler.Log("quality:" + m_CurQuality.ToString());
        // The false flag skips the expensive changes, such as anti-aliasing, that Unity would
        // otherwise apply with the level switch.
        QualitySettings.SetQualityLevel(m_CurQuality, false);
        ShowQualitys(m_CurQuality);

        PlayerPrefs.SetInt("NFLQuality", m_CurQuality);
        PlayerPrefs.Save();
        if (EventClass.OnQualityChange != null)
        {
            EventClass.OnQualityChange(m_CurQuality);
        }
    }

    private void HideChangeQualityBox() {

        MessageBox.GotoNext(MessageBoxType.WaitChangeQuality);
    }

    /// <summary>
    /// curQuality must be a valid index into m_Qualitys. The highlight is moved under that button's
    /// parent, drawn last and placed at a fixed offset.
    /// </summary>
    private void ShowQualitys(int curQuality) {

        m_QualitySelectBK.SetParent(m_Qualitys[curQuality].transform.parent);
        m_QualitySelectBK.SetAsLastSibling();
        Singleton<CommonFunc>.Instance.NormalizeTrans(m_QualitySelectBK);
        m_QualitySelectBK.anchoredPosition = m_QualitySelectBKPos;
    }

    private void OnClickMusicBtn(GameObject obj)                 //声音开关
    {

        DebugHandler.Log("OnClickMusicBtn");

        m_CurMusic = m_CurMusic == 1 ? 0 : 1;

        PlayerPrefs.SetInt("NFLMusic", m_CurMusic);
        PlayerPrefs.Save();

        m_MusicOn.SetActive(1 == m_CurMusic);
        m_MusicOff.SetActive(1 != m_CurMusic);
        if (EventClass.OnMusicSwitchChange != null)
        {
            EventClass.OnMusicSwitchChange(m_CurMusic);
        }
    }

    private void OnClickAudioBtn(GameObject obj)                 //音效开关
    {
        DebugHandler.Log("OnClickAndioBtn");
        m_CurAudio = m_CurAudio == 1 ? 0 : 1;

        PlayerPrefs.SetInt("NFLAudio", m_CurAudio);
        PlayerPrefs.Save();

        m_AudioOn.SetActive(1 == m_CurAudio);
        m_AudioOff.SetActive(1 != m_CurAudio);
        if (EventClass.OnAudioSwitchChange != null)
        {
            EventClass.OnAudioSwitchChange(m_CurAudio);
        }
    }

    private void OnClickWaterFXBtn(GameObject obj) {          //水花效果开关
        
        DebugHandler.Log("OnClickWaterBtn");
        m_CurWaterFX = m_CurWaterFX == 1 ? 0 : 1;

        PlayerPrefs.SetInt("NFLWaterFX", m_CurWaterFX);
        PlayerPrefs.Save();

        m_WaterFXOn.SetActive(1 == m_CurWaterFX);
        m_WaterFXOff.SetActive(1 != m_CurWaterFX);

        OceanControlSystem.SetOceacnQuality(m_CurWaterFX);
    }

    private void OnClickOperateBtn(GameObject obj){                      //操作类型

        DebugHandler.Log("OnClickOperateBtn");
        m_CurOperateType = UIContext.Get<int>(obj);
        DebugHandler.Log("OperateType:" + m_CurOperateType.ToString());

        // Only the preference is saved here; no EventClass callback is raised for a scheme change.
        PlayerPrefs.SetInt("NFLShipOperateType", m_CurOperateType);
        PlayerPrefs.Save();

        ShowOperateType(m_CurOperateType);
    }

    /// <summary>
    /// curType must be a valid index into both m_Operations and m_OperateTypeObjs.
    /// </summary>
    private void ShowOperateType(int curType){

        m_OperateSelectBK.SetParent(m_Operations[curType].transform.parent);
        m_OperateSelectBK.SetAsLastSibling();
        Singleton<CommonFunc>.Instance.NormalizeTrans(m_OperateSelectBK);
        m_OperateSelectBK.anchoredPosition = m_OperateSelectBKPos;

        for (int i = 0; i < m_OperateTypeObjs.Length; i++){

            // Only the object for the selected scheme is activated, and it is hidden again below
            // if the minimap is open or the aircraft panel is active.
            m_OperateTypeObjs[i].SetActive(i == curType);
            if (m_OperateTypeObjs[i].activeSelf)
            {
                if(UIManager.ins != null 
                    && UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel") != null
                    && UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").GetMapOpenState())
                {
                    m_OperateTypeObjs[i].SetActive(false);
                }

                if (UIManager.ins != null
                    && UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").gameObject.activeSelf)
                {
                    m_OperateTypeObjs[i].SetActive(false);
                }
            }
        }

        if (operateTypeChangeEvent != null)
        {
            operateTypeChangeEvent(m_OperateTypeObjs[curType]);
        }
        // The sector choice depends on the camera's near state at the time the scheme is shown.
        SetSectorTexture((ShipOperateType)curType, BattleCamera._ins.IsCamtoNear);
    }

    public void SetSectorTexture(ShipOperateType curType,bool IsOpenCam)
    {
        // When the camera is not near, Sector is shown and Sectorsmall hidden; when it is near,
        // the roles are swapped.
        if (!IsOpenCam)
        {
            SetImageEnable(Sector, Sectorsmall, curType);
        }
        else {
            SetImageEnable(Sectorsmall, Sector, curType);
        }
    }
    private void SetImageEnable(RectTransform ShowImage,RectTransform HideImage, ShipOperateType curType){
        HideImage.gameObject.SetActive(false);
        ShowImage.gameObject.SetActive(true);
        // Button and RockingBar share scheme object 1 and Rudder uses object 2; any other type
        // only changes which image is visible. Position and sibling index are reset only when the
        // image actually changes parent.
        switch (curType)
        {
            case ShipOperateType.Button:        //radio
            case ShipOperateType.RockingBar:
                if (ShowImage.parent != m_OperateTypeObjs[1].transform)
                {
                    ShowImage.SetParent(m_OperateTypeObjs[1].transform);
                    ShowImage.anchoredPosition = new Vector2(13.5f, 65);
                    ShowImage.SetSiblingIndex(1);
                }
                break;
            case ShipOperateType.Rudder:           //rudder
                if (ShowImage.parent != m_OperateTypeObjs[2].transform)
                {
                    ShowImage.SetParent(m_OperateTypeObjs[2].transform);
                    ShowImage.anchoredPosition = new Vector2(55, 30);
                    ShowImage.SetSiblingIndex(3);
                }
                break;
        }
    }

    private void OnClickExitBattleBtn(GameObject obj){

        DebugHandler.Log("OnClickExitBattleBtn");

        // Players below level 4 get an error message and return early, so the battle data below is
        // cleared only after a leave request is sent.
        if (Wars_Values.p_data.p_level >= 4)
        {
            m_SceneManage.RequestLeaveBattle((int)Bt_Action.Player);        //退出战斗            
        }
        else {

            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(GamePlayUtility.StringReplaceDigit(2176, "4"));
            return;
        }
        Wars_Values.p_data.BattleInfoDic.Clear();
        Wars_Values.p_data.ansChatsForBattle.Clear();
    }

    /// <summary>
    /// Forces the exit button on and the continue button to the right position, and marks the panel
    /// so later shows keep this layout.
    /// </summary>
    public void _receiveWreck() {
        m_IsReceiveWreck = true;
        m_ExitBattleBtn.SetActive(true);
        m_ContinueTrans.anchoredPosition = new Vector2(m_ContinueBtnRightX, m_ContinueTrans.anchoredPosition.y);
    }
}
