/*
 * Drives one officer or pilot slot card. SetOfficerInfo either clears the card for an empty slot,
 * or fills in the level, the experience bar, the skillful bar, the property bonuses and the first
 * skill from config lookups. It shows the change, remove and detail buttons when the officer's
 * server ID is 0 or more. Clicking an empty slot, its portrait or the change button opens the
 * officer inventory with _aboardCallback registered, and a pick there sends an appoint request for
 * this slot index. Remove sends a disembark request, and detail opens the ID card for the stored
 * officer.
 */
using NorneDor;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MsgClass;

/// <summary>
/// 官員欄位 panel controller
/// </summary>
public class OfficerSlotPanel : MonoBehaviour
{
    /// <summary>
    /// Keys into Wars_Values.stringsDic for the labels this card builds. SkillfulMsg, SkillMsg,
    /// RemoveMsg and ChangeMsg are read once in Awake, and LvMsg is read on every level update.
    /// </summary>
    public const int JobOffset = 2032;
    public const int PropertyOffset = 2070;
    public const int LvMsg = 2102;
    public const int NationErrorMsg = 2110;
    public const int SkillfulMsg = 2137;
    public const int RemoveMsg = 2253;
    public const int ChangeMsg = 2254;
    public const int SkillMsg = 2255;

    public Text LvText;
    public Text SkillfulText;

    /// <summary>
    /// One text per property line, filled by index in _setPropertyText, so the officer's property
    /// count must not exceed this list's count.
    /// </summary>
    public List<Text> PropertyTextList;
    public Text ExpValue;
    public Text SkillfulValue;

    public Text SkillText;

    public Text RemoveOfficerText;
    public Text ChangeOfficerText;

    public GameObject InfoBoard;
    public GameObject ExpBar;
    public GameObject SkillfulBar;

    public GameObject RemoveOfficer;
    public GameObject ChangeOfficer;
    public GameObject GoDetail;

    /// <summary>
    ///  the icon of the skill
    /// </summary>
    public AttachmentIcon SkillIcon;

    /// <summary>
    /// the half body pic of the officer
    /// </summary>
    public OfficerIcon HalfBodyPic;

    /// <summary>
    /// 經驗值圖片長度
    /// </summary>
    public float EBarLength = 193f;
    /// <summary>
    /// 熟練度圖片長度
    /// </summary>
    public float SKBarLength = 193f;

    /// <summary>
    /// Slot index within the ship, sent as setsID when appointing. It is kept even for an empty
    /// slot, so an appointment picked from the inventory targets this slot.
    /// </summary>
    private int _slotID = 0;
    /// <summary>
    /// Server ID of the shown officer, or -1 for an empty slot. It gates the buttons and every
    /// click handler below.
    /// </summary>
    private int _serverID = -1;

    /// <summary>
    /// 初始化官員欄位畫面
    /// </summary>
    public void Init()
    {
        // Resetting to -1 makes the remove and detail handlers return early and lets slot and
        // portrait clicks open the inventory.
        _serverID = -1;

        ChangeOfficer.SetActive(false);
        RemoveOfficer.SetActive(false);
        GoDetail.SetActive(false);
        InfoBoard.SetActive(false);
    }

    /// <summary>
    /// 設定官員資料
    /// </summary>
    /// <param name="slotID">欄位 ID</param>
    /// <param name="data">官員資料</param>
    public void SetOfficerInfo(int slotID, WarsOfficerInfo data)
    {
        _slotID = slotID;
        // The card is activated here because ShipOfficerPanel hides every slot before refilling
        // only the ones it uses.
        gameObject.SetActive(true);

        // A null or non-positive officer ID counts as an empty slot. The portrait still receives
        // the data, then Init hides the info board and buttons.
        if (data == null || data.ID <= 0)
        {
            HalfBodyPic.SetItem(data);
            Init();
            return;
        }

        _serverID = data.ServerID;

        InfoBoard.SetActive(true);

        HalfBodyPic.SetItem(data);

        _setLevel(data.Lv);
        _setExp(data.Lv, data.Exp);
        _setSkillful(data.Skillful);
        _setPropertyText(data.PropertyID, data.Property, data.GrowUpRate, data.Lv, data.LvLimit);
        _setSkill(data.SkillID);

        // Buttons appear for a server ID of 0 or more, but the slot and portrait handlers return
        // only above 0. So for an ID of 0 the buttons show and a slot click still opens the
        // inventory.
        ChangeOfficer.SetActive( _serverID >= 0 );
        RemoveOfficer.SetActive( _serverID >= 0 );
        GoDetail.SetActive( _serverID >= 0 );
    }

