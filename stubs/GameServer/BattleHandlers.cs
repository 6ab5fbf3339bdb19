// Stand-in for the game's server: matchmaking, the battle and the sweep of a cleared mission (2400-2430); the battle itself is Battle.
using System;
using System.Collections.Generic;
using System.Linq;
using MsgClass;
using NorneDor;

namespace GameServer
{
    static class BattleHandlers
    {
        // 2400: into a battle (Battle.Enter checks it); the answer is the expected wait, then 2401 comes when the battle starts.
        [Command(CToSEventCode.S_EnterBattle)]
        public static void EnterBattle(Session s, Packet p)
        {
            int error = Battle.Enter(s.Server, s.Account, p.Read<Req_EnterBattle>(), out Battle battle);
            if (error != 0)
            {
                s.Error(p, error);
                return;
            }
            s.Answer(p, new Ans_EnterBattle { waitTime = battle.WaitSeconds, waitPlayerNum = battle.Seats.Count(x => x.Account != null) });
            battle.StartIfMatched();
        }

        // 2402: out of the queue or the battle; the answer names the player who left.
        [Command(CToSEventCode.S_LeaveBattle)]
        public static void LeaveBattle(Session s, Packet p)
        {
            Battle battle = s.Account.Battle;
            if (battle == null)
            {
                s.Error(p, ServerErrorCode.ErrBattleLeaveFiledNotMember);
                return;
            }
            s.Answer(p, new Ans_LeaveBattle { playerID = s.Account.PlayerId });
            battle.Leave(s.Account);
        }

        // 2403: the battle scene is loaded; every ship comes as 2404.
        [Command(CToSEventCode.S_BattleReady)]
        public static void BattleReady(Session s, Packet p)
        {
            if (InBattle(s, p)) s.Account.Battle.Ready(s.Account.Seat);
        }

        // 2405: the client has built a ship it was sent; nothing is answered.
        [Command(CToSEventCode.S_ReceiveOtherInfoOk)]
        public static void ReceiveOtherInfoOk(Session s, Packet p) { }

        // 2406: the player's ship's position and steering, passed on to the other players.
        [Command(CToSEventCode.S_SyncPlayerInfo)]
        public static void SyncPlayerInfo(Session s, Packet p)
        {
            Req_SyncPlayerInfo req = p.Read<Req_SyncPlayerInfo>();
            if (InBattle(s, p) && req.syncSeatID == s.Account.Seat.SeatId) s.Account.Battle.Sync(s.Account.Seat, req.syncInfo);
        }

        // 2407: a shot; every player in the battle gets it as 2407.
        [Command(CToSEventCode.S_PlayerFireGun)]
        public static void PlayerFireGun(Session s, Packet p)
        {
            Req_PlayerFireGun req = p.Read<Req_PlayerFireGun>();
            if (!InBattle(s, p)) return;
            int error = req.shooterSeatID != s.Account.Seat.SeatId ? Session.Code(ServerErrorCode.ErrBattleFireGunNotFound)
                : s.Account.Battle.Fire(s.Account.Seat, req.gunSetID, req.barrelID, req.firePos);
            if (error != 0) s.Error(p, error);
        }

        // 2408: a shell that hit a ship; the new HP go to every player as 2408.
        [Command(CToSEventCode.S_ConfirmHit)]
        public static void ConfirmHit(Session s, Packet p)
        {
            Req_ConfirmHit req = p.Read<Req_ConfirmHit>();
            if (!InBattle(s, p)) return;
            int error = s.Account.Battle.Hit(req.shooterSeatID, req.targetSeatID, req.hitPart, req.hitID);
            if (error != 0) s.Error(p, error);
        }

        // 2411: the mission goes on to its next stage, or ends.
        [Command(CToSEventCode.S_ConfirmNextStage)]
        public static void ConfirmNextStage(Session s, Packet p)
        {
            if (InBattle(s, p)) s.Account.Battle.NextStage(p.Read<Req_ConfirmNextStage>().isNextStage == 1);
        }

        // 2415: the ammunition of some gun sets; the answer is the request.
        [Command(CToSEventCode.S_ChangeAmmoSet)]
        public static void ChangeAmmoSet(Session s, Packet p)
        {
            Req_ChangeAmmoSet req = p.Read<Req_ChangeAmmoSet>();
            if (!InBattle(s, p)) return;
            int error = s.Account.Battle.ChangeAmmo(s.Account.Seat, req.gunSetID, req.ammoSetUsing);
            if (error != 0) s.Error(p, error);
            else s.Answer(p, req);
        }

