// 网络管理:连接、收发、心跳与断线重连;网络线程收到的消息排队,由主线程的Update派发
using System;
using System.Collections.Generic;
using UnityEngine;
using MsgClass;

public class NetManager : MonoBehaviour
{
    public delegate void OnServerLostDel();
    public delegate void OnSignalLostDel();
    public delegate void OnSignalRecoverDel();

    public class LoginInfo
    {
        public string key;
        public string channel;
        public int expireTime;
        public string imei;
        public int sex;
        public string version;
        public string resourceVer;
        public UserInfo userInfo = new UserInfo();
        public PlayerInfo playerInfo = new PlayerInfo();
    }

    public class UserInfo
    {
        public string UserID;
        public string PlatType;
        public string Email;
        public string EmailStatus;
    }

    public class PlayerInfo
    {
        public string PlayerID;
        public string Identity;
        public string UserID;
    }

    public static LoginInfo loginInfo = new LoginInfo();

    /// <summary>
    /// Heartbeat interval in real seconds, measured with Time.realtimeSinceStartup so it ignores
    /// timeScale.
    /// </summary>
    public const float HeartBeatTime = 10f;

    private static NetManager _ins;
    private static SocketClientProxy _socket;
    /// <summary>
    /// Lock for _dataList and _connectList. AddDataAndCallBack and SetConnectCallBack append under
    /// it, and Update swaps both lists out under it.
    /// </summary>
    private static readonly object _queueKey = new object();
    private static List<KeyValuePair<SessionData, SessionCallBack>> _dataList = new List<KeyValuePair<SessionData, SessionCallBack>>();
    private static List<KeyValuePair<SocketTcp, OnConnected>> _connectList = new List<KeyValuePair<SocketTcp, OnConnected>>();

    private static OnServerLostDel _onServerLost;
    private static OnSignalLostDel _onSignalLost;
    private static OnSignalRecoverDel _onSignalRecover;
    private static Action _onForceBackToTitle;

    private static string _host;
    private static int _port;
    /// <summary>
    /// _isLogin is set by HeartBeatStart and enables heartbeats and reconnecting. _isSignalLost is
    /// true while a reconnect is in flight. _isClosing marks a deliberate shutdown so the following
    /// disconnect is ignored.
    /// </summary>
    private static bool _isLogin;
    private static bool _isSignalLost;
    private static bool _isClosing;
    private static float _nextHeartBeatTime;

    /// <summary>
    /// Every static call goes through this getter. It lazily creates the socket proxy and also a
    /// DontDestroyOnLoad object holding this component, so Update runs once any network call has
    /// been made.
    /// </summary>
    private static SocketClientProxy Socket
    {
        get
        {
            if (_socket == null)
            {
                _socket = new SocketClientProxy();
            }
            if (_ins == null)
            {
                GameObject go = new GameObject("NetManager");
                DontDestroyOnLoad(go);
                _ins = go.AddComponent<NetManager>();
            }
            return _socket;
        }
    }

    public static void ConnectAsync(string host, int port, OnConnected onConnected, object requestState)
    {
        // Host and port are kept so _signalLost can reconnect to the same server.
        _host = host;
        _port = port;
        // Clearing _isClosing re-enables disconnect handling in Update for this connection.
        _isClosing = false;
        Socket.ConnectAsync(host, port, onConnected, requestState);
    }

    public static void Disconnect()
    {
        // _isClosing is set before ShutDown so the resulting disconnect is not read as a lost
        // signal.
        _isClosing = true;
        _isLogin = false;
        _isSignalLost = false;
        Socket.ShutDown();
    }

    public static void Send(object obj, int cmd, object cbParam = null)
    {
        // No per-call callbacks are passed. Replies reach code only through listeners added with
        // AddListener.
        Socket.Send(obj, cmd, null, null, cbParam, null);
    }

    public static void Send(object obj, CToSEventCode cmd, object cbParam = null)
    {
        Send(obj, (int)cmd, cbParam);
    }

    public static void AddListener(int cmd, SessionCallBack callBack)
    {
        Socket.AddListener(cmd, callBack);
    }

    public static void AddListener(SToCEventCode cmd, SessionCallBack callBack)
    {
        Socket.AddListener((int)cmd, callBack);
    }

    public static void RemoveListener(int cmd, SessionCallBack callBack)
    {
        Socket.RemoveListener(cmd, callBack);
    }

    public static void RemoveListener(SToCEventCode cmd, SessionCallBack callBack)
    {
        Socket.RemoveListener((int)cmd, callBack);
    }

    public static void AddErrorListener(int cmd, SessionCallBack callBack)
    {
        Socket.AddErrListener(cmd, callBack);
    }

    public static void AddErrorListener(SToCEventCode cmd, SessionCallBack callBack)
    {
        Socket.AddErrListener((int)cmd, callBack);
    }

    public static void RemoveErrorListener(int cmd, SessionCallBack callBack)
    {
        Socket.RemoveErrListener(cmd, callBack);
    }

    public static void RemoveErrorListener(SToCEventCode cmd, SessionCallBack callBack)
    {
        Socket.RemoveErrListener((int)cmd, callBack);
    }

    public static void AddDataAndCallBack(SessionData sd, SessionCallBack callBack)
    {
        lock (_queueKey)
        {
            _dataList.Add(new KeyValuePair<SessionData, SessionCallBack>(sd, callBack));
        }
    }

