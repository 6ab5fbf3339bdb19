// Stand-in for the game's server: the store's rules (WarsStoreCfg: currency, price, per-day and total limits, gifts), what was bought, and fuel regeneration.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using MsgClass;
using NorneDor;

namespace GameServer
{
    public sealed partial class Account
    {
        public const int FuelRecoverSeconds = 360;      // FuelSystem.RecoverEnergyInterval: one fuel each

        /// <summary>Buys count of a product for this account or, as a gift, another: 0 or the error code. Takes the price, gives the goods, tells both.</summary>
        internal int Buy(Req_BuyProduct req, Account to)
        {
            // WarsStoreCfg: 3 ItemID, 4 ItemNum, 5 NormalPrice, 6 goldPrice, 10 BuyLimitParam, 12 BitFlag (0 gift, 2 daily), 13 MedalPrice, 19 MaxBuyNum
            string[] row = Tables.Rows("WarsStoreCfg").Find(r => r[0] == req.productID.ToString());
            if (row == null) return Session.Code(ServerErrorCode.ErrProductNotFound);
            int[] col = row.Select(c => int.TryParse(c, out int v) ? v : 0).ToArray();
            GoodsType money = col[6] > 0 ? GoodsType.GOLD_MONEY : col[13] > 0 ? GoodsType.MEDAL : col[5] > 0 ? GoodsType.NORMAL_MONEY : GoodsType.None;
            if (money == GoodsType.None || req.moneyType != (int)money) return Session.Code(ServerErrorCode.ErrMoneyTypeNotExist); // real money is paid on the web
            if (to != this && (col[12] & 1) == 0) return Session.Code(ServerErrorCode.ErrProductGiftError);
            JsonElement limit = JsonDocument.Parse(row[10]).RootElement;
            int perDay = Limit(limit, "buyCountOfDay"), inAll = Limit(limit, "buyCountOfSum");
            ProductBuyData bought = Bought(row);
            int before = limit.EnumerateObject().Any() ? bought.buyNum : 0;
            if (req.count < 1 || before + req.count > col[19] || (perDay > 0 && bought.buyNum + req.count > perDay)
                || (inAll > 0 && bought.buyNum + req.count > inAll))
                return Session.Code(ServerErrorCode.ErrBuyProductCountError);
            // CommonFunc.CountStorePropPrice: the price list by the number bought, else the one price
            int[] prices = limit.TryGetProperty("priceArr", out JsonElement arr) ? arr.EnumerateArray().Select(p => p.GetInt32()).ToArray() : new int[0];
            int price = prices.Length > 0 ? prices[Math.Min(bought.buyNum, prices.Length - 1)] : col[money == GoodsType.GOLD_MONEY ? 6 : money == GoodsType.MEDAL ? 13 : 5];
            int total = req.count * price;
            int have = money == GoodsType.GOLD_MONEY ? GoldMoney : money == GoodsType.MEDAL ? Medal : NormalMoney;
            if (have < total)
            {
                return Session.Code(money == GoodsType.GOLD_MONEY ? ServerErrorCode.ErrPlayerGoldMoneyNotEnough
                    : money == GoodsType.MEDAL ? ServerErrorCode.ErrPlayerNoEnoughMedal : ServerErrorCode.ErrPlayerNoEnoughNormalMoney);
            }
            List<GoodsInfo> goods = Expand(GoodsType.ITEM, col[3], col[4] * req.count).ToList();
            int error = to.RoomError(goods);
            if (error != 0) return error;
            Change(money, -total);
            List<PlayerGoodsInfo> changed = new List<PlayerGoodsInfo>();
            List<GoodsInfo> got = new List<GoodsInfo>();
            to.Give(goods, changed, got);
            to.PushGoods(changed, got);
            bought.buyNum += req.count;
            bought.lastBuyTime = Now();
            if (Session != null) Session.Push((int)SToCEventCode.C_UpdateProductBuyData, new Ans_updateProductBuyData { buyData = bought });
            return 0;
        }

        static int Limit(JsonElement limit, string name) { return limit.TryGetProperty(name, out JsonElement v) ? v.GetInt32() : -1; }


        /// <summary>The purchase record of a product's row; one limited per day (or marked NeedResetADay) starts again each day.</summary>
        ProductBuyData Bought(string[] row)
        {
            ProductBuyData b = BuyData.Find(d => d.productID.ToString() == row[0]);
            if (b == null) BuyData.Add(b = new ProductBuyData { productID = Convert.ToInt32(row[0]) });
            bool daily = Limit(JsonDocument.Parse(row[10]).RootElement, "buyCountOfDay") > 0 || (Convert.ToInt32(row[12]) & 4) != 0;
            if (daily && b.buyNum > 0 && Day(b.lastBuyTime) != Day(Now())) b.buyNum = 0;
            return b;
        }

        /// <summary>The purchase records (2504), one for each product with limits: ConfirmBuyPanel reads the record of a limited product as there.</summary>
        internal List<ProductBuyData> BuyRecords()
        {
            foreach (string[] row in Tables.Rows("WarsStoreCfg").Where(r => r[10].Trim() != "{}")) Bought(row);
            return BuyData;
        }

        /// <summary>One fuel for each FuelRecoverSeconds since the last recovery, up to the full tank; tells the client the fuel (2015).</summary>
        internal void RecoverFuel()
        {
            int now = Now(), steps = Math.Max(0, now - LastRecoverFuelTime) / FuelRecoverSeconds;
            int add = Math.Max(0, Math.Min(steps, StartFuel - Fuel));
            LastRecoverFuelTime = Fuel + add >= StartFuel ? now : LastRecoverFuelTime + steps * FuelRecoverSeconds;
            Fuel += add;
            if (Session != null)
            {
                Session.Push((int)SToCEventCode.C_PlayerWarsInfoChg,
                    new Ans_PlayerWarsInfoChg { goodsType = (int)GoodsType.FUEL, num = Fuel, chgNum = add, param = LastRecoverFuelTime });
            }
        }
    }
}
