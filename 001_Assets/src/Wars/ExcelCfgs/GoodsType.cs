/*
 * Goods type codes 0 to 19; INVENTORY is another name for GOODS_SLOT, value 8, so the two compare
 * equal.
 */
namespace NorneDor
{
    public enum GoodsType
    {
        None = 0,
        GOLD_MONEY = 1,
        NORMAL_MONEY = 2,
        ITEM = 3,
        SHIP = 4,
        MEDAL = 5,
        OFFICER = 6,
        DOCK_SLOT = 7,
        GOODS_SLOT = 8,
        INVENTORY = GOODS_SLOT,
        VIP = 9,
        FUEL = 10,
        SPEAKER = 11,
        MONTHCARD = 12,
        Recruit = 13,
        RMB = 14,
        Exp = 15,
        GoldExp = 16,
        Money = 17,
        Coin = 18,
        Cube = 19,
    }
}
