// Stand-in for the game's server: one battle. Its seats (players, and bots where it needs opponents), the ships' HP from the ship data, the
// positions the clients send, the shots fired and the hits the clients confirm, the bots' plain moves, the stages of a mission, the end and the rewards.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Threading;
using MsgClass;
using NorneDor;

namespace GameServer
{
    public sealed partial class Seat
    {
        public int SeatId, Team, PlayerId, Dock = -1, Hp, MaxHp, RandomId, Damage, Hits, Kills, ArmorHp;
        public string Name;
        public Account Account;                         // null: a bot, moved by the server
        public PlayerShipInfo Ship;
        public List<PlayerShipGunInfo> Guns;
        public readonly List<int> PartHp = new List<int>();
        public readonly Dictionary<int, int> AmmoSet = new Dictionary<int, int>();
        public readonly Dictionary<int, long[]> LastFire = new Dictionary<int, long[]>();   // per gun set, per barrel, ms
        public readonly Dictionary<int, int> SkillUsed = new Dictionary<int, int>();        // skill id -> server time used
        public readonly HashSet<int> SkillKept = new HashSet<int>();                       // the skills used whose keep time runs
        public int BurnUntil, BurnPart;
        public Seat BurnedBy;
        public PositionInfo Pos = new PositionInfo();
        public ControlInfo Control = new ControlInfo();
        public bool Sunk { get { return Hp <= 0; } }
    }

    public sealed partial class Battle
    {
        public const int TickMs = 200;
        public const int PvpSeconds = 600;              // a fleet battle's time; a mission's is its MissionData missionTime
        public const int PvpShipsPerTeam = 3;
        public const int CollisionShare = 50;
        public const int WinSilverPerCost = 2, WinExp = 100;
        public const int BurnSeconds = 10, BurnPerMille = 5;    // a fire burns 10 s and takes 0.5% of the ship's HP a second     // a mission cleared pays twice its silver cost and 100 exp, times its AwardRate
        const int Mission = (int)BattleMode.Mission, ShellHit = 2, Shown = 1 << 1, Wreck = 1 << 6, CloneShip = 1 << 7;   // status bits: Constant.AttackerInfo

        static int s_NextId;
        readonly GameServer _server;
        readonly Timer _timer;
        readonly Random _random = new Random();
        readonly Dictionary<int, (Seat Shooter, int Gun, int Ammo)> _shots = new Dictionary<int, (Seat, int, int)>();   // hit id of each shell in flight
        int _nextHit, _ticks;
        public readonly int Id, Type, MissionId, NationId;
        public int Stage = 1, SceneId, Condition, EndTime, WaitUntil;
        public bool Started, Over;
        public readonly List<Seat> Seats = new List<Seat>();

        Battle(GameServer server, int type, int missionId, int nationId)
        {
            _server = server;
            Id = Interlocked.Increment(ref s_NextId);
            Type = type;
            MissionId = missionId;
            NationId = nationId;
            _server.Battles.Add(this);
            _timer = new Timer(_ => { lock (_server.Lock) Tick(); }, null, TickMs, TickMs);
        }

        internal IEnumerable<Seat> Players { get { return Seats.Where(s => s.Account != null); } }

        // ---- entering: checks, matchmaking, start ----

        /// <summary>2400: the error refusing the player, or 0 with the battle joined (a fleet battle waits for a second player until the room's time).</summary>
        public static int Enter(GameServer server, Account a, Req_EnterBattle req, out Battle battle)
        {
            battle = null;
            if (a.Battle != null) return Session.Code(ServerErrorCode.ErrBattleSitDownHadSitedOtherSite);
            if (a.Ship(req.dockID) == null) return Session.Code(ServerErrorCode.ErrPlayerDockHasNoShip);
            if (req.battleType == Mission)
            {
                string[] m = Tables.Rows("WarsMissionCfg", req.missionID).FirstOrDefault();
                if (m == null) return Session.Code(ServerErrorCode.ErrBattleMissionCfgNotExist);
                if (Tables.Ints(Cell(m, "PreMissionIDList")).Any(p => !a.CompletedMissions.Contains(p)) || a.Level < Int(m, "RequiredPlayerLv"))
                    return Session.Code(ServerErrorCode.ErrBattleMissionCfgNotExist);
                if (a.Fuel < Int(m, "TipFuel")) return Session.Code(ServerErrorCode.ErrBattlePlayerFuelNotEnough);
                if (a.NormalMoney < Int(m, "CostSilver")) return Session.Code(ServerErrorCode.ErrBattlePlayerNormalMoneyNotEnough);
                battle = new Battle(server, Mission, req.missionID, Int(m, "NationID"));
            }
            else
            {
                string[] b = PvpCfg(req.battleType);
                if (b == null) return Session.Code(ServerErrorCode.ErrBattleNotFound);
                if (a.NormalMoney < int.Parse(Tables.Cell("WarsBattleCfg", b, "TipNormalMoney"))) return Session.Code(ServerErrorCode.ErrBattlePlayerNormalMoneyNotEnough);
                battle = server.Battles.Find(x => !x.Started && x.Type == req.battleType);
                if (battle == null)
                {
                    battle = new Battle(server, req.battleType, -1, -1);
                    string[] room = Tables.Rows("WarsBattleRoomCfg").Find(r => Tables.Cell("WarsBattleRoomCfg", r, "Battletype") == req.battleType.ToString()
                        && int.Parse(Tables.Cell("WarsBattleRoomCfg", r, "PlayerMinLevel")) <= a.Level && a.Level <= int.Parse(Tables.Cell("WarsBattleRoomCfg", r, "PlayerMaxLevel")));
                    battle.WaitUntil = Account.Now() + (room == null ? 0 : int.Parse(Tables.Cell("WarsBattleRoomCfg", room, "MaxWaitTime")));
                }
            }
            Seat seat = battle.AddSeat(a.Name, a.PlayerId, battle.Type == Mission ? 0 : battle.Seats.Count(s => s.Account != null) % 2, a.Ship(req.dockID), a.Guns[req.dockID]);
            seat.Account = a;
            seat.Dock = req.dockID;
            a.Battle = battle;
            a.Seat = seat;
            return 0;
        }

