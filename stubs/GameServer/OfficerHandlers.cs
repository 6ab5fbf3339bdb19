// Stand-in for the game's server: officers (2302 2309 2310 2312 2313).
using System.Collections.Generic;
using System.Linq;
using MsgClass;
using NorneDor;
using Column = GameServer.Account.OfficerColumn;
using ModifyType = OfficerInventoryPanel.OfficerModifyType;

namespace GameServer
{
    static class OfficerHandlers
    {
        // 2302: the officer slots, every officer and the collection book; also sent after login, as the panels ask only when it has not come.
        [Command(CToSEventCode.S_GetPlayerOfficerInfo)]
        public static void GetPlayerOfficerInfo(Session s, Packet p) { s.Answer(p, OfficerInfo(s.Account)); }

        public static void PushOfficerInfo(Session s) { s.Push((int)SToCEventCode.C_GetPlayerOfficerInfo, OfficerInfo(s.Account)); }

        static Ans_GetPlayerOfficerInfo OfficerInfo(Account a)
        {
            Ans_GetPlayerOfficerInfo ans = new Ans_GetPlayerOfficerInfo { officerSlotNum = a.OfficerSlots, collectionInfo = new PlayerOfficerCollectionInfo() };
            ans.officerInfo.AddRange(a.Officers);
            ans.collectionInfo.collection.AddRange(a.Collection);
            ans.collectionInfo.newCollection.AddRange(a.NewCollection);
            return ans;
        }

        // 2312: an officer (uiType 1, by data id) or a collection book entry (2, by officer id) is no longer new; the client waits for no answer.
        [Command(CToSEventCode.S_ClickOfficer)]
        public static void ClickOfficer(Session s, Packet p)
        {
            Req_ClickOfficer req = p.Read<Req_ClickOfficer>();
            if (req.uiType == (int)OfficerInventoryPanel.OfficerInventoryType.CollectionBook) s.Account.NewCollection.Remove(req.id);
            else if (s.Account.Officer(req.id) != null) s.Account.Officer(req.id).status = 1;
        }

        // 2309: officers leave their ship (Disembark) or leave the service (Dismiss, paid with their dismissal package's money).
        [Command(CToSEventCode.S_ModifyOfficer)]
        public static void ModifyOfficer(Session s, Packet p)
        {
            Req_ModifyOfficer req = p.Read<Req_ModifyOfficer>();
            Account a = s.Account;
            List<PlayerOfficerInfo> officers = req.dataIDs.Distinct().Select(a.Officer).ToList();
            ModifyType type = (ModifyType)req.modifyType;
            ServerErrorCode error = ServerErrorCode.Success;
            if (officers.Count == 0 || officers.Contains(null)) error = ServerErrorCode.ErrOfficerNoExsit;
            else if (type == ModifyType.Disembark && officers.Any(o => o.dock < 0)) error = ServerErrorCode.ErrModifyOfficerNotUpped;
            else if (type == ModifyType.Dismiss && officers.Any(o => o.dock >= 0)) error = ServerErrorCode.ErrModifyOfficerHadUpped;
            else if (type != ModifyType.Disembark && type != ModifyType.Dismiss) error = ServerErrorCode.ErrParameter;
            if (error != ServerErrorCode.Success)
            {
                s.Error(p, error);
                return;
            }
            Ans_ModifyOfficer ans = new Ans_ModifyOfficer { modifyType = req.modifyType };
            ans.dataIDs.AddRange(officers.Select(o => o.dataID));
            int gold = 0, silver = 0;
            foreach (PlayerOfficerInfo o in officers)
            {
                o.dock = o.setsID = -1;
                if (type != ModifyType.Dismiss) continue;
                a.Officers.Remove(o);
                foreach (string[] row in Tables.Rows("WarsPackageGoodsCfg").Where(r => r[0] == Account.OfficerCfg(o.officerID, Column.DismissalPackage).ToString()))
                {
                    if (row[2] == ((int)GoodsType.GOLD_MONEY).ToString()) gold += int.Parse(row[5]);
                    if (row[2] == ((int)GoodsType.NORMAL_MONEY).ToString()) silver += int.Parse(row[5]);
                }
            }
            s.Answer(p, ans);
            a.Change(GoodsType.GOLD_MONEY, gold);
            a.Change(GoodsType.NORMAL_MONEY, silver);
        }

