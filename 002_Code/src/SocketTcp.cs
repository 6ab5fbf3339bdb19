/*
 * Runs a TCP client on its own background thread, which repeatedly carries out pending shutdowns
 * and connects, reads data and sends queued bytes. Public calls such as Connect, ConnectAsync,
 * ShutDown and Reset only record a request, and the worker thread acts on it in its next loop.
 * Outgoing bytes go into up to two 1 MiB ring buffers through SendDataSave. The worker copies the
 * filled region of the first buffer, sends it with BeginSend and advances the buffer's Start in
 * the send callback. Incoming bytes are read from socket.Available and handed to the virtual
 * Receive. Connection fail, error and disconnect events also raise static flags that the Check
 * methods report once each.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Net.Sockets;
using System.Threading;


public class SocketTcp
{
    //连接信息类
    public class ConnectInfo
    {
        public string host;
        public int port;
        public OnConnected onConnected;
        public System.Object requestState;
        public bool IsAsync=false;

        public ConnectInfo()
        {
        }

        public void Clear()
        {
            host = string.Empty;
            port = 0;
            onConnected = null;
            requestState = null;
            IsAsync = false;
        }
    }
    
    //--------data define start--------    
    static bool _connectFailFlag = false;
    static bool _disconnectFlag = false;
    static bool _connectErrorFlag = false;
    /// <summary>
    /// Static, so every instance serializes on the same lock when staging and taking connect
    /// requests.
    /// </summary>
    static object _connectDatakey = new object();
    /// <summary>
    /// Capacity of one ring buffer. With MaxBufferCount 2, at most about 2 MiB can wait to be sent
    /// before the socket is shut down.
    /// </summary>
    public const int BufferSize = 1024 * 1024;
    public const int MaxBufferCount = 2;
    /// <summary>
    /// Milliseconds the worker sleeps after each loop, including loops where it is idle or
    /// disconnected.
    /// </summary>
    public int receiveDelay = 20;
    public int id = 1;

    protected Socket socket;
    protected SocketError errorCode;


    protected Exception currentError;

    public string host
    {
        get;
        private set;
    }
    public int port
    {
        get;
        private set;
    }

    //主线程链接传入
    ConnectInfo _connectData = new ConnectInfo();

    //发送的消息队列
    List<DataBuffer> _sendDataBuffer = new List<DataBuffer>();
    List<DataBuffer> _freeDataBuffer = new List<DataBuffer>();

    /// <summary>
    /// True after a successful connect and false after OnDisConnect. This makes the disconnect
    /// handling run once per connection rather than on every idle loop.
    /// </summary>
    private bool _lastConnectStatus=false;

    public OnConnected onConnectedSuccess;
    public OnConnectedFail onConnectedFail;
    public OnDisConnected onDisConnected;
    public OnConnectError onConnectError;

    static object _sendDatakey = new object();

    /// <summary>
    /// Set before BeginSend and cleared in _sendCallBack, so the worker never starts a second send
    /// while one is in flight.
    /// </summary>
    private bool _isSending = false;

    bool _isRunning = true;

    //防止线程函数while循环没有暂停的地方休眠，突然又大量数据
    private bool _needReset = false;
    private bool _needShutDown = false;

    private int processTime = 0;

    /// <summary>
    /// Ring buffer in which Start is the next byte to send and End is the next byte to write. Start
    /// == End means empty, and one slot is always left unused so a full buffer never looks empty.
    /// </summary>
    public class DataBuffer
    {
        public byte[] Buffer;
        public int Start;
        public int End;
        public DataBuffer(int buffersize)
        {
            this.Buffer = new byte[buffersize];
        }
    }

    //--------data define end--------
	public SocketTcp()
	{
        // A lost connection closes the socket through _shutDown, and connect errors are logged,
        // until Clear removes these handlers.
        Init();
        this.onDisConnected += this._shutDown;
        this.onConnectError += this._connectError;

        // The worker is a background thread, so it doesn't keep the process alive.
        System.Threading.Thread thread = new System.Threading.Thread(this.Working);
        thread.IsBackground = true;
        thread.Start();
	}

    //线程内部状态操作
    public virtual void Init()
    {
        // Empties every send buffer and clears the in-flight flag. _shutDown calls it after
        // closing the socket so a new connection starts with nothing queued.
        _isSending = false;
        this.errorCode = SocketError.Success;

        for (int i = 0; i < this._sendDataBuffer.Count; i++)
        {
            this._sendDataBuffer[i].Start = 0;
            this._sendDataBuffer[i].End = 0;
        }
    }

    public void SetAddress(string host, int port)
    {
        this.host = host;
        this.port = port;
    }

    //连接处理
    void _processConnect()
    {
        // Runs on the worker thread. Clearing _connectData after one attempt means each Connect
        // request is tried once.
        lock (_connectDatakey)
        {
            //没有可连接的信息
            if (String.IsNullOrEmpty(_connectData.host))
            {
                return;
            }
            //同步连接
            if (!_connectData.IsAsync)
            {
                this._connect(this._connectData.host, this._connectData.port);
            }
            else//异步连接
            {
                this._connectAsync(this._connectData.host, this._connectData.port, this._connectData.onConnected, this._connectData.requestState);
            }
            this._connectData.Clear();
        }
    }

    public virtual void Connect(string host, int port)
    {
        // Only stages the request. The blocking connect happens later on the worker thread.
        lock (_connectDatakey)
        {
            _connectData.host = host;
            _connectData.port = port;
            _connectData.IsAsync = false;
        }
    }

    void _connect(string host, int port)
    {
        try
        {
            // A socket is created only when none exists, so an existing socket is reused for the
            // new connect.
            if (this.socket == null)
            {
                IPAddress[] adds = Dns.GetHostAddresses(host);

                // The first DNS address decides IPv4 or IPv6. An empty result throws inside the
                // try and takes the error path.
                if (adds[0].AddressFamily == AddressFamily.InterNetworkV6)
                {
                    socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }

                socket.SendBufferSize = 262144;
                socket.ReceiveBufferSize = 262144;
                for (int i = 0; i < this._sendDataBuffer.Count; i++)
                {
                    this._sendDataBuffer[i].Start = 0;
                    this._sendDataBuffer[i].End = 0;
                }
            }
            this.SetAddress(host, port);
            Logger.Info("SocketTcp.Connect(),host=" + host + ",port=" + port);
            // Blocks the worker thread until the connect succeeds or throws.
            this.socket.Connect(host, port);
            this.OnConnect();
        }
        catch (System.Exception e)
        {
            this.currentError = e;
            // The error is reported both through the event and through the static flag that
            // CheckConnectError reads.
            if (this.onConnectError != null)
            {
                this.onConnectError(this, e);
            }
            _connectErrorFlag = true;  //dialog
        }
    }


    public virtual void ConnectAsync(string host,int port,OnConnected onConnected,object requestState)
    {
        lock (_connectDatakey)
        {
            this._connectData.host = host;
            this._connectData.port = port;
            this._connectData.onConnected = onConnected;
            this._connectData.requestState = requestState;
            this._connectData.IsAsync = true;
        }
    }

    void _connectAsync(string host, int port, OnConnected onConnected, object requestState)
    {
        try
        {
            // Same socket setup as _connect, but the connect finishes in OnConnect on a
            // thread-pool callback.
            if (this.socket == null)
            {
                IPAddress[] adds = Dns.GetHostAddresses(host);

                if (adds[0].AddressFamily == AddressFamily.InterNetworkV6)
                {
                    socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
            

                socket.SendBufferSize = 262144;
                socket.ReceiveBufferSize = 262144;
                for (int i = 0; i < this._sendDataBuffer.Count; i++)
                {
                    this._sendDataBuffer[i].Start = 0;
                    this._sendDataBuffer[i].End = 0;
                }
            }
            this.SetAddress(host, port);
            // Replaces any earlier success handler with the one given to this request.
            this.onConnectedSuccess = onConnected;
            Logger.Info("start SocketTcp._connectAsync(),host=" + host + ",port=" + port);

            this.socket.BeginConnect(host, port, new AsyncCallback(this.OnConnect), requestState);
        }
        catch (System.Exception e)
        {
            this.currentError = e;
            if (this.onConnectError != null)
            {
                this.onConnectError(this, e);
            }
            _connectErrorFlag = true;  //dialog
        }
    }

    void _connectError(SocketTcp socketTcp,System.Exception currentError)
    {
        Logger.Fatal("Connect Error! " + currentError.ToString());
    }

    protected void OnConnect(IAsyncResult AR=null)
    {
        // Shared by the blocking and async paths. The async path passes an IAsyncResult, which the
        // method doesn't read.
        if (this.socket.Connected)
        {
            Logger.Info("SocketTcp.OnConnect(),host="+host+",port="+port+",socket.Connected="+this.socket.Connected);
            if (this.onConnectedSuccess != null)
            {
                NetManager.SetConnectCallBack(this, this.onConnectedSuccess);
            }

            // From here, losing the socket makes the worker call OnDisConnect.
            _lastConnectStatus = true;
        }
        else
        {
            OnConnectFail();
        }
    }

    protected void OnConnectFail()
    {
        Logger.Info("SocketTcp.OnConnect(),host=" + host + ",port=" + port + ",socket.Connected=" + this.socket.Connected);
        Logger.Error("SocketTcp.OnConnect.else--->Conect Fail!");
        if (this.onConnectedFail != null)
        {
            this.onConnectedFail(this);
        }

        _connectFailFlag = true;  // dialog
    }

    protected void OnDisConnect()
    {
        Logger.Error("SocketTcp.OnDisConnect(),"+errorCode.GetType()+":"+errorCode.GetTypeCode()+"-"+errorCode.GetHashCode());
        // The constructor subscribes _shutDown, so by default a disconnect also closes and drops
        // the socket.
        if (this.onDisConnected != null)
        {
            this.onDisConnected();
        }
        // Cleared so that this method fires only once per lost connection.
        _lastConnectStatus = false;

        _disconnectFlag = true; //dialog
    }

    void Working()
    {
        // Loop order: pending shutdown or reset, then pending connect, then reading, returning
        // pooled sessions and sending, then sleeping. Because a reset stages a connect, it is
        // connected in the same pass.
        while (_isRunning)
        {
            //先处理关闭后在进行重连接
            this._processShutDown();
            this._processConnect();

            if (this.socket != null)
            {
                // With no live connection, queued sends are thrown away rather than kept for the
                // next connection.
                if (!this.socket.Connected)
                {
                    this._clearSendBuffer();
                    if (_lastConnectStatus)
                    {
                        this.OnDisConnect();
                    }
                    Thread.Sleep(receiveDelay);
                    continue;
                }
                else if(this.CheckReceive()!=-1)//message from socket
                {
                    // CheckReceive returns -1 only when the socket is not connected or disposed. A
                    // return of 0 still enters here, so at most 501 returned sessions (processTime
                    // 0 to 500) are pooled on each pass.
                    while (processTime<= 500 && returnList.Count > 0)
                    {
                        SessionData data=null;
                        lock(returnListKey)
                        {
                            // The Count test above is made without the lock, so it is checked
                            // again under the lock before the item is taken.
                            if (returnList.Count == 0) break;
                            data = returnList[0];
                            returnList.RemoveAt(0);
                        }
                        if (data != null)
                        {
                            ObjectPool.ReturnInstance(data);
                        }
                        processTime++;
                    }
                    processTime = 0;
                }
            }
            else
            {//socket error			
                this._clearSendBuffer();
                if (_lastConnectStatus)
                {
                    this.OnDisConnect();
                }
                Thread.Sleep(receiveDelay);
                continue;
            }

            // Sending runs after receiving on each pass. With one send in flight, later data waits
            // in the buffers.
            if (!_isSending)
            {
                this._sendDataFromBuffer();
            }
            Thread.Sleep(receiveDelay);
        }
    }

    //将业务层创建的SessionData返还给网络层从而保证只new一次，数据量多
    static object returnListKey = new object();
    /// <summary>
    /// Filled from other threads and drained by the worker, which returns each SessionData to
    /// ObjectPool.
    /// </summary>
    static List<SessionData> returnList = new List<SessionData>(0);
    public static void ReturnSessionDataToPool(SessionData data)
    {
        lock (returnListKey)
        {
            returnList.Add(data);
        }
    }
    public static bool CheckConnectFail()
    {
        // Returns true once for each raised flag and clears it, so a caller polling every frame
        // sees each event once.
        if (_connectFailFlag)
        {
            _connectFailFlag = !_connectFailFlag;
            return true;
        }
        return false;
    }

    public static bool CheckConnectError()
    {
        if (_connectErrorFlag)
        {
            _connectErrorFlag = !_connectErrorFlag;
            return true;
        }
        return false;
    }

    public static bool CheckDisconnect()
    {
        if (_disconnectFlag)
        {
            _disconnectFlag = !_disconnectFlag;
            return true;
        }
        return false;
    }

    //检查接受报文
    protected int CheckReceive()
    {
        // Reads exactly the bytes already available, so it never blocks. The returned count can be
        // 0 while still connected.
        if (!this.socket.Connected)
        {
            return -1;
        }
        int availableData = this.socket.Available;
        if (availableData > 0)
        {
            byte[] data = new byte[availableData];
            int size;
            try
            {
                size = this.socket.Receive(data, 0, availableData, SocketFlags.None, out this.errorCode);
            }
            catch (ObjectDisposedException objectDisposedException)
            {
                Logger.Error(objectDisposedException);
                return -1;
            }

            this.Receive(data, size);
        }
        // Returns the count that was available, not the count that Receive actually read.
        return availableData;
    }

    //发送数据
    void _sendDataFromBuffer()
    {
        byte[] data;
        lock (_sendDatakey)
        {
            // Only the first buffer is sent from. A later buffer starts sending once the first has
            // been emptied and recycled.
            DataBuffer buffer = this._getSendBuffer(ref _sendDataBuffer);
            if (buffer == null)
            {
                return;
            }
            int dataLength = this._getDataLength(buffer);
            data = new byte[dataLength];
            // Start > End means the data wraps. Example: Start 1048570 and End 4 copy 6 tail bytes
            // and then 4 head bytes, 10 in all.
            if (buffer.Start > buffer.End)
            {
                Buffer.BlockCopy(buffer.Buffer, buffer.Start, data, 0, BufferSize - buffer.Start);
                if (buffer.End > 0)
                {
                    Buffer.BlockCopy(buffer.Buffer, 0, data, BufferSize - buffer.Start, buffer.End);
                }
            }
            else
            {
                Buffer.BlockCopy(buffer.Buffer, buffer.Start, data, 0, dataLength);
            }
        }
        // Called outside the lock. A partial send leaves the rest in the buffer for the next pass.
        Send(data);
    }

    protected virtual void Receive(byte[] data, int len)
    {

    }

    //将需要发送的数据放到Buffer中，等待接收
    public void SendDataSave(byte[] data)
    {
        _dataToBuffer(ref _sendDataBuffer, data);
    }

    private void _dataToBuffer(ref List<DataBuffer> list, byte[] data, int dataOffset = 0)
    {
        lock (_sendDatakey)
        {
            // Returns null when both buffers exist and the last is full. The socket is then shut
            // down and the unwritten part of data is dropped.
            DataBuffer buffer = this._getWritableBuffer(ref list);
            if (buffer == null)
            {
                Logger.Error("Buffer count reach to maxmum! will shutdown socket!!");
                this.ShutDown();
                return;
            }

            int emptyLength = this._getBufferEmptySize(buffer);
            int dataLength = data.Length - dataOffset;
            // Fills only the room left in this buffer, and the recursion puts the rest into the
            // next one. The lock is re-entrant, so the nested call doesn't block.
            this._copyBuffer(ref buffer, data, dataOffset, Math.Min(emptyLength, dataLength));
            if (emptyLength < dataLength)
            {
                // The remainder starts at dataOffset + emptyLength, because exactly that many
                // bytes were written here.
                _dataToBuffer(ref list, data, dataOffset + emptyLength);
            }
        }
    }

    private void _copyBuffer(ref DataBuffer buffer, byte[] data, int dataOffset, int length)
    {
        // When Start > End the free space is one block from End to Start-1, so a single copy fits.
        // Otherwise it may run to the end of the array and wrap to index 0.
        if (buffer.Start > buffer.End)
        {
            Buffer.BlockCopy(data, dataOffset, buffer.Buffer, buffer.End, length);
        }
        else
        {
            int tailLength = BufferSize - buffer.End;
            Buffer.BlockCopy(data, dataOffset, buffer.Buffer, buffer.End, Math.Min(tailLength, length));
            if (length > tailLength)
            {
                Buffer.BlockCopy(data, dataOffset + Math.Min(tailLength, length), buffer.Buffer, 0, length - tailLength);
            }
        }
        // Callers never pass more than the empty size, so End can't pass Start.
        buffer.End += length;
        buffer.End = buffer.End % BufferSize;
    }

    //获取发送数据的缓冲
    private DataBuffer _getSendBuffer(ref List<DataBuffer> list)
    {
        if (list.Count <= 0)
        {
            return null;
        }
        // An empty first buffer counts as nothing to send, even if a later buffer holds data.
        int size = this._getDataLength(list[0]);
        if (size <= 0)
        {
            return null;
        }
        return list[0];
    }

    //获取可写的缓冲区，同时room缩水
    private DataBuffer _getWritableBuffer(ref List<DataBuffer> list)
    {
        lock (_sendDatakey)
        {
            // A new buffer is added only when the list is empty or the last one is full, and never
            // past MaxBufferCount.
            if (list.Count <= 0)
            {
                list.Add(this._getFreeBuffer());
            }
            else if (_getBufferEmptySize(list[list.Count - 1]) <= 0)
            {
                if (list.Count < MaxBufferCount)
                {
                    list.Add(this._getFreeBuffer());
                }
                else
                {
                    return null;//buffer count reach max buffer count. shut down socket
                }
            }
            return list[list.Count - 1];
        }
    }

    //获取一块buffer,重复新建一块buffer，写在线程中
    private DataBuffer _getFreeBuffer()
    {
        // Recycled buffers are reused before a new 1 MiB array is allocated.
        if (_freeDataBuffer.Count > 0)
        {
            DataBuffer buffer = _freeDataBuffer[this._freeDataBuffer.Count - 1];
            _freeDataBuffer.RemoveAt(this._freeDataBuffer.Count - 1);
            return buffer;
        }
        else
        {
            Logger.Info("A new buffer created!! now buffer size:" + (_sendDataBuffer.Count + 1));
            return new DataBuffer(BufferSize);
        }
    }

    //获取剩余buffer长度
    private int _getBufferEmptySize(DataBuffer buffer)
    {
        // Free bytes equal Start - End - 1, wrapped into range. Example: Start 0 and End 0 give
        // 1048575 free and 0 used. Start 10 and End 5 give 4 free.
        int length = buffer.Start - buffer.End - 1;
        if (length < 0)
        {
            length += BufferSize;
        }
        return length;
    }

    //获取剩余的长度
    private int _getDataLength(DataBuffer buffer)
    {
        // Used bytes are the capacity minus one reserved slot, minus the free bytes.
        return (BufferSize - 1) - this._getBufferEmptySize(buffer);
    }

    private void _clearSendBuffer()
    {
        // Walks backwards so removing a buffer doesn't shift ones not yet visited. All but the
        // first end up in the free list.
        for (int i = _sendDataBuffer.Count - 1; i >= 0; --i)
        {
            lock (_sendDatakey)
            {
                this._sendDataBuffer[i].Start = 0;
                this._sendDataBuffer[i].End = 0;
            }
            this._checkBufferRecycle(this._sendDataBuffer[i]);
        }
    }

    private void _checkBufferRecycle(DataBuffer buffer)
    {
        lock (_sendDatakey)
        {
            // At least one buffer stays in the send list, even when it is empty.
            if (buffer.Start == buffer.End && _sendDataBuffer.Count > 1)
            {
                DataBuffer freeBuffer = buffer;
                freeBuffer.Start = 0;
                freeBuffer.End = 0;
                _sendDataBuffer.Remove(buffer);
                _freeDataBuffer.Add(freeBuffer);
            }
        }
    }


    //实际做数据发送的地方
    public void Send(byte[] data)
    {
        try
        {
            // Called from the worker thread with bytes copied out of the ring buffer. Nothing is
            // sent while disconnected, and the queued data is discarded.
            if (!this.socket.Connected)
            {
                this._clearSendBuffer();
                if (this._lastConnectStatus)
                {
                    this.OnDisConnect();
                }
            }
            else
            {
                // The flag is raised before BeginSend so the worker can't start a second send
                // before the callback runs.
                _isSending = true;
                this.socket.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(this._sendCallBack), this.socket);
            }
        }
        catch (ObjectDisposedException objectDisposedException)
        {
            Logger.Error(objectDisposedException);
        }
        catch (System.Net.Sockets.SocketException socketException)
        {
            Logger.Error(socketException);
        }
    }

    //发送数据后的回调  逻辑层
    public void _sendCallBack(IAsyncResult result)
    {
        int sendLength = 0;
        try
        {
            Socket sk = (Socket)result.AsyncState;
            sendLength = sk.EndSend(result);
        }
        catch (Exception e)
        {
            Logger.Error(e);
        }
        lock (_sendDatakey)
        {
            // The sent bytes came from the first buffer, so that is the buffer whose Start moves
            // forward.
            DataBuffer sendBuffer = this._getSendBuffer(ref this._sendDataBuffer);
            if (sendLength > 0 && sendBuffer != null)
            {
                // Moves Start past only the bytes actually sent, wrapping at BufferSize. Any bytes
                // left over are sent on a later pass.
                sendBuffer.Start += sendLength;
                sendBuffer.Start %= SocketTcp.BufferSize;
                this._checkBufferRecycle(sendBuffer);
            }
            else if (sendLength <= 0)
            {
                Logger.Error("SocketTcp._sendDataFromBuffer(),sendLen=" + sendLength);
            }
        }
        _isSending = false;
    }

    //Connect
    public bool Connected(bool really = false)
    {
        if (this.socket == null)
        {
            return false;
        }
        if (this.socket.Connected)
        {
            if (really)
            {
                try
                {
                    // Poll with SelectRead is true when data is waiting or the peer has closed. If
                    // nothing can then be read, the connection is treated as closed. Any bytes
                    // that are read go to Receive on the calling thread.
                    if (this.socket.Poll(100, SelectMode.SelectRead) && this.CheckReceive() < 1)
                    {
                        Logger.Info("SocketTcp.Connected,socket.Poll: really="+really);
                        return false;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    return false;
                }

            }
            return true;
        }
        return false;
    }

    void _processShutDown()
    {
        // A pending reset takes priority and also cancels a pending shutdown, since a reset shuts
        // down anyway.
        if (_needReset)
        {
            _needReset = false;
            _needShutDown = false;

            _reset();
        }
        else if (_needShutDown)
        {
            _needShutDown = false;

            _shutDown();
        }
    }

    public virtual void Reset()
    {
        _needReset = true;
    }

    void _reset()
    {
        // Connect() reuses the host and port stored by the last connect, and the worker connects
        // on the same pass.
        _shutDown();
        Connect();
    }

    public virtual void ShutDown()
    {
        _needShutDown = true;
    }

    void _shutDown()
    {
        Logger.Info("SocketTcp.ShutDown()"+host+":"+port);
        // Shutdown is called only on a connected socket, but Close and the null assignment always
        // happen, so the next connect builds a fresh socket.
        if (this.socket != null)
        {
            try
            {
                if (this.socket.Connected)
                {
                    this.socket.Shutdown(SocketShutdown.Both);
                }
            }
            catch (System.Net.Sockets.SocketException e)
            {
                Logger.Error(e);
            }

            this.socket.Close();
            this.socket = null;
        }
        // Resets the send buffers and error state for the next connection.
        this.Init();
    }

    public virtual void Connect()
    {
        // Does nothing until an address has been stored by an earlier connect or SetAddress.
        if (this.host != null && this.port > 0)
        {
            this.Connect(this.host, this.port);
        }
    }

    public virtual void Clear()
    {
        Logger.Info("SocketTcp.Clear()----------");
        // Removes all event handlers, including the shutdown and error handlers the constructor
        // attached, and closes the socket without clearing the send buffers.
        currentError = null;
        onConnectedSuccess = null;
        onDisConnected = null;
        onConnectError = null;
        if (this.socket != null)
        {
            this.socket.Close();
            this.socket = null;
        }
    }
}
