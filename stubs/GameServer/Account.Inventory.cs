// Stand-in for the game's server: the bag (slots of stacked items, WarsItemCfg), the officers, and goods given, used and dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using MsgClass;
using NorneDor;

namespace GameServer
{
    public sealed partial class Account
    {
        public const int MaxItemSlots = 240;            // 20 pages of 12 (InventoryPanel)
        public readonly List<PlayerOfficerInfo> Officers = new List<PlayerOfficerInfo>();

        public int ItemCount(int itemId) { return Items().Where(g => g.goodsID == itemId).Sum(g => g.goodsNum); }

        IEnumerable<PlayerGoodsInfo> Items() { return Goods.Where(g => g.goodsType == (int)GoodsType.ITEM); }

        static int Stack(int itemId) { return Math.Max(1, Tables.Int("WarsItemCfg", itemId, 6)); }

        /// <summary>The goods as the account takes them: an item used at once (WarsItemCfg.IsImmediateUse) is its package.</summary>
        static IEnumerable<GoodsInfo> Expand(GoodsType type, int id, int num)
        {
            if (type != GoodsType.ITEM || Tables.Int("WarsItemCfg", id, 4) == 0)
                return new[] { new GoodsInfo { goodsType = (int)type, goodsID = id, goodsNum = num } };
            return Package(Tables.Int("WarsItemCfg", id, 1), num);
        }

        /// <summary>What an item's package gives (WarsPackageGoodsCfg: Type, GoodsID, MaxNum as the client shows it), times num.</summary>
        internal static List<GoodsInfo> Package(int packageId, int num = 1)
        {
            return Tables.Rows("WarsPackageGoodsCfg").Where(r => r[0] == packageId.ToString())
                .SelectMany(r => Expand((GoodsType)Convert.ToInt32(r[2]), Convert.ToInt32(r[3]), Convert.ToInt32(r[5]) * num)).ToList();
        }

        /// <summary>0 if the account has room for the goods (bag slots, officer slots, the bag's size limit), else the error code.</summary>
        internal int RoomError(IEnumerable<GoodsInfo> goods)
        {
            int slots = goods.Where(g => g.goodsType == (int)GoodsType.ITEM).GroupBy(g => g.goodsID).Sum(g =>
            {
                int room = Items().Where(s => s.goodsID == g.Key).Sum(s => Stack(g.Key) - s.goodsNum);
                return (Math.Max(0, g.Sum(x => x.goodsNum) - room) + Stack(g.Key) - 1) / Stack(g.Key);
            });
            if (slots > ItemSlots - Items().Count() || Officers.Count + goods.Where(g => g.goodsType == (int)GoodsType.OFFICER).Sum(g => g.goodsNum) > OfficerSlots)
                return Session.Code(ServerErrorCode.ErrSlotNotEnought);
            if (ItemSlots + goods.Where(g => g.goodsType == (int)GoodsType.GOODS_SLOT).Sum(g => g.goodsNum) > MaxItemSlots)
                return Session.Code(ServerErrorCode.ErrItemSlotTooMany);
            return 0;
        }

        /// <summary>Gives the goods (checked by RoomError first); the item slots changed and the goods got are added to the lists.</summary>
        internal void Give(IEnumerable<GoodsInfo> goods, List<PlayerGoodsInfo> changed, List<GoodsInfo> got)
        {
            foreach (GoodsInfo g in goods)
            {
                got.Add(g);
                if (g.goodsType == (int)GoodsType.ITEM) AddItem(g.goodsID, g.goodsNum, changed);
                else if (g.goodsType == (int)GoodsType.OFFICER)
                {
                    for (int i = 0; i < g.goodsNum; i++) AddOfficer(g.goodsID);
                }
                else if (g.goodsType == (int)GoodsType.Exp) Battle.LevelUp(ref Level, ref Exp, g.goodsNum, "PlayerExp");
                else Change((GoodsType)g.goodsType, g.goodsNum);
            }
        }

        void AddItem(int itemId, int num, List<PlayerGoodsInfo> changed)
        {
            foreach (PlayerGoodsInfo s in Items().Where(s => s.goodsID == itemId).ToList())
            {
                int put = Math.Min(num, Stack(itemId) - s.goodsNum);
                if (put > 0) SetSlot(s, s.goodsNum + put, changed);
                num -= put;
            }
            for (int slot = 0; num > 0; slot++)
            {
                if (Items().Any(s => s.slotID == slot)) continue;
                PlayerGoodsInfo s = new PlayerGoodsInfo { slotID = slot, goodsType = (int)GoodsType.ITEM, goodsID = itemId };
                Goods.Add(s);
                SetSlot(s, Math.Min(num, Stack(itemId)), changed);
                num -= s.goodsNum;
            }
        }