        /// <summary>After the answer to 2400: a mission starts at once, a fleet battle when a second player has joined.</summary>
        public void StartIfMatched()
        {
            if (!Started && (Type == Mission || Players.Count() > 1)) Start();
        }

        public int WaitSeconds { get { return Math.Max(0, WaitUntil - Account.Now()); } }

        Seat AddSeat(string name, int playerId, int team, PlayerShipInfo ship, List<PlayerShipGunInfo> guns)
        {
            JObject data = ShipData.Ship(ship.shipClass);
            JToken values = data["shipData"][0];
            Seat seat = new Seat { SeatId = Seats.Count, Team = team, PlayerId = playerId, Name = name, Ship = ship, Guns = guns.Where(g => g.gunNum >= 0).ToList(), RandomId = _random.Next(10000) };
            seat.MaxHp = seat.Hp = (int)data["maxHp"];
            seat.ArmorHp = (int?)values["ArmorHP"] ?? 50;   // Wars_ObjectData.ShipValues.ArmorHP
            seat.PartHp.AddRange(FullParts(seat));
            foreach (PlayerShipGunInfo g in seat.Guns)
            {
                seat.AmmoSet[g.setsID] = 0;
                seat.LastFire[g.setsID] = new long[Math.Max(1, (int)ShipData.Gun(g.gunNum)["barrelCount"])];
            }
            Seats.Add(seat);
            return seat;
        }

        /// <summary>The bots a stage needs: a mission's AI of the stage (WarsMissionAICfg, WarsAICfg) on the enemy team, or the AI ship classes of the
        /// map (WarsMultiPvpCfg) to fill both teams of a fleet battle.</summary>
        void AddBots()
        {
            if (Type == Mission)
            {
                string[] stage = Tables.Rows("WarsMissionStageCfg", MissionId).Find(r => r[1] == Stage.ToString());
                float hpRate = stage == null ? 1f : float.Parse(Tables.Cell("WarsMissionStageCfg", stage, "HpRate"), System.Globalization.CultureInfo.InvariantCulture);
                foreach (string[] row in Tables.Rows("WarsMissionAICfg", MissionId).Where(r => r[1] == Stage.ToString()))
                {
                    string[] ai = Tables.Rows("WarsAICfg", int.Parse(Tables.Cell("WarsMissionAICfg", row, "MissionAIID"))).First();
                    List<int> classes = Tables.Ints(Tables.Cell("WarsAICfg", ai, "ShipClass"));
                    List<int> guns = Tables.Cell("WarsAICfg", ai, "UseDefault") == "TRUE" ? null : Tables.Ints(Tables.Cell("WarsAICfg", ai, "Guns"));
                    for (int i = 0; i < int.Parse(Tables.Cell("WarsMissionAICfg", row, "UseAINumber")); i++)
                    {
                        Seat bot = AddBot(classes[i % classes.Count], 1, Tables.Cell("WarsAICfg", ai, "AIShipName"), guns == null ? -1 : guns[i % guns.Count]);
                        bot.MaxHp = bot.Hp = (int)Math.Ceiling(bot.MaxHp * hpRate);
                    }
                }
                return;
            }
            List<int> pvpClasses = Tables.Ints(Tables.Cell("WarsMultiPvpCfg", Tables.Rows("WarsMultiPvpCfg", SceneId).First(), "AIShipClass"));
            for (int team = 0; team < 2; team++)
                for (int n = Seats.Count(s => s.Team == team); n < PvpShipsPerTeam; n++)
                    AddBot(pvpClasses[_random.Next(pvpClasses.Count)], team, (1 + _random.Next(Tables.Rows("NPCName").Count)).ToString(), -1);
        }

