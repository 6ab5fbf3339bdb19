/*
 * Mail list screen. On first open it fetches the player's mails, then fills a pool of 50 pre-built
 * slots from Wars_Values.p_data.ShowMailList and offers delete-read and collect-all. Opening goes
 * through SetVisible: if mails were never fetched, it shows a waiting box and sends a request. The
 * PLAYER_MAILS reply marks the mails as fetched and calls SetVisible(true) again, which builds the
 * list. Delete and collect build requests from the shared player data and redraw through UpdateUI
 * when answered. A recovered network signal re-requests the list while the panel is open.
 */
using NorneDor;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MailBoxPanel : BaseUIClass
{
    public Text NoMailText;
    public Text DelText;
    public Text DrawText;
    public GameObject MailPanelBody;
    public GameObject DeleteAllBtn;
    public GameObject DrawAllBtn;
    public GameObject MailBox;
    public GameObject InvisBlockBtn;
    public MailPanel Mail;
    public MailBoxSlot MailProtoType;
    public Scrollbar MailBoxScrollBar;

    /// <summary>
    /// Cast to int for the request typeID; All (0) is the only value this class sends.
    /// </summary>
    public enum MailType
    {
        All = 0,
        System,
        Character
    }

    /// <summary>
    /// Compared by int value with each mail's status field; only OldAndDrawed mails are offered for
    /// deletion.
    /// </summary>
    public enum MailStatus
    {
        New = 0,
        Old,
        OldAndDrawed
    }

    public float MoveTime = 0.3f;
    public float MoveOffset = 330.0f;
    public int OnePageItem = 5;

    /// <summary>
    /// IDs used as keys into Wars_Values.stringsDic and as ErrorMessage or MessageBox content IDs
    /// below.
    /// </summary>
    public const int MailTitleMsg = 2111;
    public const int NoMailMsg = 2117;
    public const int DelAllMsg = 2118;
    public const int DrawAllMsg = 2119;
    public const int DelAllWarningMsg = 2120;
    public const int InventoryFullMsg = 2121;
    public const int NoDelMailMsg = 2127;
    public const int NoAttachmentMailMsg = 2128;
    public const int CleanMailMsg = 2221;

    private List<MailBoxSlot> _letterList = new List<MailBoxSlot>();
    /// <summary>
    /// ID of the highlighted mail, or -1 for none. UpdateUI passes it to every slot, and it is
    /// reset when the panel hides.
    /// </summary>
    private int _selectedMailID = -1;

    /// <summary>
    /// Runs each time the list is drawn on open. It hides the input-blocking button and sets the
    /// scrollbar value back to 1.
    /// </summary>
    public void Init()
    {
        InvisBlockBtn.SetActive(false);
        MailBoxScrollBar.value = 1.0f;
    }

    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            // More than 50 stored mails shows a warning, but opening still continues.
            if(Wars_Values.p_data.ShowMailList.Count > 50)
            {
                MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(CleanMailMsg);
            }
            UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetOpenTypeAndOpen(ReturnPanel.OpenPanelType.Mail, this);
            // On first open nothing is drawn here; the list appears only when _receivePlayerMails
            // re-enters with the flag set.
            if (!Wars_Values.p_data.isGotMailFromServer)
            {
                Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.PlayerMailsWaiting);
                _requestPlayerMails();
            }
            else
            {
                MailPanelBody.SetActive(isVisible);
                Init();
                UpdateUI();
            }
            
        }
        else
        {
            // Clearing the selection means a reopened list highlights nothing; the mail detail
            // view is closed too.
            _selectedMailID = -1;
            MailPanelBody.SetActive(isVisible);
            _setMailVisible(false);
        }
    }

    /// <summary>
    /// A negative mailID keeps the current selection and only toggles the detail view. Otherwise
    /// the matching slot is highlighted and every other slot is cleared.
    /// </summary>
    public void SetMailVisible(bool isVisible, int mailID)
    {
        if(mailID >= 0)
        {
            for(int i = 0; i < _letterList.Count; i++)
            {
                if(_letterList[i].GetMailID() == mailID)
                {
                    _letterList[i].SetSelect(true);
                }
                else
                {
                    _letterList[i].SetSelect(false);
                }
            }
            _selectedMailID = mailID;
        }
        _setMailVisible(isVisible);
    }

    public void SetMailInfo(MsgClass.MailInfo info)
    {
        Mail.SetMailInfo(info);
    }

    /// <summary>
    /// Does nothing while the body is hidden, as during the first fetch, so replies arriving then
    /// redraw nothing.
    /// </summary>
    public void UpdateUI()
    {
        if (!MailPanelBody.activeSelf)
        {
            return ;
        }

        for (int i = 0; i < _letterList.Count; i++)
        {
            _letterList[i].Reset();
        }

        int countNum = 0;
        
        // Fills at most as many slots as exist. With 60 mails and 50 slots, mails 51 to 60 are not
        // shown; slots beyond the mail count stay reset.
        for (int i = 0; i < Wars_Values.p_data.ShowMailList.Count && i < _letterList.Count; i++)
        {
            _letterList[i].SetVisible(true);
            _letterList[i].SetSlotInfo(Wars_Values.p_data.ShowMailList[i], _selectedMailID);
            countNum++;
        }

        // The empty-list text follows MailDic, not ShowMailList.
        if(Wars_Values.p_data.MailDic.Count > 0)
        {
            NoMailText.gameObject.SetActive(false);
        }
        else
        {
            NoMailText.gameObject.SetActive(true);
        }
        // The title is written only while ReturnPanel is in Mail mode. With 12 mails it reads as
        // the title text followed by "(12/50)".
        if(UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").GetNowType() == ReturnPanel.OpenPanelType.Mail)
        {
            string title;
            Wars_Values.stringsDic.TryGetValue(MailTitleMsg, out title);
            UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetTitle(title + "(" + Wars_Values.p_data.MailDic.Count.ToString() + "/" + 50 + ")");
        }
    }

    private void _addNetworkEvent()
    {
        EventClass.AddListener(SToCEventCode.PLAYER_MAILS, new DelegateSessionData(_receivePlayerMails)); //2017, 主取信件列表结果CLIENT. Ans_PlayerMails
        EventClass.AddListener(SToCEventCode.DEL_MAIL, new DelegateSessionData(_receiveDelMail)); //2018, 删除信件结果CLIENT. Ans_DelMail
        EventClass.AddListener(SToCEventCode.NEW_MAIL, new DelegateSessionData(_onNotifyNewMail)); //2020, 收到新邮件CLIENT, Ans_DelMail
        EventClass.AddListener(SToCEventCode.GET_MAIL_AWARD, new DelegateSessionData(_receiveGetMailAward)); //2021, 收取邮件附件结果CLIENT. Ans_GetMailAward
    }

    private void _removeNetworkEvent()
    {
        EventClass.RemoveListener(SToCEventCode.PLAYER_MAILS, new DelegateSessionData(_receivePlayerMails));
        EventClass.RemoveListener(SToCEventCode.DEL_MAIL, new DelegateSessionData(_receiveDelMail));
        EventClass.RemoveListener(SToCEventCode.NEW_MAIL, new DelegateSessionData(_onNotifyNewMail));
        EventClass.RemoveListener(SToCEventCode.GET_MAIL_AWARD, new DelegateSessionData(_receiveGetMailAward));
    }

    private void _addDelegate()
    {
        UGUIListener.Get(DeleteAllBtn).onClick = _onDeleteReaded;
        UGUIListener.Get(DrawAllBtn).onClick = _onDrawAll;
        NetManager.AddSignalRecoverCallback(_onSignalRecover);
    }

    private void _removeDelegate()
    {
        UGUIListener.Get(DeleteAllBtn).onClick = null;
        UGUIListener.Get(DrawAllBtn).onClick = null;
        NetManager.RemoveSignalRecoverCallback(_onSignalRecover);
    }

    /// <summary>
    /// Asks for all mail types at once; the answer arrives in _receivePlayerMails.
    /// </summary>
    private void _requestPlayerMails()
    {
        try
        {
            MsgClass.Req_PlayerMails request = new MsgClass.Req_PlayerMails();
            request.typeID = (int)MailType.All;
            NetManager.Send(request, CToSEventCode.PLAYER_MAILS, null);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    /// <summary>
    /// Example: for three mails with statuses New, OldAndDrawed and Old, only the second goes into
    /// delMails. From the button path this runs only after _onDeleteReaded has counted at least one
    /// such mail.
    /// </summary>
    private void _requestDelMail()
    {
        try
        {
            MsgClass.Req_DelMail request = new MsgClass.Req_DelMail();
            for (int i = 0; i < Wars_Values.p_data.ShowMailList.Count; i++)
            {
                if(Wars_Values.p_data.ShowMailList[i].status == (int)MailStatus.OldAndDrawed)
                {
                    MsgClass.SimpleMailInfo info = new MsgClass.SimpleMailInfo();
                    info.mailID = Wars_Values.p_data.ShowMailList[i].mailID;
                    info.typeID = Wars_Values.p_data.ShowMailList[i].typeID;
                    request.delMails.Add(info);
                }
            }

            NetManager.Send(request, CToSEventCode.DEL_MAIL, null);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    /// <summary>
    /// Every mail in HighPriorityMailList is sent for collection, whether or not a slot shows it.
    /// </summary>
    private void _requestGetMailAward()
    {
        try
        {
            MsgClass.Req_GetMailAward request = new MsgClass.Req_GetMailAward();
            for (int i = 0; i < Wars_Values.p_data.HighPriorityMailList.Count; i++)
            {
                MsgClass.SimpleMailInfo info = new MsgClass.SimpleMailInfo();
                info.mailID = Wars_Values.p_data.HighPriorityMailList[i].mailID;
                info.typeID = Wars_Values.p_data.HighPriorityMailList[i].typeID;
                request.awardMails.Add(info);
            }

            NetManager.Send(request, CToSEventCode.GET_MAIL_AWARD, null);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    private void _receivePlayerMails(SessionData sd)
    {
        // The waiting box is advanced before the null check, so it is cleared even when the reply
        // carries no data.
        MessageBox.GotoNext(MessageBoxType.PlayerMailsWaiting);
        MsgClass.Ans_PlayerMails result = sd.getData<MsgClass.Ans_PlayerMails>();
        if (result == null)
        {
            Debug.LogWarning("The _receivePlayerMails data is null!!");
            return;
        }
        // The flag is set before SetVisible(true), so that call takes the drawing branch instead
        // of requesting again.
        Wars_Values.p_data.isGotMailFromServer = true;
        SetVisible(true);
    }

    private void _receiveDelMail(SessionData sd)
    {
        MessageBox.GotoNext(MessageBoxType.DelMailWaiting);
        MsgClass.Ans_DelMail result = sd.getData<MsgClass.Ans_DelMail>();
        if (result == null)
        {
            Debug.LogWarning("The _receiveDelMail data is null!!");
            return;
        }
        UpdateUI();
    }

    private void _onNotifyNewMail(SessionData sd)
    {
        MessageBox.GotoNext(MessageBoxType.DelMailWaiting);
        MsgClass.Ans_DelMail result = sd.getData<MsgClass.Ans_DelMail>();
        if (result == null)
        {
            Debug.LogWarning("The _receiveNotifyNewMail data is null!!");
            return;
        }
        UpdateUI();
    }

    /// <summary>
    /// The reply body is not read; the list is simply redrawn.
    /// </summary>
    private void _receiveGetMailAward(SessionData sd)
    {
        MessageBox.GotoNext(MessageBoxType.GetMailAwardWaiting);
        UpdateUI();
    }

    private void _onDeleteReaded(GameObject obj)
    {
        int oldMailAndDrawed = 0;
        for (int i = 0; i < Wars_Values.p_data.ShowMailList.Count; i++)
        {
            if (Wars_Values.p_data.ShowMailList[i].status == (int)MailStatus.OldAndDrawed)
            {
                oldMailAndDrawed++;
            }
        }

        if (oldMailAndDrawed <= 0)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(NoDelMailMsg);
            return;
        }

        _onDeleteReadedConfirm();
    }

    /// <summary>
    /// Two checks run in order: no unread mails, then no empty item slot (a negative result). Each
    /// one shows a message and sends no request.
    /// </summary>
    private void _onDrawAll(GameObject obj)
    {
        if (Wars_Values.p_data.UnreadMailCount <= 0)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(NoAttachmentMailMsg);
            return;
        }

        if (Wars_Values.p_data.GetEmptySlotByType(GoodsType.ITEM) < 0)
        {
            MessageBox.Show(new MessageBoxInfo() { contentStrId = InventoryFullMsg });
            return;
        }

        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.GetMailAwardWaiting);
        _requestGetMailAward();
    }

    /// <summary>
    /// Re-requests only while the list is open; the reply then runs SetVisible(true) again.
    /// </summary>
    private void _onSignalRecover()
    {
        if(MailPanelBody.activeSelf)
        {
            _requestPlayerMails();
        }
    }

    private bool _onDeleteReadedConfirm()
    {
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.DelMailWaiting);
        _requestDelMail();

        return true;
    }

    private void _setMailVisible(bool isVisible)
    {
        Mail.SetVisible(isVisible);
    }

    // Use this for initialization
    void Awake()
    {
        // Init runs on the prototype before cloning. The 50 clones share its parent and scale and
        // start hidden, and this count limits how many mails UpdateUI can show.
        MailProtoType.Init();
        for(int i = 0; i < 50; i++)
        {
            MailBoxSlot _mail = GameObject.Instantiate<MailBoxSlot>(MailProtoType).GetComponent<MailBoxSlot>();
            _mail.gameObject.SetActive(false);
            _mail.gameObject.transform.SetParent(MailProtoType.transform.parent);
            _mail.gameObject.transform.localScale = MailProtoType.transform.localScale;
            _letterList.Add(_mail);
        }

        string msg;
        // Button and empty-list labels are looked up once, at startup.
        Wars_Values.stringsDic.TryGetValue(NoMailMsg, out msg);
        NoMailText.text = msg;
        Wars_Values.stringsDic.TryGetValue(DelAllMsg, out msg);
        DelText.text = msg;
        Wars_Values.stringsDic.TryGetValue(DrawAllMsg, out msg);
        DrawText.text = msg;
        _addDelegate();
        _addNetworkEvent();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Removes the network listeners and the button and signal callbacks added in Awake.
    /// </summary>
    void OnDestroy()
    {
        _removeNetworkEvent();
        _removeDelegate();
    }

    
}
