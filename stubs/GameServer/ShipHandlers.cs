// Stand-in for the game's server: ship classes unlocked (tech) and the player's ships (2200 2201 2300 2301 2303 2351).
using MsgClass;
using NorneDor;

namespace GameServer
{
    /// <summary>
    /// Answers the client's tech and ship requests from the session's Account: each handler reads
    /// its request from the packet where there is one, then sends either one error code or one
    /// answer. An unlock is charged only if the class has no PlayerTechInfo yet; otherwise the one
    /// already held is sent again at no cost. A new ship is checked for dock range, free dock,
    /// unlocked class, name and money in that order, so only the first failure is reported.
    /// Progress moves only after the answer is sent.
    /// </summary>
    static class ShipHandlers
    {
        // 2200: every class unlocked.
        [Command(CToSEventCode.S_GetPlayerTechInfo)]
        public static void GetPlayerTechInfo(Session s, Packet p)
        {
            Ans_GetPlayerTechInfo ans = new Ans_GetPlayerTechInfo();
            ans.techInfos.AddRange(s.Account.Techs);
            s.Answer(p, ans);
        }

        // 2201: unlocks a class for gold (moneyType 1) or normal money (2); the answer is its PlayerTechInfo (ServerEventMgr._receiveUnlockShip).
        [Command(CToSEventCode.S_UnLockClassType)]
        public static void UnLockClassType(Session s, Packet p)
        {
            Req_UnLockClassType req = p.Read<Req_UnLockClassType>();
            Account a = s.Account;
            PlayerTechInfo tech = a.Tech(req.targetClass);
            if (tech == null)
            {
                if (req.moneyType != 1 && req.moneyType != 2)
                {
                    s.Error(p, ServerErrorCode.ErrMoneyTypeNotExist);
                    return;
                }
                bool gold = req.moneyType == 1;
                int price = Account.UnlockPrice(req.targetClass, gold);
                if ((gold ? a.GoldMoney : a.NormalMoney) < price)
                {
                    s.Error(p, gold ? ServerErrorCode.ErrunLockGoldMoneyNoEnought : ServerErrorCode.ErrunLockNormalMoneyNoEnought);
                    return;
                }
                a.Change(gold ? GoodsType.GOLD_MONEY : GoodsType.NORMAL_MONEY, -price);
                tech = Account.NewTech(req.targetClass);
                a.Techs.Add(tech);
            }
            s.Answer(p, tech);
            if (req.progress > a.Progress) a.SetProgress(req.progress);
        }

        // 2300: every ship in the docks (MainMenuPanel._receivePlayerShipInfoList).
        [Command(CToSEventCode.S_GetPlayerShipInfo)]
        public static void GetPlayerShipInfo(Session s, Packet p)
        {
            Ans_GetPlayerShipInfo ans = new Ans_GetPlayerShipInfo();
            ans.playerShipInfos.AddRange(s.Account.Ships);
            s.Answer(p, ans);
        }

        // 2301: the ship in a dock, its guns and planes, the officers aboard.
        [Command(CToSEventCode.S_GetPlayerShipDetail)]
        public static void GetPlayerShipDetail(Session s, Packet p)
        {
            int dock = p.Read<Req_GetPlayerShipDetail>().dockID;
            PlayerShipInfo ship = s.Account.Ship(dock);
            if (ship == null)
            {
                s.Error(p, ServerErrorCode.ErrPlayerDockHasNoShip);
                return;
            }
            Ans_GetPlayerShipDetail ans = new Ans_GetPlayerShipDetail
            {
                dock = dock,
                shipClass = ship.shipClass,
                statusInfo = new PlayerShipStatusInfo(),
                playerShipPlaneInfo = s.Account.Planes[dock],
            };
            ans.shipGunInfos.AddRange(s.Account.Guns[dock]);
            ans.officerInfo.AddRange(s.Account.Officers.FindAll(o => o.dock == dock));
            s.Answer(p, ans);
        }

        // 2303: a new ship of an unlocked class in a free dock, paid in normal money; the answer is its PlayerShipInfo.
        // The first ship (FirstNationPanel) moves the progress to NationSelected.
        [Command(CToSEventCode.S_CreateNewShip)]
        public static void CreateNewShip(Session s, Packet p)
        {
            Req_CreateNewShip req = p.Read<Req_CreateNewShip>();
            Account a = s.Account;
            int price = Account.ShipPrice(req.targetShipClass);
            ServerErrorCode error = ServerErrorCode.Success;
            if (req.dockID < 0 || req.dockID >= a.ActiveDocks) error = ServerErrorCode.ErrPlayerHasNoDock;
            else if (a.Ship(req.dockID) != null) error = ServerErrorCode.ErrDockHadOwnedShip;
            else if (a.Tech(req.targetShipClass) == null) error = ServerErrorCode.ErrClassNeedUnlock;
            else if (string.IsNullOrWhiteSpace(req.shipName)) error = ServerErrorCode.ErrShipNameInvalid;
            else if (Account.HasBadWord(req.shipName)) error = ServerErrorCode.ErrShipNameContainBadWords;
            else if (a.NormalMoney < price) error = ServerErrorCode.ErrPlayerNoEnoughNormalMoney;
            if (error != ServerErrorCode.Success)
            {
                s.Error(p, error);
                return;
            }
            a.Change(GoodsType.NORMAL_MONEY, -price);
            PlayerShipInfo ship = new PlayerShipInfo { dock = req.dockID, shipClass = req.targetShipClass, shipName = req.shipName, buildDate = Account.Now() };
            a.Outfit(ship);
            a.Ships.Add(ship);
            a.SelectedDock = req.dockID;
            s.Answer(p, ship);
            if (a.Progress == (int)WarsProgress.NameSet) a.SetProgress((int)WarsProgress.NationSelected);
        }

        // 2351: paints and flags owned, for the ship in a dock or for every ship (dockID -1).
        [Command(CToSEventCode.S_GetPlayerAppearenceInfo)]
        public static void GetPlayerAppearanceInfo(Session s, Packet p)
        {
            int dock = p.Read<Req_GetPlayerAppearanceInfo>().dockID;
            PlayerShipInfo ship = s.Account.Ship(dock);
            if (dock != -1 && ship == null)
            {
                s.Error(p, ServerErrorCode.ErrPlayerDockHasNoShip);
                return;
            }
            Ans_GetPlayerAppearanceInfo ans = new Ans_GetPlayerAppearanceInfo();
            ans.appearanceInfos.AddRange(s.Account.Appearances.FindAll(x => ship == null || x.shipClass == ship.shipClass));
            s.Answer(p, ans);
        }
    }
}