        /// <summary>A bot of a class with its default guns, or gun (not -1) on each of its main gun sets.</summary>
        Seat AddBot(int shipClass, int team, string npcName, int gun)
        {
            PlayerShipInfo ship = new PlayerShipInfo { dock = -1, shipClass = shipClass, shipName = npcName };
            JToken values = ShipData.Ship(shipClass)["shipData"][0];
            ship.deckArmorF = ship.deckArmorR = (int)values["defaultArmorDeck"][0];
            ship.deckArmorM = (int)values["defaultArmorDeck"][1];
            ship.beltArmorF = ship.beltArmorR = (int)values["defaultArmorBelt"][0];
            ship.beltArmorM = (int)values["defaultArmorBelt"][1];
            List<PlayerShipGunInfo> guns = Account.DefaultGuns(shipClass);
            foreach (PlayerShipGunInfo g in guns)
                if (gun >= 0 && (bool)ShipData.Ship(shipClass)["gunSets"][g.setsID]["mainGun"]) g.gunNum = gun;
            return AddSeat(npcName, -1000 - Seats.Count, team, ship, guns);
        }

        /// <summary>Takes the entry cost, places the fleets facing each other across the map and sends each player 2401.</summary>
        void Start()
        {
            bool firstStage = !Started;
            Started = true;
            string[] area;
            if (Type == Mission)
            {
                string[] m = Tables.Rows("WarsMissionCfg", MissionId).First();
                string[] stage = Tables.Rows("WarsMissionStageCfg", MissionId).Find(r => r[1] == Stage.ToString());
                SceneId = Stage;
                Condition = stage == null ? 0 : Tables.Ints(Tables.Cell("WarsMissionStageCfg", stage, "Condition")).FirstOrDefault();
                area = new[] { Cell(m, "BattleArea"), Cell(m, "Origin") };
                if (firstStage) EndTime = Account.Now() + MissionTime();
            }
            else
            {
                string[] map = Tables.Rows("WarsMultiPvpCfg").First();
                SceneId = int.Parse(map[0]);
                List<int> conditions = Tables.Ints(Tables.Cell("WarsMultiPvpCfg", map, "Condition"));
                Condition = conditions[_random.Next(conditions.Count)];
                area = new[] { Tables.Cell("WarsMultiPvpCfg", map, "BattleArea"), Tables.Cell("WarsMultiPvpCfg", map, "Origin") };
                EndTime = Account.Now() + PvpSeconds;
            }
            if (firstStage) Seats.RemoveAll(s => s.Account == null);     // the wrecks of a stage stay where they sank
            AddBots();
            List<int> size = Tables.Ints(area[0]), origin = Tables.Ints(area[1]);
            for (int team = 0; team < 2; team++)
            {
                List<Seat> fleet = Seats.Where(s => s.Team == team && !s.Sunk).ToList();
                for (int i = 0; i < fleet.Count; i++)
                {
                    fleet[i].Pos = new PositionInfo { posX = origin[0] + (i - (fleet.Count - 1) / 2f) * 60f, posZ = origin[1] + (team == 0 ? -1 : 1) * size[1] / 4f, rotY = team == 0 ? 0 : 180 };
                    fleet[i].Spawn = Copy(fleet[i].Pos);
                    fleet[i].Control = new ControlInfo { focus = fleet[i].Pos.rotY };
                }
            }
            foreach (Seat s in Players)
            {
                if (firstStage)
                {
                    if (Type == Mission)
                    {
                        string[] m = Tables.Rows("WarsMissionCfg", MissionId).First();
                        s.Account.Change(GoodsType.FUEL, -Int(m, "TipFuel"));
                        s.Account.Change(GoodsType.NORMAL_MONEY, -Int(m, "CostSilver"));
                    }
                    else s.Account.Change(GoodsType.NORMAL_MONEY, -int.Parse(Tables.Cell("WarsBattleCfg", PvpCfg(Type), "TipNormalMoney")));
                }
                Push(s, SToCEventCode.C_StartBattle, new Ans_StartBattle
                {
                    battleID = Id, battleType = Type, missionID = MissionId, nationID = NationId, battleSceneID = SceneId,
                    conditionID = Condition, teamID = s.Team, seatID = s.SeatId,
                });
            }
        }

        int MissionTime()
        {
            foreach (JToken nation in Tables.Prefab("Logic/MissionData")["nationMission"])
                foreach (JToken m in nation["missions"])
                    if ((int)m["ID"] == MissionId) return (int)m["missionTime"];
            return PvpSeconds;
        }

        // ---- in battle ----

        /// <summary>2403: the player's scene is loaded; it is sent every ship (2404), its own first (the team panel takes the player's team from it).</summary>
        public void Ready(Seat to)
        {
            foreach (Seat s in Seats.OrderBy(s => s != to)) Push(to, SToCEventCode.C_PlayerBattleInfo, Info(s));
        }

