// Stand-in for the game's server: sign-in and the player's own data (1001 1005 2014 2031 2000 2001 2002 2004 2016).
using System;
using MsgClass;
using NorneDor;

namespace GameServer
{
    static class PlayerHandlers
    {
        // 1001: the account of req.playerID (new: starting values); a name sent with it is the first name (ServerEventMgr._loginWithName).
        [Command(CToSEventCode.S_Login)]
        public static void Login(Session s, Packet p)
        {
            Req_Login req = p.Read<Req_Login>();
            if (s.Server.Maintenance)
            {
                s.Error(p, GameServer.InMaintenance);
                return;
            }
            Account a = s.Server.SignIn(req.playerID);
            if (s.Server.NameAtLogin && a.Name == "" && string.IsNullOrEmpty(req.playerName))
            {
                s.Error(p, GameServer.NameRequired);
                return;
            }
            if (!string.IsNullOrEmpty(req.playerName) && a.Name == "")
            {
                int error = a.NameError(req.playerName, s.Server);
                if (error != 0)
                {
                    s.Error(p, error);
                    return;
                }
                a.Name = req.playerName;
                a.Progress = Math.Max(a.Progress, (int)WarsProgress.NameSet);
            }
            if (a.Session != null && a.Session != s)
            {
                a.Session.Error(new Packet { Cmd = p.Cmd }, ServerErrorCode.ErrLoginAtOtherPlace);
                a.Session.Close();
            }
            if (s.Account != null && s.Account != a) s.Account.Session = null;
            s.Account = a;
            a.Session = s;
            s.Answer(p, new Ans_Login
            {
                ret = 0,
                retMsg = "",
                time = Account.Now(),
                playerName = a.Name,
                progress = a.Progress,
                timeOffset = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalHours,
            });
            a.LoggedIn();
            ActivityHandlers.PushActInfo(s);
            OfficerHandlers.PushOfficerInfo(s);
            TeamHandlers.PushTeam(a);
        }

        // 1005 (sent by SettingPanel before it disconnects): the session no longer speaks for the account.
        [Command(CToSEventCode.S_Logout)]
        public static void Logout(Session s, Packet p)
        {
            s.Account.Session = null;
            s.Account = null;
        }

        // 2014: the answer shows the connection is alive (no body is read).
        [Command(CToSEventCode.S_HeartBeatData)]
        public static void HeartBeat(Session s, Packet p)
        {
            s.Answer(p, new Req_HeartBeatData());
        }

        // 2031: server time in seconds (TimeSystem._receiveSyncTime).
        [Command(CToSEventCode.S_SyncTime)]
        public static void SyncTime(Session s, Packet p)
        {
            s.Answer(p, new Ans_SyncTime { time = Account.Now() });
        }

        // 2000: the first name is free and sets progress NameSet; a rename (ChangeNamePanel) costs gold. The answer carries the new name.
        [Command(CToSEventCode.S_UpdatePlayerName)]
        public static void UpdatePlayerName(Session s, Packet p)
        {
            Req_UpdatePlayerName req = p.Read<Req_UpdatePlayerName>();
            Account a = s.Account;
            bool rename = a.Name != "";
            int error = a.NameError(req.playerName, s.Server);
            if (error == 0 && rename && a.GoldMoney < Account.RenameGold) error = Session.Code(ServerErrorCode.ErrPlayerGoldMoneyNotEnough);
            if (error != 0)
            {
                s.Error(p, error);
                return;
            }
            if (rename) a.Change(GoodsType.GOLD_MONEY, -Account.RenameGold);
            a.Name = req.playerName;
            s.Answer(p, new Req_UpdatePlayerName { playerName = a.Name });
            if (a.Progress < (int)WarsProgress.NameSet) a.SetProgress((int)WarsProgress.NameSet);
        }

        // 2001: ServerEventMgr._receivePlayerWarsInfo copies these into Wars_Values.p_data.
        [Command(CToSEventCode.S_GetPlayerWarsInfo)]
        public static void GetPlayerWarsInfo(Session s, Packet p)
        {
            Account a = s.Account;
            Ans_GetPlayerWarsInfo ans = new Ans_GetPlayerWarsInfo
            {
                level = a.Level,
                exp = a.Exp,
                normalMoney = a.NormalMoney,
                goldMoney = a.GoldMoney,
                medal = a.Medal,
                rexp = a.GoldExp,
                fuel = a.Fuel,
                lastRecoverFuelTime = a.LastRecoverFuelTime,
                activeDocks = a.ActiveDocks,
                progress = a.Progress,
                createTime = a.CreateTime,
                premium = a.VipEnd,
                win = a.Wins,
                loss = a.Losses,
                equal = a.Ties,
                shipSunk = a.ShipsSunk,
                beSunked = a.TimesSunk,
                speaker = a.Speakers,
            };
            ans.completedMissionIDs.AddRange(a.CompletedMissions);
            s.Answer(p, ans);
        }

        // 2002: level and exp of every nation (indexes of PlayerData.p_nationData).
        [Command(CToSEventCode.S_GetPlayerNationInfo)]
        public static void GetPlayerNationInfo(Session s, Packet p)
        {
            Ans_GetPlayerNationInfo ans = new Ans_GetPlayerNationInfo();
            for (int i = 0; i < Account.Nations; i++)
            {
                ans.nationInfos.Add(new PlayerNationInfo { nationID = i, level = s.Account.NationLevel[i], exp = s.Account.NationExp[i] });
            }
            s.Answer(p, ans);
        }

        // 2004: the guide's progress (GuidePlayManager, MainMenuPanel) is kept and sent back.
        [Command(CToSEventCode.S_UpdatePlayerProgress)]
        public static void UpdatePlayerProgress(Session s, Packet p)
        {
            s.Account.Progress = p.Read<Req_UpdatePlayerProgress>().targetProgress;
            s.Answer(p, new Ans_UpdatePlayerProgress { progress = s.Account.Progress });
        }

        // 2016: unread mails.
        [Command(CToSEventCode.S_MailsCount)]
        public static void MailsCount(Session s, Packet p)
        {
            s.Answer(p, new Ans_MailsCount { total = s.Account.UnreadMails });
        }
    }
}
