// Stand-in for the game's server: refitting a ship's armor, guns and planes within its displacement, at the prices of the data (2304 2306 2314).
using System.Collections.Generic;
using System.Linq;
using MsgClass;
using Newtonsoft.Json.Linq;
using NorneDor;

namespace GameServer
{
    static class RefitHandlers
    {
        // 2304: the six armor values (belt F M R, deck F M R, in tenths of an inch, as ArmorPanel sends them); thicker armor is bought and
        // thinner sold back at ShipCostCfg's prices (ArmorCostDeck, ArmorCostBelt, ArmorSellDeck, ArmorSellBelt).
        [Command(CToSEventCode.S_ModifyArmor)]
        public static void ModifyArmor(Session s, Packet p)
        {
            Req_ModifyArmor req = p.Read<Req_ModifyArmor>();
            Account a = s.Account;
            PlayerShipInfo ship = a.Ship(req.dockID);
            if (ship == null)
            {
                s.Error(p, ServerErrorCode.ErrPlayerDockHasNoShip);
                return;
            }
            int[] old = { ship.beltArmorF, ship.beltArmorM, ship.beltArmorR, ship.deckArmorF, ship.deckArmorM, ship.deckArmorR };
            List<int> v = req.armorValues;
            if (v.Count != 6 || v.Any(x => x < 0) || v.Take(3).Any(x => x > 300) || v.Skip(3).Any(x => x > 200))
            {
                s.Error(p, ServerErrorCode.ErrParameter);
                return;
            }
            int cost = 0;
            for (int i = 0; i < 6; i++)
            {
                int change = v[i] - old[i];
                cost += change * Tables.Int("ShipCostCfg", ship.shipClass, (i >= 3 ? 5 : 6) + (change < 0 ? 2 : 0));
            }
            Set(ship, v.ToArray());
            ServerErrorCode error = a.Displacement(ship) > Account.MaxDisplacement(ship.shipClass) ? ServerErrorCode.ErrModifyArmorMethodologyWeight
                : a.NormalMoney < cost ? ServerErrorCode.ErrPlayerNoEnoughNormalMoney : ServerErrorCode.Success;
            if (error != ServerErrorCode.Success)
            {
                Set(ship, old);
                s.Error(p, error);
                return;
            }
            ship.displacement = a.Displacement(ship);
            a.Change(GoodsType.NORMAL_MONEY, -cost);
            s.Answer(p, new Ans_NormalReturn { retCode = 0, retMsg = "" });
        }

        static void Set(PlayerShipInfo ship, int[] v)
        {
            ship.beltArmorF = v[0]; ship.beltArmorM = v[1]; ship.beltArmorR = v[2];
            ship.deckArmorF = v[3]; ship.deckArmorM = v[4]; ship.deckArmorR = v[5];
        }

        // 2306: a gun (gunNum; -1 takes it off) and its two shell loads on a gun set, or on every set of that kind (option 1). A new gun is
        // bought with its shells (cost, costPerBind) and the old sold back with its own (sell, sellPerBind); the same gun buys or sells only the
        // shells that change; the answer is the sets changed.
        [Command(CToSEventCode.S_ModifyGun)]
        public static void ModifyGun(Session s, Packet p)
        {
            Req_ModifyGun req = p.Read<Req_ModifyGun>();
            Account a = s.Account;
            PlayerShipInfo ship = a.Ship(req.dockID);
            if (ship == null)
            {
                s.Error(p, ServerErrorCode.ErrPlayerDockHasNoShip);
                return;
            }
            JArray sets = (JArray)ShipData.Ship(ship.shipClass)["gunSets"];
            if (req.setID < 0 || req.setID >= sets.Count)
            {
                s.Error(p, ServerErrorCode.ErrGunSetCfgNoExsit);
                return;
            }
            JObject gun = req.gunNum < 0 ? null : ShipData.Gun(req.gunNum);
            List<int> changed = Enumerable.Range(0, sets.Count).Where(i => i == req.setID
                || req.option == 1 && JToken.DeepEquals(sets[i]["availableType"], sets[req.setID]["availableType"])).ToList();
            ServerErrorCode error = ServerErrorCode.Success;
            if (req.gunNum >= 0 && gun == null) error = ServerErrorCode.ErrGunCfgNoExsit;
            else if (gun != null && changed.Any(i => !Fits(sets[i], gun, (int)ShipData.Ship(ship.shipClass)["nationID"]))) error = ServerErrorCode.ErrGunTypeWrongful;
            else if (gun != null && (req.bulletA < 0 || req.bulletB < 0 || req.bulletA + req.bulletB > (int)gun["magazine"])) error = ServerErrorCode.ErrCostBulletCountIsError;
            if (error != ServerErrorCode.Success)
            {
                s.Error(p, error);
                return;
            }
            List<PlayerShipGunInfo> guns = a.Guns[ship.dock];
            List<PlayerShipGunInfo> old = guns.Select(g => new PlayerShipGunInfo { setsID = g.setsID, gunNum = g.gunNum, bulletA = g.bulletA, bulletB = g.bulletB }).ToList();
            int cost = 0;
            foreach (int i in changed)
            {
                PlayerShipGunInfo g = guns[i];
                JObject was = g.gunNum < 0 ? null : ShipData.Gun(g.gunNum);
                int binds = gun == null ? 0 : (req.bulletA + req.bulletB) / (int)gun["bind"], wasBinds = was == null ? 0 : (g.bulletA + g.bulletB) / (int)was["bind"];
                if (gun != null && g.gunNum == req.gunNum) cost += (binds - wasBinds) * (int)gun[binds > wasBinds ? "costPerBind" : "sellPerBind"];
                else cost += (gun == null ? 0 : (int)gun["cost"] + binds * (int)gun["costPerBind"]) - (was == null ? 0 : (int)was["sell"] + wasBinds * (int)was["sellPerBind"]);
                g.gunNum = req.gunNum;
                g.bulletA = gun == null ? 0 : req.bulletA;
                g.bulletB = gun == null ? 0 : req.bulletB;
            }
            error = a.Displacement(ship) > Account.MaxDisplacement(ship.shipClass) ? ServerErrorCode.ErrModifyGunMethodologyWeight
                : a.NormalMoney < cost ? ServerErrorCode.ErrPlayerNoEnoughNormalMoney : ServerErrorCode.Success;
            if (error != ServerErrorCode.Success)
            {
                a.Guns[ship.dock] = old;
                s.Error(p, error);
                return;
            }
            ship.displacement = a.Displacement(ship);
            a.Change(GoodsType.NORMAL_MONEY, -cost);
            Ans_ModifyGun ans = new Ans_ModifyGun { dockID = ship.dock };
            ans.shipGunInfo.AddRange(changed.Select(i => guns[i]));
            s.Answer(p, ans);
        }