        Ans_PlayerBattleInfo Info(Seat s)
        {
            Ans_PlayerBattleInfo info = new Ans_PlayerBattleInfo
            {
                playerID = s.PlayerId, playerName = s.Name, seatID = s.SeatId, team = s.Team, originTeamID = s.Team, fleetTag = "",
                status = Shown | (s.Account == null ? CloneShip : 0) | (s.Sunk ? Wreck : 0), ownerSeatID = s.SeatId, randomID = s.RandomId, pointID = -1, shipInfo = s.Ship,
                syncInfo = new SyncInfo { positionInfo = s.Pos, controlInfo = s.Control }, battleData = new PlayerBattleData { damageToken = s.Damage, hits = s.Hits, shipSunk = s.Kills },
                playerShipPlaneInfo = new PlayerShipPlaneInfo(),
            };
            if (s.Account != null) info.techInfo = s.Account.Tech(s.Ship.shipClass);
            if (s.Account != null) info.officerInfo.AddRange(s.Account.Officers.FindAll(o => o.dock == s.Dock));
            info.gunInfo.AddRange(s.Guns);
            foreach (PlayerShipGunInfo g in s.Guns)
            {
                FireGunInfo fire = new FireGunInfo { bulletA = g.bulletA, bulletB = g.bulletB, ammoSetUsing = s.AmmoSet[g.setsID] };
                foreach (long t in s.LastFire[g.setsID]) { fire.lastFireGunTime.Add(t == 0 ? -1 : t); fire.lastFireGunStatus.Add(t != 0); }
                info.fireGunInfos.Add(fire);
            }
            info.partHP.AddRange(s.PartHp);
            info.shipHP.Add(s.Hp);
            return info;
        }

        /// <summary>2406: where the player's ship is and how it is steered; the other players are told.</summary>
        public void Sync(Seat s, SyncInfo info)
        {
            if (s.Sunk || info == null || info.positionInfo == null) return;
            s.Pos = info.positionInfo;
            s.Control = info.controlInfo ?? s.Control;
            Relay(s);
        }

        void Relay(Seat s)
        {
            Ans_SyncPlayerInfo ans = new Ans_SyncPlayerInfo { syncSeatID = s.SeatId, syncInfo = new SyncInfo { positionInfo = s.Pos, controlInfo = s.Control } };
            foreach (Seat p in Players) if (p != s) Push(p, SToCEventCode.C_SyncPlayerInfo, ans);
        }

        /// <summary>2407: a shot of a barrel with ammunition left (the client keeps the reload); every player is told (the shooter's shell flies from that answer), with the
        /// shell's hit id and the shooter's place in the random table.</summary>
        public int Fire(Seat s, int set, int barrel, FirePosition pos)
        {
            PlayerShipGunInfo gun = s.Guns.Find(g => g.setsID == set);
            if (gun == null || s.Sunk) return Session.Code(ServerErrorCode.ErrBattleFireGunNotFound);
            long[] last = s.LastFire[set];
            if (barrel < 0 || barrel >= last.Length) return Session.Code(ServerErrorCode.ErrBattleBarrelIDInvalid);
            int ammo = (int)ShipData.Gun(gun.gunNum)["gunType"] == 0 ? s.AmmoSet[set] : 0;
            if ((ammo == 0 ? gun.bulletA : gun.bulletB) <= 0) return Session.Code(ServerErrorCode.ErrBattleBulletNumNotEnough);
            if (ammo == 0) gun.bulletA--; else gun.bulletB--;
            last[barrel] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            _shots[++_nextHit] = (s, gun.gunNum, ammo);
            Ans_PlayerFireGun ans = new Ans_PlayerFireGun { shooterSeatID = s.SeatId, gunSetID = set, barrelID = barrel, ammoSetUsing = ammo, firePos = pos, hitID = _nextHit, randomID = s.RandomId };
            s.RandomId += 3;                            // ShootGunsNet draws three numbers of the table for the spread
            foreach (Seat p in Players) Push(p, SToCEventCode.C_PlayerFireGun, ans);
            return 0;
        }

        /// <summary>2415: the ammunition the guns of sets load.</summary>
        public int ChangeAmmo(Seat s, List<int> sets, int ammo)
        {
            if (ammo < 0 || ammo > 1 || sets.Any(set => !s.AmmoSet.ContainsKey(set))) return Session.Code(ServerErrorCode.ErrBattleChangeAmmoSetInvalid);
            foreach (int set in sets) s.AmmoSet[set] = ammo;
            return 0;
        }

        /// <summary>2408: a shell confirmed on a part of a ship: the gun's damage goes to the part's armor and, beyond it, to the hull; every player
        /// is told; a ship at zero sinks (2409) and the battle may end.</summary>
        public int Hit(int shooterSeat, int targetSeat, int part, int hitId)
        {
            if (!_shots.TryGetValue(hitId, out var shot) || shot.Shooter.SeatId != shooterSeat) return Session.Code(ServerErrorCode.ErrBattleHitInfoNotFound);
            Seat shooter = shot.Shooter;
            Seat target = Seats.Find(x => x.SeatId == targetSeat);
            if (target == null || part < 0 || part >= target.PartHp.Count) return Session.Code(ServerErrorCode.ErrBattleSitDownParamErr);
            _shots.Remove(hitId);
            if (target.Sunk || target.Team == shooter.Team) return 0;
            int damage = Damage(shooter, shot.Gun);
            int armor = Math.Min(target.PartHp[part], damage / 2);
            target.PartHp[part] -= armor;
            damage = Math.Min(target.Hp, damage - armor);
            target.Hp -= damage;
            shooter.Damage += damage;
            shooter.Hits++;
            Ans_ConfirmHit ans = new Ans_ConfirmHit { shooterSeatID = shooter.SeatId, targetSeatID = target.SeatId };
            ans.partHP.AddRange(target.PartHp);
            ans.shipHP.Add(target.Hp);
            foreach (Seat p in Players) Push(p, SToCEventCode.C_ConfirmHit, ans);
            if (!target.Sunk) KillOfficers(target, shooter);
            if (target.Sunk) Sink(target, shooter);
            else if (shot.Ammo == 0 && _random.NextDouble() < ((float?)ShipData.Gun(shot.Gun)["debuffRate"] ?? 0f)) Burn(target, shooter, part);
            return 0;
        }

