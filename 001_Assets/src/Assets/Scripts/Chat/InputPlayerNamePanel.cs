/*
 * Lets the player type a name to open a private chat. OK validates the text, builds an Ans_Chat
 * carrying that name, stores it as the current chat target, and switches the chat panel to top
 * button 5, in the same order as clicking a name in a chat row. Cancel and close only hide the
 * panel, and showing the panel clears the field.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 手动输入玩家名字的界面  
/// </summary>
public class InputPlayerNamePanel : BaseUIClass
{
    public InputField PlayerInputField;

    public GameObject CancelBtn;
    public GameObject CloseBtn;
    public GameObject OKBtn;

    private void Awake()
    {
        UGUIListener.Get(CancelBtn).onClick = OnCancelBtnClickEvent;
        UGUIListener.Get(CloseBtn).onClick = OnCancelBtnClickEvent;
        UGUIListener.Get(OKBtn).onClick = OnOKBtnClickEvent;
    }
    private void OnDestroy()
    {
        UGUIListener.Get(CancelBtn).onClick = null;
        UGUIListener.Get(CloseBtn).onClick = null;
        UGUIListener.Get(OKBtn).onClick = null;
    }

    private void OnCancelBtnClickEvent(GameObject obj)
    {
        SetVisible(false);
    }
    private void OnOKBtnClickEvent(GameObject obj)
    {
        // Empty input returns without any message, and the panel stays open.
        if (PlayerInputField.text.Equals(string.Empty))
        {
            //玩家没输入,不显示错误信息 
            return;
        }
        // An exact, case-sensitive match with your own name is refused with error 5515 and clears
        // the target.
        if (PlayerInputField.text.Equals(Wars_Values.p_data.playerName)) 
        {
            Wars_Values.p_data.curTargetPlayer_AnsChat = null;
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5515);
        }
        else
        {
            //创建一个临时类型的Ans_Chat属性，赋值成员：channel,msg,fromPlayerID,fromPlayerName,
            MsgClass.Ans_Chat temp_ANSChat = new MsgClass.Ans_Chat();
            temp_ANSChat.channel = 4;
            temp_ANSChat.msg = string.Empty;
            // The typed name has no known ID here, so -999 fills fromPlayerID. Channel 4 and an
            // empty msg make the chat match a private-chat row.
            temp_ANSChat.fromPlayerID = -999;
            temp_ANSChat.fromPlayerName = PlayerInputField.text;
            Wars_Values.p_data.curTargetPlayer_AnsChat = temp_ANSChat;
            ChatPanel._ins.OnTopButtonClick(ChatPanel._ins.Top_Buttons[5]);
            ChatPanel._ins.SetToPlayerName();
            SetVisible(false);
        }


    }
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            gameObject.SetActive(true);
            PlayerInputField.text = string.Empty;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
