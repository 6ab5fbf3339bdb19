/*
 * Turns the raw byte stream from SocketTcp into framed packets and turns outgoing payloads into
 * framed bytes. Every frame starts with a 16-byte big-endian header: a total size, then type,
 * option, reserve, cmd and seq. Receive joins leftover bytes to new ones and parses the header
 * into the protected properties. It then passes each complete body to the DecodePacket hook and
 * feeds any surplus back into itself. Send stamps a rolling sequence number, builds the header
 * with AddHead and queues the frame through SendDataSave. When inSandbox is set, SecurityPolicy
 * takes the first bytes of each connection as a sandbox file before any framing.
 */
using System;
using System.Text;
using System.Net.Sockets;
using UnityEngine;

public class SocketClient : SocketTcp
{
    #region 变量
    /// <summary>
    /// The header fields are read and written in this order, and these widths add up to
    /// DATA_HEAD_LEN.
    /// </summary>
    private const int DATA_LEN = 4;
    private const int DATA_TYPE_LEN = 1;
    private const int DATA_OPTION_LEN = 1;
    private const int DATA_RESERVE_LEN = 2;
    private const int DATA_CMD_LEN = 4;
    private const int DATA_SEQ_LEN = 4;

    /// <summary>
    /// The total is 4+1+1+2+4+4 = 16 bytes, and every frame's size field counts these 16 bytes.
    /// </summary>
    private const int DATA_HEAD_LEN = DATA_LEN + DATA_TYPE_LEN + DATA_OPTION_LEN + DATA_RESERVE_LEN + DATA_CMD_LEN +
                                      DATA_SEQ_LEN;

    //是否为沙箱
    public bool inSandbox = false;
    /// <summary>
    /// Becomes true once the sandbox file has been seen on the current connection, and every
    /// Connect overload resets it to false.
    /// </summary>
    private bool hasSandbox = false;
    //沙箱文件为XML文件,实际大小为110字节,此处长度为110+UTE8CODE+'/0标记符+1
    public ushort sandboxFileLength = 111;

    /// <summary>
    /// Holds bytes not yet consumed, either an incomplete header, an incomplete body or a short
    /// sandbox file. Receive puts them in front of the next chunk.
    /// </summary>
    private byte[] tempData = null;
    /// <summary>
    /// Starts at 1 and is incremented before use, so the first frame carries seq 2.
    /// </summary>
    private int reqIdSeed = 1;
    //类型
    protected int size { get; private set; }
    protected byte type { get; private set; }
    protected byte option { get; private set; }
    protected short reserve { get; private set; }
    protected int cmd { get; private set; }
    protected int seq { get; private set; }
    #endregion

    #region Base
    /// <summary>
    /// Does nothing while already connected. Clearing hasSandbox makes the first bytes of the new
    /// connection be checked as a sandbox file again.
    /// </summary>
    public override void Connect()
    {
        if (Connected())
        {
            return;
        }

        if (inSandbox)
        {
            hasSandbox = false;
        }
        base.Connect();
    }
    public override void Connect(string host, int port)
    {
        if (Connected())
        {
            return;
        }

        if (inSandbox)
        {
            hasSandbox = false;
        }
        base.Connect(host, port);
    }