        /// <summary>An HE shell set the ship on fire (2425): it burns for BurnSeconds, losing HP each second (2426, Tick).</summary>
        void Burn(Seat target, Seat shooter, int part)
        {
            target.BurnUntil = Account.Now() + BurnSeconds;
            target.BurnPart = part;
            target.BurnedBy = shooter;
            DebuffInfo fire = new DebuffInfo { shooterSeatID = shooter.SeatId, targetSeatID = target.SeatId, debuffType = (int)DebuffType.OnFire, hitPart = part, endTime = target.BurnUntil };
            foreach (Seat p in Players) Push(p, SToCEventCode.C_Debuff, new Ans_Debuff { debuffInfo = fire });
        }

        void Burning(Seat s)
        {
            int loss = Math.Min(s.Hp, s.MaxHp * BurnPerMille / 1000);
            s.Hp -= loss;
            Ans_ShipHPChange ans = new Ans_ShipHPChange { seatID = s.SeatId, changeHP = loss, debuffType = (int)DebuffType.OnFire };
            ans.partHP.AddRange(s.PartHp);
            ans.shipHP.Add(s.Hp);
            foreach (Seat p in Players) Push(p, SToCEventCode.C_ShipHPChange, ans);
            if (s.Sunk) Sink(s, s.BurnedBy);
        }

        /// <summary>2430: a skill of WarsSkillCfg that an installed part of the player's ship gives, out of its cool-down (SkillCD seconds); every
        /// player is told (2430, SkillPhase.Keep) and again when its KeepTime is over (SkillPhase.CD), which ends its effect.</summary>
        public int UseSkill(Seat s, int skillId)
        {
            string[] skill = Tables.Rows("WarsSkillCfg", skillId).FirstOrDefault();
            if (skill == null || s.Sunk || !Account.SkillInstalled(s.Account.Tech(s.Ship.shipClass), skillId)) return Session.Code(ServerErrorCode.ErrParameter);
            if (s.SkillUsed.TryGetValue(skillId, out int used) && Account.Now() - used < int.Parse(Tables.Cell("WarsSkillCfg", skill, "SkillCD"))) return Session.Code(ServerErrorCode.ErrParameter);
            s.SkillUsed[skillId] = Account.Now();
            s.SkillKept.Add(skillId);
            TellSkill(s, skillId, SkillPhase.Keep);
            return 0;
        }

        /// <summary>Every player is told the phase of a skill the seat used, from its time of use.</summary>
        void TellSkill(Seat s, int skillId, SkillPhase phase)
        {
            Ans_UseSkill ans = new Ans_UseSkill { seatID = s.SeatId, skillInfo = new SkillInfo { skillID = skillId, skillStatus = (int)phase, skillStartTime = s.SkillUsed[skillId] } };
            foreach (Seat p in Players) Push(p, SToCEventCode.C_BattleSkill, ans);
        }

        /// <summary>The seat's skills whose KeepTime is over go to their cool-down (2430).</summary>
        void SkillsKept(Seat s)
        {
            foreach (int id in s.SkillKept.Where(id => Account.Now() - s.SkillUsed[id] >= int.Parse(Tables.Cell("WarsSkillCfg", Tables.Rows("WarsSkillCfg", id)[0], "KeepTime"))).ToList())
            {
                s.SkillKept.Remove(id);
                TellSkill(s, id, SkillPhase.CD);
            }
        }

        /// <summary>The damage of a shell: its gun's damage, times the mission stage's rate on the bots' side.</summary>
        int Damage(Seat shooter, int gun)
        {
            float damage = (int)ShipData.Gun(gun)["damage"];
            string[] stage = Type == Mission && shooter.Account == null ? Tables.Rows("WarsMissionStageCfg", MissionId).Find(r => r[1] == Stage.ToString()) : null;
            if (stage != null) damage *= float.Parse(Tables.Cell("WarsMissionStageCfg", stage, "DamageRate"), System.Globalization.CultureInfo.InvariantCulture);
            return (int)damage;
        }

        /// <summary>2427: two ships rammed each other: each loses a fiftieth of the other's HP at full health (2427 to every player).</summary>
        public void Collide(int seatA, int seatB)
        {
            Seat a = Seats.Find(x => x.SeatId == seatA), b = Seats.Find(x => x.SeatId == seatB);
            if (a == null || b == null || a == b || a.Sunk || b.Sunk) return;
            Ans_Collide ans = new Ans_Collide();
            foreach (var (ship, other) in new[] { (a, b), (b, a) })
            {
                int loss = Math.Min(ship.Hp, other.MaxHp / CollisionShare);
                ship.Hp -= loss;
                ans.collideInfo.Add(new CollideInfo { seatID = ship.SeatId, changeHP = loss });
            }
            foreach (Seat p in Players) Push(p, SToCEventCode.C_Collide, ans);
            foreach (var (ship, other) in new[] { (a, b), (b, a) }) if (ship.Sunk && !Over) Sink(ship, other);
        }

