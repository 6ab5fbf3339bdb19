// Stand-in for the game's server: the officers a hit kills (2420) and the players' ships that come back after sinking (2419) in a battle not won by sinking every enemy.
using System;
using System.Collections.Generic;
using System.Linq;
using MsgClass;

namespace GameServer
{
    public sealed partial class Seat
    {
        public int RespawnAt;                           // server time the sunk ship comes back; 0: it does not
        public PositionInfo Spawn;
        public readonly List<int> DeadOfficers = new List<int>();   // data ids of its officers killed, alive again when it comes back
    }

    public sealed partial class Battle
    {
        public const int RespawnSeconds = 5;            // Wars_ObjectData.respawnTime, for a ship whose data sets none
        const int SinkAll = 1;                          // WarsWinConditionCfg ConditionType

        /// <summary>The full HP of a ship's parts: deck front, middle, rear, then the belt of each side, its armor times ArmorHP.</summary>
        static IEnumerable<int> FullParts(Seat s)
        {
            PlayerShipInfo p = s.Ship;
            return new[] { p.deckArmorF, p.deckArmorM, p.deckArmorR, p.beltArmorF, p.beltArmorM, p.beltArmorR, p.beltArmorF, p.beltArmorM, p.beltArmorR }.Select(a => a * s.ArmorHp);
        }

        static PositionInfo Copy(PositionInfo p) { return new PositionInfo { posX = p.posX, posY = p.posY, posZ = p.posZ, rotY = p.rotY }; }

        /// <summary>Whether sunk players come back: the battle's win conditions (a mission's WinConIDList, a map's WinCondition) do not ask to sink every enemy.</summary>
        bool Respawns()
        {
            string ids = Type == Mission ? Cell(Tables.Rows("WarsMissionCfg", MissionId).First(), "WinConIDList")
                : Tables.Cell("WarsMultiPvpCfg", Tables.Rows("WarsMultiPvpCfg", SceneId).First(), "WinCondition");
            return Tables.Ints(ids).All(id => Tables.Cell("WarsWinConditionCfg", Tables.Rows("WarsWinConditionCfg", id).First(), "ConditionType") != SinkAll.ToString());
        }

        /// <summary>For 2409: when a player's ship just sunk comes back (its ship's respawnTime from now), or 0.</summary>
        int RespawnAt(Seat wreck)
        {
            wreck.RespawnAt = wreck.Account != null && Respawns() ? Account.Now() + ((int?)ShipData.Ship(wreck.Ship.shipClass)["respawnTime"] ?? RespawnSeconds) : 0;
            return wreck.RespawnAt;
        }

        /// <summary>Each tick: the players' ships whose time has come are back where their fleet started, whole, their officers alive; every player is told (2419).</summary>
        void RespawnDue()
        {
            foreach (Seat s in Seats.Where(s => s.Sunk && s.RespawnAt > 0 && s.Account != null && Account.Now() >= s.RespawnAt).ToList())
            {
                s.RespawnAt = s.BurnUntil = 0;
                s.Hp = s.MaxHp;
                s.PartHp.Clear();
                s.PartHp.AddRange(FullParts(s));
                s.DeadOfficers.Clear();
                s.Pos = Copy(s.Spawn);
                s.Control = new ControlInfo { focus = s.Pos.rotY };
                Ans_PlayerRespawn ans = new Ans_PlayerRespawn { seatID = s.SeatId, playerID = s.PlayerId, ownerSeatID = s.SeatId, status = Shown, syncInfo = new SyncInfo { positionInfo = s.Pos, controlInfo = s.Control } };
                ans.partHP.AddRange(s.PartHp);
                ans.shipHP.Add(s.Hp);
                foreach (Seat p in Players) Push(p, SToCEventCode.C_PlayerRespawn, ans);
            }
        }

        /// <summary>A hit on a player's ship kills each of its officers alive with the chance of its DeathRate (WarsOfficerCfg, in %); every player is told (2420).</summary>
        void KillOfficers(Seat target, Seat shooter)
        {
            if (target.Account == null) return;
            Ans_OfficerDeathInfo ans = new Ans_OfficerDeathInfo { seatID = target.SeatId, shooterSeatID = shooter.SeatId };
            foreach (PlayerOfficerInfo o in target.Account.Officers.Where(o => o.dock == target.Dock && !target.DeadOfficers.Contains(o.dataID)))
                if (_random.Next(100) < int.Parse(Tables.Cell("WarsOfficerCfg", Tables.Rows("WarsOfficerCfg", o.officerID).First(), "DeathRate"))) ans.deadDataID.Add(o.dataID);
            if (ans.deadDataID.Count == 0) return;
            target.DeadOfficers.AddRange(ans.deadDataID);
            foreach (Seat p in Players) Push(p, SToCEventCode.C_OfficerDeathInfo, ans);
        }
    }
}
