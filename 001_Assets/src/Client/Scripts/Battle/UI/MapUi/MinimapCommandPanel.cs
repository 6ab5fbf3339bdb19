/*
 * Runs the command popup that the minimap camera opens on a long press. OpenCommandPanel places it
 * at the pointer and clears highlights, and hovering lights a button's "Choiced" child while
 * dimming the previous one. Clicking a direction closes the popup, sends a chat request with a
 * code string, shows a prompt on MinimapPanel, and starts a cooldown alarm in TimeSystem; the
 * alarm's callback clears isCoolDown. Each button's list index is attached in Awake so the
 * handlers can recover which button fired.
 */
using System.Collections.Generic;
using UnityEngine;

public class MinimapCommandPanel : MonoBehaviour
{
    /// <summary>
    /// Root of the popup; it is shown on open and hidden on cancel or after a send.
    /// </summary>
    public GameObject CommandBtnParent;
    //指令按钮列表
    public List<GameObject> CommandBtnList = new List<GameObject>();
    //上一个高亮的按钮索引值
    private int lastIndex = -1;
    //计时器
    TimeSystem.AlarmClock clock;
    //已添加的刷新时间计时器ID
    private int _clockID = -1;
    //指令冷却标志
    [HideInInspector]
    public bool isCoolDown = false;
    //当前点击鼠标坐标值
    private Vector3 curMousePos;

    void Awake()
    {
        //给UI添加成员属性
        for (int i = 0; i < CommandBtnList.Count; i++)
        {
            // Stores the button's list position on it, so UIContext.Get<int> in the handlers
            // returns it; list order therefore decides each button's command.
            UIContext.Attach(CommandBtnList[i], i);
            if (CommandBtnList[i].transform.FindChild("Choiced") != null)
            {
                CommandBtnList[i].transform.FindChild("Choiced").gameObject.SetActive(false);
            }
        }

        // Handlers are assigned rather than added, so each button has exactly these three until
        // RemoveDelegate nulls them.
        AddDelegate();
    }

    void OnDestroy()
    {
        RemoveDelegate();
        // The alarm is removed only if one is still registered and TimeSystem still exists during
        // teardown.
        if (_clockID > -1 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
        }
    }

    //增加事件响应
    private void AddDelegate()
    {
        for (int i = 0; i < CommandBtnList.Count; i++)
        {
            UGUIListener.Get(CommandBtnList[i]).onClick = OnCommandBtnClickEvent;
            UGUIListener.Get(CommandBtnList[i]).onEnter = OnCommandBtnEnterEvent;
            UGUIListener.Get(CommandBtnList[i]).onExit = OnCommandBtnExitEvent;
        }
    }

    //移除事件响应
    private void RemoveDelegate()
    {
        for (int i = 0; i < CommandBtnList.Count; i++)
        {
            UGUIListener.Get(CommandBtnList[i]).onClick = null;
            UGUIListener.Get(CommandBtnList[i]).onEnter = null;
            UGUIListener.Get(CommandBtnList[i]).onExit = null;
        }
    }

    //开启指挥器面板
    public void OpenCommandPanel()
    {
        // The pointer position is kept in curMousePos so a later click can show its prompt where
        // the panel was opened. lastIndex and every highlight are reset, so the panel always opens
        // with nothing lit.
        CommandBtnParent.SetActive(true);
        //获取鼠标点击位置
        curMousePos = Input.mousePosition;
        //面板放置在鼠标点击位置
        CommandBtnParent.transform.position = curMousePos;
        lastIndex = -1;   //还原高亮按钮显示
        for (int i = 0; i < CommandBtnList.Count; i++)
        {
            if (CommandBtnList[i].transform.FindChild("Choiced") != null)
            {
                CommandBtnList[i].transform.FindChild("Choiced").gameObject.SetActive(false);
            }
        }
    }