        /// <summary>2429: a command put on the map, for the other players of the team.</summary>
        public void Signal(Seat s, Req_MiniMapSignal signal)
        {
            foreach (Seat p in Players) if (p != s && p.Team == s.Team) Push(p, SToCEventCode.ReceiveMinimapCommandInfo, signal);
        }

        void Sink(Seat wreck, Seat winner)
        {
            if (winner != null) winner.Kills++;
            winner?.Account?.AchieveEvent(Account.EventSink, 1);
            Ans_Wreck ans = new Ans_Wreck { wreckSeatID = wreck.SeatId, winSeatID = winner == null ? wreck.SeatId : winner.SeatId, wreckReason = ShellHit, respawnTime = RespawnAt(wreck) };
            foreach (Seat p in Players) Push(p, SToCEventCode.C_Wreck, ans);
            for (int team = 0; team < 2; team++)
            {
                if (Seats.Any(s => s.Team == team && !s.Sunk)) continue;
                int winTeam = 1 - team;
                string[] stage = Type == Mission ? Tables.Rows("WarsMissionStageCfg", MissionId).Find(r => r[1] == Stage.ToString()) : null;
                if (stage != null && winTeam == 0 && Tables.Ints(Tables.Cell("WarsMissionStageCfg", stage, "NextStage")).Count > 0)
                {
                    foreach (Seat p in Players) Push(p, SToCEventCode.C_NotifyNextStage, new Req_BattleReady());   // no body is read
                    return;
                }
                End(winTeam);
                return;
            }
        }

        /// <summary>2411: on to the mission's next stage (a new 2401 for its map and enemies), or the mission ends won here.</summary>
        public void NextStage(bool go)
        {
            string[] stage = Tables.Rows("WarsMissionStageCfg", MissionId).Find(r => r[1] == Stage.ToString());
            if (Over || stage == null || Seats.Any(s => s.Team == 1 && !s.Sunk)) return;
            if (!go) { End(0); return; }
            Stage = Tables.Ints(Tables.Cell("WarsMissionStageCfg", stage, "NextStage"))[0];
            Start();
            foreach (Seat p in Players) Ready(p);          // the scene stays: its ships come as 2404
        }

        /// <summary>2402: out of the queue, or out of the battle (the ship counts as sunk; the battle ends when no player is left in it).</summary>
        public void Leave(Account a)
        {
            Seat seat = a.Seat;
            a.Battle = null;
            a.Seat = null;
            if (!Started)
            {
                Seats.Remove(seat);
                if (!Seats.Any()) Close();
                return;
            }
            seat.Account = null;
            bool afloat = !seat.Sunk;
            seat.Hp = 0;
            if (!Players.Any()) End(1 - seat.Team, seat, a);
            else if (afloat) Sink(seat, null);
        }

        void Tick()
        {
            if (Over) return;
            if (!Started)
            {
                if (Account.Now() >= WaitUntil) Start();
                return;
            }
            if (Account.Now() >= EndTime)
            {
                // time is up: a mission is lost; a fleet battle goes to the team with more ships afloat
                int afloat0 = Seats.Count(s => s.Team == 0 && !s.Sunk), afloat1 = Seats.Count(s => s.Team == 1 && !s.Sunk);
                End(Type == Mission || afloat1 > afloat0 ? 1 : afloat0 > afloat1 ? 0 : -1);
                return;
            }
            RespawnDue();
            foreach (Seat s in Players.ToList()) SkillsKept(s);
            foreach (Seat bot in Seats.Where(s => s.Account == null && !s.Sunk).ToList()) MoveBot(bot);
            if ((_ticks + 1) % (1000 / TickMs) == 0) Capture();
            if (++_ticks % (1000 / TickMs) == 0)
                foreach (Seat s in Seats.Where(s => !s.Sunk && s.BurnUntil > Account.Now()).ToList()) if (!Over) Burning(s);
        }

