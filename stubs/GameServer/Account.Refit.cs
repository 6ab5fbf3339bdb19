// Stand-in for the game's server: what is fitted to each ship (armor, guns and their shells, planes) and the displacement it weighs.
using System;
using System.Collections.Generic;
using System.Linq;
using MsgClass;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Account
    {
        /// <summary>The guns of the ship in each dock, one a gun set (gunNum -1: none).</summary>
        public readonly Dictionary<int, List<PlayerShipGunInfo>> Guns = new Dictionary<int, List<PlayerShipGunInfo>>();
        /// <summary>The planes and plane weapons of the ship in each dock.</summary>
        public readonly Dictionary<int, PlayerShipPlaneInfo> Planes = new Dictionary<int, PlayerShipPlaneInfo>();

        /// <summary>A new ship as its class is delivered: the default armor and guns with their default shells (Wars_ObjectData.shipData[0]; shells counted in binds, as RefitPanel loads a new gun).</summary>
        internal void Outfit(PlayerShipInfo ship)
        {
            JObject hull = ShipData.Ship(ship.shipClass)["shipData"][0] as JObject;
            int[] belt = hull["defaultArmorBelt"].ToObject<int[]>(), deck = hull["defaultArmorDeck"].ToObject<int[]>();
            ship.beltArmorF = belt[0]; ship.beltArmorM = belt[1]; ship.beltArmorR = belt[2];
            ship.deckArmorF = deck[0]; ship.deckArmorM = deck[1]; ship.deckArmorR = deck[2];
            Guns[ship.dock] = DefaultGuns(ship.shipClass);
            Planes[ship.dock] = new PlayerShipPlaneInfo();
            ship.displacement = Displacement(ship);
        }

        /// <summary>A class's default guns, one a gun set, with their default shells.</summary>
        internal static List<PlayerShipGunInfo> DefaultGuns(int shipClass)
        {
            List<PlayerShipGunInfo> guns = new List<PlayerShipGunInfo>();
            int[] mounted = ShipData.Ship(shipClass)["shipData"][0]["defaultGunMounted"].ToObject<int[]>();
            for (int set = 0; set < ShipData.Ship(shipClass)["gunSets"].Count(); set++)
            {
                int gun = set < mounted.Length ? mounted[set] : -1;
                int[] binds = gun < 0 ? new int[2] : ShipData.Gun(gun)["defaultBulletCount"].ToObject<int[]>();
                int bind = gun < 0 ? 0 : (int)ShipData.Gun(gun)["bind"];
                guns.Add(new PlayerShipGunInfo { setsID = set, gunNum = gun, bulletA = binds[0] * bind, bulletB = binds[1] * bind });
            }
            return guns;
        }

        /// <summary>The ship's displacement as CommonFunc.GetCurrentShipDis counts it: hull, guns and shells, armor, planes and their weapons in thousandths.</summary>
        internal int Displacement(PlayerShipInfo ship)
        {
            JObject hull = ShipData.Ship(ship.shipClass)["shipData"][0] as JObject;
            int weight = (int)hull["minDisplace"];
            foreach (PlayerShipGunInfo g in Guns[ship.dock].Where(g => g.gunNum >= 0))
            {
                JObject gun = ShipData.Gun(g.gunNum);
                weight += (int)gun["weight"] + (int)((float)g.bulletA / (int)gun["bind"] * (int)gun["weightPerBind"]) + (int)((float)g.bulletB / (int)gun["bind"] * (int)gun["weightPerBind"]);
            }
            weight += (ship.beltArmorF + ship.beltArmorM + ship.beltArmorR) * (int)hull["armorWeightBelt"];
            weight += (ship.deckArmorF + ship.deckArmorM + ship.deckArmorR) * (int)hull["armorWeightDeck"];
            PlayerShipPlaneInfo planes = Planes[ship.dock];
            int planeWeight = planes.planeInfo.Where(p => p.planeID >= 0).Sum(p => (int)ShipData.Plane(p.planeID)["Weight"] * p.planeCount)
                + planes.planeWeaponInfo.Sum(w => (int)ShipData.PlaneWeapon(w.planeWeaponID)["Weight"] * w.planeWeaponCount);
            return (int)Math.Ceiling(weight + planeWeight / 1000f);
        }

        /// <summary>Most the ship may weigh (shipData[0].maxDisplace).</summary>
        internal static int MaxDisplacement(int shipClass) { return (int)ShipData.Ship(shipClass)["shipData"][0]["maxDisplace"]; }
    }
}
