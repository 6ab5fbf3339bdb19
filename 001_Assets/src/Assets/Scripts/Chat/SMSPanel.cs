/*
 * Drives the main-menu chat ticker, which has three rows. Row one shows the latest world chat, and
 * rows two and three show the first two entries of other_AnsChatsForMenu. Each chat event from
 * ServerEventMgr lights the red prompt and rebuilds the rows, but the rows are filled only in the
 * Menu scene while the chat panel is closed and the main menu is shown. Row heights are set
 * afterwards: SetIsNeed, invoked after 0.1, makes Update resize the rows once. That resize arms a
 * TimeSystem alarm that later hides rows two and three. Clicking any row opens the chat panel, but
 * only in the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SMSPanel : BaseUIClass
{
    public GameObject other1Text;
    public GameObject other2Text;
    public GameObject other3Text;

    /// <summary>
    /// Set by SetIsNeed or SetVisible(true). Update consumes it to run one row resize.
    /// </summary>
    private bool isNeed = false;

    TimeSystem.AlarmClock clock;
    //红色消息提示框
    public GameObject Prompt;
    public ContentSizeFitter contentFilter;
    /// <summary>
    /// ID of the pending hide alarm, or -1 when there is none. The single AlarmClock created in
    /// Awake is reused every time it is armed.
    /// </summary>
    private int _clockID = -1;

    private Vector2 _tmpVector2 = new Vector2();

    private void Awake()
    {
        clock = new TimeSystem.AlarmClock();

        Singleton<ServerEventMgr>.Instance.updateChatChannel += updateChatChannelEvent2;

        AddDelegate();
    }
    void OnDestroy()
    {
        // Unsubscribes from chat events and cancels the alarm, so no callback reaches this panel
        // after it is destroyed.
        Singleton<ServerEventMgr>.Instance.updateChatChannel -= updateChatChannelEvent2;
        if (_clockID >= 0 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            _clockID = -1;
        }
        RemoveDelegate();
    }
    private void AddDelegate()
    {
		UGUIListener.Get(other1Text).onClick = OpenChatPanelEvent;
		UGUIListener.Get(other2Text).onClick = OpenChatPanelEvent;
		UGUIListener.Get(other3Text).onClick = OpenChatPanelEvent;
    }
    private void RemoveDelegate()
    {
		UGUIListener.Get(other1Text).onClick = null;
		UGUIListener.Get(other2Text).onClick = null;
		UGUIListener.Get(other3Text).onClick = null;
    }

	private void OpenChatPanelEvent(GameObject ob)
	{
        if (Application.loadedLevelName == "Menu")
        {
            UIManager.ins.GetCompByName<ChatPanel>("ChatPanel").SetVisible(true);
        }
	}

    //收到新消息
    private void updateChatChannelEvent2(MsgClass.Ans_Chat curChatInfo)
    {
        // The prompt lights only while this panel's own object is active, but the rows are rebuilt
        // either way.
        if (Prompt!=null && this.gameObject.activeSelf)
        {
            Prompt.SetActive(true);
        }
        UpdateSMSPanel();
    }

    private void UpdateSMSPanel()
    {
        // Every rebuild starts with all three rows hidden, so a row is shown only when its data is
        // present.
        Reset();

        if (Application.loadedLevelName == "Menu")
        {
            UpdateSMSPanelForMenu();
        }
    }

    private void UpdateSMSPanelForMenu()
    {

        // Returns while the chat panel is open or the main menu is inactive, leaving the rows
        // hidden by Reset.
        if (UIManager.ins.GetCompByName<ChatPanel>("ChatPanel")!=null &&
            UIManager.ins.GetCompByName<ChatPanel>("ChatPanel").gameObject.activeSelf)
        {
            //如果聊天面板是打开状态的话，不显示菜单界面信息滚动条    
            return;
        }
        if (!UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").gameObject.activeSelf)
        {
            return;
        }
        //显示菜单界面信息滚动条    
        if (Wars_Values.p_data.world_AnsChatForMenu!=null)
        {
            other1Text.GetComponentInChildren<Text>(true).text = GetShowMsg(Wars_Values.p_data.world_AnsChatForMenu);
            other1Text.SetActive(true);
        }
        else
        {
            other1Text.SetActive(false);
        }
        //2
        if (Wars_Values.p_data.other_AnsChatsForMenu.Count == 0)
        {
            if (other2Text.activeSelf)
            {
                other2Text.SetActive(false);
            }
            //3
            if (other3Text.activeSelf)
            {
                other3Text.SetActive(false);
            }
        }
        else if (Wars_Values.p_data.other_AnsChatsForMenu.Count == 1)
        {

            other2Text.GetComponentInChildren<Text>(true).text = GetShowMsg(Wars_Values.p_data.other_AnsChatsForMenu[0]);
            other2Text.SetActive(true);
            //3
            if (other3Text.activeSelf)
            {
                other3Text.SetActive(false);
            }
        }
        else if (Wars_Values.p_data.other_AnsChatsForMenu.Count == 2)
        {
            other2Text.GetComponentInChildren<Text>(true).text = GetShowMsg(Wars_Values.p_data.other_AnsChatsForMenu[0]);
            other2Text.SetActive(true);
            other3Text.GetComponentInChildren<Text>(true).text = GetShowMsg(Wars_Values.p_data.other_AnsChatsForMenu[1]);
            other3Text.SetActive(true);
        }
        //显示完毕后，暂时不计算新的设置大小 
        Invoke("SetIsNeed", 0.1f);
    }
    private void UpdateOtherTextBgSizeAndReletivePos()
    {
        // The ContentSizeFitter is turned off while each active row's preferred height is copied
        // from its child named Text. It is then turned back on so the container fits the new
        // heights.
        contentFilter.enabled = false;
        if (other1Text.activeSelf)
       {
            other1Text.GetComponent<LayoutElement>().preferredHeight = other1Text.transform.FindChild("Text").GetComponent<RectTransform>().rect.height;
        }
        //2
        if (other2Text.activeSelf)
        {
            other2Text.GetComponent<LayoutElement>().preferredHeight = other2Text.transform.FindChild("Text").GetComponent<RectTransform>().rect.height;
        }
        //3
        if (other3Text.activeSelf)
        {
            other3Text.GetComponent<LayoutElement>().preferredHeight = other3Text.transform.FindChild("Text").GetComponent<RectTransform>().rect.height;
        }
        contentFilter.enabled = true;
        CheckTextCDTime();
    }

    /// <summary>
    /// 仅仅菜单界面执行数据衰减操作 
    /// </summary>
    private void CheckTextCDTime()
    {
        if (Application.loadedLevelName == "Menu")
        {
            // Any pending alarm is removed before rearming, so each resize restarts the countdown
            // with CountSeconds 5.
            if (_clockID > -1)
            {
                MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            }
            clock.CountSeconds = 5;
            clock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
            clock.TimeUpCallback = _timeUpCallBack;
            clock.RemoveAlarmCallback = _removeClockCallBack;
            _clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clock);
        }
    }

    /// <summary>
    /// Hides only rows two and three; the world row stays visible.
    /// </summary>
    private void _timeUpCallBack(double timeLeft, object extraArg)
    {
        if (other2Text != null)
        {
            other2Text.SetActive(false);
        }
        if (other3Text != null)
        {
            other3Text.SetActive(false);
        }
    }

    private void _removeClockCallBack(int id)
    {
        if (_clockID == id)
        {
            _clockID = -1;
        }
    } 

    private void Update()
    {
        if (isNeed)
        {
            UpdateOtherTextBgSizeAndReletivePos();
            isNeed = false;
        }
    }
    private void SetIsNeed()
    {
        isNeed = true;
    }
    public override void SetVisible(bool isVisible)
    {
        gameObject.SetActive(isVisible);
        // Showing rebuilds the rows and requests a resize right away. Hiding clears the rows and
        // the red prompt.
        if (isVisible)
        {
            UpdateSMSPanel();
            isNeed = true;
        }
        else
        {
            Reset();
            if (Prompt != null)
            {
                Prompt.SetActive(false);
            }
        }

    }
    public void Reset()
    {
        other1Text.SetActive(false);
        other2Text.SetActive(false);
        other3Text.SetActive(false);        
    }
    private string GetShowMsg(MsgClass.Ans_Chat chatInfo)
    {
        string showMgs = string.Empty;
        //1消息类型
        switch (chatInfo.channel)
        {
            case 0:
                showMgs += Wars_Values.stringsDic[5502]; 
                break;
            case 1:
                showMgs += Wars_Values.stringsDic[5501];
                break;
            case 2:
                showMgs += Wars_Values.stringsDic[5503];
                break;
            case 3:
                showMgs += Wars_Values.stringsDic[5510];
                break;
            case 4:
                showMgs += Wars_Values.stringsDic[5505];
                break;
            case 5:
                showMgs += Wars_Values.stringsDic[5504];
                break;
            case 6:
                showMgs += Wars_Values.stringsDic[5732];
                break;
        }
        //2
        showMgs += "-";
        //3
        string playerName = GetPlayerName(chatInfo.fromPlayerName);
        showMgs += playerName;
        showMgs += ": ";
        //4
        showMgs += chatInfo.msg;

        return showMgs;
    }

    private string GetPlayerName(string playerName)
    {
        string newName = null;
        // Names longer than 4 characters are cut to 4 plus "...".
        if (playerName.Length > 4)
        {
            newName = playerName.Substring(0, 4) + "...";
        }
        else
        {
            newName = playerName;
        }
        return newName;
    }

    /// <summary>
    /// 移动界面
    /// </summary>
    /// <param name="moveValue"></param>
    public void MoveSMSPanel(float moveValue)
    {
        // Adds moveValue to the anchored y and keeps x, so a negative value lowers the panel.
        RectTransform trans = this.gameObject.transform as RectTransform;
        _tmpVector2.x = trans.anchoredPosition.x;
        _tmpVector2.y = trans.anchoredPosition.y + moveValue;
        trans.anchoredPosition = _tmpVector2;
    }
}