        // 2430: a skill of the player's ship; every player is told.
        [Command(CToSEventCode.S_BattleSkill)]
        public static void UseSkill(Session s, Packet p)
        {
            Req_UseSkill req = p.Read<Req_UseSkill>();
            if (!InBattle(s, p)) return;
            int error = s.Account.Battle.UseSkill(s.Account.Seat, req.skillID);
            if (error != 0) s.Error(p, error);
        }

        // 2429: a command the player marked on the map (MinimapCommandPanel), passed on to the other players of its team.
        [Command((CToSEventCode)MyCmd.ANS_MINIMAP_COMMUNICATION)]
        public static void MinimapCommand(Session s, Packet p)
        {
            Req_MiniMapSignal req = p.Read<Req_MiniMapSignal>();
            if (InBattle(s, p)) s.Account.Battle.Signal(s.Account.Seat, req);
        }

        // 2417: when the battle's time runs out (server time, seconds).
        [Command(CToSEventCode.S_RefreshRemainTime)]
        public static void RefreshRemainTime(Session s, Packet p)
        {
            if (InBattle(s, p)) s.Answer(p, new Ans_RefreshRemainTime { endTime = s.Account.Battle.EndTime });
        }

        // 2427: two ships collided; each loses HP (Battle.Collide) and every player is told.
        [Command(CToSEventCode.S_Collide)]
        public static void Collide(Session s, Packet p)
        {
            Req_Collide req = p.Read<Req_Collide>();
            if (InBattle(s, p)) s.Account.Battle.Collide(req.shooterSeatID, req.targetSeatID);
        }

        // 2428: the client could not build the battle; the report is logged.
        [Command(CToSEventCode.S_BattleError)]
        public static void BattleError(Session s, Packet p)
        {
            Console.WriteLine("GameServer: player " + s.Account.PlayerId + " reports an error in battle " + (s.Account.Battle == null ? "-" : s.Account.Battle.Id.ToString()));
        }

        // 2424: a cleared mission swept sweepCount times: the tickets and fuel of each sweep are taken and each brings the mission's rewards.
        [Command(CToSEventCode.S_SweepMission)]
        public static void SweepMission(Session s, Packet p)
        {
            Req_SweepMission req = p.Read<Req_SweepMission>();
            Account a = s.Account;
            string[] m = Tables.Rows("WarsMissionCfg", req.missionID).FirstOrDefault();
            ServerErrorCode error = ServerErrorCode.Success;
            if (m == null || !a.CompletedMissions.Contains(req.missionID) || req.sweepCount < 1) error = ServerErrorCode.ErrBattleMissionCfgNotExist;
            else if (a.Ship(req.dockID) == null) error = ServerErrorCode.ErrPlayerDockHasNoShip;
            else if (a.Level < Tables.Int("WarsLvLimitCfg", (int)WarsLvLimitType.WipeOut, 1)) error = ServerErrorCode.ErrParameter;
            else if (a.ItemCount(Account.SweepTicket) < Cost(m, "TipSweepFare") * req.sweepCount) error = ServerErrorCode.ErrItemNotEnought;
            else if (a.Fuel < Cost(m, "TipFuel") * req.sweepCount) error = ServerErrorCode.ErrBattlePlayerFuelNotEnough;
            if (error != ServerErrorCode.Success)
            {
                s.Error(p, error);
                return;
            }
            List<PlayerGoodsInfo> changed = new List<PlayerGoodsInfo>();
            a.TakeItem(Account.SweepTicket, Cost(m, "TipSweepFare") * req.sweepCount, changed);
            a.PushGoods(changed, new List<GoodsInfo>());
            a.Change(GoodsType.FUEL, -Cost(m, "TipFuel") * req.sweepCount);
            Ans_SweepMission ans = new Ans_SweepMission();
            for (int i = 0; i < req.sweepCount; i++)
            {
                PerSweepMissionInfo sweep = new PerSweepMissionInfo { settleInfo = new SettleInfo() };
                Battle.MissionReward(a, req.missionID, sweep.settleInfo, sweep.dropGoodsInfos);
                Battle.Settle(a, sweep.settleInfo, a.Ship(req.dockID).shipClass);
                ans.sweepInfos.Add(sweep);
            }
            s.Answer(p, ans);
        }

        static int Cost(string[] mission, string column) { return int.Parse(Tables.Cell("WarsMissionCfg", mission, column)); }

        static bool InBattle(Session s, Packet p)
        {
            if (s.Account.Battle != null && s.Account.Battle.Started) return true;
            s.Error(p, ServerErrorCode.ErrBattleNotFound);
            return false;
        }
    }
}
