/*
 * Holds one request or reply: header fields, callbacks and raw message bytes. init resets the
 * request fields and drops old bytes, initMsg attaches received bytes, and getData decodes them
 * with protobuf-net on demand. The decoded object is cached for repeat calls with the same type.
 */
using System;
using System.IO;
using ProtoBuf;
using UnityEngine;

public class SessionData
{
    public int seq;
    public int cmd;
    public byte type;
    public byte option;
    public short reserve;
    public string modulName;
    public object cbParam;
    public SessionCallBack callBack;
    public SessionCallBack errorcallBack;

    private byte[] _msg;
    private object _data;

    public void init(int seq, int cmd, SessionCallBack callBack, object cbParam, string modulName, SessionCallBack errorcallBack)
    {
        this.seq = seq;
        this.cmd = cmd;
        this.callBack = callBack;
        this.cbParam = cbParam;
        this.modulName = modulName;
        this.errorcallBack = errorcallBack;
        _msg = null;
        _data = null;
    }

    public void initMsg(byte[] bytes, int size, byte type, byte option, short reserve)
    {
        _msg = bytes;
        _data = null;
        this.type = type;
        this.option = option;
        this.reserve = reserve;
    }

    public T getData<T>()
    {
        return (T)getData(typeof(T));
    }

    public object getData(Type type)
    {
        // The cache hits only for the exact same type. Asking for another type decodes again and
        // replaces the cached object.
        if (_data != null && _data.GetType() == type)
        {
            return _data;
        }
        try
        {
            // Missing bytes decode as an empty message. A decode failure is logged with the cmd
            // and returns null.
            _data = Serializer.NonGeneric.Deserialize(type, new MemoryStream(_msg ?? new byte[0]));
        }
        catch (Exception e)
        {
            Debug.LogError("SessionData.getData(" + type.Name + ") cmd=" + cmd + ": " + e.Message);
            _data = null;
        }
        return _data;
    }
}
