// Stand-in for the game's server: the TCP game server on 127.0.0.1, its accounts in memory and the table of commands it answers.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    delegate void Handler(Session session, Packet request);

    public sealed class GameServer
    {
        static readonly Dictionary<int, Handler> Handlers = new Dictionary<int, Handler>
        {
            { (int)CToSEventCode.S_Login, PlayerHandlers.Login },
            { (int)CToSEventCode.S_Logout, PlayerHandlers.Logout },
            { (int)CToSEventCode.S_HeartBeatData, PlayerHandlers.HeartBeat },
            { (int)CToSEventCode.S_SyncTime, PlayerHandlers.SyncTime },
            { (int)CToSEventCode.S_UpdatePlayerName, PlayerHandlers.UpdatePlayerName },
            { (int)CToSEventCode.S_GetPlayerWarsInfo, PlayerHandlers.GetPlayerWarsInfo },
            { (int)CToSEventCode.S_GetPlayerNationInfo, PlayerHandlers.GetPlayerNationInfo },
            { (int)CToSEventCode.S_UpdatePlayerProgress, PlayerHandlers.UpdatePlayerProgress },
            { (int)CToSEventCode.S_GetPlayerTeamInfo, PlayerHandlers.GetPlayerTeamInfo },
            { (int)CToSEventCode.S_ChangeShip, PlayerHandlers.ChangeShip },
            { (int)CToSEventCode.S_MailsCount, PlayerHandlers.MailsCount },
            { (int)CToSEventCode.S_GetPlayerTechInfo, ShipHandlers.GetPlayerTechInfo },
            { (int)CToSEventCode.S_UnLockClassType, ShipHandlers.UnLockClassType },
            { (int)CToSEventCode.S_GetPlayerShipInfo, ShipHandlers.GetPlayerShipInfo },
            { (int)CToSEventCode.S_GetPlayerShipDetail, ShipHandlers.GetPlayerShipDetail },
            { (int)CToSEventCode.S_CreateNewShip, ShipHandlers.CreateNewShip },
            { (int)CToSEventCode.S_GetPlayerAppearenceInfo, ShipHandlers.GetPlayerAppearanceInfo },
            { (int)CToSEventCode.S_PlayerInventory, StoreHandlers.PlayerInventory },
            { (int)CToSEventCode.S_GetProductBuyData, StoreHandlers.GetProductBuyData },
            { (int)CToSEventCode.S_GetPlayerDrawInfo, StoreHandlers.GetPlayerDrawInfo },
            { (int)CToSEventCode.S_GetPlayerActInfo, SocialHandlers.GetPlayerActInfo },
            { (int)CToSEventCode.S_GetAchieveList, SocialHandlers.AchieveList },
            { (int)CToSEventCode.S_JoinChatChannel, SocialHandlers.JoinChatChannel },
            { (int)CToSEventCode.S_GetChatBanInfo, SocialHandlers.ChatBanInfo },
        };

        readonly Dictionary<int, Account> _accounts = new Dictionary<int, Account>();
        readonly List<Session> _sessions = new List<Session>();
        TcpListener _listener;

        public int Port { get; private set; }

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

        public void Stop()
        {
            _listener.Stop();
            Session[] open;
            lock (_accounts) open = _sessions.ToArray();
            foreach (Session s in open) s.Close();
        }

        /// <summary>The account of a player id, or null if that player never signed in.</summary>
        public Account FindAccount(int playerId)
        {
            lock (_accounts) return _accounts.TryGetValue(playerId, out Account a) ? a : null;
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