    public override void ConnectAsync(string host,int port, OnConnected onConnected,object requestState)
    {
        if(Connected())
        {
            return;
        }

        if (inSandbox)
        {
            hasSandbox = false;
        }
            
        base.ConnectAsync(host,port,onConnected,requestState);
    }
    public override void ShutDown()
    {
        base.ShutDown();
    }
    /// <summary>
    /// Called with each chunk read from the socket. It may recurse once for each extra frame packed
    /// into the same chunk, so one call can decode several packets.
    /// </summary>
    protected override void Receive(byte[] inData, int len)
    {
        byte[] allData;
        //temp数据拼接前面
        if (tempData != null)
        {
            allData = new byte[tempData.Length + len];

            // len must now count the stitched bytes, because every length check below works on len
            // rather than inData.Length.
            len = allData.Length;

            Buffer.BlockCopy(tempData, 0, allData, 0, tempData.Length);
            Buffer.BlockCopy(inData, 0, allData, tempData.Length, inData.Length);
            tempData = null;
        }
        else
        {
            allData = inData;
        }

        // While the sandbox file is still expected, SecurityPolicy consumes or buffers the bytes
        // and this call stops here.
        if (SecurityPolicy(allData, allData.Length)) {
            return;
        }

        // With fewer than 16 bytes the header can't be read, so the whole buffer is kept and
        // parsed again when more data arrives.
        if (len < DATA_HEAD_LEN)
        {
            tempData = allData;
            return;
        }

        var offset = 0;
        size = ReadInt32(allData, offset);
        offset += DATA_LEN;
        type = ReadByte(allData, offset);
        offset += DATA_TYPE_LEN;
        option = ReadByte(allData, offset);
        offset += DATA_OPTION_LEN;
        reserve = ReadInt16(allData, offset);

        offset += DATA_RESERVE_LEN;
        cmd = ReadInt32(allData, offset);
        offset += DATA_CMD_LEN;
        seq = ReadInt32(allData, offset);
        offset += DATA_SEQ_LEN;

        // A size smaller than the header can't frame any packet, so the buffer is dropped and the
        // connection is shut down.
        if (size < DATA_HEAD_LEN)
        {
            Logger.Error("SocketClient.Receive(),invalid packet size=" + size);
            tempData = null;
            ShutDown();
            return;
        }

        var dataLen = len - DATA_HEAD_LEN;
        byte[] allDataArr = null;

        var allMsgLen = size - DATA_HEAD_LEN;
        // The body is copied only when it is non-empty and fully present. A header-only frame
        // (size 16) reaches DecodePacket with null.
        if (allMsgLen > 0 && dataLen >= allMsgLen)
        {
            allDataArr = new byte[allMsgLen];
            Buffer.BlockCopy(allData, DATA_HEAD_LEN, allDataArr, 0, allDataArr.Length);
        }

        // Example: len 40 and size 30 give dataLen 24 and allMsgLen 14. That takes the third
        // branch, which decodes 14 bytes and re-feeds the last 10. With len 20 and the same size,
        // dataLen 4 < 14, so all 20 bytes are kept.
        if (dataLen == allMsgLen)
        {
            DecodePacket(allDataArr);
        }
        else if (dataLen < allMsgLen)
        {
            tempData = allData;
        }
        else if (dataLen > allMsgLen)
        {
            DecodePacket(allDataArr);
            // The surplus starts right after this frame's body and is treated as the start of the
            // next frame.
            var newData = new byte[len - DATA_HEAD_LEN - allMsgLen];
            Buffer.BlockCopy(allData, DATA_HEAD_LEN + allMsgLen, newData, 0, newData.Length);
            Receive(newData, newData.Length);
        }
    }

    #endregion

    #region 解析数据
    /// <summary>
    /// Reversing the bytes before BitConverter makes a little-endian machine read the field most
    /// significant byte first, which matches the order IntSaveToBytes writes.
    /// </summary>
    private UInt32 ReadUInt32(byte[] bs, int offset)
    {
        var temp = new byte[4];
        Buffer.BlockCopy(bs, offset, temp, 0, temp.Length);
        Array.Reverse(temp);
        return BitConverter.ToUInt32(temp, 0);
    }
    private int ReadInt32(byte[] bs, int offset)
    {
        var temp = new byte[4];
        Buffer.BlockCopy(bs, offset, temp, 0, temp.Length);
        Array.Reverse(temp);
        return BitConverter.ToInt32(temp, 0);
    }
    private UInt16 ReadUInt16(byte[] bs, int offset)
    {
        var temp = new byte[2];
        Buffer.BlockCopy(bs, offset, temp, 0, temp.Length);
        Array.Reverse(temp);
        return BitConverter.ToUInt16(temp, 0);
    }
    private Int16 ReadInt16(byte[] bs, int offset)
    {
        var temp = new byte[2];
        Buffer.BlockCopy(bs, offset, temp, 0, temp.Length);
        Array.Reverse(temp);
        return BitConverter.ToInt16(temp, 0);
    }
    private byte ReadByte(byte[] bs, int offset)
    {
        var temp = new byte[1];
        Buffer.BlockCopy(bs, offset, temp, 0, temp.Length);
        return temp[0];
    }

    private sbyte ReadSByte(byte[] bs, int offset)
    {
        var temp = new sbyte[1];
        Buffer.BlockCopy(bs, offset, temp, 0, temp.Length);
        return temp[0];
    }

    /// <summary>
    /// Override point for handling one body. The header of the same packet is available through
    /// size, type, option, reserve, cmd and seq.
    /// </summary>
    protected virtual void DecodePacket(byte[] dataArr)
    {
    }
    #endregion

