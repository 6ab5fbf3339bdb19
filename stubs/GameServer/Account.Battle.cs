// Stand-in for the game's server: a player's battle state (the battle joined or queued for, the seat in it) and the guns fitted on each ship.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using MsgClass;
using NorneDor;

namespace GameServer
{
    public sealed partial class Account
    {
        public const int SweepTicket = 33901;           // BattleStartPanel.MWipeJuanCfgId

        public Battle Battle;
        public Seat Seat;
        /// <summary>The guns fitted on the ship of each dock; a dock not in it carries its class's default guns.</summary>
        public readonly Dictionary<int, List<PlayerShipGunInfo>> ShipGuns = new Dictionary<int, List<PlayerShipGunInfo>>();

        public List<PlayerShipGunInfo> Guns(int dock)
        {
            if (!ShipGuns.TryGetValue(dock, out List<PlayerShipGunInfo> guns))
            {
                ShipGuns[dock] = guns = DefaultGuns(Ship(dock).shipClass);
            }
            return guns;
        }

        /// <summary>The class's default guns (shipData[0].defaultGunMounted, a gun id per set, -1 none) with their default ammunition.</summary>
        internal static List<PlayerShipGunInfo> DefaultGuns(int shipClass)
        {
            var guns = new List<PlayerShipGunInfo>();
            JsonElement mounted = Tables.Data("shipData", shipClass).GetProperty("shipData")[0].GetProperty("defaultGunMounted");
            for (int set = 0; set < mounted.GetArrayLength(); set++)
            {
                int gun = mounted[set].GetInt32();
                if (gun < 0) continue;
                JsonElement count = Tables.Data("gunData", gun).GetProperty("defaultBulletCount");
                guns.Add(new PlayerShipGunInfo { setsID = set, gunNum = gun, bulletA = count[0].GetInt32(), bulletB = count.GetArrayLength() > 1 ? count[1].GetInt32() : 0 });
            }
            return guns;
        }

        /// <summary>Adds num of an item to the bag (a stack of the same item first, else a free slot) or takes it away (num &lt; 0), and tells the client (2503).</summary>
        internal bool ChangeItem(int itemId, int num)
        {
            PlayerGoodsInfo slot = Goods.Find(g => g.goodsType == (int)GoodsType.ITEM && g.goodsID == itemId);
            if (slot == null && num > 0)
            {
                int free = 0;
                while (Goods.Exists(g => g.goodsType == (int)GoodsType.ITEM && g.slotID == free)) free++;
                if (free >= ItemSlots) return false;
                Goods.Add(slot = new PlayerGoodsInfo { slotID = free, goodsType = (int)GoodsType.ITEM, goodsID = itemId });
            }
            if (slot == null || slot.goodsNum + num < 0) return false;
            slot.goodsNum += num;
            if (slot.goodsNum == 0) Goods.Remove(slot);
            if (Session != null)
            {
                Ans_UpdateGoods ans = new Ans_UpdateGoods();
                ans.playerGoodsInfo.Add(slot);
                Session.Push((int)SToCEventCode.C_UpdateGoods, ans);
            }
            return true;
        }

        internal int ItemCount(int itemId) { return Goods.Where(g => g.goodsType == (int)GoodsType.ITEM && g.goodsID == itemId).Sum(g => g.goodsNum); }
    }
}