    /// <summary>
    /// 設定等級
    /// </summary>
    private void _setLevel(int lv)
    {
        string tString;
        Wars_Values.stringsDic.TryGetValue(LvMsg, out tString);
        // For level 12 this gives the looked-up label, then ": ", then 12 wrapped in a white
        // rich-text color tag.
        LvText.text = tString + ": <color=white>" + lv.ToString() + "</color>";
    }

    /// <summary>
    /// 設定經驗值
    /// </summary>
    private void _setExp(int lv, int exp)
    {
        //get the required exp to next level
        WarsGradeCfg gradeData = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsGradeCfg>(CfgType.WarsGrade, lv);

        // The bar is drawn by changing only its width; the height is copied from the current
        // sizeDelta.
        RectTransform rt = (RectTransform)ExpBar.transform;
        // Without a grade entry for this level the bar is emptied and the text shows 0/0.
        if (gradeData == null)
        {
            float width = 0;
            rt.sizeDelta = new Vector2(width, rt.sizeDelta.y);
            ExpValue.text = "0/0";
        }
        else
        {
            // The width scales linearly: with EBarLength 193, exp 50 and OfficerExp 200, it is 193
            // * 50 / 200 = 48.25. The multiply is done in float first, so the divide does not
            // truncate.
            float width = EBarLength * exp / gradeData.OfficerExp;
            rt.sizeDelta = new Vector2(width, rt.sizeDelta.y);
            ExpValue.text = exp.ToString() + "/" + gradeData.OfficerExp.ToString();
        }
    }

    /// <summary>
    /// 設定熟練度
    /// </summary>
    private void _setSkillful(int skillful)
    {
        RectTransform rt = (RectTransform)SkillfulBar.transform;
        // A negative skillful value draws an empty bar and shows 0/100. 100 is the fixed full
        // scale.
        if (skillful < 0)
        {
            float width = 0f;
            rt.sizeDelta = new Vector2(width, rt.sizeDelta.y);
            SkillfulValue.text = "0/100";
        }
        else
        {
            // For example, skillful 40 gives a width of 193 * 40 / 100 = 77.2 and the text 40/100.
            float width = SKBarLength * skillful / 100f;
            rt.sizeDelta = new Vector2(width, rt.sizeDelta.y);
            SkillfulValue.text = skillful.ToString() + "/100";
        }
    }

