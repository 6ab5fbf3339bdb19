// Stand-in for the game's server: one client connection, the 16-byte big-endian frame of SocketClient (size, type, option, reserve, cmd, seq) and a protobuf body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;

namespace GameServer
{
    sealed class Packet
    {
        public int Cmd;
        public int Seq;
        public byte[] Body;

        public T Read<T>() { return Serializer.Deserialize<T>(new MemoryStream(Body)); }
    }

    sealed class Session
    {
        const int HeadLen = 16;
        const byte TypeRequest = 1, TypeAnswer = 2, TypeError = 3;

        public readonly GameServer Server;
        public Account Account;
        readonly TcpClient _client;
        readonly NetworkStream _stream;

        public Session(GameServer server, TcpClient client)
        {
            Server = server;
            _client = client;
            _stream = client.GetStream();
        }

        public void Start() { new Thread(ReadLoop) { IsBackground = true, Name = "GameServer session" }.Start(); }

        void ReadLoop()
        {
            try
            {
                byte[] head = new byte[HeadLen];
                while (ReadFully(head))
                {
                    int size = ReadInt(head, 0);
                    if (size < HeadLen) break;
                    Packet p = new Packet { Cmd = ReadInt(head, 8), Seq = ReadInt(head, 12), Body = new byte[size - HeadLen] };
                    if (!ReadFully(p.Body)) break;
                    if (head[4] == TypeRequest) Server.Dispatch(this, p);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            Close();
        }

        bool ReadFully(byte[] buffer)
        {
            for (int got = 0; got < buffer.Length; )
            {
                int n = _stream.Read(buffer, got, buffer.Length - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        static int ReadInt(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

        static void WriteInt(byte[] b, int at, int v)
        {
            for (int i = 0; i < 4; i++) b[at + i] = (byte)(v >> (24 - 8 * i));
        }

        /// <summary>The answer to a request: its cmd and seq, type 2.</summary>
        public void Answer(Packet request, object body) { Write(TypeAnswer, request.Cmd, request.Seq, body); }

        /// <summary>A message the server sends on its own: type 2, seq 0.</summary>
        public void Push(int cmd, object body) { Write(TypeAnswer, cmd, 0, body); }

        /// <summary>An error answer: type 3, body ErrorMes.</summary>
        public void Error(Packet request, int errorCode)
        {
            Write(TypeError, request.Cmd, request.Seq, new MsgClass.ErrorMes { errorCode = errorCode, errorMsg = "" });
        }

        public void Error(Packet request, ServerErrorCode errorCode) { Error(request, Code(errorCode)); }

        public static int Code(ServerErrorCode errorCode) { return Code(errorCode.ToString()); }

        /// <summary>The code of a ServerErrorCode named: the officers' last three share their enum values with guns' (ErrTransOfficerUseOfOwn is
        /// ErrPlayerGunNoExist, -103030), so these are sent by name.</summary>
        public static int Code(string name) { return Codes[name]; }

        // ServerErrorCode lists each group's codes after the group's base counting down (the client's literals: -102004 is the
        // 4th after ErrWarsBaseCode -102000, -101012 the 12th after ErrBaseCode); C# counts an enum up, so the codes are recounted.
        static readonly Dictionary<string, int> Codes = new Dictionary<string, int>();

        static Session()
        {
            int last = 1, code = 0;
            foreach (FieldInfo f in typeof(ServerErrorCode).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                int value = (int)f.GetValue(null);
                code = value == last + 1 ? code - 1 : value;
                last = value;
                Codes[f.Name] = code;
            }
        }

        void Write(byte type, int cmd, int seq, object body)
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(new byte[HeadLen], 0, HeadLen);
            Serializer.NonGeneric.Serialize(ms, body);
            byte[] frame = ms.ToArray();
            WriteInt(frame, 0, frame.Length);
            frame[4] = type;
            frame[5] = 2;
            WriteInt(frame, 8, cmd);
            WriteInt(frame, 12, seq);
            try
            {
                lock (_stream) _stream.Write(frame, 0, frame.Length);
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        public void Close()
        {
            Server.Closed(this);
            _client.Close();
        }
    }
}
