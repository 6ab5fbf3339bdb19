// Stand-in for the game's server: fuel, inventory, store purchases and draws (2030 2500 2501 2502 2504 2506 2508 2509).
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

        // 2504: how many of each store product the player has bought (a record for each limited one).
        [Command(CToSEventCode.S_GetProductBuyData)]
        public static void GetProductBuyData(Session s, Packet p)
        {
            Ans_GetProductBuyData ans = new Ans_GetProductBuyData();
            ans.buyData.AddRange(s.Account.BuyRecords());
            s.Answer(p, ans);
        }

        // 2508: the player's draws by draw type (the client adds the types not drawn yet).
        [Command(CToSEventCode.S_GetPlayerDrawInfo)]
        public static void GetPlayerDrawInfo(Session s, Packet p)
        {
            Ans_GetPlayerDrawInfo ans = new Ans_GetPlayerDrawInfo();
            for (int type = 1; type < Account.DrawTicket.Length; type++) ans.playerDrawInfo.Add(s.Account.DrawInfo(type));
            s.Answer(p, ans);
        }

        // 2509: the goods drawn; the tickets taken (2503) and the new draw record (2510) are pushed.
        [Command(CToSEventCode.S_Draw)]

        public static void Draw(Session s, Packet p)
        {
            Ans_Draw ans = new Ans_Draw();
            int error = s.Account.Draw(p.Read<Req_Draw>().drawID, ans);
            if (error != 0) s.Error(p, error);
            else s.Answer(p, ans);
        }

        // 2030: the fuel recovered since the last time comes as 2015 (FuelSystem listens to nothing else).
        [Command(CToSEventCode.S_RecoverFuel)]

        public static void RecoverFuel(Session s, Packet p)
        {
            s.Account.RecoverFuel();
        }

        // 2501: a purchase with game money, for the player or a gift to givePlayerID; the answer, then 2022 to end the wait.
        [Command(CToSEventCode.S_BuyProduct)]

        public static void BuyProduct(Session s, Packet p)
        {
            Req_BuyProduct req = p.Read<Req_BuyProduct>();
            Account to = req.givePlayerID == -1 ? s.Account : s.Server.FindAccount(req.givePlayerID);
            int error = to == null ? Session.Code(ServerErrorCode.ErrBeGivenPlayerNotExist) : s.Account.Buy(req, to);
            if (error != 0)
            {
                s.Error(p, error);
                return;
            }
            s.Answer(p, new Ans_BuyProduct { retCode = 0 });
            s.Push((int)SToCEventCode.C_UnlockScreen, new Ans_UnlockScreen { srcCmd = p.Cmd });
        }

        // 2502: an item used or dropped; the slot comes back as 2503 (no answer of its own).
        [Command(CToSEventCode.S_UseGoods)]

        public static void UseGoods(Session s, Packet p)
        {
            int error = s.Account.UseGoods(p.Read<Req_UseGoods>(), s.Server);
            if (error != 0) s.Error(p, error);
        }

        // 2506: the sorted bag.
        [Command(CToSEventCode.S_ArrangeInventory)]

        public static void ArrangeInventory(Session s, Packet p)
        {
            s.Account.Arrange();
            Ans_ArrangeInventory ans = new Ans_ArrangeInventory();
            ans.playerGoodsInfo.AddRange(s.Account.Goods.FindAll(g => g.goodsType == (int)GoodsType.ITEM));
            s.Answer(p, ans);
        }
    }
}
