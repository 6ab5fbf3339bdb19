/*
 * Routes decoded packets to callbacks. Each outgoing request is recorded by its sequence number,
 * and each incoming packet is matched back to that record, or given a fresh one when nothing is
 * pending. Packets of type 2 go to data callbacks and packets of type 3 go to error callbacks. In
 * both cases the per-request callback and then the per-cmd listeners are handed to NetManager.
 * DecodePacket runs on the caller of Receive, which in SocketTcp is the background worker thread.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Collections;
using System.Linq;


/// <summary>
/// 协议的分发
/// </summary>
/// 
public class SocketClientProxy : SocketClient
{
    public SessionError onError;
    public SessionCallBack onMsgBack;

    //请求
    protected IDictionary<int, SessionData> requestList = new Dictionary<int, SessionData>();
    //响应
    protected IList<SessionData> responeList = new List<SessionData>();

    //响应会话事件
    private IDictionary<int, SessionCallBack> listeners = new Dictionary<int, SessionCallBack>();

    //错误响应会话事件
    private IDictionary<int, SessionCallBack> errorListeners = new Dictionary<int, SessionCallBack>();

    public SocketClientProxy()
    {
    }

    //处理响应
    private void HandlerRespones()
    {
        if (responeList.Count < 1)
        {
            return;
        }
        IList<SessionData> tempList = new List<SessionData>(responeList);//为了循环中可以修改responeList
        responeList.Clear();

        for (var i = 0; i < tempList.Count; i++)
        {
            SessionData data = tempList[i];
            HandlerRespone(data);
        }
    }

    /// <summary>
    /// Packets whose type is neither 2 nor 3 reach no callback. Each handoff has its own try so a
    /// failure in one doesn't skip the other.
    /// </summary>
    private void HandlerRespone(SessionData sd)
    {
        if (sd.type == 2)//服务器发送的活动
        {
            if (sd.callBack != null)
            {
                try
                {
                    NetManager.AddDataAndCallBack(sd, sd.callBack);
                }
                catch(Exception e)
                {
                    Logger.Error(e);
                }
            }
            if (listeners.ContainsKey(sd.cmd))
            {
                try
                {
                    NetManager.AddDataAndCallBack(sd, listeners[sd.cmd]);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
        }
        else if (sd.type == 3)//服务器发送的错误
        {
            if (sd.errorcallBack != null)
            {
                try
                {
                    NetManager.AddErrorDataAndCallBack(sd, sd.errorcallBack);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
            if (errorListeners.ContainsKey(sd.cmd))
            {
                try
                {
                    NetManager.AddErrorDataAndCallBack(sd, errorListeners[sd.cmd]);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
        }
    }
    //添加返回监听
    public void AddListener(int cmd, SessionCallBack callBack)
    {
        // Delegate.Combine chains handlers, so several listeners can share one cmd. They run in
        // the order they were added.
        if (listeners.ContainsKey(cmd))
        {
            listeners[cmd] = (SessionCallBack)Delegate.Combine(listeners[cmd], callBack);
        }
        else
        {
            listeners.Add(cmd, callBack);
        }
    }

    //添加错误返回监听
    public void AddErrListener(int cmd,SessionCallBack callBack)
    {
        if (errorListeners.ContainsKey(cmd))
        {
            errorListeners[cmd] = (SessionCallBack)Delegate.Combine(errorListeners[cmd], callBack);
        }
        else
        {
            errorListeners.Add(cmd, callBack);
        }
    }


    public void RemoveListener(int cmd,SessionCallBack callBack)
    {
        // When the last handler is removed the key stays in the dictionary with a null value.
        if (listeners.ContainsKey(cmd)&&listeners[cmd]!=null)
        {
            listeners[cmd] = (SessionCallBack)Delegate.Remove(listeners[cmd],callBack);
        }
    }

    public void RemoveErrListener(int cmd, SessionCallBack callBack)
    {
        if (errorListeners.ContainsKey(cmd) && errorListeners[cmd] != null)
        {
            errorListeners[cmd] = (SessionCallBack)Delegate.Remove(errorListeners[cmd], callBack);
        }
    }

    public void Send(object obj,int cmd, string modulName, SessionCallBack callBack,object cbParam, SessionCallBack errorcallBack)
    {
       if (!Connected())
        {
            UnityEngine.Debug.Log("The socket disconnected! can't send the cmd:" + cmd);
            return;
        }

        // This overload records no session, so a reply comes back through the unmatched path in
        // DecodePacket and reaches only the cmd listeners.
        var sendData = SerializerPB.MsgToBytes(obj);
        Send(sendData, 1, 2, 0, cmd);
    }

    public void Send(byte[] data,int cmd, string modulName, SessionCallBack callBack,object cbParam, SessionCallBack errorcallBack)
    {
        // The seq returned by SocketClient.Send is the key DecodePacket uses to find this session
        // when the reply arrives.
        var seq = Send(data, 1, 2, 0, cmd);
        var se = CreateSession(seq, cmd, modulName, callBack, cbParam, errorcallBack);

        // Seq values wrap after 500, so a request still pending after 500 more sends collides. In
        // that case the older session is kept and the new one isn't tracked.
        if (!requestList.ContainsKey(se.seq))
        {
            requestList.Add(se.seq, se);
        }
        else
        {
            UnityEngine.Debug.LogError("The key was used by the other event for send request!!");
        }
    }
    public void Send(byte[] data,byte type, byte option, short reserve,int cmd, string modulName, SessionCallBack callBack, object cbParam, SessionCallBack errorcallBack)
    {
        // Sends with the caller's header values but records no session, so the callback arguments
        // are not used here.
        Send(data, type, option, reserve, cmd);
    }

    /// <summary>
    /// Uses the header values that SocketClient.Receive parsed just before calling here. A matched
    /// request is removed so each seq is answered once.
    /// </summary>
    protected override void DecodePacket(byte[] dataArr)
    {
        SessionData sd;
        if (!requestList.ContainsKey(seq))
        {
            sd = CreateSession(seq,cmd,null,null,null,null);
        }
        else
        {
            sd = requestList[seq];
            requestList.Remove(seq);
        }
        // Stores the body and header in the session. dataArr is null for a header-only frame.
        sd.initMsg(dataArr,size,type,option,reserve);
        responeList.Add(sd);
        HandlerRespones();
    }

    //创建会话
    protected SessionData CreateSession(int seq,int cmd,string modulName,SessionCallBack callBack,object cbParam, SessionCallBack errorcallBack)
    {
        // Sessions come from ObjectPool, and SocketTcp's worker thread returns them to it through
        // ReturnSessionDataToPool.
        SessionData data = ObjectPool.GetInstance<SessionData>(typeof(SessionData));
        data.init(seq, cmd, callBack, cbParam, modulName, errorcallBack);
        return data;
    }
    public override void Clear()
    {
        // Drops pending requests and every listener, so replies to earlier requests afterwards
        // reach no callback.
        requestList.Clear();
        responeList.Clear();
        listeners.Clear();
        errorListeners.Clear();

        onError = null;
        onMsgBack = null;
        
        base.Clear();
    }
}