        // 2310: promotion to the officer's TransferID row, at its level limit, paying the costs of its TransferItem (WarsOfficerTransferCfg: ID, Type,
        // GoodsID, Number): money, items, and officers of that row or all-round officers of its rank (SelectMaterialPanel). It starts again at level 1.
        [Command(CToSEventCode.S_TransRank)]
        public static void TransRank(Session s, Packet p)
        {
            Req_TransRank req = p.Read<Req_TransRank>();
            Account a = s.Account;
            PlayerOfficerInfo officer = a.Officer(req.transDataID);
            List<PlayerOfficerInfo> materials = req.costDataIDs.Distinct().Select(a.Officer).ToList();
            List<string[]> costs = officer == null ? new List<string[]>()
                : Tables.Rows("WarsOfficerTransferCfg").FindAll(r => r[0] == Account.OfficerCfg(officer.officerID, Column.TransferItem).ToString());
            List<string[]> Costs(GoodsType type) { return costs.FindAll(r => r[1] == ((int)type).ToString()); }
            int Sum(GoodsType type) { return Costs(type).Sum(r => int.Parse(r[3])); }
            bool Material(PlayerOfficerInfo o, int id) { return o.officerID == id || Account.OfficerCfg(o.officerID, Column.Job) == 0 && Account.OfficerCfg(o.officerID, Column.Rank) == Account.OfficerCfg(id, Column.Rank); }
            string error = null;        // by name: ServerErrorCode gives three of these the values of gun codes
            if (officer == null || materials.Contains(null)) error = nameof(ServerErrorCode.ErrOfficerNoExsit);
            else if (materials.Contains(officer)) error = nameof(ServerErrorCode.ErrTransOfficerUseOfOwn);
            else if (materials.Any(o => o.dock >= 0)) error = nameof(ServerErrorCode.ErrModifyOfficerHadUpped);
            else if (Account.OfficerCfg(officer.officerID, Column.Rank) >= Account.OfficerCfg(officer.officerID, Column.RankLimit)
                || Account.OfficerCfg(officer.officerID, Column.TransferID) <= 0) error = nameof(ServerErrorCode.ErrTransOfficerRankIsUpper);
            else if (officer.level < Account.OfficerCfg(officer.officerID, Column.LvLimit)) error = nameof(ServerErrorCode.ErrTransOfficerLevelNotEnough);
            else if (materials.Count != Sum(GoodsType.OFFICER) || materials.Any(o => !Costs(GoodsType.OFFICER).Any(r => Material(o, int.Parse(r[2])))))
                error = nameof(ServerErrorCode.ErrOfficerNoEnough);
            else if (Costs(GoodsType.ITEM).Any(r => a.ItemCount(int.Parse(r[2])) < int.Parse(r[3]))) error = nameof(ServerErrorCode.ErrTransOfficerItemError);
            else if (a.GoldMoney < Sum(GoodsType.GOLD_MONEY)) error = nameof(ServerErrorCode.ErrPlayerGoldMoneyNotEnough);
            else if (a.NormalMoney < Sum(GoodsType.NORMAL_MONEY)) error = nameof(ServerErrorCode.ErrPlayerNoEnoughNormalMoney);
            if (error != null)
            {
                s.Error(p, Session.Code(error));
                return;
            }
            foreach (PlayerOfficerInfo o in materials) a.Officers.Remove(o);
            officer.officerID = Account.OfficerCfg(officer.officerID, Column.TransferID);
            officer.level = 1;
            officer.exp = 0;
            a.Collect(officer.officerID);
            Ans_TransRank ans = new Ans_TransRank { transDataID = officer.dataID, officerInfo = officer };
            ans.costDataIDs.AddRange(materials.Select(o => o.dataID));
            s.Answer(p, ans);
            a.Change(GoodsType.GOLD_MONEY, -Sum(GoodsType.GOLD_MONEY));
            a.Change(GoodsType.NORMAL_MONEY, -Sum(GoodsType.NORMAL_MONEY));
            List<PlayerGoodsInfo> changed = new List<PlayerGoodsInfo>();
            foreach (string[] r in Costs(GoodsType.ITEM)) a.TakeItem(int.Parse(r[2]), int.Parse(r[3]), changed);
            a.PushGoods(changed, new List<GoodsInfo>());
        }

