// Stand-in for the game's server: inventory, store purchases and draws (2500 2504 2508).
using MsgClass;
using NorneDor;

namespace GameServer
{
    static class StoreHandlers
    {
        // 2500: the slots of each kind and the goods in them (ServerEventMgr._receivePlayerInventory).
        [Command(CToSEventCode.S_PlayerInventory)]
        public static void PlayerInventory(Session s, Packet p)
        {
            Ans_PlayerInventory ans = new Ans_PlayerInventory();
            ans.playerGoodsSlotInfo.Add(new PlayerGoodsSlotInfo { goodsType = (int)GoodsType.ITEM, slotNum = s.Account.ItemSlots });
            ans.playerGoodsSlotInfo.Add(new PlayerGoodsSlotInfo { goodsType = (int)GoodsType.OFFICER, slotNum = s.Account.OfficerSlots });
            ans.playerGoodsInfo.AddRange(s.Account.Goods);
            s.Answer(p, ans);
        }

        // 2504: how many of each store product the player has bought.
        [Command(CToSEventCode.S_GetProductBuyData)]
        public static void GetProductBuyData(Session s, Packet p)
        {
            Ans_GetProductBuyData ans = new Ans_GetProductBuyData();
            ans.buyData.AddRange(s.Account.BuyData);
            s.Answer(p, ans);
        }

        // 2508: the player's draws by draw type (the client adds the types not drawn yet).
        [Command(CToSEventCode.S_GetPlayerDrawInfo)]
        public static void GetPlayerDrawInfo(Session s, Packet p)
        {
            Ans_GetPlayerDrawInfo ans = new Ans_GetPlayerDrawInfo();
            ans.playerDrawInfo.AddRange(s.Account.Draws);
            s.Answer(p, ans);
        }
    }
}