    //当按钮被点击进入的监听
    private void OnCommandBtnEnterEvent(GameObject obj)
    {
        if (obj.transform.FindChild("Choiced") != null)
        {
            obj.transform.FindChild("Choiced").gameObject.SetActive(true);
        }

        // Switching to a different button dims the previously lit one. lastIndex stays -1 until
        // the first hover after opening.
        int index = UIContext.Get<int>(obj);
        if (index != lastIndex)
        {
            if (lastIndex >= 0 && CommandBtnList[lastIndex].transform.FindChild("Choiced") != null)
            {
                CommandBtnList[lastIndex].transform.FindChild("Choiced").gameObject.SetActive(false);
            }
            lastIndex = index;
        }
    }

    //当按钮被退出的监听事件
    private void OnCommandBtnExitEvent(GameObject obj)
    {
        if (obj.transform.FindChild("Choiced") != null)
        {
            obj.transform.FindChild("Choiced").gameObject.SetActive(false);
        }
    }

    //按钮被点击的监听事件
    private void OnCommandBtnClickEvent(GameObject obj)
    {
        //显示按钮被点击
        if (obj.transform.FindChild("Choiced") != null)
        {
            obj.transform.FindChild("Choiced").gameObject.SetActive(true);
        }

        //获得按钮索引值 0上移 1右移 2下移 3左移 4取消
        int index = UIContext.Get<int>(obj);

        //取消按钮被点击时，不做发送逻辑，直接关闭窗口
        if (index == 4)
        {
            CommandBtnParent.SetActive(false);
            return;
        }

        //判断玩家是否被禁言
        if (Wars_Values.p_data.ChatBanTimeStamp != 0)
        {
            // A nonzero ban timestamp stops the send before the cooldown check, so no alarm
            // starts.
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5730]);
            return;
        }

        //发送聊天数据
        //按照策划和客户端商议的，发送数字和表里的ID对应，客户端直接发送数字过去。
        if (!isCoolDown)
        {
            string s = string.Empty;

            //取数字用，转发字符串用
            switch (index)
            {
                case 0: ////上
                    // Each direction button maps to its own numeric code string, passed as the
                    // text argument of RequestChatInfo.
                    s = "11009";
                    break;
                case 1:////右
                    s = "11008";
                    break;
                case 2:////下
                    s = "11002";
                    break;
                case 3:////左
                    s = "11001";
                    break;
            }
            if (index != 4)
            {
                Singleton<ServerEventMgr>.Instance.RequestChatInfo(3, s, 1, 0, string.Empty);
                CommandBtnParent.SetActive(false);
                if (UIManager.ins != null)
                {
                    //当点击了对应方位上的按钮，会在小地图上显示效果
                    UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").SendCommandPrompt(index, curMousePos);
                }
            }
        }
        // Runs after a send and also while cooling down. In the cooldown case it only shows
        // message 5533; otherwise it starts the cooldown that blocks the next click.
        CheckSendMsgCDTime();
    }

    /// <summary>
    /// 检测聊天信息发送时长,检测是否成功发生信息并在此开始计时
    /// </summary>
    /// <returns></returns>
    private bool CheckSendMsgCDTime()
    {
        if (isCoolDown)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5533);
        }
        else
        {
            //定时器销毁逻辑 防止多次点击创建出多个闹钟
            if (_clockID > -1)
            {
                // Any alarm still registered is removed first, so only one cooldown alarm exists
                // at a time.
                MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            }
            clock = new TimeSystem.AlarmClock();
            if (UIManager.ins != null)
            {
                // The cooldown length comes from MinimapPanel.commandSendTime; without UIManager,
                // CountSeconds keeps the alarm's default value.
                clock.CountSeconds = UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").commandSendTime;
            }
            clock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
            clock.TimeUpCallback = _timeUpCallBack;
            clock.RemoveAlarmCallback = _removeClockCallBack;
            // TimeSystem returns the id, which is stored so the alarm can be removed later on
            // destroy or on the next send.
            _clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clock);
            isCoolDown = true;
        }
        return isCoolDown;
    }

    //计时器到时的回调
    private void _timeUpCallBack(double timeLeft, object extraArg)
    {
        isCoolDown = false;
    }

    //计时器被移除的回调
    private void _removeClockCallBack(int id)
    {
        // Only the alarm currently tracked resets _clockID, so a callback for an older, replaced
        // alarm leaves the new id intact.
        if (_clockID == id)
        {
            _clockID = -1;
        }
    }
}
