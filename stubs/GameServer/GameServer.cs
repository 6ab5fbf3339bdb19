// Stand-in for the game's server: the TCP game server on 127.0.0.1, its accounts in memory and the table of commands it answers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    delegate void Handler(Session session, Packet request);

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    sealed class CommandAttribute : Attribute
    {
        public readonly CToSEventCode Cmd;
        public CommandAttribute(CToSEventCode cmd) { Cmd = cmd; }
    }

    public sealed class GameServer
    {
        // Each handler is a static method of the handler classes marked with the command it answers.
        static readonly Dictionary<int, Handler> Handlers = typeof(GameServer).Assembly.GetTypes()
            .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .SelectMany(m => m.GetCustomAttributes<CommandAttribute>().Select(c => new { c.Cmd, m }))
            .ToDictionary(x => (int)x.Cmd, x => (Handler)Delegate.CreateDelegate(typeof(Handler), x.m));

        readonly Dictionary<int, Account> _accounts = new Dictionary<int, Account>();
        readonly List<Session> _sessions = new List<Session>();
        internal readonly List<Battle> Battles = new List<Battle>();
        /// <summary>Held while a request is handled; a battle's clock takes it too.</summary>
        internal object Lock { get { return _accounts; } }
        TcpListener _listener;

        public int Port { get; private set; }
        /// <summary>Settings: a nameless account must send its name with the login; the server is down for maintenance.</summary>
        public bool NameAtLogin, Maintenance;
        /// <summary>Setting: the gift codes the server accepts and the gold each gives.</summary>
        public readonly Dictionary<string, int> GiftCodes = new Dictionary<string, int>();

        public const int NameRequired = -101103, InMaintenance = -101012; // the codes the client's login error flow knows

        public GameServer() { }

        /// <summary>Listens on 127.0.0.1:port (0 = any free port) and returns the port bound.</summary>
        public int Start(int port = 0)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" }.Start();
            return Port;
        }

        /// <summary>Goes down for maintenance: every session is closed and logins are refused until it is over.</summary>
        public void BeginMaintenance()
        {
            Maintenance = true;
            CloseSessions();
        }

        /// <summary>Drops every connection (a network cut): the clients reconnect.</summary>
        public void CloseSessions()
        {
            Session[] open;
            lock (_accounts) open = _sessions.ToArray();
            foreach (Session s in open) s.Close();
        }

        public void Stop()
        {
            _listener.Stop();
            Session[] open;
            lock (_accounts)
            {
                open = _sessions.ToArray();
                foreach (Battle b in Battles) b.Dispose();
            }
            foreach (Session s in open) s.Close();
        }

        /// <summary>The account of a player id, or null if that player never signed in.</summary>
        public Account FindAccount(int playerId)
        {
            lock (_accounts) return _accounts.TryGetValue(playerId, out Account a) ? a : null;
        }

        /// <summary>Changes a player's account from outside (the web server), as a handler would.</summary>
        public void Update(int playerId, Action<Account> change)
        {
            lock (_accounts) if (_accounts.TryGetValue(playerId, out Account a)) change(a);
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    Session session = new Session(this, _listener.AcceptTcpClient());
                    lock (_accounts) _sessions.Add(session);
                    session.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        internal void Dispatch(Session session, Packet request)
        {
            lock (_accounts)
            {
                if (!Handlers.TryGetValue(request.Cmd, out Handler handler))
                {
                    Console.WriteLine("GameServer: no handler for command " + request.Cmd);
                    session.Error(request, ServerErrorCode.ErrGameCmdClass);
                }
                else if (session.Account == null && request.Cmd != (int)CToSEventCode.S_Login)
                {
                    session.Error(request, ServerErrorCode.ErrNotLogin);
                }
                else
                {
                    try
                    {
                        handler(session, request);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("GameServer: command " + request.Cmd + " failed: " + e.Message);
                        session.Error(request, ServerErrorCode.ErrParameter);
                    }
                }
            }
        }

        /// <summary>The account of playerId, made with the starting values if it is new.</summary>
        internal Account SignIn(int playerId)
        {
            if (!_accounts.TryGetValue(playerId, out Account a))
            {
                a = new Account(playerId);
                _accounts.Add(playerId, a);
            }
            return a;
        }

        /// <summary>Every account (the caller holds the server's lock, as the handlers do).</summary>
        internal IEnumerable<Account> Accounts { get { return _accounts.Values; } }

        internal bool NameTaken(string name, Account except)
        {
            foreach (Account a in _accounts.Values)
            {
                if (a != except && a.Name == name) return true;
            }
            return false;
        }

        internal void Closed(Session session)
        {
            lock (_accounts)
            {
                _sessions.Remove(session);
                if (session.Account != null && session.Account.Session == session) session.Account.Session = null;
            }
        }
    }
}
