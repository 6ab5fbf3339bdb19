/*
 * Shows one inventory slot: it copies an item's fields, loads its icon, shows its stack count, and
 * on click drives a description panel that the whole inventory shares. SetItem looks that panel up
 * from the inventory panel and caches it, and Init reads it without a check, so SetItem must run
 * before Init. A click moves the shared selection effect under this cell. It then gives the
 * description panel the item data plus use and drop callbacks, and these open the operate panel
 * with this slot's ID and item fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class IconBody : MonoBehaviour
{
    public GameObject IconBg;
    public RawImage Icon;
    public GameObject CountBG;
    public Text ItemCount;
    public GameObject SelectEffect;

    int _serverID;
    int _slotID;
    int _itemID;
    int _packageID;
    string _itemName;
    NorneDor.ItemsPackageType _packageType;
    bool _isRare;
    string _iconID;
    string _description;
    string _storyDesc;
    bool _usable;
    int _stack;
    bool _needName;
    int _count;
    ItemDescription _descriptionUI;
    double _expireTimestamp; //s UTC time stamp

    /// <summary>
    /// Clears the cell back to an empty slot and closes the description panel if this cell owns it.
    /// _slotID and _expireTimestamp keep their last values.
    /// </summary>
    public void Init()
    {
        _serverID = -1;
        _itemID = 0;
        _packageID = -1;
        _itemName = string.Empty;
        _packageType = NorneDor.ItemsPackageType.Normal;
        _isRare = false;
        _description = String.Empty;
        _storyDesc = string.Empty;

        // string.Compare returns 0 only when both sides are null, so this runs only while an icon
        // ID is held. Dropping the ID makes the next SetItem load the icon again.
        if (string.Compare(_iconID, null) != 0)
        {
            _iconID = null;
            IconBg.SetActive(false);
            if (_descriptionUI.GetOwnerIcon() == this.gameObject)
            {
                UIManager.ins.SetUIVisible<ItemDescription>("ItemDescription", false);
            }
        }
        if (_descriptionUI.GetOwnerIcon() == this.gameObject)
        {
            UIManager.ins.SetUIVisible<ItemDescription>("ItemDescription", false);
        }

        _usable = false;
        _stack = 0;
        _needName = false;
        _count = 0;
        CountBG.SetActive(false);
        ItemCount.text = String.Empty;

        // The selection effect is moved under whichever cell was clicked, so it is hidden only
        // when it sits under this one.
        if (this.gameObject.transform == SelectEffect.transform.parent)
        {
            SelectEffect.SetActive(false);
        }
    }

    public void SetItem(int slotID, NorneDor.ItemInfo item)
    {
        _slotID = slotID;
        // Looked up once and cached here. Init and the click handler both read it.
        if (_descriptionUI == null)
        {
            _descriptionUI = UIManager.ins.GetCompByName<InventoryPanel>("InventoryPanel").GetDescriptionUI();
        }

        // A null item and a zero count both mean an empty slot.
        if (item == null)
        {
            Init();
            return;
        }

        if (item.Count == 0)
        {
            Init();
            return;
        }

        _itemID = item.ItemID;
        _packageID = item.PackageID;
        _itemName = item.ItemName;
        _packageType = item.PackageType;
        _isRare = item.IsRare;
        _description = item.Description;
        _storyDesc = item.StoryDesc;
        _usable = item.Usable;
        _stack = item.Stack;
        _needName = item.NeedName;
        _count = item.Count;
        _expireTimestamp = item.ExpireTimestamp;

        // The icon is loaded only when the ID changes. If this cell owns the open description,
        // running the click handler again refreshes the panel with the new data.
        if (string.Compare(_iconID, item.IconID) != 0)
        {
            _iconID = item.IconID;
            object file = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, _iconID);
            if (file != null)
            {
                _setIcon(file as Texture);
                if (_descriptionUI.GetOwnerIcon() == this.gameObject)
                {
                    _clickIcon(this.gameObject);
                }
            }
            else
            {
                IconBg.SetActive(false);
                if (_descriptionUI.GetOwnerIcon() == this.gameObject)
                {
                    UIManager.ins.SetUIVisible<ItemDescription>("ItemDescription", false);
                }
            }
        }

        // Zero counts already returned above, so only negative counts reach this branch.
        if (_count <= 0)
        {
            CountBG.SetActive(false);
            ItemCount.text = string.Empty;
        }
        else
        {
            CountBG.SetActive(true);
            ItemCount.text = _count.ToString();
        }
    }

    public int GetSlotID()
    {
        return _slotID;
    }

    private void _addDelegate()
    {
        // This assigns rather than adds, so it replaces any other onClick handler on the object.
        UGUIListener.Get(this.gameObject).onClick = _clickIcon;
    }

    private void _removeDelegate()
    {
        UGUIListener.Get(this.gameObject).onClick = null;
    }

    private void _setIcon(Texture file)
    {
        Icon.texture = file;
        // Unity's implicit bool is false for a null or destroyed texture, which hides the
        // background.
        if (file)
        {
            IconBg.SetActive(true);
        }
        else
        {
            IconBg.SetActive(false);
        }
    }

    private void _clickIcon(GameObject obj)
    {
        SelectEffect.transform.SetParent(this.gameObject.transform, false);
        SelectEffect.SetActive(true);
        // An item ID of zero or less counts as empty: the description is hidden and blanked, with
        // no owner and no callbacks.
        if (_itemID > 0)
        {
            UIManager.ins.GetCompByName<InventoryPanel>("InventoryPanel").SetDescriptionVisible(true);
            _descriptionUI.SetDescription(_iconID, _itemName, _count, _description, _storyDesc, _usable,_expireTimestamp);
            _descriptionUI.SetDescriptionOwner(this.gameObject);
            _descriptionUI.SetUseDel(_clickIconUse);
            _descriptionUI.SetDropDel(_clickIconDrop);
        }
        else
        {
            _descriptionUI.SetVisible(false);
            _descriptionUI.SetDescription(string.Empty,string.Empty,0,string.Empty,string.Empty,false,0);
            _descriptionUI.SetDescriptionOwner(null);
            _descriptionUI.SetUseDel(null);
            _descriptionUI.SetDropDel(null);
        }
    }

    private void _clickIconUse()
    {
        // Only usable items open the operate panel in Use mode. Drop has no such check.
        if (_usable == false)
        {
            return;
        }
        UIManager.ins.GetCompByName<ItemOperatePanel>("ItemOperatePanel").SetInfoAndShow(_slotID, _itemID, _itemName, _description, _count, ItemOperatePanel.ItemOperationType.Use, _needName);
    }

    private void _clickIconDrop()
    {
        UIManager.ins.GetCompByName<ItemOperatePanel>("ItemOperatePanel").SetInfoAndShow(_slotID, _itemID, _itemName, _description, _count, ItemOperatePanel.ItemOperationType.Drop, _needName);
    }

    void Awake()
    {
        _addDelegate();
    }

    void OnDestroy()
    {
        _removeDelegate();
    }
}