        // A mount takes the guns it names, and those of its kinds and space from the ship's nation (or of none), as RefitPanel.CheckCanSetGun.
        static bool Fits(JToken set, JObject gun, int nation)
        {
            return set["AvailableWeapon"].Values<int>().Contains((int)gun["gunID"]) || ((int?)set["minSpace"] ?? 0) <= (int)gun["space"]
                && (int)gun["space"] <= (int)set["maxSpace"] && ((int)gun["nation"] == -1 || (int)gun["nation"] == nation) && (bool)set["availableType"][(int)gun["gunType"]];
        }

        // 2314: the planes of each plane set and the plane weapons carried, within the ship's deck space, plane count and displacement
        // (Wars_ObjectData.planeData[0]: AvailablePlanes, MaxPlaneSets, MaxPlaneSpace, MaxPlaneCount); weapons only of the planes carried.
        [Command(CToSEventCode.S_ModifyPlane)]
        public static void ModifyPlane(Session s, Packet p)
        {
            Req_ModifyPlane req = p.Read<Req_ModifyPlane>();
            Account a = s.Account;
            PlayerShipInfo ship = a.Ship(req.dockID);
            JToken deck = ship == null ? null : ShipData.Ship(ship.shipClass)["planeData"]?[0];
            if (deck == null)
            {
                s.Error(p, ship == null ? ServerErrorCode.ErrPlayerDockHasNoShip : ServerErrorCode.ErrParameter);
                return;
            }
            List<PlaneInfo> planes = req.planeInfo.Where(x => x.planeID >= 0 && x.planeCount > 0).ToList();
            HashSet<int> usable = new HashSet<int>(planes.SelectMany(x => ShipData.Plane(x.planeID)?["WeaponUsed"].Values<int>() ?? new int[0]));
            bool valid = req.planeInfo.Count <= (int)deck["MaxPlaneSets"] && planes.All(x => deck["AvailablePlanes"].Values<int>().Contains(x.planeID))
                && planes.Select(x => x.planeID).Distinct().Count() == planes.Count && req.planeInfo.All(x => x.planeCount >= 0)
                && req.planeWeaponInfo.All(w => w.planeWeaponCount >= 0 && (w.planeWeaponCount == 0 || usable.Contains(w.planeWeaponID)));
            if (!valid)
            {
                s.Error(p, ServerErrorCode.ErrParameter);
                return;
            }
            int space = planes.Sum(x => (int)ShipData.Plane(x.planeID)["PlaneSpace"] * x.planeCount);
            PlayerShipPlaneInfo old = a.Planes[ship.dock];
            PlayerShipPlaneInfo now = new PlayerShipPlaneInfo { planeSpace = space };
            now.planeInfo.AddRange(req.planeInfo);
            now.planeWeaponInfo.AddRange(req.planeWeaponInfo.Where(w => ShipData.PlaneWeapon(w.planeWeaponID) != null));
            a.Planes[ship.dock] = now;
            if (space > (int)deck["MaxPlaneSpace"] || planes.Sum(x => x.planeCount) > (int)deck["MaxPlaneCount"] || a.Displacement(ship) > Account.MaxDisplacement(ship.shipClass))
            {
                a.Planes[ship.dock] = old;
                s.Error(p, ServerErrorCode.ErrParameter);
                return;
            }
            ship.displacement = a.Displacement(ship);
            s.Answer(p, new Ans_NormalReturn { retCode = 0, retMsg = "" });
        }
    }
}