    /// <summary>
    /// Writes one property line per entry in prop, reading value and growUpRate at the same index.
    /// Lines beyond prop.Count are left as empty text.
    /// </summary>
    private void _setPropertyText(List<int> prop, List<float> value, List<float> growUpRate, int lv, int lvLimit)
    {
        // A count mismatch is only logged; the loop below still runs over prop.Count.
        if( prop.Count != value.Count || prop.Count != growUpRate.Count || prop.Count > PropertyTextList.Count )
            Debug.LogError( "The officer property quantity error!!" );

        // All texts are blanked first, so lines from a previously shown officer do not remain.
        for (int a = 0; a < PropertyTextList.Count; a++)
            PropertyTextList[a].text = string.Empty;

        WarsPropertyCfg propData;
        string tString = string.Empty;
        float floatV = 0;
        for (int a = 0; a < prop.Count; a++)
        {
            propData = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, prop[a]);
            // A property ID with no config entry leaves its line blank and its parent row
            // untouched.
            if (propData != null)
            {
                PropertyTextList[a].transform.parent.gameObject.SetActive( true );

                // The bonus grows per level above 1, then is scaled by 0.1. For value 50,
                // growUpRate 10 and level 3: (50 + 2 * 10) * 0.1 = 7.
                floatV = (value[a] + (lv - 1) * growUpRate[a])*0.1f;

                // Only positive values get an explicit plus sign: 7 becomes +7.00, zero stays
                // 0.00, and -0.5 becomes -0.50.
                tString = floatV > 0 ? ("+" + floatV.ToString("F2")) : floatV.ToString("F2");

                PropertyTextList[a].text = propData.PropertyName + ": <color=white>" + tString + "%</color>";
            }

        }
    }

    /// <summary>
    /// 設定技能效果
    /// </summary>
    /// <param name="skList"></param>
    private void _setSkill(List<int> skList)
    {
        // Only the first skill ID is shown; an empty list hides the icon.
        if (skList.Count <= 0)
        {
            SkillIcon.gameObject.SetActive(false); 
            return;
        }

        WarsSkillCfg skillData = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsSkillCfg>(CfgType.WarsSkill, skList[0] );

        if (skillData != null)
            SkillIcon.SetItemInfo(skillData.SkillName, skillData.Icon, skillData.SkillDesc,
                string.Empty, GamePlayUtility.LoadIconType.Skill);
        else
        {
            // A skill ID missing from config is logged and the icon is hidden.
            Debug.LogError("Can't find skill!! ID: " + skList[0]);
            SkillIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 加入delegate
    /// </summary>
    private void _addDelegate()
    {
        // A click on the card itself goes to _onSlotClick, and each button has its own handler.
        UGUIListener.Get(gameObject).onClick = _onSlotClick;

        UGUIListener.Get(ChangeOfficer).onClick = _onChangeOfficerClick;
        UGUIListener.Get(RemoveOfficer).onClick = _onRemoveOfficerClick;
        UGUIListener.Get(GoDetail).onClick = _onGoDetailClick;
    }

    /// <summary>
    /// 移除delegate
    /// </summary>
    private void _removeDelegate()
    {
        UGUIListener.Get(gameObject).onClick = null;

        UGUIListener.Get(ChangeOfficer).onClick = null;
        UGUIListener.Get(RemoveOfficer).onClick = null;
        UGUIListener.Get(GoDetail).onClick = null;
    }

    /// <summary>
    /// 送出修改官員請求
    /// </summary>
    private void _requestModifyOfficer(int serverID, OfficerInventoryPanel.OfficerModifyType type)
    {
        try
        {
            // A waiting box is shown before sending. ShipOfficerPanel listens for the
            // ModifyOfficer reply and refreshes the slots.
            CommonFunc.Instance.ShowSendMsgBox(MessageBoxType.ModifyOfficerWaiting);
            Req_ModifyOfficer ret = new Req_ModifyOfficer();

            // Only this one server ID is placed in dataIDs, and modifyType carries the enum's
            // integer value.
            ret.dataIDs.Add(serverID);
            ret.modifyType = (int)type;

            NetManager.Send((object)ret, CToSEventCode.ModifyOfficer);
        }
        catch (System.Exception err)
        {
            throw err;
        }
    }

    /// <summary>
    /// 送出任命官員請求
    /// </summary>
    private void _requestUpOfficer(int serverID, bool isKeepSkillful)
    {
        try
        {
            // ShipOfficerPanel listens for the UpOfficer reply, refreshes its slots and reapplies
            // the inventory filter.
            CommonFunc.Instance.ShowSendMsgBox(MessageBoxType.UpOfficer);
            Req_UpOfficer ret = new Req_UpOfficer();

            ret.dataID = serverID;
            // The target is the selected dock plus this card's slot index. upType is the ship
            // panel's current tab: 1 for Ship, 2 for Aircraft.
            ret.dockID = Wars_Values.p_data.GetDockSelected();
            ret.setsID = _slotID;
            // param is sent as 1 to keep skillful and 0 otherwise.
            ret.param = isKeepSkillful == true ? 1 : 0;
            ret.upType = (int)UIManager.ins.GetCompByName<ShipOfficerPanel>("ShipOfficerPanel").GetOpenType();

            NetManager.Send((object)ret, CToSEventCode.UpOfficer);
        }
        catch (System.Exception err)
        {
            throw err;
        }
    }

    /// <summary>
    /// 展示 onclick
    /// </summary>
    private void _onOfficerIconClick( OfficerIcon obj )
    {
        // An occupied slot ignores portrait clicks; replacing its officer goes through the change
        // button.
        if( _serverID > 0 )
            return;

        _openOfficerInventory();
    }

    /// <summary>
    /// onclick 
    /// </summary>
    private void _onSlotClick(GameObject obj)
    {
        if( _serverID > 0 )
            return;

        _openOfficerInventory();
    }

    /// <summary>
    /// 改變官員 onclick
    /// </summary>
    private void _onChangeOfficerClick(GameObject obj)
    {
        _openOfficerInventory();
    }

    /// <summary>
    /// Opens the officer inventory in officer or pilot mode to match ShipOfficerPanel's tab, and
    /// registers _aboardCallback so the pick returns to this slot. It then shows the inventory and
    /// filters it by the selected ship's nation. It returns without opening when the selected dock
    /// index is outside 0 to p_dockOwned - 1.
    /// </summary>
    private void _openOfficerInventory()
    {
        //safty check
        if (Wars_Values.p_data.GetDockSelected() < 0 || Wars_Values.p_data.GetDockSelected() >= Wars_Values.p_data.p_dockOwned)
        {
            Debug.LogError("There is no ship selected!!");
            return;
        }

        OfficerInventoryPanel officerInventory = UIManager.ins.GetCompByName<OfficerInventoryPanel>(OfficerInventoryPanel.UIName);

        ShipOfficerPanel.OpenPanelType sType = UIManager.ins.GetCompByName<ShipOfficerPanel>("ShipOfficerPanel").GetOpenType();
        // The Ship tab picks officers; any other type picks pilots.
        if (sType == ShipOfficerPanel.OpenPanelType.Ship)
        {
            officerInventory.SetType(OfficerInventoryPanel.OpenFromType.AboardOfficer);
        }
        else
        {
            officerInventory.SetType(OfficerInventoryPanel.OpenFromType.AboardPilot);
        }

        //register aboard callback
        officerInventory.RegistAboardCallbackToIDCard(_aboardCallback);

        //set officer inventory active
        UIManager.ins.SetUIVisible(officerInventory, true);

        // The filter is applied after the panel is made visible, using the same dock index checked
        // above.
        officerInventory.SetAboardFilter(sType, Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipInfo.nationID);
    }

    /// <summary>
    /// 請求移除官員 onclick
    /// </summary>
    private void _onRemoveOfficerClick(GameObject obj)
    {
        // Nothing is sent for an empty slot.
        if (_serverID < 0)
            return;

        //request remove officer to server
        _requestModifyOfficer( _serverID, OfficerInventoryPanel.OfficerModifyType.Disembark );
    }

    /// <summary>
    /// 進入ID card onclick
    /// </summary>
    private void _onGoDetailClick(GameObject obj)
    {
        if (_serverID < 0)
            return;

        //is officer exist?
        if (Wars_Values.p_data.OfficerDic.ContainsKey(_serverID))
        {
            // Reached only while the officer is still in OfficerDic; otherwise the click does
            // nothing. The open type is set before the panel is shown and filled.
            IDCardPanel IDPanel = UIManager.ins.GetCompByName<IDCardPanel>(IDCardPanel.UIName);
            if (IDPanel != null)
            {
                IDPanel.SetOpenType( OfficerInventoryPanel.OpenFromType.ShipOfficerDetail );
                IDPanel.SetVisible( true );

                IDPanel.SetOfficerInfo(Wars_Values.p_data.OfficerDic[_serverID]);
            }

        }

    }

    /// <summary>
    /// 任命官員 callback
    /// </summary>
    private void _aboardCallback(int serverID, bool isKeepSkillful)
    {
        //safty check
        if (!Wars_Values.p_data.OfficerDic.ContainsKey(serverID))
            DebugHandler.LogError("The officer (server ID :" + serverID + ") doesn't exist!!");

        // A missing officer is only logged above, and the request is still sent. The return bar is
        // hidden first when it is in officer-inventory mode.
        if (UIManager.ins.GetCompByName<ReturnPanel>(ReturnPanel.UIName).GetNowType() == ReturnPanel.OpenPanelType.OfficerInventory)
            UIManager.ins.GetCompByName<ReturnPanel>(ReturnPanel.UIName).SetVisible(false);

        //request the aboard to server
        _requestUpOfficer(serverID, isKeepSkillful);
    }

    /// <summary>
    /// 設定 icon picture 函數 (貼上icon)
    /// </summary>
    /// <param name="picObj">物件</param>
    /// <param name="pic">圖片資訊</param>
    private void _setPic(RawImage picObj, Texture pic)
    {
        // A null texture hides the image and logs the object's name; otherwise the texture is
        // assigned and the object is shown.
        if(pic != null)
        {
            picObj.texture = pic;
            picObj.gameObject.SetActive( true );
        }
        else
        {
            DebugHandler.LogError("Set IDCard icon error!! the error object: " + picObj.name);
            picObj.gameObject.SetActive( false );
        }

    }

    void Awake()
    {
        string tString;
        // Static labels are set once here, each label followed by ": " where a value comes after
        // it.
        Wars_Values.stringsDic.TryGetValue(SkillfulMsg, out tString);
        SkillfulText.text = tString + ": ";

        Wars_Values.stringsDic.TryGetValue(SkillMsg, out tString);
        SkillText.text = tString + ": ";

        Wars_Values.stringsDic.TryGetValue(RemoveMsg, out tString);
        RemoveOfficerText.text = tString;

        Wars_Values.stringsDic.TryGetValue(ChangeMsg, out tString);
        ChangeOfficerText.text = tString;

        // The four click listeners attached here are the same four that OnDestroy clears.
        _addDelegate();
    }

    void Start()
    {
        // Portrait clicks lead to the same empty-slot check as clicks on the card.
        HalfBodyPic.RegistClickCallback( _onOfficerIconClick );
    }

    void OnDestroy()
    {
        _removeDelegate();
    }

}
