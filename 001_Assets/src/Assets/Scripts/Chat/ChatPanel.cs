// 主界面聊天窗口: 按频道分页显示 ServerEventMgr 保存的聊天记录
using System.Collections.Generic;
using UnityEngine;
using MsgClass;

public class ChatPanel : BaseUIClass
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only if it still points here. ChatBottomCtrl reads the
    /// current channel through it.
    /// </summary>
    public static ChatPanel _ins = null;

    public GameObject WorldBtn;
    public GameObject WarBtn;
    public GameObject TeamBtn;
    public GameObject RoomBtn;
    public GameObject FleetBtn;
    public GameObject PrivateBtn;
    public GameObject CloseBtn;
    public Transform MsgInfoParentTrans;
    public ChatBottomCtrl bottom;

    /// <summary>
    /// Built in Awake in the same order as GroupChannels and GroupStates. A button's index here is
    /// the tab index used for both arrays.
    /// </summary>
    [System.NonSerialized]
    public GameObject[] Top_Buttons;

    /// <summary>
    /// After each add, the oldest item is destroyed once the count passes 50, so at most 50 chat
    /// rows stay on screen.
    /// </summary>
    private const int MaxChatInfoNum = 50;
    //页签对应的频道
    private static readonly int[] GroupChannels = { (int)EChatChannel.World, (int)EChatChannel.War, (int)EChatChannel.Team, (int)EChatChannel.Room, (int)EChatChannel.Fleet, (int)EChatChannel.Private };
    //页签在 PlayerData.chatChannelStates 中的新消息标记位置
    private static readonly int[] GroupStates = { 0, 1, 3, 2, 4, 5 };
    private int _curGroup = 0;
    private Queue<GameObject> _chatObjQueue = new Queue<GameObject>();

    public override void SetVisible(bool isVisible)
    {
        gameObject.SetActive(isVisible);
        if (isVisible)
        {
            // Showing the panel goes through the same click path as the tabs, so the current tab
            // is rebuilt from the stored history each time.
            OnTopButtonClick(Top_Buttons[_curGroup]);
        }
    }

    public int GetCurChannel()
    {
        return GroupChannels[_curGroup];
    }

    public void OnTopButtonClick(GameObject obj)
    {
        _curGroup = System.Array.IndexOf(Top_Buttons, obj);
        int channel = GroupChannels[_curGroup];
        // Fleet always counts as "not teamed", and Team counts only when teamInfo is null. In
        // either case, with no stored messages for the channel, ServerEventMgr is asked to fill
        // chatInfoDic before drawing. It is passed the tab index, not the channel value.
        bool notTeamed = channel == (int)EChatChannel.Fleet || (channel == (int)EChatChannel.Team && Wars_Values.p_data.teamInfo == null);
        if (notTeamed && !Wars_Values.p_data.chatInfoDic.ContainsKey(channel))
        {
            Singleton<ServerEventMgr>.Instance.AddCheckTeamedInfoToChatInfoDic(_curGroup);
        }
        _showCurGroup();
    }

    //私聊对象已选定(Wars_Values.p_data.curTargetPlayer_AnsChat)
    public void SetToPlayerName()
    {
        bottom.SetTargetPlayer(true);
    }

    void Awake()
    {
        _ins = this;
        Top_Buttons = new GameObject[] { WorldBtn, WarBtn, TeamBtn, RoomBtn, FleetBtn, PrivateBtn };
        for (int i = 0; i < Top_Buttons.Length; i++)
        {
            UGUIListener.Get(Top_Buttons[i]).onClick = OnTopButtonClick;
        }
        UGUIListener.Get(CloseBtn).onClick = _onCloseBtnClick;
        // Live messages arrive through this event. It is unsubscribed in OnDestroy so a destroyed
        // panel is not called.
        Singleton<ServerEventMgr>.Instance.updateChatChannel += _updateChatChannelEvent;
    }

    void OnDestroy()
    {
        for (int i = 0; i < Top_Buttons.Length; i++)
        {
            UGUIListener.Get(Top_Buttons[i]).onClick = null;
        }
        UGUIListener.Get(CloseBtn).onClick = null;
        Singleton<ServerEventMgr>.Instance.updateChatChannel -= _updateChatChannelEvent;
        if (_ins == this)
        {
            _ins = null;
        }
    }

    void _onCloseBtnClick(GameObject obj)
    {
        SetVisible(false);
    }

    void _updateChatChannelEvent(Ans_Chat chatInfo)
    {
        //系统消息显示在当前页签
        if (!gameObject.activeSelf || chatInfo.channel != GroupChannels[_curGroup] && chatInfo.channel != (int)ChatChannelID.Chat_CHANNEL9)
        {
            return;
        }
        // The message is being shown now, so the tab's new-message flag is cleared.
        Wars_Values.p_data.chatChannelStates[GroupStates[_curGroup]] = false;
        _addChatItem(chatInfo);
    }

    void _showCurGroup()
    {
        // Every existing row is destroyed before the tab is redrawn, so switching tabs never mixes
        // channels.
        while (_chatObjQueue.Count > 0)
        {
            Destroy(_chatObjQueue.Dequeue());
        }
        int channel = GroupChannels[_curGroup];
        Wars_Values.p_data.chatChannelStates[GroupStates[_curGroup]] = false;
        bottom.SetTargetPlayer(channel == (int)EChatChannel.Private);
        if (channel == (int)EChatChannel.Private)
        {
            //自己发出的私聊按顺序从 preTargetPlayer_AnsChats 取对象名
            Wars_Values.p_data.AnsChats_Index = 0;
        }
        List<Ans_Chat> chatList;
        // A channel with no entry in chatInfoDic simply shows an empty tab.
        if (Wars_Values.p_data.chatInfoDic.TryGetValue(channel, out chatList))
        {
            for (int i = 0; i < chatList.Count; i++)
            {
                _addChatItem(chatList[i]);
            }
        }
    }

    void _addChatItem(Ans_Chat chatInfo)
    {
        // The sender ID picks the prefab: -1 is a local message, 0 is a system message, and any
        // other ID is a player message.
        if (chatInfo.fromPlayerID == -1)
        {
            _newItem<LocalInfoCtrl>("Prefabs/UI/Info_Local").SetLocalInfoBar(chatInfo);
        }
        else if (chatInfo.fromPlayerID == 0)
        {
            _newItem<SystemInfoCtrl>("Prefabs/UI/Info_System").SetSysteminfoBar(chatInfo);
        }
        else
        {
            _newItem<CommonInfoCtrl>("Prefabs/UI/Info_Common").SetCommonInfoBar(chatInfo);
        }
        if (_chatObjQueue.Count > MaxChatInfoNum)
        {
            Destroy(_chatObjQueue.Dequeue());
        }
    }

    T _newItem<T>(string path) where T : Component
    {
        // The prefab at this Resources path must carry component T on its root. The new row goes
        // under MsgInfoParentTrans and is tracked in the queue for trimming.
        T item = Instantiate(Resources.Load<T>(path));
        item.transform.SetParent(MsgInfoParentTrans, false);
        _chatObjQueue.Enqueue(item.gameObject);
        return item;
    }
}
