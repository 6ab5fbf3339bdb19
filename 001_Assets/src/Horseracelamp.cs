/*
 * Runs a scrolling announcement banner fed by static message queues. Server messages play first in
 * arrival order, then local messages with the lowest Weight first. Timed messages use TimeSystem
 * alarms: each alarm's callback queues the message and arms the next alarm, until the count runs
 * out or forever for a negative count. Queuing wakes the current instance, whose coroutine opens
 * the background and scrolls the text left until it is gone. It then restarts for the next
 * message, or shrinks and hides the banner when the queues are empty.
 */
using MsgClass;
using NorneDor;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Horseracelamp : MonoBehaviour
{
    public Text Content;
    public float OpenBgTime = 0.5f;
    public float CloseBgTime = 0.5f;
    public float PassSpeed = 5f;
    public HorseraceState RunState = HorseraceState.UnRun;
    /// <summary>
    /// The last instance to run Awake. Static entry points use it to start playback and skip that
    /// step while it is null.
    /// </summary>
    private static Horseracelamp ins;
    private Image Bg;
    private float High;                                                    //Bg高度
    private float Width;                                                   //Bg宽度
    private HorseRLMsg _msg = null;
    /// <summary>
    /// Seconds since the banner began opening. The scroll position is derived from it.
    /// </summary>
    private float DelTime = 0;
    private float TextWidth = 0;
    /// <summary>
    /// The banner width plus the text width: the distance the text moves to fully leave the banner.
    /// </summary>
    private float AllTextWidth = 0;
    private string str = string.Empty;
    private WarsScrollBar item = new WarsScrollBar();
    string[] s;
    private static TimeSystem.TimerDelegate rr;

    private static TimeSystem.RemoveTimerDelegate rs;

    //排序优先队列
    private static List<HorseRLMsg> MsgListLocal = new List<HorseRLMsg>();
    private static Queue<HorseRLMsg> MsgListServer = new Queue<HorseRLMsg>();
    //记录每个大喇叭对应的时间戳
    private static Dictionary<int, int> HorseMsgListClockID = new Dictionary<int, int>();
    //装载所有的闹钟的ID

    private static List<int> AllClockID = new List<int>();

    private void OnDestroy()
    {
        CloseHorseRL();
    }
    private void Awake()
    {
        Content.text = string.Empty;

        ins = this;

        Bg = GetComponent<Image>();
        High = Bg.rectTransform.sizeDelta.y;
        Width = Bg.rectTransform.sizeDelta.x;
        this.transform.SetAsLastSibling();
        // Sizes are read before hiding. Anything queued before this instance existed starts
        // playing here.
        this.gameObject.SetActive(false);
        if (MsgListLocal.Count > 0 || MsgListServer.Count > 0)
        {
            ChangeOpenHorseRL(null);
        }
    }

    /// <summary>
    /// 打开大喇叭的接口
    /// </summary>
    /// <param name="msg">内容</param>
    public static void OpenHorseRaceLamp(HorseRLMsg msg)
    {
        AddMsgList(msg);
    }

    /// <summary>
    ///  向优先队列中添加新的消息
    /// </summary>
    /// <param name="msg">msg</param>
    private static void AddMsgList(HorseRLMsg msg)
    {
        // A null message still reaches the instance below, which starts playback of whatever is
        // already queued.
        if (msg != null)
        {
            if (msg.IsFromServer == true)
            {
                MsgListServer.Enqueue(msg);
            }
            else
            {
                MsgListLocal.Add(msg);
                MsgListLocal.Sort();
            }
        }
        if (ins != null)
        {
            ins.ChangeOpenHorseRL(msg);
        }
    }

    /// <summary>
    /// 重载
    /// </summary>
    /// <param name="Timenode">未来的喇叭开始的时间戳</param>
    /// <param name="TimeDel">喇叭的滚动间隔，单位为分钟</param>
    /// <param name="LoopTime"> 喇叭的滚动次数,负数为无限次</param>
    /// <param name="HorseMsg">传入的值</param>
    public static int OpenHorseRaceLamp(double Timenode, int TimeDel, int LoopTime, HorseRLMsg HorseMsg)
    {
        // Seconds from server time to the start time, truncated to int: negative when the start is
        // past, positive when it is ahead.
        int Delta = (int)(Timenode - MonoSingleton<TimeSystem>.Instance.GetServerTime());
        int ClockID = -1;
        // An infinite loop aligns the first alarm to the period grid around Timenode. Example:
        // TimeDel 5 gives a 300 s period, and Delta -700 leaves 700 % 300 = 100, so the alarm
        // waits 200 s.
        if (LoopTime < 0)
        {
            //说明是无限循环闹钟
            int v = TimeDel * 60;
            v = Mathf.Abs(Delta) % v;
            if (v == 0)
            {
                //调用
                AddMsgList(HorseMsg);
                // On an exact period boundary the message shows now. LoopTime - 1 stays negative,
                // so the chain stays infinite.
                ClockID = SetClock(TimeDel * 60, TimeDel, LoopTime - 1, HorseMsg);
            }
            else
            {
                v = TimeDel * 60 - v;
                ClockID = SetClock(v, TimeDel, LoopTime, HorseMsg);
            }
        }
        //进入有限次的闹钟中的第一次的次数计算
        else
        {
            if (Delta < 0)
            {
                int v = TimeDel * 60;
                // Counts whole periods already elapsed. If they use up LoopTime, -1 is returned.
                // Example: LoopTime 3, a 300 s period and Delta -700 give 2 elapsed, leaving one
                // show after a 200 s wait.
                int ints = Mathf.Abs(Delta) / v;
                if (LoopTime - ints <= 0)
                {
                    return -1;
                }
                v = Mathf.Abs(Delta) % v;
                if (v == 0)
                {
                    //调用
                    AddMsgList(HorseMsg);
                    ClockID = SetClock(TimeDel * 60, TimeDel, LoopTime - ints - 1, HorseMsg);
                }
                else
                {
                    v = TimeDel * 60 - v;
                    ClockID = SetClock(v, TimeDel, LoopTime - ints, HorseMsg);
                }
            }
            else if (Delta == 0)
            {
                AddMsgList(HorseMsg);
                ClockID = SetClock(TimeDel * 60, TimeDel, LoopTime - 1, HorseMsg);
            }
            else
            {
                // A future start waits Delta seconds and keeps the full count.
                ClockID = SetClock(Delta, TimeDel, LoopTime, HorseMsg);
            }
        }
        return ClockID;
    }
    /// <summary>
    /// 重载
    /// </summary>
    /// <param name="Timenode">未来的喇叭开始的时间戳</param>
    /// <param name="TimeDel">喇叭的滚动间隔，单位为分钟</param>
    /// <param name="LoopTime"> 喇叭的滚动次数,负数为无限次</param>
    /// <param name="MsgID">寻找表格的id</param>
    public static int OpenHorseRaceLamp(double Timenode, int TimeDel, int LoopTime, int MsgID)
    {
        HorseRLMsg msg = new HorseRLMsg(MsgID);

        return OpenHorseRaceLamp(Timenode, TimeDel, LoopTime, msg);
    }
    /// <summary>
    /// 设置闹钟
    /// </summary>
    /// <param name="Second">闹钟计数间隔为秒</param>
    /// <param name="TimeDel">喇叭的滚动间隔，单位为分钟</param>
    /// <param name="LoopTime">喇叭的滚动次数,负数为无限次</param>
    /// <param name="Horsemsg">传入消息结构</param>
    /// <param name="ClockID">用于无限循环的闹钟中UI面板的标记，防止重新计数</param>
    private static int SetClock(int Second, int TimeDel, int LoopTime, HorseRLMsg Horsemsg, int ClockID = -1)
    {
        // Arms a one-shot alarm whose TimeUpArg, a HorseClock, carries the remaining count and the
        // message back to CallOtherHorseRL. The returned ID is what CloseHorseRL(int) takes.
        TimeSystem.AlarmClock ac = new TimeSystem.AlarmClock();
        //按时间触发行为
        ac.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
        //时间的单位是
        ac.CountSeconds = Second;
        //每秒的行为设置
        ac.TickCallback = null;
        //完成后的行为设置
        ac.TimeUpCallback = CallOtherHorseRL;
        //移除新路的行为设置
        ac.RemoveAlarmCallback = RemoveClock;
        MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref ac);
        // When a chain is armed again, the earlier ID overwrites the new one, so the bookkeeping
        // keeps the ID first given to the caller.
        if (ClockID >= 0)
        {
            ac.ID = ClockID;
        }
        // Only table-based messages, those with a positive id, are recorded for purging.
        if (Horsemsg.id > 0)
        {
            if (!HorseMsgListClockID.ContainsKey(ac.ID))
                HorseMsgListClockID.Add(ac.ID, Horsemsg.id);
        }
        Horseracelamp.HorseClock hclock = new HorseClock();
        hclock.ClockID = ac.ID;
        hclock.LeftLoopTime = LoopTime;
        hclock.TimeDel = TimeDel;
        hclock.msg = Horsemsg;
        ac.TimeUpArg = hclock;
        if (!AllClockID.Contains(ac.ID))
        {
            AllClockID.Add(ac.ID);
        }
        return ac.ID;
    }
    /// <summary>
    /// 关闭某个喇叭
    /// </summary>
    /// <param name="ID"></param>
    public static void CloseHorseRL(int ID)
    {
        // -1 is what OpenHorseRaceLamp returns when nothing was scheduled.
        if (ID < 0)
        {
            return;
        }
        if (AllClockID.Contains(ID))
        {
            if (MonoSingleton<TimeSystem>.Instance != null)
            {
                MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(ID);
            }
            AllClockID.Remove(ID);
            if (HorseMsgListClockID.ContainsKey(ID))
            {
                // Matches are collected first, so the list is not changed while it is being
                // scanned.
                List<HorseRLMsg> ms = new List<HorseRLMsg>();
                for (int i = 0; i < MsgListLocal.Count; i++)
                {
                    if (MsgListLocal[i].id == HorseMsgListClockID[ID])
                    {
                        ms.Add(MsgListLocal[i]);
                    }
                }
                for (int i = 0; i < ms.Count; i++)
                {
                    MsgListLocal.Remove(ms[i]);
                }

            }
        }

    }
    /// <summary>
    /// 关闭所有的闹钟，及其附属存储变量
    /// </summary>
    public static void CloseHorseRL()
    {
        // Cancels every alarm and clears the local queue and both lists. The server queue is left
        // as is. OnDestroy calls this.
        for (int i = 0; i < AllClockID.Count; i++)
        {
            if (AllClockID[i] > 0 && MonoSingleton<TimeSystem>.Instance != null)
            {
                MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(AllClockID[i]);
            }
        }
        if (AllClockID.Count > 0)
        {
            AllClockID.Clear();
        }
        HorseMsgListClockID.Clear();
        MsgListLocal.Clear();
    }

    /// <summary>
    /// 闹钟设好时间后的回调
    /// </summary>
    /// <param name="arg"></param>
    private static void CallOtherHorseRL(double timeleft, object arg)
    {
        Horseracelamp.HorseClock hc = arg as Horseracelamp.HorseClock;
        // The fired ID leaves the list here, and SetClock adds it back when the chain goes on.
        if (AllClockID.Contains(hc.ClockID))
        {
            AllClockID.Remove(hc.ClockID);
        }

        if (hc == null)
        {
            return;
        }

        // A count of 0 ends the chain without showing. Example: LoopTime 3 started now shows at
        // once, then at the firings that carry 2 and 1, and stops at the firing that carries 0.
        if (hc.LeftLoopTime == 0)
        {
            if (HorseMsgListClockID.ContainsKey(hc.ClockID))
            {
                HorseMsgListClockID.Remove(hc.ClockID);
            }
            return;
        }
        AddMsgList(hc.msg);
        if (hc.LeftLoopTime < 0)
        {
            //小于0的时候是无限次的状态
            SetClock(hc.TimeDel * 60, hc.TimeDel, hc.LeftLoopTime, hc.msg, hc.ClockID);
        }
        else if (hc.LeftLoopTime > 0)
        {
            //大于0的时候仅仅次数-1
            SetClock(hc.TimeDel * 60, hc.TimeDel, hc.LeftLoopTime - 1, hc.msg, hc.ClockID);
        }
    }

    /// <summary>
    /// 开始滚动条
    /// </summary>
    /// <param name="msg">滚动的Buff</param>
    private void ChangeOpenHorseRL(HorseRLMsg msg)
    {
        // Only a stopped banner starts a coroutine. A running one picks up new messages when it
        // restarts itself.
        switch (RunState)
        {
            case HorseraceState.UnRun:
                {
                    // StartCoroutine needs the object active, and Awake leaves it hidden.
                    if (this.gameObject.activeSelf == false)
                    {
                        this.gameObject.SetActive(true);
                    }

                    StartCoroutine(RunHorseRaceLamp());
                    break;
                }
            case HorseraceState.Runing:
                {
                    //假如已经滚动了 的话  由于Coroutine会进入下一个循环，故Running状态不做操作
                    break;
                }
        }
    }

    /// <summary>
    /// RunState Runing状态切换为UnRun状态间的主流程Coroutine
    /// </summary>
    /// <returns></returns>
    private IEnumerator RunHorseRaceLamp()
    {
        _msg = null;
        //判断是否这次滚动来源于服务器，若不是，则加上新的消息经过排序队列排序
        Content.rectTransform.anchoredPosition3D = Vector3.zero;
        if (MsgListServer.Count > 0)
        {
            _msg = MsgListServer.Dequeue();
        }
        else if (MsgListLocal.Count > 0)
        {
            _msg = MsgListLocal[0];
            MsgListLocal.RemoveAt(0);
        }
        if (_msg != null)
        {
            CheckTheMsg(_msg);
            RunState = HorseraceState.Runing;
            // Local messages are also posted to chat as channel 1 entries.
            if (_msg.IsFromServer == false)
            {
                MsgClass.Ans_Chat chat = new Ans_Chat();
                chat.channel = 1;
                chat.fromPlayerName = _msg.SenderName;
                chat.msg = _msg.SendContent;
                chat.msgParam = _msg.SendContentParam;
                chat.msgType = 0;
                Singleton<ServerEventMgr>.Instance.AddNewChatInfo(chat);
            }
            while (RunState == HorseraceState.Runing)
            {
                DelTime += Time.deltaTime;
                if (DelTime <= OpenBgTime)
                {
                    //长度变化阶段，直接动态调整屏幕大小
                    Bg.rectTransform.sizeDelta = Vector2.Lerp(
                        new Vector2(Bg.rectTransform.sizeDelta.x, 0),
                        new Vector2(Bg.rectTransform.sizeDelta.x, High), DelTime / OpenBgTime);
                    yield return null;
                }
                // The speed is AllTextWidth / PassSpeed units per second, so each message takes
                // PassSpeed seconds to cross. With the default 5 and AllTextWidth 1000, the text
                // moves 200 units a second.
                if (DelTime > OpenBgTime)
                {
                    //这里列出展示文本的坐标移动规则，向左移动，接下来写成依时间变化的函数
                    Content.rectTransform.anchoredPosition3D = new Vector3((-(AllTextWidth / PassSpeed) * (DelTime - OpenBgTime)), 0, 0);
                    // Setting DelTime to OpenBgTime lets the next message skip the opening
                    // animation.
                    if (Content.rectTransform.anchoredPosition3D.x <= (-AllTextWidth))
                    {
                        yield return null;
                        DelTime = OpenBgTime;
                        StartCoroutine(RunHorseRaceLamp());
                        yield break;
                    }
                    yield return null;
                }
            }
        }
        else
        {
            // With nothing queued, the background shrinks over CloseBgTime and the banner hides.
            // DelTime resets, so the next message opens from height 0.
            DelTime = 0;
            while (DelTime <= CloseBgTime)
            {
                DelTime += Time.deltaTime;
                Bg.rectTransform.sizeDelta = Vector2.Lerp(
                    new Vector2(Bg.rectTransform.sizeDelta.x, High),
                    new Vector2(Bg.rectTransform.sizeDelta.x, 0), DelTime / CloseBgTime);
                yield return null;

            }
            RunState = HorseraceState.UnRun;
            this.gameObject.SetActive(false);
            DelTime = 0;
            TextWidth = 0;
            str = null;
            yield break;
        }
    }
    /// <summary>
    /// 筛选消息类型
    /// </summary>
    /// <param name="hormsg"></param>
    private void CheckTheMsg(HorseRLMsg hormsg)
    {
        // MsgType 0 shows the sender and the content. MsgType 1 treats SendContent as a table ID
        // whose Desc is a format string, filled with the parameters split on '|'. Other types
        // leave str as it was.
        switch (hormsg.MsgType)
        {

            //表格中读取文字的数据
            case 0:
                {
                    GamePlayUtility.BadWorldsFilter(hormsg.SenderName + ":" + hormsg.SendContent, out str);
                    break;
                }
            //大喇叭加入自定义参数的数据
            case 1:
                {
                    s = hormsg.SendContentParam.Split('|');
                    item = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsScrollBar>(CfgType.WarsScrollBar, System.Convert.ToInt32(hormsg.SendContent));
                    if (s != null && s.Length > 0)
                    {
                        try
                        {
                            // Too few parameters for the format throws, which is caught here and
                            // leaves the text empty.
                            GamePlayUtility.BadWorldsFilter(string.Format(hormsg.SenderName + ":" + item.Desc, s), out str);
                        }
                        catch
                        {
                            Debug.LogError("string.Format的length  不等于s.length");
                            str = string.Empty;
                        }

                    }
                    break;
                }
            default:
                {
                    break;
                }
        }
        Content.text = str;

        // This is read after the text is set, so preferredWidth measures the new message.
        TextWidth = Content.preferredWidth;                //获取文本字段的宽度
        AllTextWidth = Width + TextWidth;                  //计算所有文本字段全程移动的宽度
        s = null;
        item = null;
    }

    private static void RemoveClock(int ID)
    {
    }

    //聊天内容的结构体
    public class HorseRLMsg : System.IComparable<HorseRLMsg>
    {
        //消息来自服务器，由Message计算而来
        public bool IsFromServer = false;
        //消息来自的ID
        public int id = -1;
        //这个是招聘消息的发送人，有时会作为消息接受人的injection，这个和内容形成两个数据区块
        public string SenderName = string.Empty;
        //这个是招聘消息的发送正文内容
        public string SendContent = string.Empty;
        //这个是标记本条消息需要传的参数
        public string SendContentParam = string.Empty;
        //消息的优先级，低级发信息需要排队等候
        public int Weight = -1;
        //这个是描述消息的类型
        public int MsgType;
        public HorseRLMsg() { }
        //来自表类型
        public HorseRLMsg(int ContentID)
        {
            // Filled from the WarsScrollBar table entry, with its Desc and Weight and a sender
            // name from the shared string table.
            IsFromServer = false;
            var item = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsScrollBar>(CfgType.WarsScrollBar, ContentID);
            this.id = ContentID;
            SenderName = Wars_Values.stringsDic[5531];
            SendContent = item.Desc;
            Weight = item.Weight;
            MsgType = 0;
        }

        //比较两个Msg的优先级，给优先队列用
        public int CompareTo(HorseRLMsg p)
        {
            // Returns 1 only when this Weight is larger and -1 otherwise, never 0.
            int result = 0;
            if (this.Weight > p.Weight)
            {
                result = 1;
            }
            else
            {
                result = -1;
            }
            return result;
        }
    }
    /// <summary>
    /// The argument handed to each alarm: the chain ID, the shows left, the period in minutes and
    /// the message.
    /// </summary>
    public class HorseClock
    {
        public int ClockID = 0;
        public int LeftLoopTime = 0;
        public int TimeDel = 0;
        public HorseRLMsg msg = null;
    }
    public enum HorseraceType
    {
        //无自定义参数
        WithoutParme = 0,
        //有自定义参数
        withParme,
    }

    public enum HorseraceState
    {
        UnRun,
        Runing
    }
}