        /// <summary>A bot steers for the nearest enemy at half speed, keeps at two thirds of its guns' range, aims at it and fires each loaded gun in range.</summary>
        void MoveBot(Seat bot)
        {
            Seat target = Seats.Where(s => s.Team != bot.Team && !s.Sunk).OrderBy(s => Distance(bot, s)).FirstOrDefault();
            if (target == null) return;
            float dt = TickMs / 1000f, distance = Distance(bot, target);
            float bearing = (float)(Math.Atan2(target.Pos.posX - bot.Pos.posX, target.Pos.posZ - bot.Pos.posZ) * 180 / Math.PI);
            JObject data = ShipData.Ship(bot.Ship.shipClass);
            float range = bot.Guns.Max(g => (float)ShipData.Gun(g.gunNum)["Range"]);
            float heading = distance > range * 2 / 3 ? bearing : bearing + 90;
            float turn = Math.Clamp(Delta(bot.Pos.rotY, heading), -1f, 1f);
            bot.Pos.rotY = (bot.Pos.rotY + turn * (float)data["shipData"][0]["maxturnAngle"] * dt + 360) % 360;
            float speed = (float)data["maxSpeed"] / 2;
            bot.Pos.posX += (float)Math.Sin(bot.Pos.rotY * Math.PI / 180) * speed * 0.26f * dt;   // Wars_ShipManager: 0.26 m/s a knot
            bot.Pos.posZ += (float)Math.Cos(bot.Pos.rotY * Math.PI / 180) * speed * 0.26f * dt;
            bot.Control = new ControlInfo { speed = 0.5f, turn = turn, shootDis = distance, focus = bearing };
            Relay(bot);
            foreach (PlayerShipGunInfo g in bot.Guns)
            {
                JObject gun = ShipData.Gun(g.gunNum);
                if (distance > (float)gun["Range"]) continue;
                float angle = (int)gun["gunType"] == 0 ? Elevation(gun, distance) : 0;
                float dirX = (float)(Math.Sin(bearing * Math.PI / 180) * Math.Cos(angle)), dirZ = (float)(Math.Cos(bearing * Math.PI / 180) * Math.Cos(angle));
                FirePosition pos = new FirePosition { posX = bot.Pos.posX, posY = 5, posZ = bot.Pos.posZ, dirX = dirX, dirY = (float)Math.Sin(angle), dirZ = dirZ };
                long[] last = bot.LastFire[g.setsID];
                for (int barrel = 0; barrel < last.Length; barrel++)
                    if (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - last[barrel] >= (float)gun["maxReload"] * 1000) Fire(bot, g.setsID, barrel, pos);
            }
        }

        /// <summary>The elevation (radians) that lays a shell at distance: the muzzle speed of Wars_GlobalGunData.GetShootForceOfThisWeapon at its range.</summary>
        static float Elevation(JObject gun, float distance)
        {
            double max = (float)gun["maxShootAngle"] * Math.PI / 180, g = 9.81;
            double v2 = g * (float)gun["Range"] / (2 * Math.Sin(max) * Math.Cos(max));
            return (float)(Math.Asin(Math.Min(1, g * distance / v2)) / 2);
        }

        static float Distance(Seat a, Seat b) { return (float)Math.Sqrt(Math.Pow(a.Pos.posX - b.Pos.posX, 2) + Math.Pow(a.Pos.posZ - b.Pos.posZ, 2)); }

        static float Delta(float from, float to) { return ((to - from) % 360 + 540) % 360 - 180; }

        // ---- the end ----

        /// <summary>Ends the battle: each player gets its settle (exp, silver, medals, a won mission's drops and its completion), a battle more on its tasks, and 2414.</summary>
        void End(int winTeam, Seat left = null, Account leaver = null)
        {
            Over = true;
            Ans_BattleOver ans = new Ans_BattleOver { winTeam = winTeam };
            Seat mvp = Seats.OrderByDescending(s => s.Damage).First();
            var settled = new List<KeyValuePair<Account, Seat>>();
            foreach (Seat s in Seats.Where(s => s.Account != null || s == left))
            {
                Account a = s.Account ?? leaver;
                PlayerBattleSettle settle = new PlayerBattleSettle { seatID = s.SeatId, dockID = s.Dock, isMvp = s == mvp, battleInfo = new PlayerBattleData { damageToken = s.Damage, hits = s.Hits, shipSunk = s.Kills, beSunked = s.Sunk ? 1 : 0 } };
                settle.settleInfo = Reward(a, s, s.Team == winTeam, settle.dropGoodsInfos);
                a.AchieveEvent(Account.EventBattles, 1);
                ans.playerBattleSettle.Add(settle);
                settled.Add(new KeyValuePair<Account, Seat>(a, s));
            }
            foreach (var p in settled)
            {
                if (p.Key.Session != null) p.Key.Session.Push((int)SToCEventCode.C_BattleOver, ans);
                if (p.Key.Battle == this) { p.Key.Battle = null; p.Key.Seat = null; }
            }
            Close();
        }

        /// <summary>A player's rewards: 10 exp a hit and 50 a ship sunk; a won mission adds its rewards (MissionReward) and counts as completed; a fleet battle pays its damage in silver and its sinkings in medals where WarsBattleCfg says so.</summary>
        SettleInfo Reward(Account a, Seat s, bool won, List<DropGoodsInfo> drops)
        {
            SettleInfo settle = new SettleInfo { chgPlayerExp = s.Hits * 10 + s.Kills * 50 };
            if (Type == Mission && won)
            {
                MissionReward(a, MissionId, settle, drops);
                if (!a.CompletedMissions.Contains(MissionId)) a.CompletedMissions.Add(MissionId);
            }
            else if (Type != Mission && won)
            {
                string[] b = PvpCfg(Type);
                if (Tables.Cell("WarsBattleCfg", b, "IsGetSilver") == "1") settle.chgNormalMoney = s.Damage;
                if (Tables.Cell("WarsBattleCfg", b, "IsGetMedal") == "1") settle.chgMedal = s.Kills;
            }
            Settle(a, settle, s.Ship.shipClass);
            return settle;
        }

