/*
 * Drives one selectable entry in a list of ship coatings or flags. Init fills it from a record
 * that pairs config with server data, works out which currency buys it and whether it is locked,
 * unlocked, time-limited or in use, and initmonery then draws the price or status label.
 * Selection, flash and local-selection requests leave the item only as MesgerEvent messages that
 * carry the item itself. Time-limited entries register a per-second alarm with the TimeSystem
 * singleton and record its id in CoatingPanel's ClickIDList. Init and InitLocal clear any earlier
 * alarm first, and OnDestroy drops it when the object goes away.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoatingSlectItem : MonoBehaviour
{
    public Sprite Gold;

    public Sprite Sliver;

    public RawImage Icon;

    public Text MoneyNum;

    public Image MoneyIcon;

    public MoneyType UsedMoneyType;

    public CoatingPanel.CoatingorFlagDate CoatingInfo;

    public CoatingPanel.State State;

    public bool IsDefault;

    public GameObject SmallBg;

    /// <summary>
    /// Alarm for a time-limited entry; it is registered only while m_Clockid holds a real id.
    /// </summary>
    private TimeSystem.AlarmClock _clock;

    /// <summary>
    /// Seconds remaining, rewritten on each alarm tick by CacuLateLiftTime and read by
    /// MidCoatingPanel.Init; Init does not reset it, so until the first tick it keeps whatever it
    /// held before.
    /// </summary>
    public int LiftTime;

    /// <summary>
    /// One-shot guards so each branch of CacuLateLiftTime posts at most one flash message per Init.
    /// </summary>
    private bool IsChangeDay;

    private bool IsChangeHour;

    public bool IsOverTimeType;

    /// <summary>
    /// -1 means no alarm is registered; ClearClock and ClearClockOnDestory test for it before
    /// removing anything.
    /// </summary>
    private int m_Clockid = -1;

    public Text UsedState;

    public ClickState m_ClickStae;

    /// <summary>
    /// Expiry timestamp rounded to whole seconds, 0 for entries without a time limit;
    /// MidCoatingPanel.SetTime turns it into a local date.
    /// </summary>
    public int Expiretime;

    /// <summary>
    /// Rebuilds all per-item state; ID is the appearance currently fitted, and a negative ID lets
    /// the default entry be marked as in use instead.
    /// </summary>
    public void Init(CoatingPanel.CoatingorFlagDate Iteminfo, int ID, bool IsFlash = false)
    {
        UGUIListener.Get(base.gameObject).onClick = ClickItem;
        CoatingInfo = Iteminfo;
        IsChangeDay = false;
        IsChangeHour = false;
        IsDefault = false;
        Expiretime = 0;
        IsOverTimeType = false;
        UsedState.text = string.Empty;
        MoneyNum.text = string.Empty;
        Icon.texture = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, Iteminfo.AppearanceCfgInfo.Icon) as Texture;
        // Drops any alarm left from a previous Init before a new one may be registered, so one
        // item never owns two clocks.
        ClearClock();
        // A price of -1 means that currency is not offered: gold wins whenever it is offered,
        // silver is used only when gold is -1, and both at -1 make the entry unbuyable.
        if (Iteminfo.AppearanceCfgInfo.GoldPrice != -1 && Iteminfo.AppearanceCfgInfo.NormalPrice != -1)
        {
            UsedMoneyType = MoneyType.Gold;
        }
        else if (Iteminfo.AppearanceCfgInfo.GoldPrice != -1 && Iteminfo.AppearanceCfgInfo.NormalPrice == -1)
        {
            UsedMoneyType = MoneyType.Gold;
        }
        else if (Iteminfo.AppearanceCfgInfo.GoldPrice == -1 && Iteminfo.AppearanceCfgInfo.NormalPrice != -1)
        {
            UsedMoneyType = MoneyType.Sliver;
        }
        else if (Iteminfo.AppearanceCfgInfo.GoldPrice == -1 && Iteminfo.AppearanceCfgInfo.NormalPrice == -1)
        {
            UsedMoneyType = MoneyType.NotBuy;
        }
        if (Iteminfo.AppearenceInfoServer != null)
        {
            int num = (int)Iteminfo.AppearenceInfoServer.expireTime;
            // A negative expireTime from the server marks a permanent unlock; otherwise it is an
            // absolute timestamp compared against server time.
            if (num < 0)
            {
                State = CoatingPanel.State.Unlock;
            }
            else
            {
                State = CoatingPanel.State.TimeLimitUnLock;
                Expiretime = (int)(Iteminfo.AppearenceInfoServer.expireTime + 0.5f);
                _clock = new TimeSystem.AlarmClock();
                _clock.TickType = TimeSystem.AlarmClock.AlarmTickType.BySec;
                // Countdown length is expiry minus current server time, e.g. expiry 1000 with
                // server time 400 gives 600 seconds.
                int num2 = (int)(Iteminfo.AppearenceInfoServer.expireTime - MonoSingleton<TimeSystem>.Instance.GetServerTime());
                _clock.CountSeconds = num2;
                _clock.TickCallback = CacuLateLiftTime;
                _clock.TimeUpCallback = RemoveClock;
                _clock.RemoveAlarmCallback = SendOverTime;
                m_Clockid = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref _clock);
                // The id is also kept in the panel's list; ClearClock and SendOverTime remove it
                // again.
                UIManager.ins.GetCompByName<CoatingPanel>("CoatingPanel").ClickIDList.Add(m_Clockid);
            }
        }
        else if (Iteminfo.AppearanceCfgInfo.BitFlag == 1)
        {
            State = CoatingPanel.State.Unlock;
            IsDefault = true;
        }
        else
        {
            State = CoatingPanel.State.Lock;
        }
        int num3 = ID;
        int num4;
        // A matching fitted ID overrides any lock state with RealUseing and announces that ID;
        // with no fitted ID the default entry takes that role and -1 is announced.
        if (num3 >= 0)
        {
            num4 = ((num3 == Iteminfo.AppearanceCfgInfo.AppearanceID) ? 1 : 0);
            if (num4 != 0)
            {
                MesgerEvent.SendMessageEvt(MesgerEvent.EventEnum.SendRealShipID, num3);
                State = CoatingPanel.State.RealUseing;
            }
        }
        else if (IsDefault)
        {
            MesgerEvent.SendMessageEvt(MesgerEvent.EventEnum.SendRealShipID, -1);
            State = CoatingPanel.State.RealUseing;
        }
        // Draws labels from the State just chosen; IsFlash suppresses the automatic selection of
        // an in-use item.
        initmonery(State, IsFlash);
    }

    /// <summary>
    /// Offline variant with no prices, no clock and no ownership check: every entry is Local except
    /// the BitFlag 1 default, which is marked in use and at once posts its own local-selection
    /// message.
    /// </summary>
    public void InitLocal(CoatingPanel.CoatingorFlagDate Iteminfo, int ID)
    {
        UGUIListener.Get(base.gameObject).onClick = ClickItemLocal;
        CoatingInfo = Iteminfo;
        UsedState.text = string.Empty;
        MoneyNum.text = string.Empty;
        MoneyIcon.gameObject.SetActive(false);
        Icon.texture = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, Iteminfo.AppearanceCfgInfo.Icon) as Texture;
        ClearClock();
        State = CoatingPanel.State.Local;
        UsedState.text = string.Empty;
        if (Iteminfo.AppearanceCfgInfo.BitFlag == 1)
        {
            IsDefault = true;
            State = CoatingPanel.State.RealUseing;
            UsedState.text = "<color=#c1c4cc><size=32>" + Wars_Values.stringsDic[15009] + "</size></color>";
            ClickItemLocal(null);
        }
        SmallBg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Switches on the State field rather than the m_state argument, then uses m_ClickStae to
    /// decide whether to announce the item again.
    /// </summary>
    public void initmonery(CoatingPanel.State m_state, bool IsFlash)
    {
        SmallBg.gameObject.SetActive(true);
        MoneyIcon.gameObject.SetActive(false);
        // Default entries carry label 15009; the Unlock case below skips its own label for them,
        // so this text stays.
        if (IsDefault)
        {
            MoneyIcon.gameObject.SetActive(false);
            UsedState.text = "<color=#c1c4cc><size=32>" + Wars_Values.stringsDic[15009] + "</size></color>";
        }
        switch (State)
        {
            case CoatingPanel.State.Lock:
                switch (UsedMoneyType)
                {
                    case MoneyType.Gold:
                        MoneyIcon.gameObject.SetActive(true);
                        MoneyNum.text = "<color=#f1cc6e><size=32>" + CoatingInfo.AppearanceCfgInfo.GoldPrice + "</size></color>";
                        MoneyIcon.sprite = Gold;
                        break;
                    case MoneyType.Sliver:
                        MoneyIcon.gameObject.SetActive(true);
                        MoneyNum.text = "<color=#c1c4cc><size=32>" + CoatingInfo.AppearanceCfgInfo.NormalPrice + "</size></color>";
                        MoneyIcon.sprite = Sliver;
                        break;
                    case MoneyType.NotBuy:
                        SmallBg.gameObject.SetActive(false);
                        break;
                }
                break;
            case CoatingPanel.State.Preview:
                break;
            case CoatingPanel.State.RealUseing:
                MoneyIcon.gameObject.SetActive(false);
                UsedState.text = "<color=#6ac0e0><size=32>" + Wars_Values.stringsDic[15001] + "</size></color>";
                break;
            case CoatingPanel.State.TimeLimitUnLock:
            case CoatingPanel.State.Unlock:
                MoneyIcon.gameObject.SetActive(false);
                if (IsDefault)
                    break;
                UsedState.text = "<color=#c1c4cc><size=32>" + Wars_Values.stringsDic[15003] + "</size></color>";
                break;
            default:
                MoneyIcon.gameObject.SetActive(false);
                MoneyNum.text = string.Empty;
                break;
        }
        // NotClick re-selects an in-use item through ClickItem unless IsFlash is set; Click posts
        // a flash message whatever the state.
        switch (m_ClickStae)
        {
            case ClickState.NotClick:
                if (!IsFlash && State == CoatingPanel.State.RealUseing)
                {
                    ClickItem(base.gameObject);
                }
                break;
            case ClickState.Click:
                ClickItemFlash();
                break;
        }
    }

    private void Awake()
    {
    }

    /// <summary>
    /// Clears the listener and the alarm so the TimeSystem no longer calls back into a destroyed
    /// object.
    /// </summary>
    private void OnDestroy()
    {
        UGUIListener.Get(base.gameObject).onClick = null;
        ClearClockOnDestory();
    }

    public void ClickItem(GameObject Obj)
    {
        MesgerEvent.SendMessageEvt(MesgerEvent.EventEnum.ClickSlectItem, this);
    }

    public void ClickItemLocal(GameObject Obj)
    {
        MesgerEvent.SendMessageEvt(MesgerEvent.EventEnum.ClickSlectItemLocal, this);
    }

    /// <summary>
    /// Per-second tick that adds 0.5 and then rounds up, e.g. 89.7 becomes 91. With 24 hours or
    /// more left (LiftTime/3600/24 &gt; 0), the clock is removed and one flash is sent. Below that,
    /// only the minutes within the current hour are checked: 500 s (8 min) or 4000 s (1 h 6 min)
    /// flash once, while 3000 s (50 min) removes the clock with no flash.
    /// </summary>
    private void CacuLateLiftTime(double timeleft, object extraArg)
    {
        timeleft += 0.5;
        LiftTime = (int)Math.Ceiling(timeleft);
        int num = LiftTime / 3600;
        if (num / 24 > 0)
        {
            ClearClock();
            if (!IsChangeDay)
            {
                ClickItemFlash();
                IsChangeDay = true;
            }
        }
        else
        {
            num = LiftTime % 3600;
            int num2 = num / 60;
            if (num2 <= 10)
            {
                if (!IsChangeHour)
                {
                    ClickItemFlash();
                    IsChangeHour = true;
                }
            }
            else
            {
                ClearClock();
            }
        }
    }

    private void ClickItemFlash()
    {
        MesgerEvent.SendMessageEvt(MesgerEvent.EventEnum.ClickSlectItemFlash, this);
    }

    private void RemoveClock(double id, object extraArg)
    {
    }

    /// <summary>
    /// Remove-alarm callback: drops the id from the panel list and asks the server to check whether
    /// this appearance has expired.
    /// </summary>
    private void SendOverTime(int timeleft)
    {
        UIManager.ins.GetCompByName<CoatingPanel>("CoatingPanel").ClickIDList.Remove(m_Clockid);
        try
        {
            MsgClass.Req_CheckAppearanceExpire body = new MsgClass.Req_CheckAppearanceExpire
            {
                appearanceID = CoatingInfo.AppearanceCfgInfo.AppearanceID
            };
            NetManager.Send(body, CToSEventCode.CGCheckAppearanceExpireReq);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    private void ClearClock()
    {
        if (m_Clockid != -1)
        {
            if (MonoSingleton<TimeSystem>.Instance != null)
            {
                MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_Clockid);
            }
            UIManager.ins.GetCompByName<CoatingPanel>("CoatingPanel").ClickIDList.Remove(m_Clockid);
            m_Clockid = -1;
        }
    }

    /// <summary>
    /// Same as ClearClock, but it leaves the panel's ClickIDList alone, so teardown does not look
    /// up CoatingPanel through UIManager.
    /// </summary>
    private void ClearClockOnDestory()
    {
        if (m_Clockid != -1)
        {
            if (MonoSingleton<TimeSystem>.Instance != null)
            {
                MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_Clockid);
            }
            m_Clockid = -1;
        }
    }

    public enum ClickState
    {
        NotClick = 0,
        Click = 1
    }

    /// <summary>
    /// Gold and Sliver become moneyType 1 and 2 in MidCoatingPanel.BuyCallBack; NotBuy hides the
    /// price here and the buy button there.
    /// </summary>
    public enum MoneyType
    {
        Gold = 0,
        Sliver = 1,
        NotBuy = 2
    }
}
