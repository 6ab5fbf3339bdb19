// Stand-in for the game's server: buying, applying and the expiry of a ship's paints and flags (2352 2353 2354, push 2355).
using System.Linq;
using MsgClass;
using NorneDor;

namespace GameServer
{
    static class CoatingHandlers
    {
        // WarsAppearanceCfg: ID (ship class), AppearanceID 1, AppearanceType 2 (14 paint, 15 flag), UseTime 9 (seconds, 0 for ever),
        // NormalPrice 10, GoldPrice 11.
        static string[] Row(int shipClass, int appearanceID)
        {
            return Tables.Rows("WarsAppearanceCfg").FirstOrDefault(r => r[0] == shipClass.ToString() && r[1] == appearanceID.ToString());
        }

        /// <summary>The appearance of a class the player owns and has not seen expire, or null.</summary>
        static PlayerAppearanceInfo Owned(Account a, int shipClass, int appearanceID)
        {
            return a.Appearances.Find(x => x.shipClass == shipClass && x.appearanceID == appearanceID && (x.expireTime < 0 || x.expireTime > Account.Now()));
        }

        // 2352: an appearance for the class of the ship in a dock, for gold (moneyType 1) or normal money (2); a timed one bought again
        // runs longer. The new state comes in push 2355, the money in 2015.
        [Command(CToSEventCode.S_BuyAppearence)]
        public static void BuyAppearance(Session s, Packet p)
        {
            Req_BuyAppearance req = p.Read<Req_BuyAppearance>();
            Account a = s.Account;
            PlayerShipInfo ship = a.Ship(req.dockID);
            string[] row = ship == null ? null : Row(ship.shipClass, req.appearanceID);
            int useTime = row == null ? 0 : int.Parse(row[9]);
            int price = row == null ? 0 : int.Parse(row[req.moneyType == 1 ? 11 : 10]);
            ServerErrorCode error = ServerErrorCode.Success;
            if (ship == null) error = ServerErrorCode.ErrPlayerDockHasNoShip;
            else if (row == null || req.moneyType != 1 && req.moneyType != 2 || useTime == 0 && Owned(a, ship.shipClass, req.appearanceID) != null) error = ServerErrorCode.ErrParameter;
            else if ((req.moneyType == 1 ? a.GoldMoney : a.NormalMoney) < price) error = req.moneyType == 1 ? ServerErrorCode.ErrPlayerGoldMoneyNotEnough : ServerErrorCode.ErrPlayerNoEnoughNormalMoney;
            if (error != ServerErrorCode.Success)
            {
                s.Error(p, error);
                return;
            }
            PlayerAppearanceInfo info = a.Appearances.Find(x => x.shipClass == ship.shipClass && x.appearanceID == req.appearanceID);
            if (info == null) a.Appearances.Add(info = new PlayerAppearanceInfo { shipClass = ship.shipClass, appearanceID = req.appearanceID });
            info.expireTime = useTime == 0 ? -1 : System.Math.Max(info.expireTime, Account.Now()) + useTime;
            a.Change(req.moneyType == 1 ? GoodsType.GOLD_MONEY : GoodsType.NORMAL_MONEY, -price);
            s.Answer(p, new Ans_NormalReturn { retCode = 0, retMsg = "" });
            s.Push((int)SToCEventCode.C_GetFlashAppearence, new Ans_NotifyAppearanceInfoUpdate { appearanceInfo = info });
        }

        // 2353: the ship in a dock takes an owned appearance (its type says paint or flag), or its own (appearanceID -1, appearanceType).
        [Command(CToSEventCode.S_ChangeAppearence)]
        public static void ChangeAppearance(Session s, Packet p)
        {
            Req_ChangeAppearance req = p.Read<Req_ChangeAppearance>();
            Account a = s.Account;
            PlayerShipInfo ship = a.Ship(req.dockID);
            string[] row = ship == null || req.appearanceID < 0 ? null : Row(ship.shipClass, req.appearanceID);
            int type = row == null ? req.appearanceType : int.Parse(row[2]);
            if (ship == null || req.appearanceID >= 0 && (row == null || Owned(a, ship.shipClass, req.appearanceID) == null) || type != 14 && type != 15)
            {
                s.Error(p, ship == null ? ServerErrorCode.ErrPlayerDockHasNoShip : ServerErrorCode.ErrParameter);
                return;
            }
            if (type == 14) ship.camouflage = req.appearanceID;
            else ship.flagID = req.appearanceID;
            s.Answer(p, new Ans_ChangeAppearance { dockID = ship.dock, camouflage = ship.camouflage, flagID = ship.flagID });
        }

        // 2354: whether a timed appearance of the selected ship's class has run out (a ship wearing it goes back to its own) and the seconds left.
        [Command(CToSEventCode.S_CheckAppearenceExpire)]
        public static void CheckAppearanceExpire(Session s, Packet p)
        {
            int id = p.Read<Req_CheckAppearanceExpire>().appearanceID;
            Account a = s.Account;
            PlayerShipInfo ship = a.Ship(a.SelectedDock);
            PlayerAppearanceInfo info = ship == null ? null : a.Appearances.Find(x => x.shipClass == ship.shipClass && x.appearanceID == id);
            bool expired = info == null || info.expireTime >= 0 && info.expireTime <= Account.Now();
            if (expired)
            {
                if (info != null) a.Appearances.Remove(info);
                foreach (PlayerShipInfo worn in a.Ships.Where(x => ship != null && x.shipClass == ship.shipClass))
                {
                    if (worn.camouflage == id) worn.camouflage = -1;
                    if (worn.flagID == id) worn.flagID = -1;
                }
            }
            s.Answer(p, new Ans_CheckAppearanceExpire { appearanceID = id, isExpire = expired ? 1 : 0, remainTime = expired || info.expireTime < 0 ? 0 : info.expireTime - Account.Now() });
        }
    }
}
