/*
 * Matchmaking wait panel that shows the predicted wait, an elapsed-time counter, the chosen battle
 * name, and a cancel button that stays locked for a configured number of seconds. Two
 * InvokeRepeating timers drive it. UpdateShow counts elapsed seconds after Show, and
 * DelayToEnableCancelBtn counts down the lock. Both timers are cancelled on hide, on destroy and
 * by CanelInvokeUpdateShow. The cancel button's sprite also serves as its state: gray means
 * locked, normal means usable. Wars_Values.p_data.IsShowingPvpWaitTime mirrors whether the panel
 * is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using NorneDor;

public class CountDownTimePanel : BaseUIClass
{
	public Text m_PredictTimeText;
	public Text m_HasWaitTimeText;
	public Text m_BattleNameText;
	public Image m_CancelBtnImage;
	public Text m_CancelText;
	public Image m_BtnGrayImage;
    public Image m_BtnNormalImage;

	private int m_HasWaitTime = 0;
    private int m_CancelCountDownTime;
	/// <summary>
	/// Counts down from m_CancelCountDownTime to 0; the cancel button unlocks at 0.
	/// </summary>
	private int m_TimeCount;//时间计数
    void Awake()
    {
        AddDelegate();
        // Lock length in seconds, read once from global setting entry 2.
        m_CancelCountDownTime = System.Convert.ToInt32(Singleton<CfgMgr>.Instance.GetFromUniqueDic<GlobalSettingCfg>(CfgType.GlobalSetting, 2).Value);
    }

    void AddDelegate()
    {
        UGUIListener.Get(m_CancelBtnImage.gameObject).onClick = OnClickCancelBtn;
        // Plain assignment, so this handler replaces any other on the static event, and
        // RemoveDelegate clears it completely.
        EventClass.OnChangeTeamLeader = _receiveChangeTeamLeader;
    }

    void RemoveDelegate()
    {
        UGUIListener.Get(m_CancelBtnImage.gameObject).onClick = null;
        EventClass.OnChangeTeamLeader = null;
    }

    void OnDestroy()
    {
        RemoveDelegate();

        CancelInvoke("UpdateShow");
        CancelInvoke("DelayToEnableCancelBtn");

        Wars_Values.p_data.IsShowingPvpWaitTime = false;
    }

    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            gameObject.SetActive (true);
            InitShow();
            Wars_Values.p_data.IsShowingPvpWaitTime = true;
        }
        else
        {
            gameObject.SetActive(false);
            CancelInvoke("UpdateShow");
            CancelInvoke("DelayToEnableCancelBtn");
            Wars_Values.p_data.IsShowingPvpWaitTime = false;
        }
    }

	void InitShow()
	{
        SourceManager2.ins.PlayMusicSound2("wait");
		// Each open starts with the cancel button locked.
		m_CancelBtnImage.sprite = m_BtnGrayImage.sprite;
		// In a team of two or more, only the leader (the member with memberID 0) gets the cancel
		// button and its countdown, and other members have it hidden. A solo player always gets
		// it.
		if (Wars_Values.p_data.teamInfo != null && 
            Wars_Values.p_data.teamInfo.members.Count > 1)
		{
			// The team must contain a member with memberID 0. Otherwise Find returns null and
			// reading playerID throws.
			bool isLeader = Wars_Values.p_data.teamInfo.members.Find (t=>t.memberID == 0).playerID == Wars_Values.p_data.id;
			if (isLeader)
			{
				m_TimeCount = m_CancelCountDownTime;
                m_CancelText.text = Wars_Values.stringsDic[102] + "(" + m_TimeCount.ToString() + ")";
				m_CancelBtnImage.gameObject.SetActive (true);
				InvokeRepeating ("DelayToEnableCancelBtn",1f,1f);
			}
			else
				m_CancelBtnImage.gameObject.SetActive (false);
		
		}
		else 
		{
			m_TimeCount = m_CancelCountDownTime;
			m_CancelText.text = Wars_Values.stringsDic[102] + "(" + m_TimeCount.ToString() + ")";
			m_CancelBtnImage.gameObject.SetActive (true);
			InvokeRepeating ("DelayToEnableCancelBtn",1f,1f);
		}
	}


	void DelayToEnableCancelBtn()
	{
		// With a lock of 3, the ticks show 2, 1 and 0. The tick that reaches 0 also drops the
		// count from the label, switches to the normal sprite and stops the timer. With a lock of
		// 0, the first tick unlocks at once.
		if (m_TimeCount > 0) 
		{
			m_TimeCount--;
			m_CancelText.text = Wars_Values.stringsDic[102] + "(" + m_TimeCount.ToString() + ")";
		}
		if (m_TimeCount == 0) 
		{
			m_CancelText.text = Wars_Values.stringsDic[102];
			m_CancelBtnImage.sprite = m_BtnNormalImage.sprite;
			CancelInvoke ("DelayToEnableCancelBtn");
		}
	}

    public void Show(int predictWaitTime, int waitPlayersCount)
    {
        // InvokeRepeating stacks, so the previous timer is cancelled first to stop repeated Show
        // calls from counting twice per second.
        CancelInvoke("UpdateShow");
        int minute = predictWaitTime/60;

        string minuteStr = minute > 0 ? minute.ToString() + Wars_Values.stringsDic[609] : string.Empty;
        int second = predictWaitTime%60;
        // Predicted time is shown as zero-padded mm:ss. For example, 125 seconds becomes "02:05".
        m_PredictTimeText.text = minute.ToString("D2") + ":" + second.ToString("D2");

        m_HasWaitTime = 0;
        m_HasWaitTimeText.text = "0" + Wars_Values.stringsDic[609] + "0" + Wars_Values.stringsDic[610];
        InvokeRepeating("UpdateShow", 1, 1);

        m_BattleNameText.text = UIManager.ins.GetCompByName<BattleStartPanel>("BattleStartPanel").CurSelectBattleName;
    }

    public void CanelInvokeUpdateShow()
    {
        // Unity's bool conversion is false once the component is destroyed, so calls after
        // destruction do nothing.
        if (this)
        {
            CancelInvoke("UpdateShow");
            CancelInvoke("DelayToEnableCancelBtn");
        }
    }

    void UpdateShow()
    {
        m_HasWaitTime++;
        // Elapsed time uses unpadded numbers with unit strings. For example, 75 seconds shows 1
        // minute and 15 seconds.
        int minute = m_HasWaitTime/60;
        int second = m_HasWaitTime%60;
        m_HasWaitTimeText.text = minute.ToString() + Wars_Values.stringsDic[609] + second.ToString() + Wars_Values.stringsDic[610];
    }

    void OnClickCancelBtn(GameObject obj)
    {
		// Clicks while the sprite is still gray are ignored. After unlock, the click restores the
		// menu music if a name is recorded, sends a forced leave-battle request and shows the
		// leave message box.
		if (m_CancelBtnImage.sprite == m_BtnNormalImage.sprite) 
		{
			if (SourceManager2.ins.MenuMusicName.Equals(string.Empty) == false)
			{
				SourceManager2.ins.PlayMusicSound2(SourceManager2.ins.MenuMusicName);
			}
			NetManager.Send (new MsgClass.Req_LeaveBattle (){isForce = 1}, CToSEventCode.LeaveBattle, null);
			Singleton<CommonFunc>.Instance.ShowSendMsgBox (MessageBoxType.LeaveBattle);
		}
    }

    private void _receiveChangeTeamLeader(int newLeaderPlayerId)
    {
        // Leader changes are ignored while the panel is hidden.
        if (!gameObject.activeSelf)
            return;

        // If the local player becomes leader, the cancel button is shown and locked again with a
        // full countdown. Any other new leader changes nothing here.
        if (newLeaderPlayerId == Wars_Values.p_data.id)
        {
            CancelInvoke("DelayToEnableCancelBtn");
            m_CancelBtnImage.gameObject.SetActive(true);
            m_CancelBtnImage.sprite = m_BtnGrayImage.sprite;
            m_TimeCount = m_CancelCountDownTime;
            m_CancelText.text = Wars_Values.stringsDic[102] + "(" + m_TimeCount.ToString() + ")";
            InvokeRepeating("DelayToEnableCancelBtn", 1f, 1f);
        }
    }
}
