// Stand-in for the game's server: selling a ship (2308).
using System.Linq;
using MsgClass;
using NorneDor;

namespace GameServer
{
    static class TechHandlers
    {
        // 2308: the ship in a dock is sold for ShipCostCfg's Sell price and its armor's (ArmorSellDeck, ArmorSellBelt a point); premium ships are
        // not sold. Its officers leave it. The answer carries the dock.
        [Command(CToSEventCode.S_SellShip)]
        public static void SellShip(Session s, Packet p)
        {
            int dock = p.Read<Req_SellShip>().dockID;
            Account a = s.Account;
            PlayerShipInfo ship = a.Ship(dock);
            if (ship == null || ShipData.Ship(ship.shipClass).Value<int>("commonType") == (int)Wars_ObjectData.CommonType.Premium)
            {
                s.Error(p, ship == null ? ServerErrorCode.ErrPlayerDockHasNoShip : ServerErrorCode.ErrGoldShipCanotSell);
                return;
            }
            int price = Tables.Int("ShipCostCfg", ship.shipClass, 4)
                + Tables.Int("ShipCostCfg", ship.shipClass, 7) * (ship.deckArmorF + ship.deckArmorM + ship.deckArmorR)
                + Tables.Int("ShipCostCfg", ship.shipClass, 8) * (ship.beltArmorF + ship.beltArmorM + ship.beltArmorR);
            a.Ships.Remove(ship);
            foreach (PlayerOfficerInfo o in a.Officers.Where(o => o.dock == dock)) o.dock = o.setsID = -1;
            if (a.SelectedDock == dock) a.SelectedDock = -1;
            s.Answer(p, new Req_SellShip { dockID = dock });
            a.Change(GoodsType.NORMAL_MONEY, price);
        }
    }
}
