/*
 * Shows a popup of goods the player just received, driven by a server notification. When the
 * notification arrives, item and officer entries are merged into a dictionary keyed by goods ID,
 * and currency-like entries into one keyed by goods type, with quantities added on repeats; other
 * types are skipped. If anything was kept, making the panel visible fills pooled icons from both
 * dictionaries and then empties them. Start hooks up the close button and the event listener, and
 * OnDestroy removes both.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class GetItemTipsPanel : BaseUIClass
{
    public GameObject UIBody;
    public GameObject CloseBtn;
    public Text TitleText;
    public Text ContinueText;

    public GameObject ItemIconProtoType;

    // UI靜態顯示
    public const int TitleMsg = 2235;
    public const int ContinueMsg = 4902;

    /// <summary>
    /// Pending item and officer goods keyed by goods ID, so two entries with the same ID become one
    /// icon with the summed quantity.
    /// </summary>
    Dictionary<int, MsgClass.GoodsInfo> _showGoodsDicByID = new Dictionary<int, MsgClass.GoodsInfo>();
    /// <summary>
    /// Pending currency-like goods keyed by goods type; for example, gold 100 and gold 50 in one
    /// message become one entry of 150. The stored GoodsInfo is the message's own object, and later
    /// amounts are added into it.
    /// </summary>
    Dictionary<int, MsgClass.GoodsInfo> _showGoodsDicByType = new Dictionary<int, MsgClass.GoodsInfo>();
    /// <summary>
    /// Icon pool that only grows and is reused each time the panel opens.
    /// </summary>
    List<AttachmentIcon> _NowItemList = new List<AttachmentIcon>();
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            Init();
            SourceManager2.ins.PlayAudioSound("UI_Open_box");
        }
        UIBody.SetActive(isVisible);
    }

    public void Init()
    {
        //先實例化好道具的icon
        while (_NowItemList.Count < _showGoodsDicByID.Count + _showGoodsDicByType.Count)
        {
            AttachmentIcon tmp = GameObject.Instantiate(ItemIconProtoType).GetComponent<AttachmentIcon>();
            tmp.gameObject.transform.SetParent(ItemIconProtoType.transform.parent);
            tmp.gameObject.transform.localScale = ItemIconProtoType.transform.localScale;
            _NowItemList.Add(tmp);
        }

        //先把道具icon設為不顯示
        for (int index = 0; index < _NowItemList.Count; ++index)
        {
            _NowItemList[index].Init();
        }

        //掛上新道具
        int count = 0;
        // ID-keyed goods fill the first icons, and type-keyed goods continue from the same count.
        var itr_dic = _showGoodsDicByID.GetEnumerator();
        while (itr_dic.MoveNext())
        {
            _NowItemList[count].SetItemInfo(itr_dic.Current.Value.goodsID, (NorneDor.GoodsType)itr_dic.Current.Value.goodsType, itr_dic.Current.Value.goodsNum.ToString());
            count++;
        }
        itr_dic.Dispose();

        itr_dic = _showGoodsDicByType.GetEnumerator();
        while (itr_dic.MoveNext())
        {
            _NowItemList[count].SetItemInfo(itr_dic.Current.Value.goodsID, (NorneDor.GoodsType)itr_dic.Current.Value.goodsType, itr_dic.Current.Value.goodsNum.ToString());
            count++;
        }
        itr_dic.Dispose();

        //清空資料
        _showGoodsDicByID.Clear();
        _showGoodsDicByType.Clear();
    }

    void _addNetworkEvent()
    {
        EventClass.AddListener(SToCEventCode.NotifyShowGetGoodsDoneEvent, _receiveNotifyShowGetGoods);
    }

    void _removeNetworkEvent()
    {
        EventClass.RemoveListener(SToCEventCode.NotifyShowGetGoodsDoneEvent, _receiveNotifyShowGetGoods);
    }

    void _addDelegate()
    {
        UGUIListener.Get(CloseBtn).onClick = _onClose;
    }
    void _removeDelegate()
    {
        UGUIListener.Get(CloseBtn).onClick = null;
    }

    void _receiveNotifyShowGetGoods(SessionData sd)
    {
        MsgClass.Ans_NotifyShowGetGoods Data = sd.getData<MsgClass.Ans_NotifyShowGetGoods>();
        if (Data == null) { Debug.LogWarning("The _receiveNotifyShowGetGoods data is null!!"); return; }

        // Set only when at least one entry has a shown type, so a message carrying only other
        // types leaves the panel closed.
        bool hasTargetItem = false;
        List<MsgClass.GoodsInfo> showGoods = Data.goodsInfo;
        for (int index = 0; index < showGoods.Count; ++index)
        {
            NorneDor.GoodsType gt = (NorneDor.GoodsType)showGoods[index].goodsType;
            if (gt == NorneDor.GoodsType.ITEM || gt == NorneDor.GoodsType.OFFICER)//存道具、軍官ID的物品
            {
                hasTargetItem = true;
                if (!_showGoodsDicByID.ContainsKey(showGoods[index].goodsID))
                {
                    _showGoodsDicByID.Add(showGoods[index].goodsID, showGoods[index]);
                }
                else
                {
                    _showGoodsDicByID[showGoods[index].goodsID].goodsNum += showGoods[index].goodsNum;
                }
            }
            else//依類型存放的物品
            {
                switch ((NorneDor.GoodsType)showGoods[index].goodsType)
                {
                    case NorneDor.GoodsType.GOLD_MONEY:
                    case NorneDor.GoodsType.NORMAL_MONEY:
                    case NorneDor.GoodsType.VIP:
                    case NorneDor.GoodsType.FUEL:
                    case NorneDor.GoodsType.MEDAL: //勳章
                    case NorneDor.GoodsType.SPEAKER: //傳聲筒
                    case NorneDor.GoodsType.Recruit:  //招募令
                        hasTargetItem = true;
                        if (!_showGoodsDicByType.ContainsKey(showGoods[index].goodsType))
                        {
                            _showGoodsDicByType.Add(showGoods[index].goodsType, showGoods[index]);
                        }
                        else
                        {
                            _showGoodsDicByType[showGoods[index].goodsType].goodsNum += showGoods[index].goodsNum;
                        }
                        break;
                    default: break;
                }
            }
        }

        if (hasTargetItem)
            SetVisible(true);
    }
    void _onClose(GameObject obj)
    {
        // Hiding does not call Init; the icons keep their contents until the next opening resets
        // them.
        SetVisible(false);
        SourceManager2.ins.PlayAudioSound("UI_Close_box");
    }

    void Awake()
    {
        string showMsg;
        // If a string ID is missing, TryGetValue leaves showMsg null and the text is set to null.
        Wars_Values.stringsDic.TryGetValue(TitleMsg, out showMsg);
        TitleText.text = showMsg;
        Wars_Values.stringsDic.TryGetValue(ContinueMsg, out showMsg);
        ContinueText.text = showMsg;
    }

    void Start()
    {
        _addDelegate();
        _addNetworkEvent();
    }

    void Update()
    {

    }
    void OnDestroy()
    {
        _removeDelegate();
        _removeNetworkEvent();
    }
}
