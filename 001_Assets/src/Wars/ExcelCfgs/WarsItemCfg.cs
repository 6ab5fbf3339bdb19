/*
 * Describes items and gathers package contents. WarsItemCfg parses one item row into its ItemData.
 * ItemInfo.SetItem copies that parsed data, fetched from the config manager, into a standalone
 * instance and adds a count and an expiry timestamp. CountSlot uses an item's Stack to work out
 * how many slots a count needs. The package methods total the currency-type goods of a package
 * config and turn item-type goods into ItemInfo objects through SetItem.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


namespace NorneDor
{
    /// <summary>
    /// 物品拥有的配置
    /// </summary>
    public class ItemInfo
    {
        public int ItemID;
        public int PackageID;
        public string ItemName;
        public ItemsPackageType PackageType;
        public bool IsImmediateUse;
        public int ExpireTime;
        public int Stack;
        public string ItemConfig;
        public bool Usable;
        public string IconID;
        public string Description;
        public string StoryDesc;
        public bool IsRare;
        public int Count;//物品数量
        /// <summary>
        /// Count and ExpireTimestamp are never set by table parsing; only SetItem assigns them.
        /// </summary>
        public double ExpireTimestamp;
        public bool NeedName;
        public int Quality;//品质

        /// <summary>
        /// A nonzero itemID copies every table-derived field from the WarsItemCfg found for it. An
        /// itemID of 0 yields a blank item with ItemConfig "{}" and the Normal package type. In
        /// both cases Count and the timestamp come from the arguments.
        /// </summary>
        public void SetItem(int itemID, int count, double timeStamp)
        {
            if (itemID != 0)
            {
                var item = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsItemCfg>(CfgType.WarsItem, itemID);
                // ItemID comes from the config's ItemData, which string2Item sets equal to the row
                // ID.
                this.ItemID = item.ItemData.ItemID;
                this.PackageID = item.ItemData.PackageID;
                this.ItemName = item.ItemData.ItemName;
                this.PackageType = item.ItemData.PackageType;
                this.IsImmediateUse = item.ItemData.IsImmediateUse;
                this.ExpireTime = item.ItemData.ExpireTime;
                this.Stack = item.ItemData.Stack;
                this.ItemConfig = item.ItemData.ItemConfig;
                this.Usable = item.ItemData.Usable;
                this.IconID = item.ItemData.IconID;
                this.Description = item.ItemData.Description;
                this.StoryDesc = item.ItemData.StoryDesc;
                this.IsRare = item.ItemData.IsRare;
                this.NeedName = item.ItemData.NeedName;
                this.Quality = item.ItemData.Quality;
            }
            else
            {
                this.ItemID = 0;
                this.PackageID = 0;
                this.ItemName = "";
                this.PackageType = ItemsPackageType.Normal;
                this.IsImmediateUse = false;
                this.ExpireTime = 0;
                this.Stack = 0;
                this.ItemConfig = "{}";
                this.Usable = false;
                this.IconID = "";
                this.Description = "";
                this.StoryDesc = "";
                this.IsRare = false;
                this.NeedName = false;
                this.Quality = 0;
            }

            this.Count = count;
            this.ExpireTimestamp = timeStamp;
        }

        #region 静态分配物品空位函数

        /// <summary>
        /// Returns false with slot 0 when no config exists for itemID. A Stack of 0 or less counts
        /// as needing no slots and still returns true.
        /// </summary>
        public static bool CountSlot(int itemID, int count, out int slot)
        {
            WarsItemCfg item = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsItemCfg>(CfgType.WarsItem, itemID);

            if (item == null)
            {
                slot = 0;
                return false;
            }

            if (item.ItemData.Stack <= 0)
            {
                slot = 0;
                return true;
            }

            // Ceiling division: count 25 with Stack 10 gives 2 + 1 = 3 slots, count 20 gives 2,
            // and count 0 gives 0.
            slot = count / item.ItemData.Stack + (((count % item.ItemData.Stack) > 0) ? 1 : 0);
            return true;
        }

        #endregion

        #region 获得道具包里的道具物品和三种货币信息
        /// <summary>
        /// Works like GetPackageSpecialInfo but discards the fuel total.
        /// </summary>
        public static List<ItemInfo> GetPackageItemAndMoneyInfo(int packageID, out int goldNum, out int silverNum, out int medalNum)
        {
            int fuel;
            return GetPackageSpecialInfo(packageID, out goldNum, out silverNum, out medalNum, out fuel);
        }
        #endregion
        #region  获得道具包里的道具物品和三种货币和1个额外信息
        public static List<ItemInfo> GetPackageSpecialInfo(int packageID, out int goldNum, out int silverNum, out int medalNum, out int fuel)
        {
            // The out totals are zeroed before the lookup, so they hold 0 even when the method
            // returns null.
            goldNum = 0;
            silverNum = 0;
            medalNum = 0;
            fuel = 0;
            List<ItemInfo> items = new List<ItemInfo>();
            var goodInfos = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsPackageGoodsCfg>(CfgType.WarsPackageGoods, packageID);
            // A missing package yields null, while a package with no item-type goods yields an
            // empty list.
            if (goodInfos == null)
            {
                return null;
            }

            // Each currency total sums MaxNum over all goods of that type, so two GOLD_MONEY
            // entries of 100 and 50 give goldNum 150. Goods of any other type are ignored.
            for (var i = 0; i < goodInfos.Count; i++)
            {
                if (goodInfos[i].Type == GoodsType.GOLD_MONEY)
                {
                    goldNum += goodInfos[i].MaxNum;
                }
                else if (goodInfos[i].Type == GoodsType.NORMAL_MONEY)
                {
                    silverNum += goodInfos[i].MaxNum;
                }
                else if (goodInfos[i].Type == GoodsType.MEDAL)
                {
                    medalNum += goodInfos[i].MaxNum;
                }
                else if (goodInfos[i].Type == GoodsType.FUEL)
                {
                    fuel += goodInfos[i].MaxNum;
                }
                else if (goodInfos[i].Type == GoodsType.ITEM)
                {
                    // Every ITEM entry becomes its own ItemInfo with count MaxNum and timestamp 0;
                    // entries with the same GoodsID are not merged.
                    ItemInfo itemInfo = new ItemInfo();
                    itemInfo.SetItem(goodInfos[i].GoodsID, goodInfos[i].MaxNum, 0);
                    items.Add(itemInfo);
                }
            }
            return items;
        }

        #endregion

    }

    /// <summary>
    /// 物品配置类：用于解析表格中物品配置
    /// </summary>
    public class WarsItemCfg : BaseCfg
    {
        /// <summary>
        /// Each config owns one ItemInfo, which string2Item fills and SetItem reads from.
        /// </summary>
        public ItemInfo ItemData = new ItemInfo();

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool test = item is WarsItemCfg;
            if (!test)
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsItemCfg");
            }
            WarsItemCfg temp = item as WarsItemCfg;
            int index = 0;
            temp.ID = Convert.ToInt32(str[index++]);
            // ItemID mirrors the row ID so that SetItem can copy it back out.
            temp.ItemData.ItemID = temp.ID;
            temp.ItemData.PackageID = Convert.ToInt32(str[index++]);
            temp.ItemData.ItemName = str[index++];
            // The integer is cast to ItemsPackageType without a range check, so an undefined
            // number is stored as is.
            temp.ItemData.PackageType = (ItemsPackageType)Convert.ToInt32(str[index++]);
            // Flag cells use greater-than-zero: 1 is true, while 0 or a negative number is false.
            temp.ItemData.IsImmediateUse = Convert.ToInt32(str[index++]) > 0 ? true : false;
            temp.ItemData.ExpireTime = Convert.ToInt32(str[index++]);
            temp.ItemData.Stack = Convert.ToInt32(str[index++]);
            temp.ItemData.ItemConfig = str[index++];
            temp.ItemData.Usable = Convert.ToInt32(str[index++]) > 0 ? true : false;
            temp.ItemData.IconID = str[index++];
            temp.ItemData.Description = str[index++];
            temp.ItemData.StoryDesc = str[index++];
            temp.ItemData.IsRare = Convert.ToInt32(str[index++]) > 0 ? true : false;
            temp.ItemData.NeedName = Convert.ToInt32(str[index++]) > 0 ? true : false;
            temp.ItemData.Quality = Convert.ToInt32(str[index++]);

            // Fifteen cells are expected, from ID through Quality.
            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