        // 2313: an officer takes a post on the ship in a dock (upType 1: officer posts, 2: the pilots of its squadrons), of the ship's nation; the one
        // holding the post leaves. On a ship class other than its last, its skill starts again unless kept (param 1) at the price of the skill above the basic.
        [Command(CToSEventCode.S_UpOfficer)]
        public static void UpOfficer(Session s, Packet p)
        {
            Req_UpOfficer req = p.Read<Req_UpOfficer>();
            Account a = s.Account;
            PlayerOfficerInfo officer = a.Officer(req.dataID);
            PlayerShipInfo ship = a.Ship(req.dockID);
            Newtonsoft.Json.Linq.JObject data = ship == null ? null : ShipData.Ship(ship.shipClass);
            bool pilot = req.upType == (int)ShipOfficerPanel.OpenPanelType.Aircraft;
            int posts = !pilot ? PlayerData.MaxOfficerSlotsOnShip : data?["planeData"]?.FirstOrDefault()?.Value<int>("MaxSquad") ?? 0;
            int keepPrice = officer == null ? 0 : (officer.skilful - Account.BasicSkillful) * Tables.Int("GlobalSettingCfg", 6, 1);
            bool skillLost = officer != null && ship != null && officer.lastShipClass >= 0 && officer.lastShipClass != ship.shipClass
                && data.Value<int>("commonType") != (int)Wars_ObjectData.CommonType.Premium;
            ServerErrorCode error = ServerErrorCode.Success;
            if (officer == null) error = ServerErrorCode.ErrOfficerNoExsit;
            else if (officer.dock >= 0) error = ServerErrorCode.ErrModifyOfficerHadUpped;
            else if (ship == null) error = ServerErrorCode.ErrModifyOfficerDockNotHadShip;
            else if (req.setsID < 0 || req.setsID >= posts || pilot != (Account.OfficerCfg(officer.officerID, Column.Job) == (int)WarsOfficerInfo.JobType.Aviator))
                error = ServerErrorCode.ErrParameter;
            else if (Account.OfficerCfg(officer.officerID, Column.Nation) != data.Value<int>("nationID")) error = ServerErrorCode.ErrModifyOfficerNationInvalid;
            else if (skillLost && req.param == 1 && a.NormalMoney < keepPrice) error = ServerErrorCode.ErrPlayerNoEnoughNormalMoney;
            if (error != ServerErrorCode.Success)
            {
                s.Error(p, error);
                return;
            }
            Ans_UpOfficer ans = new Ans_UpOfficer { dataID = officer.dataID };
            foreach (PlayerOfficerInfo held in a.Officers.Where(o => o != officer && o.dock == req.dockID && o.setsID == req.setsID
                && (Account.OfficerCfg(o.officerID, Column.Job) == (int)WarsOfficerInfo.JobType.Aviator) == pilot))
            {
                held.dock = held.setsID = -1;
                ans.officerInfo.Add(held);
            }
            if (skillLost && req.param != 1) officer.skilful = Account.BasicSkillful;
            officer.dock = req.dockID;
            officer.setsID = req.setsID;
            officer.lastShipClass = ship.shipClass;
            ans.officerInfo.Add(officer);
            s.Answer(p, ans);
            if (skillLost && req.param == 1) a.Change(GoodsType.NORMAL_MONEY, -keepPrice);
        }
    }
}