    public static void AddErrorDataAndCallBack(SessionData sd, SessionCallBack callBack)
    {
        // Error replies use the same queue and are dispatched in the same order as normal data.
        AddDataAndCallBack(sd, callBack);
    }

    public static void SetConnectCallBack(SocketTcp socketTcp, OnConnected onConnected)
    {
        lock (_queueKey)
        {
            _connectList.Add(new KeyValuePair<SocketTcp, OnConnected>(socketTcp, onConnected));
        }
    }

    public static void HeartBeatStart()
    {
        _isLogin = true;
        // The first heartbeat goes out one interval after login, not at once.
        _nextHeartBeatTime = Time.realtimeSinceStartup + HeartBeatTime;
    }

    public static void TriggerServerLost()
    {
        // A triggered server loss always asks to return to the title screen.
        _serverLost(true);
    }

    public static void AddServerLostCallback(OnServerLostDel callBack)
    {
        _onServerLost += callBack;
    }

    public static void RemoveServerLostCallback(OnServerLostDel callBack)
    {
        _onServerLost -= callBack;
    }

    public static void AddSignalLostCallback(OnSignalLostDel callBack)
    {
        _onSignalLost += callBack;
    }

    public static void RemoveSignalLostCallback(OnSignalLostDel callBack)
    {
        _onSignalLost -= callBack;
    }

    public static void AddSignalRecoverCallback(OnSignalRecoverDel callBack)
    {
        _onSignalRecover += callBack;
    }

    public static void RemoveSignalRecoverCallback(OnSignalRecoverDel callBack)
    {
        _onSignalRecover -= callBack;
    }

    public static void AddForceBackToTitleCallback(Action callBack)
    {
        _onForceBackToTitle += callBack;
    }

    public static void RemoveForceBackToTitleCallback(Action callBack)
    {
        _onForceBackToTitle -= callBack;
    }

    private static void _signalLost()
    {
        Logger.Error("NetManager: signal lost, reconnect " + _host + ":" + _port);
        _isSignalLost = true;
        if (_onSignalLost != null)
        {
            _onSignalLost();
        }
        // Only one reconnect is tried. While _isSignalLost is true, another disconnect goes to
        // _serverLost instead, and _onReconnected runs when the connect callback fires.
        Socket.ConnectAsync(_host, _port, _onReconnected, null);
    }

    private static void _onReconnected(SocketTcp socketTcp)
    {
        // Clearing the flag lets Update send heartbeats again.
        _isSignalLost = false;
        if (_onSignalRecover != null)
        {
            _onSignalRecover();
        }
    }

    private static void _serverLost(bool backToTitle)
    {
        Logger.Error("NetManager: server lost " + _host + ":" + _port);
        // The same order as Disconnect: flags first, then ShutDown, then callbacks. Shutdown must
        // not trigger the disconnect branch in Update.
        _isClosing = true;
        _isLogin = false;
        _isSignalLost = false;
        Socket.ShutDown();
        if (_onServerLost != null)
        {
            _onServerLost();
        }
        if (backToTitle && _onForceBackToTitle != null)
        {
            _onForceBackToTitle();
        }
    }

    private void Update()
    {
        // The single | evaluates both checks every frame. The game returns to the title only if it
        // was logged in or in the middle of a reconnect.
        if (SocketTcp.CheckConnectFail() | SocketTcp.CheckConnectError())
        {
            _serverLost(_isLogin || _isSignalLost);
        }
        // While logged in and not already reconnecting, a drop starts one reconnect. Otherwise the
        // drop is a server loss. For example, a drop before login, or a second drop during a
        // reconnect, ends the session.
        if (SocketTcp.CheckDisconnect() && !_isClosing)
        {
            if (_isLogin && !_isSignalLost)
            {
                _signalLost();
            }
            else
            {
                _serverLost(_isLogin || _isSignalLost);
            }
        }

        List<KeyValuePair<SocketTcp, OnConnected>> connects;
        List<KeyValuePair<SessionData, SessionCallBack>> datas;
        // Both lists are swapped under the lock and run outside it. Network threads are not
        // blocked while callbacks execute, and items queued during dispatch wait for the next
        // frame.
        lock (_queueKey)
        {
            connects = _connectList;
            _connectList = new List<KeyValuePair<SocketTcp, OnConnected>>();
            datas = _dataList;
            _dataList = new List<KeyValuePair<SessionData, SessionCallBack>>();
        }
        for (int i = 0; i < connects.Count; i++)
        {
            // Each callback runs in its own try, so one failing handler is logged without stopping
            // the rest of the batch.
            try
            {
                connects[i].Value(connects[i].Key);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        for (int i = 0; i < datas.Count; i++)
        {
            SessionData sd = datas[i].Key;
            try
            {
                datas[i].Value(sd);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            // The same SessionData may appear more than once in a batch. It goes back to the pool
            // only at its last occurrence. For example, with sd at 0 and 3, at i=0 the last index
            // is 3, so it is kept; at i=3 it is returned.
            if (datas.FindLastIndex(t => t.Key == sd) == i)
            {
                SocketTcp.ReturnSessionDataToPool(sd);
            }
        }

        if (_isLogin && !_isSignalLost && Time.realtimeSinceStartup >= _nextHeartBeatTime)
        {
            // The next time is set before sending, so heartbeats stay one interval apart.
            _nextHeartBeatTime = Time.realtimeSinceStartup + HeartBeatTime;
            Send(new Req_HeartBeatData(), CToSEventCode.S_HeartBeatData);
        }
    }
}
