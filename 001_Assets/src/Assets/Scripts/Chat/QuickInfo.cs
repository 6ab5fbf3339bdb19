/*
 * One preset quick-message button. ShowQuickInfo fills its label from the strings table and
 * remembers the message ID. A click sends that ID as the chat content on the channel selected in
 * SendMsgPanel2. An active chat ban blocks sending, and per-channel checks decide whether a
 * request goes out.
 */
using UnityEngine;
using UnityEngine.UI;
public class QuickInfo : MonoBehaviour
{

    public Text quickInfo;

    public GameObject Bg;
    private int msgID;

    void Awake()
    {
		UGUIListener.Get(this.gameObject).onClick = OnQuickInfoBarClick;
    }

    void OnDestroy()
    {
		UGUIListener.Get (this.gameObject).onClick = null;
    }

    public void ShowQuickInfo(int msgID,bool isShow)
    {
        quickInfo.text = Wars_Values.stringsDic[msgID];
        this.msgID = msgID;
        if (isShow)
        {
            Bg.SetActive(true);
        }
        else
        {
            Bg.SetActive(false);
        }


    }


	private void OnQuickInfoBarClick(GameObject ob)
	{
        // A nonzero ban timestamp blocks all sending and shows string 5730.
        if (Wars_Values.p_data.ChatBanTimeStamp != 0)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5730]);
            return;
        }
        string sendContent = msgID.ToString();
        // The channel comes from the group index last chosen in SendMsgPanel2.
        int curChanncelID = UIManager.ins.GetCompByName<SendMsgPanel2>("SendMsgPanel2").GetChannelIDByGroupIndex(UIManager.ins.GetCompByName<SendMsgPanel2>("SendMsgPanel2").m_LastIndex);
        if (UIManager.ins.GetCompByName<SendMsgPanel2>("SendMsgPanel2").isCoolDown == false)
        {
            // Team channel 2 requires teamInfo and otherwise shows error 5512. Channel 5 only
            // shows string 5543. Channels other than 2, 3 and 5 send nothing. After every click
            // outside cooldown, the quick-info list and the panel are hidden.
            switch (curChanncelID)
            {
                case 2:
                    if (Wars_Values.p_data.teamInfo == null)
                    {
                        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5512);
                    }
                    else
                    {
                        Singleton<ServerEventMgr>.Instance.RequestChatInfo(2, sendContent, 1, 4, string.Empty);
                    }
                    break;
                case 3:
                    Singleton<ServerEventMgr>.Instance.RequestChatInfo(3, sendContent, 1, 0, string.Empty);
                    break;
                case 5:
                    MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5543]);
                    break;
            }
            UIManager.ins.GetCompByName<SendMsgPanel2>("SendMsgPanel2").SetQuickInfosParent(false);
            UIManager.ins.GetCompByName<SendMsgPanel2>("SendMsgPanel2").SetVisible(false);
        }
        // Runs whether or not cooldown was active, with the same content and channel.
        UIManager.ins.GetCompByName<SendMsgPanel2>("SendMsgPanel2").CheckSendMsgCDTime(sendContent, curChanncelID);
    }

}
