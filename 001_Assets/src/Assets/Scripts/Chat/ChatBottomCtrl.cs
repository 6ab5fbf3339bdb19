// 聊天窗口底部: 输入框、发送按钮(消息或GM指令)与私聊对象
using UnityEngine;
using UnityEngine.UI;

public class ChatBottomCtrl : MonoBehaviour
{
    public InputField InputFieldObj;
    public GameObject SendBtn;
    public GameObject TargetNameBtn;
    public Text TargetNameText;

    /// <summary>
    /// _nextSendTime is in Time.time seconds and starts at 0, so the first message is never held
    /// back. Each non-empty send pushes it 2 seconds ahead.
    /// </summary>
    private const float SendMsgCD = 2f;
    private float _nextSendTime;

    public void ClearInputFieldText()
    {
        InputFieldObj.text = string.Empty;
    }

    public void SetTargetPlayer(bool isPrivate)
    {
        TargetNameBtn.SetActive(isPrivate);
        MsgClass.Ans_Chat target = Wars_Values.p_data.curTargetPlayer_AnsChat;
        // With no private target the name text is left blank rather than stale.
        TargetNameText.text = target == null ? string.Empty : target.fromPlayerName;
    }

    void Awake()
    {
        UGUIListener.Get(SendBtn).onClick = _onSendBtnClick;
        UGUIListener.Get(TargetNameBtn).onClick = _onTargetNameBtnClick;
    }

    void OnDestroy()
    {
        UGUIListener.Get(SendBtn).onClick = null;
        UGUIListener.Get(TargetNameBtn).onClick = null;
    }

    void _onTargetNameBtnClick(GameObject obj)
    {
        UIManager.ins.SetUIVisible<InputPlayerNamePanel>("InputPlayerNamePanel", true);
    }

    void _onSendBtnClick(GameObject obj)
    {
        //GM指令: "/指令 玩家名 参数"
        if (InputFieldObj.text.StartsWith("/"))
        {
            // A split limit of 3 keeps spaces inside the last word. For example, "/cmd name a b"
            // gives command "cmd", player "name" and parameter "a b". GM commands skip the ban,
            // the cooldown and the clearing of the field.
            string[] words = InputFieldObj.text.Substring(1).Split(new char[] { ' ' }, 3);
            Singleton<ServerEventMgr>.Instance.RequestAdminCmdInfo(0, words.Length > 1 ? words[1] : string.Empty, words[0], words.Length > 2 ? words[2] : string.Empty, ChatPanel._ins.GetCurChannel());
            return;
        }
        // Any nonzero ban timestamp blocks chat. Its value is not compared with the current time
        // here.
        if (Wars_Values.p_data.ChatBanTimeStamp != 0)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5730]);
            return;
        }
        if (Time.time < _nextSendTime)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5533);
            return;
        }
        string text = InputFieldObj.text;
        switch ((EChatChannel)ChatPanel._ins.GetCurChannel())
        {
            case EChatChannel.Team:
                if (Wars_Values.p_data.teamInfo == null)
                {
                    MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5512);
                    return;
                }
                // Team chat is refused with an error when the player has no teamInfo.
                Singleton<ServerEventMgr>.Instance.RequestChatInfo((int)EChatChannel.Team, text, 0, 4, string.Empty);
                break;
            case EChatChannel.Fleet:
                // The fleet channel always refuses to send and shows an error string.
                MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5543]);
                return;
            case EChatChannel.Private:
                MsgClass.Ans_Chat target = Wars_Values.p_data.curTargetPlayer_AnsChat;
                if (target == null)
                {
                    // A private message with no target chosen sends nothing and opens the
                    // player-name input panel instead.
                    _onTargetNameBtnClick(TargetNameBtn);
                    return;
                }
                Singleton<ServerEventMgr>.Instance.RequestChatInfo((int)EChatChannel.Private, text, target.fromPlayerID, 4, target.fromPlayerName);
                break;
            default:
                Singleton<ServerEventMgr>.Instance.RequestChatInfo(ChatPanel._ins.GetCurChannel(), text);
                break;
        }
        // An empty message still goes through the switch above, but it starts no cooldown and
        // leaves the field untouched.
        if (text != string.Empty)
        {
            _nextSendTime = Time.time + SendMsgCD;
            ClearInputFieldText();
        }
    }
}
