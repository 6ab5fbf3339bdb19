// 物品操作面板: 选择数量(及名字)后使用或丢弃背包物品, 发送 2502 Req_UseGoods
using UnityEngine;
using UnityEngine.UI;
using NorneDor;
using MsgClass;

public class ItemOperatePanel : BaseUIClass
{
    public enum ItemOperationType
    {
        Use,
        Drop,
    }

    public Text TitleText;
    public RawImage Icon;
    public Text ItemNameText;
    public Text DescriptionText;
    public Text CountText;
    public InputField NameInputField;
    public GameObject MinusBtn;
    public GameObject AddBtn;
    public GameObject ConfirmBtn;
    public GameObject CancelBtn;

    /// <summary>
    /// _count stays within 1.._maxCount through the minus and add buttons and is sent as the
    /// quantity.
    /// </summary>
    private int _slotID;
    private int _count;
    private int _maxCount;
    private ItemOperationType _type;
    private bool _needName;

    public void SetInfoAndShow(int slotID, int itemID, string itemName, string description, int count, ItemOperationType type, bool needName)
    {
        _slotID = slotID;
        _maxCount = count;
        _count = 1;
        _type = type;
        // A name is asked for only when using an item. Dropping never shows or checks the name
        // field.
        _needName = needName && type == ItemOperationType.Use;

        string title;
        // TryGetValue leaves title null if the key is missing, so the title just goes blank
        // instead of throwing.
        Wars_Values.stringsDic.TryGetValue(type == ItemOperationType.Use ? ItemDescription.UseMsg : ItemDescription.DropMsg, out title);
        TitleText.text = title;
        // The icon comes from the WarsItem config entry for itemID. That lookup must find the item
        // for the panel to open.
        Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsItemCfg>(CfgType.WarsItem, itemID).ItemData.IconID) as Texture;
        ItemNameText.text = itemName;
        DescriptionText.text = description;
        NameInputField.text = string.Empty;
        NameInputField.gameObject.SetActive(_needName);
        _updateCount();
        SetVisible(true);
    }

    public override void SetVisible(bool isVisible)
    {
        gameObject.SetActive(isVisible);
    }

    void Awake()
    {
        UGUIListener.Get(MinusBtn).onClick = _onMinus;
        UGUIListener.Get(AddBtn).onClick = _onAdd;
        UGUIListener.Get(ConfirmBtn).onClick = _onConfirm;
        UGUIListener.Get(CancelBtn).onClick = _onCancel;
    }

    void OnDestroy()
    {
        UGUIListener.Get(MinusBtn).onClick = null;
        UGUIListener.Get(AddBtn).onClick = null;
        UGUIListener.Get(ConfirmBtn).onClick = null;
        UGUIListener.Get(CancelBtn).onClick = null;
    }

    void _updateCount()
    {
        // For example, choosing 3 of 10 shows "3/10".
        CountText.text = _count.ToString() + "/" + _maxCount.ToString();
    }

    void _onMinus(GameObject obj)
    {
        // The count never goes below 1.
        if (_count > 1)
        {
            _count--;
            _updateCount();
        }
    }

    void _onAdd(GameObject obj)
    {
        // The count never goes above the stack size given to SetInfoAndShow.
        if (_count < _maxCount)
        {
            _count++;
            _updateCount();
        }
    }

    void _onCancel(GameObject obj)
    {
        SetVisible(false);
    }

    void _onConfirm(GameObject obj)
    {
        string name = NameInputField.text;
        // When no name is needed, the field's text (cleared on open and hidden) still goes into
        // req.name.
        if (_needName)
        {
            string bad;
            if (name.Equals(string.Empty))
            {
                MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(MainMenuPanel.NameIsEmptyMsg);
                return;
            }
            // The filter returns false for a rejected name. The bad word it reports through out is
            // not used here.
            if (!GamePlayUtility.BadWorldsFilter(name, out bad))
            {
                MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(MainMenuPanel.IllegalNameMsg);
                return;
            }
        }
        // A message box of type UseItem is shown before the request goes out.
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.UseItem);
        Req_UseGoods req = new Req_UseGoods();
        req.slotID = _slotID;
        req.goodsType = (int)GoodsType.ITEM;
        req.goodsNum = _count;
        // The operation travels as the enum's int value: Use is 0 and Drop is 1.
        req.option = (int)_type;
        req.name = name;
        NetManager.Send(req, CToSEventCode.S_UseGoods);
        // The panel closes as soon as the request is sent. It does not wait for a reply here.
        SetVisible(false);
    }
}