        /// <summary>A mission cleared (won or swept): silver and exp by its cost and AwardRate, and its drop package.</summary>
        internal static void MissionReward(Account a, int missionId, SettleInfo settle, List<DropGoodsInfo> drops)
        {
            string[] m = Tables.Rows("WarsMissionCfg", missionId).First();
            float rate = float.Parse(Cell(m, "AwardRate"), System.Globalization.CultureInfo.InvariantCulture);
            settle.chgNormalMoney += (int)(Int(m, "CostSilver") * WinSilverPerCost * rate);
            settle.chgPlayerExp += (int)(WinExp * rate);
            PackageTo(a, Int(m, "DropPackageID"), settle, drops);
        }

        /// <summary>The goods of a drop package (chance in %): money and exp into the settle, items into the bag (if it has room) and the drop list.</summary>
        static void PackageTo(Account a, int package, SettleInfo settle, List<DropGoodsInfo> drops)
        {
            Random random = new Random();
            foreach (string[] g in Tables.Rows("WarsPackageGoodsCfg", package))
            {
                if (random.Next(100) >= int.Parse(Tables.Cell("WarsPackageGoodsCfg", g, "Rate"))) continue;
                int num = random.Next(int.Parse(Tables.Cell("WarsPackageGoodsCfg", g, "MinNum")), int.Parse(Tables.Cell("WarsPackageGoodsCfg", g, "MaxNum")) + 1);
                int id = int.Parse(Tables.Cell("WarsPackageGoodsCfg", g, "GoodsID"));
                switch ((GoodsType)int.Parse(Tables.Cell("WarsPackageGoodsCfg", g, "Type")))
                {
                    case GoodsType.NORMAL_MONEY: settle.chgNormalMoney += num; break;
                    case GoodsType.GOLD_MONEY: settle.chgGoldMoney += num; break;
                    case GoodsType.MEDAL: settle.chgMedal += num; break;
                    case GoodsType.Exp: settle.chgPlayerExp += num; break;
                    case GoodsType.FUEL: a.Change(GoodsType.FUEL, num); break;
                    case GoodsType.ITEM:
                        GoodsInfo[] item = { new GoodsInfo { goodsType = (int)GoodsType.ITEM, goodsID = id, goodsNum = num } };
                        if (a.RoomError(item) != 0) break;
                        List<PlayerGoodsInfo> changed = new List<PlayerGoodsInfo>();
                        a.Give(item, changed, new List<GoodsInfo>());
                        a.PushGoods(changed, new List<GoodsInfo>());
                        drops.Add(new DropGoodsInfo { goodsType = (int)GoodsType.ITEM, goodsID = id, goodsNum = num });
                        break;
                }
            }
        }

        /// <summary>Applies a settle's money and exp to the account (levels by WarsGradeCfg) and fills in the levels and exp reached; the nation
        /// and the ship class earn the player's exp.</summary>
        internal static void Settle(Account a, SettleInfo settle, int shipClass)
        {
            int nation = (int)ShipData.Ship(shipClass)["nationID"];
            settle.chgNationExp = settle.chgTechExp = settle.chgPlayerExp;
            a.NormalMoney += settle.chgNormalMoney;
            a.GoldMoney += settle.chgGoldMoney;
            a.Medal += settle.chgMedal;
            LevelUp(ref a.Level, ref a.Exp, settle.chgPlayerExp, "PlayerExp");
            LevelUp(ref a.NationLevel[nation], ref a.NationExp[nation], settle.chgNationExp, "NationExp");
            PlayerTechInfo tech = a.Tech(shipClass);
            if (tech != null) tech.exp += settle.chgTechExp;
            settle.playerLevel = a.Level;
            settle.playerExp = a.Exp;
            settle.nationLevel = a.NationLevel[nation];
            settle.nationExp = a.NationExp[nation];
        }

        internal static void LevelUp(ref int level, ref int exp, int gain, string column)
        {
            exp += gain;
            while (Tables.Rows("WarsGradeCfg", level + 1).Count > 0)
            {
                int need = int.Parse(Tables.Cell("WarsGradeCfg", Tables.Rows("WarsGradeCfg", level)[0], column));
                if (exp < need) break;
                exp -= need;
                level++;
            }
        }

        void Close()
        {
            Over = true;
            _timer.Dispose();
            _server.Battles.Remove(this);
        }

        public void Dispose() { _timer.Dispose(); }

        static void Push(Seat s, SToCEventCode cmd, object body)
        {
            if (s.Account != null && s.Account.Session != null) s.Account.Session.Push((int)cmd, body);
        }

        /// <summary>The WarsBattleCfg row of a fleet battle type (GameType PVP).</summary>
        static string[] PvpCfg(int type)
        {
            return Tables.Rows("WarsBattleCfg").Find(r => Tables.Cell("WarsBattleCfg", r, "BattleType") == type.ToString() && Tables.Cell("WarsBattleCfg", r, "GameType") == ((int)BattleMode.PVP).ToString());
        }

        static string Cell(string[] missionRow, string column) { return Tables.Cell("WarsMissionCfg", missionRow, column); }

        static int Int(string[] missionRow, string column) { return int.Parse(Cell(missionRow, column)); }
    }
}
