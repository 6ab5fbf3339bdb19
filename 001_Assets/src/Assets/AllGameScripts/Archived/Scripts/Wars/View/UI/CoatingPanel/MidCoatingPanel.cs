/*
 * Shows the detail view of one CoatingSlectItem: its name, icon, stat modifiers, duration or
 * remaining time, and an action button whose meaning follows the item's State. Init and InitLocal
 * both call ResetData first, which clears the texts and the button's click handler, and then
 * rebuild everything from the item they are given. InitLocal is the offline path and always hides
 * the button. The button either opens a purchase confirmation that sends a buy request, or sends
 * an install request for owned entries. SetTime formats durations two ways: remaining time for
 * owned entries and configured length for the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MidCoatingPanel : MonoBehaviour
{
    public Text Name;

    public Button CloseBtn;

    public RawImage Icon;

    public Text Attribute;

    public Text LiftTimeTex;

    public Text OutofdateTime;

    public Button DownBtn;

    public Text DownBtnnum;

    public Image DownBtnBg;

    public Text UesedTex;

    public Sprite btn_Green_Bg;

    public Sprite btn_Yello_Bg;

    /// <summary>
    /// Item currently shown; every handler reads prices, IDs and state from it, so Init or
    /// InitLocal must set it before the button is used.
    /// </summary>
    public CoatingSlectItem CoatingInfo;

    /// <summary>
    /// Clears the previous item's texts and removes the button handler, so Init must reassign the
    /// handler for each state that needs one.
    /// </summary>
    private void ResetData()
    {
        DownBtnBg.gameObject.SetActive(true);
        Name.text = "<size=42>" + CoatingInfo.CoatingInfo.AppearanceCfgInfo.Name + "</size>";
        Attribute.text = string.Empty;
        OutofdateTime.text = string.Empty;
        DownBtn.gameObject.SetActive(true);
        UGUIListener.Get(DownBtn.gameObject).onClick = null;
        UesedTex.text = string.Empty;
        LiftTimeTex.text = string.Empty;
    }

    /// <summary>
    /// The BugCoating handler set here lasts only until the first ResetData; after that Init
    /// chooses the handler.
    /// </summary>
    private void Awake()
    {
        UGUIListener.Get(CloseBtn.gameObject).onClick = Close;
        UGUIListener.Get(DownBtn.gameObject).onClick = BugCoating;
    }

    private void OnDestroy()
    {
        UGUIListener.Get(CloseBtn.gameObject).onClick = null;
        UGUIListener.Get(DownBtn.gameObject).onClick = null;
    }

    private void Close(GameObject Obj)
    {
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Offline display: shows only the configured duration, hides the action button, and adds a
    /// permanent-duration line for the default entry.
    /// </summary>
    public void InitLocal(CoatingSlectItem Obj)
    {
        CoatingInfo = Obj;
        Icon.texture = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, Obj.CoatingInfo.AppearanceCfgInfo.Icon) as Texture;
        ResetData();
        List<int> propertyType = Obj.CoatingInfo.AppearanceCfgInfo.PropertyType;
        List<int> propertyValue = Obj.CoatingInfo.AppearanceCfgInfo.PropertyValue;
        int i = 0;
        // PropertyType and PropertyValue are read in parallel by index, so PropertyValue needs at
        // least as many entries. Negative values keep their own minus and the others get a plus,
        // e.g. -5 gives "name   -5%" and 10 gives "name   +10%".
        for (int count = propertyType.Count; i < count; i++)
        {
            NorneDor.WarsPropertyCfg fromUniqueDic = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsPropertyCfg>(NorneDor.CfgType.WarsProperty, propertyType[i]);
            if (propertyValue[i] < 0)
            {
                Attribute.text += string.Format("{0}   {1}%\n", fromUniqueDic.PropertyName, propertyValue[i]);
            }
            else
            {
                Attribute.text += string.Format("{0}   +{1}%\n", fromUniqueDic.PropertyName, propertyValue[i]);
            }
        }
        SetTime(Obj.CoatingInfo.AppearanceCfgInfo.UseTime);
        DownBtn.gameObject.SetActive(false);
        if (Obj.IsDefault)
        {
            LiftTimeTex.text = string.Format("<color=#c8d7de><size=32>" + Wars_Values.stringsDic[15005] + "：{0}</size></color>", "<color=#6ac0e0><size=36>" + Wars_Values.stringsDic[15000] + "</size></color>");
        }
    }

    public void Init(CoatingSlectItem Obj)
    {
        CoatingInfo = Obj;
        Icon.texture = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, Obj.CoatingInfo.AppearanceCfgInfo.Icon) as Texture;
        ResetData();
        List<int> propertyType = Obj.CoatingInfo.AppearanceCfgInfo.PropertyType;
        List<int> propertyValue = Obj.CoatingInfo.AppearanceCfgInfo.PropertyValue;
        int i = 0;
        for (int count = propertyType.Count; i < count; i++)
        {
            NorneDor.WarsPropertyCfg fromUniqueDic = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsPropertyCfg>(NorneDor.CfgType.WarsProperty, propertyType[i]);
            if (propertyValue[i] < 0)
            {
                Attribute.text += string.Format("{0}   {1}%\n", fromUniqueDic.PropertyName, propertyValue[i]);
            }
            else
            {
                Attribute.text += string.Format("{0}   +{1}%\n", fromUniqueDic.PropertyName, propertyValue[i]);
            }
        }
        // Owned entries show remaining time: a negative expireTime goes to SetTime's permanent
        // branch, otherwise the item's ticking LiftTime is used. Unowned entries show the
        // configured UseTime.
        if (Obj.CoatingInfo.AppearenceInfoServer != null)
        {
            if (Obj.CoatingInfo.AppearenceInfoServer.expireTime < 0)
            {
                SetTime((int)Obj.CoatingInfo.AppearenceInfoServer.expireTime, true);
            }
            else
            {
                SetTime(Obj.LiftTime, true);
            }
        }
        else
        {
            SetTime(Obj.CoatingInfo.AppearanceCfgInfo.UseTime);
        }
        // Lock offers a purchase priced in the item's currency, or no button for NotBuy; an in-use
        // item hides the button; owned items get the install handler. States without a case, such
        // as Preview or Local, keep ResetData's visible button with no handler.
        switch (Obj.State)
        {
            case CoatingPanel.State.Lock:
                UGUIListener.Get(DownBtn.gameObject).onClick = BugCoating;
                switch (Obj.UsedMoneyType)
                {
                    case CoatingSlectItem.MoneyType.Gold:
                        DownBtn.GetComponent<Image>().sprite = btn_Green_Bg;
                        DownBtnBg.sprite = Obj.Gold;
                        DownBtnnum.text = "<color=#ffffff><size=42>" + Obj.CoatingInfo.AppearanceCfgInfo.GoldPrice + "</size></color>";
                        break;
                    case CoatingSlectItem.MoneyType.Sliver:
                        DownBtn.GetComponent<Image>().sprite = btn_Green_Bg;
                        DownBtnBg.sprite = Obj.Sliver;
                        DownBtnnum.text = "<color=#ffffff><size=42>" + Obj.CoatingInfo.AppearanceCfgInfo.NormalPrice + "</size></color>";
                        break;
                    case CoatingSlectItem.MoneyType.NotBuy:
                        DownBtn.gameObject.SetActive(false);
                        break;
                }
                break;
            case CoatingPanel.State.RealUseing:
                DownBtn.gameObject.SetActive(false);
                UesedTex.text = "<color=#6ac0e0><size=48>" + Wars_Values.stringsDic[15001] + "</size></color>";
                break;
            case CoatingPanel.State.TimeLimitUnLock:
            case CoatingPanel.State.Unlock:
                UGUIListener.Get(DownBtn.gameObject).onClick = InstallCoating;
                DownBtn.GetComponent<Image>().sprite = btn_Yello_Bg;
                DownBtnBg.gameObject.SetActive(false);
                DownBtnnum.text = string.Empty;
                UesedTex.text = "<color=#ffffff><size=40>" + Wars_Values.stringsDic[415] + "</size></color>";
                break;
        }
        // Default entries always end with the permanent-duration line, overwriting whatever
        // SetTime wrote.
        if (Obj.IsDefault)
        {
            LiftTimeTex.text = string.Format("<color=#c8d7de><size=32>" + Wars_Values.stringsDic[15005] + "：{0}</size></color>", "<color=#6ac0e0><size=36>" + Wars_Values.stringsDic[15000] + "</size></color>");
        }
    }

    /// <summary>
    /// IsUnlock selects remaining-time formatting and false selects configured-duration formatting;
    /// a negative expireTime in either mode shows the permanent label 15005 with 15000.
    /// </summary>
    private void SetTime(int expireTime, bool IsUnlock = false)
    {
        if (IsUnlock)
        {
            if (expireTime >= 0)
            {
                double num = 0.0;
                num = expireTime;
                // TryGetValue leaves the value null when the key is absent, and null concatenates
                // as empty text; the stringsDic[...] indexer used elsewhere throws
                // KeyNotFoundException instead.
                Wars_Values.stringsDic.TryGetValue(15012, out var value);
                // Days and hours are both totals, so only the largest non-zero unit is shown:
                // 93600 s gives 1 day and 7200 s gives 2 hours. 1800 s falls through to text 2220,
                // the digit 1 and the hour unit.
                int num2 = (int)(num / 86400.0);
                int num3 = (int)(num / 3600.0);
                if (num2 > 0)
                {
                    Wars_Values.stringsDic.TryGetValue(2115, out var value2);
                    LiftTimeTex.text = string.Format("<color=#c8d7de><size=32>" + value + "</size></color>", "<color=#6ac0e0><size=36>" + num2 + value2 + "</size></color>");
                }
                else if (num3 > 0)
                {
                    Wars_Values.stringsDic.TryGetValue(2218, out var value3);
                    LiftTimeTex.text = string.Format("<color=#c8d7de><size=32>" + value + "</size></color>", "<color=#6ac0e0><size=36>" + num3 + value3 + "</size></color>");
                }
                else if (num > 0.0)
                {
                    Wars_Values.stringsDic.TryGetValue(2218, out var value4);
                    LiftTimeTex.text = string.Format("<color=#c8d7de><size=32>" + value + "</size></color>", "<color=#6ac0e0><size=36>" + Wars_Values.stringsDic[2220] + 1 + value4 + "</size></color>");
                }
                else
                {
                    // Zero seconds left shows text 2219 alone.
                    Wars_Values.stringsDic.TryGetValue(2219, out var value5);
                    LiftTimeTex.text = string.Format("<color=#c8d7de><size=32>" + value + "</size></color>", "<color=#6ac0e0><size=36>" + value5 + "</size></color>");
                }
                Wars_Values.stringsDic.TryGetValue(2219, out var value6);
                // The expiry date comes from the item's rounded Expiretime, not from the
                // expireTime argument, and is printed as local time followed by text 2219.
                DateTime dateTime = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(CoatingInfo.Expiretime);
                OutofdateTime.text = "<color=#b1b1b2><size=28>" + dateTime.ToString("yyyy-MM-dd HH:mm:ss") + value6 + "</size></color>";
            }
            else
            {
                Wars_Values.stringsDic.TryGetValue(15000, out var value7);
                Wars_Values.stringsDic.TryGetValue(15005, out var value8);
                LiftTimeTex.text = string.Format("<color=#c8d7de><size=32>" + value8 + "：{0}</size></color>", "<color=#6ac0e0><size=36>" + value7 + "</size></color>");
            }
        }
        else if (expireTime >= 0)
        {
            // Configured duration is split into whole days and hours within the day, e.g. 97200 s
            // gives 1 day and 3 hours, while 86400 s gives 1 day with no hour part.
            int num4 = expireTime;
            int num5 = num4 / 86400;
            int num6 = num4 % 86400;
            int num7 = num6 / 3600;
            Wars_Values.stringsDic.TryGetValue(15005, out var value9);
            if (num5 > 0)
            {
                if (num7 > 0)
                {
                    LiftTimeTex.text = "<color=#c8d7de><size=32>" + value9 + ":<color=#6ac0e0><size=36>" + num5 + Wars_Values.stringsDic[1042] + num7 + Wars_Values.stringsDic[1043] + "</size></color></size></color>";
                }
                else
                {
                    LiftTimeTex.text = "<color=#c8d7de><size=32>" + value9 + ":<color=#6ac0e0><size=36>" + num5 + Wars_Values.stringsDic[1042] + "</size></color></size></color>";
                }
            }
            else if (num7 > 0)
            {
                LiftTimeTex.text = "<color=#c8d7de><size=32>" + value9 + ":<color=#6ac0e0><size=36>" + num7 + Wars_Values.stringsDic[1043] + "</size></color></size></color>";
            }
            else
            {
                // Under one hour, minutes within the hour are shown instead, e.g. 1800 s gives 30;
                // anything under 60 s shows 0.
                num7 = num6 % 3600;
                num7 /= 60;
                LiftTimeTex.text = "<color=#c8d7de><size=32>" + value9 + ":<color=#6ac0e0><size=36>" + num7 + Wars_Values.stringsDic[811] + "</size></color></size></color>";
            }
        }
        else
        {
            Wars_Values.stringsDic.TryGetValue(15000, out var value10);
            Wars_Values.stringsDic.TryGetValue(15005, out var value11);
            LiftTimeTex.text = string.Format("<color=#c8d7de><size=32>" + value11 + "：{0}</size></color>", "<color=#6ac0e0><size=36>" + value10 + "</size></color>");
        }
    }

    /// <summary>
    /// Builds a confirmation box whose content format 15011 takes the price, the currency name 701
    /// or 10217, and text 2208. A NotBuy item matches no case and leaves contentStr unset.
    /// </summary>
    private void BugCoating(GameObject Obj)
    {
        MessageBoxInfo messageBoxInfo = new MessageBoxInfo();
        messageBoxInfo.titleStrId = 4511;
        switch (CoatingInfo.UsedMoneyType)
        {
            case CoatingSlectItem.MoneyType.Gold:
                messageBoxInfo.contentStr = string.Format(Wars_Values.stringsDic[15011], CoatingInfo.CoatingInfo.AppearanceCfgInfo.GoldPrice, Wars_Values.stringsDic[701], Wars_Values.stringsDic[2208]);
                break;
            case CoatingSlectItem.MoneyType.Sliver:
                messageBoxInfo.contentStr = string.Format(Wars_Values.stringsDic[15011], CoatingInfo.CoatingInfo.AppearanceCfgInfo.NormalPrice, Wars_Values.stringsDic[10217], Wars_Values.stringsDic[2208]);
                break;
        }
        messageBoxInfo.isShowCancel = true;
        messageBoxInfo.isShowTitle = true;
        messageBoxInfo.okDelegate = BuyCallBack;
        MessageBox.Show(messageBoxInfo);
    }

    /// <summary>
    /// Sends the buy request for the selected dock, with moneyType 1 for Gold and NotBuy and 2 for
    /// Sliver, then returns false to the MessageBox.
    /// </summary>
    private bool BuyCallBack()
    {
        MsgClass.Req_BuyAppearance req_BuyAppearance = new MsgClass.Req_BuyAppearance();
        req_BuyAppearance.dockID = Wars_Values.p_data.GetDockSelected();
        req_BuyAppearance.appearanceID = CoatingInfo.CoatingInfo.AppearanceCfgInfo.AppearanceID;
        switch (CoatingInfo.UsedMoneyType)
        {
            case CoatingSlectItem.MoneyType.Gold:
                req_BuyAppearance.moneyType = 1;
                break;
            case CoatingSlectItem.MoneyType.Sliver:
                req_BuyAppearance.moneyType = 2;
                break;
            case CoatingSlectItem.MoneyType.NotBuy:
                req_BuyAppearance.moneyType = 1;
                break;
        }
        NetManager.Send(req_BuyAppearance, CToSEventCode.CGBuyAppearanceReq);
        return false;
    }

    /// <summary>
    /// Default entries are installed by sending appearanceID -1 with appearanceType 14 for a
    /// coating or 15 for a flag; any other entry sends its own AppearanceID and leaves
    /// appearanceType unset.
    /// </summary>
    private void InstallCoating(GameObject Obj)
    {
        MsgClass.Req_ChangeAppearance req_ChangeAppearance = new MsgClass.Req_ChangeAppearance();
        req_ChangeAppearance.dockID = Wars_Values.p_data.GetDockSelected();
        if (CoatingInfo.IsDefault)
        {
            req_ChangeAppearance.appearanceID = -1;
            switch (CoatingInfo.CoatingInfo._CoatingType)
            {
                case CoatingPanel.CoatingType.Coating:
                    req_ChangeAppearance.appearanceType = 14;
                    break;
                case CoatingPanel.CoatingType.Flag:
                    req_ChangeAppearance.appearanceType = 15;
                    break;
            }
        }
        else
        {
            req_ChangeAppearance.appearanceID = CoatingInfo.CoatingInfo.AppearanceCfgInfo.AppearanceID;
        }
        NetManager.Send(req_ChangeAppearance, CToSEventCode.CGChangeAppearanceReq);
    }

    /// <summary>
    /// Offline install: posts the InstallCoating message with the shown item instead of sending a
    /// request.
    /// </summary>
    private void InstallCoatingLocal(GameObject Obj)
    {
        MesgerEvent.SendMessageEvt(MesgerEvent.EventEnum.InstallCoating, CoatingInfo);
    }
}
