/*
 * Drives a popup that shows either every entry of a draw pool or the goods from one draw, plus an
 * optional "draw again" action. SetShowType sets the title and grid height, and shows the bottom
 * bar only for results. The two SetPoolIconInfo overloads rebuild the officer and item lists, then
 * lay them out on a reusable set of icons cloned from the prototypes, officers first. SetAgainData
 * must be called before the again button is pressed. That button either sends a draw request or,
 * when the player lacks scrolls, shows a warning and the buy panel. SetBagFull must follow
 * SetVisible(true), because Init clears the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorneDor;
using MsgClass;

public class OfficerPoolPanel : MonoBehaviour
{
    #region enum
    /// <summary>
    /// Values match WarsDrawCfg.DrawType and act as keys into the player's DrawInfoDic, so they
    /// must stay 1 and 2.
    /// </summary>
    public enum AgainType : int
    {
        Normal = 1,
        Premium = 2,
    }

    public enum ShowType : int
    {
        Pool,
        DrawResult,
    }

    #endregion

    #region message key

    public const int ConfirmMsg = 34;

    public const int PoolDetailMsg = 2256;
    public const int DrawCardGetMsg = 2257;
    public const int AgainMsg = 2258;
    public const int FullMsg = 2260;
    public const int NormalPaperWarningMsg = 2261;
    public const int PremiumPaperWarningMsg = 2262;

    #endregion

    public int NormalPaperGoodsID = 1306; // 摘下再一次的物品ID
    public int PremiumPaperGoodsID = 1307;

    public Text ConfirmText; // 確認文字
    public Text TitleText; // 說明文字
    public Text AgainText;
    public Text CostText; // 再當卡片的花費

    public OfficerIcon OfficerIconProtoType;
    public AttachmentIcon ItemIconProtoType;
    public GameObject NormalMoney; // 普通卷軸
    public GameObject PremiumMoney; // 高級卷軸

    public GameObject BlackBG;
    public GameObject CloseBtn;
    public GameObject ConfirmBtn; // 確認
    public GameObject AgainBtn; // 再摘一張
    public GameObject BottomUI;

    public GameObject GridPanel;
    /// <summary>
    /// Scratch vector reused to resize GridPanel, so no new Vector2 is built on each mode switch.
    /// </summary>
    private Vector2 _tempVec2;
    /// <summary>
    /// Height used for draw results; it is smaller than the pool height because the bottom bar is
    /// shown in that mode.
    /// </summary>
    private float _gridSize_s = 300.1f;
    private float _gridSize_b = 390.7f;

    /// <summary>
    /// Icon pools only grow: new clones are added when a list needs more, and spare icons are
    /// hidden rather than destroyed.
    /// </summary>
    private List<OfficerIcon> _officerIconList = new List<OfficerIcon>();
    private List<AttachmentIcon> _itemIconList = new List<AttachmentIcon>();
    private List<WarsOfficerInfo> _poolOfficerList = new List<WarsOfficerInfo>();
    private List<int> _poolItemList = new List<int>();

    private WarsDrawCfg _againData; // 再摘提一次的資料
    /// <summary>
    /// Holds the pool ID that the first SetPoolIconInfo overload compares against before
    /// rebuilding.
    /// </summary>
    private int _nowPoolID = -1;

    private ShowType _nowType;

    private bool _isBagFull;

    /// <summary>
    /// Reapplies whichever mode was set last, so showing the panel again restores its title and
    /// layout, and clears the bag-full flag.
    /// </summary>
    public void Init()
    {
        SetShowType(_nowType);
        _isBagFull = false;
    }

    public void SetVisible(bool isVisible)
    {
        this.gameObject.SetActive(isVisible);

        if (isVisible)
        {
            Init();
        }
        else
        {
            // Dropping the again data on hide means SetAgainData must run again before the next
            // again press; otherwise _onAgain reads a null field.
            _againData = null;
        }
    }

    public void Reset()
    {

    }

    public void SetShowType(ShowType type)
    {
        _nowType = type;

        // If a key is missing, TryGetValue leaves msgText null and the title is set to null.
        switch (_nowType)
        {
            case ShowType.Pool:
                {
                    string msgText;
                    Wars_Values.stringsDic.TryGetValue(PoolDetailMsg, out msgText);
                    TitleText.text = msgText;

                    // Only the height changes; the width is read back so the current width is
                    // kept.
                    _tempVec2.x = GridPanel.transform.GetComponent<RectTransform>().sizeDelta.x;
                    _tempVec2.y = this._gridSize_b;
                    GridPanel.transform.GetComponent<RectTransform>().sizeDelta = _tempVec2;

                    BottomUI.SetActive(false);
                }
                break;
            case ShowType.DrawResult:
                {
                    string msgText;
                    Wars_Values.stringsDic.TryGetValue(DrawCardGetMsg, out msgText);
                    TitleText.text = msgText;

                    _tempVec2.x = GridPanel.transform.GetComponent<RectTransform>().sizeDelta.x;
                    _tempVec2.y = this._gridSize_s;
                    GridPanel.transform.GetComponent<RectTransform>().sizeDelta = _tempVec2;

                    BottomUI.SetActive(true);
                }
                break;
        }
    }

    public void SetBagFull(bool isBagFull)
    {
        this._isBagFull = isBagFull;
    }

    // 設定再摘一次的相關資料
    public void SetAgainData(WarsDrawCfg drawData)
    {
        this._againData = drawData;

        // A DrawType other than 1 or 2 leaves both currency icons as they were, while cost and
        // text are still updated.
        switch ((AgainType)drawData.DrawType)
        {
            case AgainType.Normal:
                this.NormalMoney.SetActive(true);
                this.PremiumMoney.SetActive(false);
                break;
            case AgainType.Premium:
                this.PremiumMoney.SetActive(true);
                this.NormalMoney.SetActive(false);
                break;
        }

        this.CostText.text = drawData.CostNum.ToString();

        // Builds the again label from the AgainMsg key and the draw count as text.
        this.AgainText.text = GamePlayUtility.StringReplaceString(AgainMsg, drawData.DrawCount.ToString());
    }

    /// <summary>
    /// 得到武將卡池的資料, 方便二統做二次抽卡
    /// </summary>
    /// <param name="poolID"></param>
    public void SetPoolIconInfo(int poolID)
    {
        // Returns at once when the requested pool matches the stored ID, leaving the current icons
        // in place.
        if (this._nowPoolID == poolID)
        {
            return;
        }

        this._poolOfficerList.Clear();
        this._poolItemList.Clear();

        // Pool entries can repeat a goods ID, so both branches below skip duplicates and each
        // officer or item appears once.
        List<NorneDor.WarsRandomPackageGoodsCfg> list = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsRandomPackageGoodsCfg>(CfgType.WarsRandomPackageGoods, poolID);
        for (int i = 0; i < list.Count; ++i)
        {
            switch (list[i].Type)
            {
                case GoodsType.OFFICER:
                    WarsOfficerInfo officer = new WarsOfficerInfo();
                    officer.SetItem(list[i].GoodsID, -1, 1, 0, 10, -1, -1, 0, -1); // 等級設為10

                    // An officer whose ID is not above zero after SetItem is dropped, as is any ID
                    // already in the list.
                    if (officer.ID > 0 && this._poolOfficerList.Find(x => x.ID == officer.ID) == null)
                    {
                        this._poolOfficerList.Add(officer);
                    }
                    break;
                case GoodsType.ITEM:
                    if (!this._poolItemList.Contains(list[i].GoodsID))
                    {
                        this._poolItemList.Add(list[i].GoodsID);
                    }
                    break;
            }
        }

        // Clones only the shortfall. For example, with 4 icons and 6 officers, two clones are
        // made, parented beside the prototype and given its scale.
        if (this._officerIconList.Count < this._poolOfficerList.Count)
        {
            for (int i = this._officerIconList.Count; i < this._poolOfficerList.Count; ++i)
            {
                this._officerIconList.Add((GameObject.Instantiate(OfficerIconProtoType) as OfficerIcon).GetComponent<OfficerIcon>());

                // If a clone has no OfficerIcon, it is removed and cloning stops, so the list can
                // end up shorter than the officer count.
                if (this._officerIconList[this._officerIconList.Count - 1] == null)
                {
                    this._officerIconList.RemoveAt(this._officerIconList.Count - 1);
                    Debug.LogError("Can not create icon!! script: OfficerPoolPanel");
                    break;
                }

                this._officerIconList[this._officerIconList.Count - 1].gameObject.transform.SetParent(OfficerIconProtoType.transform.parent);
                this._officerIconList[this._officerIconList.Count - 1].gameObject.transform.localScale = OfficerIconProtoType.transform.localScale;
            }
        }

        if (this._itemIconList.Count < this._poolItemList.Count)
        {
            for (int i = this._itemIconList.Count; i < this._poolItemList.Count; ++i)
            {
                this._itemIconList.Add((GameObject.Instantiate(ItemIconProtoType) as AttachmentIcon).GetComponent<AttachmentIcon>());

                if (this._itemIconList[this._itemIconList.Count - 1] == null)
                {
                    this._itemIconList.RemoveAt(this._itemIconList.Count - 1);
                    Debug.LogError("Can not create icon!! script: OfficerPoolPanel");
                    break;
                }

                this._itemIconList[this._itemIconList.Count - 1].gameObject.transform.SetParent(ItemIconProtoType.transform.parent);
                this._itemIconList[this._itemIconList.Count - 1].gameObject.transform.localScale = ItemIconProtoType.transform.localScale;
            }
        }

        // Every pooled icon is hidden first, so icons left over from a larger earlier list are not
        // shown with stale data.
        for (int i = 0; i < this._officerIconList.Count; ++i)
        {
            this._officerIconList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < this._itemIconList.Count; ++i)
        {
            this._itemIconList[i].gameObject.SetActive(false);
        }

        // A single counter across both loops puts officers first, then items. With 2 officers and
        // 3 items, officers take sibling slots 0 to 1 and items take slots 2 to 4.
        int count = 0;
        for (int i = 0; i < this._poolOfficerList.Count; ++i)
        {
            this._officerIconList[i].SetItem(this._poolOfficerList[i]);
            this._officerIconList[i].transform.SetSiblingIndex(count);
            count++;
        }

        for (int i = 0; i < this._poolItemList.Count; ++i)
        {
            // Pool entries pass an empty string as the amount text, so no quantity is shown.
            this._itemIconList[i].SetItemInfo(this._poolItemList[i], GoodsType.ITEM, string.Empty);
            this._itemIconList[i].transform.SetSiblingIndex(count);
            count++;
        }
    }

    /// <summary>
    /// 得到武將抽卡結果的資料
    /// </summary>
    /// <param name="list"></param>
    public void SetPoolIconInfo(List<GoodsInfo> list)
    {
        // Unlike the pool overload, results are not deduplicated: drawing the same officer twice
        // yields two icons, and each item entry gets its own icon.
        this._poolOfficerList.Clear();
        this._poolItemList.Clear();

        for (int i = 0; i < list.Count; ++i)
        {
            switch ((GoodsType)list[i].goodsType)
            {
                case GoodsType.OFFICER:
                    WarsOfficerInfo officer = new WarsOfficerInfo();
                    officer.SetItem(list[i].goodsID, -1, 1, 0, 10, -1, -1, 0, -1); // 等級設為10

                    // An officer result whose ID is not above zero is skipped and gets no icon.
                    if (officer.ID > 0)
                    {
                        this._poolOfficerList.Add(officer);
                    }
                    break;
                case GoodsType.ITEM:
                    // Only the goods ID is stored here; the amount is read again from list when
                    // the item icons are filled below.
                    this._poolItemList.Add(list[i].goodsID);
                    break;
            }
        }

        if (this._officerIconList.Count < this._poolOfficerList.Count)
        {
            for (int i = this._officerIconList.Count; i < this._poolOfficerList.Count; ++i)
            {
                this._officerIconList.Add((GameObject.Instantiate(OfficerIconProtoType) as OfficerIcon).GetComponent<OfficerIcon>());

                if (this._officerIconList[this._officerIconList.Count - 1] == null)
                {
                    this._officerIconList.RemoveAt(this._officerIconList.Count - 1);
                    Debug.LogError("Can not create icon!! script: OfficerPoolPanel");
                    break;
                }

                this._officerIconList[this._officerIconList.Count - 1].gameObject.transform.SetParent(OfficerIconProtoType.transform.parent);
                this._officerIconList[this._officerIconList.Count - 1].gameObject.transform.localScale = OfficerIconProtoType.transform.localScale;
            }
        }

        if (this._itemIconList.Count < this._poolItemList.Count)
        {
            for (int i = this._itemIconList.Count; i < this._poolItemList.Count; ++i)
            {
                this._itemIconList.Add((GameObject.Instantiate(ItemIconProtoType) as AttachmentIcon).GetComponent<AttachmentIcon>());

                if (this._itemIconList[this._itemIconList.Count - 1] == null)
                {
                    this._itemIconList.RemoveAt(this._itemIconList.Count - 1);
                    Debug.LogError("Can not create icon!! script: OfficerPoolPanel");
                    break;
                }

                this._itemIconList[this._itemIconList.Count - 1].gameObject.transform.SetParent(ItemIconProtoType.transform.parent);
                this._itemIconList[this._itemIconList.Count - 1].gameObject.transform.localScale = ItemIconProtoType.transform.localScale;
            }
        }

        for (int i = 0; i < this._officerIconList.Count; ++i)
        {
            this._officerIconList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < this._itemIconList.Count; ++i)
        {
            this._itemIconList[i].gameObject.SetActive(false);
        }

        int count = 0;
        for (int i = 0; i < this._poolOfficerList.Count; ++i)
        {
            this._officerIconList[i].SetItem(this._poolOfficerList[i]);
            this._officerIconList[i].transform.SetSiblingIndex(count);
            count++;
        }

        // Walks the original list again so each item can show its goodsNum. item_count follows the
        // order in which items were added to _poolItemList, so both lists line up entry for entry.
        int item_count = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].goodsType == (int)GoodsType.ITEM)
            {
                this._itemIconList[item_count].SetItemInfo(list[i].goodsID, GoodsType.ITEM, list[i].goodsNum.ToString());
                this._itemIconList[item_count].transform.SetSiblingIndex(count);
                count++;
                item_count++;
            }
        }
    }

    private void _addNetworkEvent()
    {

    }

    private void _removeNetworkEvent()
    {

    }

    private void _addDelegate()
    {
        // The backdrop, close button and confirm button all run the same close handler.
        UGUIListener.Get(this.BlackBG).onClick = this._onClose;
        UGUIListener.Get(this.CloseBtn).onClick = this._onClose;
        UGUIListener.Get(this.ConfirmBtn).onClick = this._onClose;
        UGUIListener.Get(this.AgainBtn).onClick = this._onAgain;
    }

    private void _removeDelegate()
    {
        // Nulling the handlers in OnDestroy pairs with the binding made once in Awake.
        UGUIListener.Get(this.BlackBG).onClick = null;
        UGUIListener.Get(this.CloseBtn).onClick = null;
        UGUIListener.Get(this.ConfirmBtn).onClick = null;
        UGUIListener.Get(this.AgainBtn).onClick = null;
    }

    #region Function

    private void _requestDraw(int drawID)
    {
        // The waiting box is shown before the request is built and sent.
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.DrawCardWaiting);

        // Only the draw config ID is sent; the cost check was already done in _onAgain.
        Req_Draw tempInfo = new Req_Draw();
        tempInfo.drawID = drawID;

        try
        {
            NetManager.Send(tempInfo, CToSEventCode.DrawCard, null);
        }
        catch (System.Exception e)
        {
            throw e;
        }
    }

    #endregion

    #region delegate func

    private void _onClose(GameObject obj)
    {
        // Hiding first clears _againData through SetVisible; the bag-full message follows.
        this.SetVisible(false);

        if (this._isBagFull)
        {
            // The flag is reset after the message is shown, so the warning appears once for each
            // SetBagFull(true).
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(FullMsg);
            this._isBagFull = false;
        }
    }

    private void _onAgain(GameObject obj)
    {
        PlayerDrawInfo drawInfo;
        // The player's draw info is looked up by DrawType. If there is no entry, the error is
        // logged and nothing is sent.
        if (!Wars_Values.p_data.DrawInfoDic.TryGetValue(this._againData.DrawType, out drawInfo))
        {
            Debug.LogError("There is no data in DrawInfoDic!! type: " + this._againData.DrawType.ToString());
            return;
        }

        // Only a cost strictly greater than the held count is blocked. With a cost of 5, holding 3
        // shows the warning and the buy panel, while holding 5 sends the request.
        if (this._againData.CostNum > drawInfo.drawItemNum)
        {
            // A DrawType other than 1 or 2 that fails the cost check returns without a message or
            // buy panel.
            switch ((AgainType)this._againData.DrawType)
            {
                case AgainType.Normal:
                    MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(NormalPaperWarningMsg);
                    _showBuyPaperUI(NormalPaperGoodsID);
                    break;
                case AgainType.Premium:
                    MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(PremiumPaperWarningMsg);
                    _showBuyPaperUI(PremiumPaperGoodsID);
                    break;
            }

            return;
        }

        // Sends the ID of the stored again config, not its DrawType.
        _requestDraw(this._againData.ID);
    }

    private void _showBuyPaperUI(int storeGoodsID)
    {
        // If no store entry exists for the ID, the buy panel is not opened and nothing else is
        // shown.
        WarsStoreCfg data = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsStoreCfg>(CfgType.WarsStore, storeGoodsID);
        if (data != null)
        {
            UIManager.ins.GetCompByName<ConfirmBuyPanel>("ConfirmBuyPanel").Init(data, null);
        }
    }

    #endregion

    /// <summary>
    /// The confirm label is read once here and not refreshed in Init; if the key is missing it is
    /// set to null.
    /// </summary>
    void Awake()
    {
        string msgText;
        Wars_Values.stringsDic.TryGetValue(OfficerPoolPanel.ConfirmMsg, out msgText);
        this.ConfirmText.text = msgText;

        _addNetworkEvent();
        // Button handlers are bound once for the component's lifetime, not on each SetVisible, so
        // hiding the panel keeps them in place.
        _addDelegate();
    }

    void OnDestroy()
    {
        _removeDelegate();
        _removeNetworkEvent();
    }
}