        /// <summary>Takes num items, from the last slots holding them.</summary>
        internal void TakeItem(int itemId, int num, List<PlayerGoodsInfo> changed)
        {
            foreach (PlayerGoodsInfo s in Items().Where(s => s.goodsID == itemId).OrderByDescending(s => s.slotID).ToList())
            {
                int take = Math.Min(num, s.goodsNum);
                SetSlot(s, s.goodsNum - take, changed);
                num -= take;
            }
        }

        /// <summary>A slot's new count; an emptied slot leaves the bag and is sent as item 0.</summary>
        internal void SetSlot(PlayerGoodsInfo s, int num, List<PlayerGoodsInfo> changed)
        {
            s.goodsNum = num;
            if (num == 0) Goods.Remove(s);
            changed.RemoveAll(c => c.slotID == s.slotID);
            changed.Add(new PlayerGoodsInfo { slotID = s.slotID, goodsType = s.goodsType, goodsID = num == 0 ? 0 : s.goodsID, goodsNum = num });
        }

        /// <summary>Uses num items of a slot (a name card renames, other items give their package) or drops them: 0 or the error code.</summary>
        internal int UseGoods(Req_UseGoods req, GameServer server)
        {
            PlayerGoodsInfo s = Items().FirstOrDefault(g => g.slotID == req.slotID);
            if (s == null) return Session.Code(ServerErrorCode.ErrSlotGoodsNoExist);
            if (req.goodsNum < 1 || req.goodsNum > s.goodsNum) return Session.Code(ServerErrorCode.ErrItemNotEnought);
            List<GoodsInfo> goods = new List<GoodsInfo>();
            if (req.option == (int)ItemOperatePanel.ItemOperationType.Use)
            {
                if (Tables.Int("WarsItemCfg", s.goodsID, 8) == 0) return Session.Code(ServerErrorCode.ErrGoodsUnUseable);
                int error = Tables.Int("WarsItemCfg", s.goodsID, 13) == 0 ? 0 : NameError(req.name, server);
                goods.AddRange(Package(Tables.Int("WarsItemCfg", s.goodsID, 1), req.goodsNum));
                if (error == 0) error = RoomError(goods);
                if (error != 0) return error;
                if (Tables.Int("WarsItemCfg", s.goodsID, 13) != 0) Name = req.name;
            }
            List<PlayerGoodsInfo> changed = new List<PlayerGoodsInfo>();
            List<GoodsInfo> got = new List<GoodsInfo>();
            SetSlot(s, s.goodsNum - req.goodsNum, changed);
            Give(goods, changed, got);
            PushGoods(changed, got);
            return 0;
        }

        /// <summary>Sorts the bag: stacks filled, by item id, from slot 0.</summary>
        internal void Arrange()
        {
            List<IGrouping<int, PlayerGoodsInfo>> items = Items().GroupBy(g => g.goodsID).OrderBy(g => g.Key).ToList();
            Goods.RemoveAll(g => g.goodsType == (int)GoodsType.ITEM);
            foreach (IGrouping<int, PlayerGoodsInfo> item in items) AddItem(item.Key, item.Sum(g => g.goodsNum), new List<PlayerGoodsInfo>());
        }

        /// <summary>Tells the client what changed: the slots (2503) with the draw tickets they hold (2510) and the goods got (2507).</summary>
        internal void PushGoods(List<PlayerGoodsInfo> changed, List<GoodsInfo> got)
        {
            if (Session == null) return;
            if (changed.Count > 0)
            {
                Ans_UpdateGoods ans = new Ans_UpdateGoods();
                ans.playerGoodsInfo.AddRange(changed);
                Session.Push((int)SToCEventCode.C_UpdateGoods, ans);
                for (int type = 1; type < DrawTicket.Length; type++)
                    Session.Push((int)SToCEventCode.C_NotifyUpdateDrawInfo, new Ans_NotifyUpdateDrawInfo { playerDrawInfo = DrawInfo(type) });
            }
            if (got.Count > 0)
            {
                Ans_NotifyShowGetGoods ans = new Ans_NotifyShowGetGoods();
                ans.goodsInfo.AddRange(got);
                Session.Push((int)SToCEventCode.C_NotifyShowGetGoods, ans);
            }
        }
    }
}