    #region 发送数据
    public bool SendSimple(byte[] data,byte type,byte option,short reserve, int cmd)
    {
        if (Connected())
        {
            Send(data,type,option,reserve,cmd);
            return true;
        }
        return false;
    }
    /// <summary>
    /// The frame is queued, not sent at once, and the returned seq identifies the request. After
    /// 500 the seed wraps to 1, so seq values run 2 to 500, then 1, 2 and so on.
    /// </summary>
    public int Send(byte[] data,byte type,byte option,short reserve, int cmd)
    {
        reqIdSeed++;
        if (reqIdSeed > 500)
        {
            reqIdSeed = 1;
        }
        var dataWithHead = AddHead(data,type, option,reserve, cmd,reqIdSeed);
        SendDataSave(dataWithHead);

        return reqIdSeed;
    }
    protected byte[] AddHead(byte[] data, byte type, byte option, short reserve, int cmd,int seq)
    {
        // A null payload gives a header-only frame. The size field holds payload length plus 16,
        // so a 10-byte payload is announced as 26.
        var msgLen = data != null ? data.Length : 0;

        var byteArr = new Byte[msgLen + DATA_HEAD_LEN];//16headdata

        uint offset = 0;
        IntSaveToBytes(byteArr, offset, msgLen + DATA_HEAD_LEN, DATA_LEN);
        offset += DATA_LEN;
        ByteSaveToBytes(byteArr, offset, type, DATA_TYPE_LEN);
        offset += DATA_TYPE_LEN;
        ByteSaveToBytes(byteArr, offset, option, DATA_OPTION_LEN);
        offset += DATA_OPTION_LEN;
        ShortSaveToBytes(byteArr, offset, reserve, DATA_RESERVE_LEN);
        offset += DATA_RESERVE_LEN;
        IntSaveToBytes(byteArr, offset, cmd, DATA_CMD_LEN);
        offset += DATA_CMD_LEN;
        IntSaveToBytes(byteArr, offset, seq, DATA_SEQ_LEN);

        if (data != null)
        {
            Buffer.BlockCopy(data,0,byteArr, DATA_HEAD_LEN,msgLen);
        }
            
        return byteArr;
    }

    /// <summary>
    /// Writes the lowest byteNum bytes of data, most significant first. For byteNum 4 the shifts
    /// are 24, 16, 8 and 0.
    /// </summary>
    private static void IntSaveToBytes(byte[] bs, uint offset, int data, int byteNum)
    {
        for (int i = 0; i < byteNum; i++)
        {
            bs[offset + i] = (byte)(data >> (byteNum - i - 1) * 8);
        }
    }

    private static void UIntSaveToBytes(byte[] bs, uint offset, uint data, int byteNum)
    {
        for (int i = 0; i < byteNum; i++)
        {
            bs[offset + i] = (byte)(data >> (byteNum - i - 1) * 8);
        }
    }
    /// <summary>
    /// The short is widened to int, but only shifts 8 and 0 are used, so sign extension never
    /// reaches the stored bytes.
    /// </summary>
    private static void ShortSaveToBytes(byte[] bs, uint offset, Int16 data, int byteNum)
    {
        for (int i = 0; i < byteNum; i++)
        {
            bs[offset + i] = (byte)(data >> (byteNum - i - 1) * 8);
        }
    }

    /// <summary>
    /// Writes the same byte byteNum times. Every call here passes 1.
    /// </summary>
    private static void ByteSaveToBytes(byte[] bs, uint offset, byte data, int byteNum)
    {
        for (uint i = 0; i < byteNum; i++)
        {
            bs[offset + i] = data;
        }
    }
    #endregion

    #region 敏感数据,例如沙箱文件
    /// <summary>
    /// Returns true whenever it has taken the bytes, and Receive must then stop. It returns false
    /// outside sandbox mode or once the file has been seen.
    /// </summary>
    protected bool SecurityPolicy(byte[] allData, int len)
    {
        if (!inSandbox)
        {
            return false;
        }
        if (hasSandbox)
        {
            return false;
        }

        if (len < sandboxFileLength)
        {
            tempData = allData;
        }
        else
        {
            // The whole buffer is searched, not just the first sandboxFileLength bytes. Without a
            // match hasSandbox stays false, so the next data is checked as a sandbox file again.
            string str = Encoding.ASCII.GetString(allData);
            if (str.IndexOf("<?xml version='1.0'?>") > -1)
            {
                hasSandbox = true;
            }
            else
            {
                Logger.Fatal("SocketClient.SecurityPolicy(),沙箱文件错误.");
            }

            // Bytes after the sandbox file are ordinary frames and go back through Receive.
            if (len > sandboxFileLength)
            {
                var tempArr = new byte[len - sandboxFileLength];
                Buffer.BlockCopy(allData, sandboxFileLength, tempArr, 0, tempArr.Length);
                Receive(tempArr, tempArr.Length);
            }

        }
        return true;
    }
    #endregion

    /// <summary>
    /// Drops partial frame bytes so they aren't joined onto data from a later connection.
    /// </summary>
    public override void Clear()
    {
        tempData = null;
        base.Clear();
    }
}
