/*
 * Defines record types for ship stats, per-ID maximum values, skills, spawn positions, store
 * goods, store product IDs, tips and win conditions. Each record fills itself from one row of text
 * cells through its string2Item override. Every override casts the passed item to its own type and
 * walks the cell array with a running index, mark, so cell order must match the reading order
 * exactly. Cells are converted with Convert, Enum.Parse or JSON decoding, and the file path is
 * logged when the row holds more cells than were read. WarsStoreCfg alone turns one cell into a
 * BuyLimit through ParseBuyLimitParam and JsonArrayToIntList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace NorneDor
{
    /// <summary>
    /// One ship row: string2Item reads 91 cells in the order these fields are declared, and
    /// DefaultGunMounted takes a single cell that expands into an array.
    /// </summary>
    public class WarsShipCfg : BaseCfg
    {
        public string ShipName;
        public string Dics;
        public int NationID;
        public int HullClassIfication;
        public int CommonType;// 0表示常驻， 1表示限时
        public int Year;
        public int BattleRating;
        public int Score;
        //复活时间
        public int RespawnTime;
        //最大生命值
        public int MaxHP;
        //侦测距离
        public float SightRange;
        //隐蔽距离
        public float Conceal;
        //绝对侦测
        public float AbsoluteSight;
        //最大航速
        public float MaxSpeed;
        //倒车航速
        public float MinSpeed;
        //实际航速
        public float ActualSpeed;
        //巡航航速
        public float ExpectSpeed;
        //加速度
        public float Acceleration;
        //减速度
        public float Deceleration;
        //阻力系数
        public float Resistant;
        /// <summary>
        /// These six floats carry no unit or range check; they are filled, in this order, from the
        /// cells that directly follow Resistant.
        /// </summary>
        public float FullLoadSpeedRate;
        public float FullLoadAccRate;
        public float FullLoadTurnRate;
        public float MoveDrag;
        public float TurnDrag;
        public float DynamicEffect;
        // Y轴旋转惯量
        public float TurningResist;
        // 船体倾斜系数
        public float TiltPower;

        // 备用排水量 辅助计算水阻
        public int MinDisplace;
        public int MaxDisplace;
        // 默认装甲水平
        public int DefaultArmorDeck;
        // 默认垂直装甲
        public int DefaultArmorBelt;
        // 单位水平装甲重量
        public int ArmorWeightDeck;
        // 单位垂直装甲重量
        public int ArmorWeightBelt;
        // 舰船排水量
        public int Displacement;
        // 预设排水量
        public int ExpectDisplacement;
        // 主炮武器重量
        public int WeaponWeight;
        // 装甲重量
        public int ArmorWeight;
        // 剩余重量
        public int EmptyWeight;
        // 载重比
        public float WeightRate;
        // 火力比
        public float WeaponWeightRate;
        // 防御比
        public float ArmorWeightRate;
        // 机动比
        public float EmptyWeightRate;
        //解锁花费银币
        public int UnlockCostSilver;
        //解锁花费金币
        public int UnlockCostGold;
        //花费
        public int Cost;
        //出售
        public int Sell;

        // 水平装甲单位花费
        public int ArmorCostDeck;
        // 垂直装甲单位花费
        public int ArmorCostBelt;
        // 水平装甲出售价格
        public int ArmorSellDeck;
        // 垂直装甲出售价格
        public int ArmorSellBelt;
        // 船体浮点偏移前
        public float FloatPointFront;
        // 船体浮点偏移左右
        public float FloatPointLeftX;
        // 船体浮点偏移上下
        public float FloatPointLeftZ;
        // 浮力系数
        public int FloatPower;
        // 过载倾覆风险
        public float OverFloatRate;
        // 水阻力系数X
        public float WaterDragX;
        // 水阻力系数Y
        public float WaterDragY;
        // 水阻力系数Z
        public float WaterDragZ;
        //默认配送的武器
        public int[] DefaultGunMounted;

        //配置的模型路径
        public string fileName;
        /// <summary>
        /// ObjectIcon and ObjectPath are kept as raw cell text, with no trimming and no check that
        /// anything exists at that path.
        /// </summary>
        public string ObjectIcon;
        public string ObjectPath;

        /// <summary>
        /// This block of 27 floats, from cw_minDis through CamHeight, is filled from the last 27
        /// cells of the row, so a new field placed here shifts every later cell.
        /// </summary>
        public float cw_minDis;
        public float cw_maxDis;
        public float cw_Height;
        public float cc_HeightAngleShift;
        public float cc_minDisZoom;
        public float cc_maxDisZoom;
        public float cc_HeightZoom;
        public float cc_forwardShift;
        public float cc_leftShift;

        public float cb_minDis;
        public float cb_maxDis;
        public float cb_HeightShift;
        public float cb_forwardShift;
        public float cb_leftShift;
        public float cb_forwardMove;
        public float cb_UpMove;

        public float zoom_MinRadius;
        public float zoom_MaxRadius;
        public float zoom_MinHeight;
        public float zoom_MaxHeight;

        public float L_offsetY;
        public float L_Radius;
        public float L_MinDis;
        public float L_MaxDis;

        public float W_Long;
        public float W_offsetY;
        public float CamHeight;

        /// <summary>
        /// 解析一行舰船配置数据
        /// </summary>
        /// <param name="path"></param>
        /// <param name="item"></param>
        /// <param name="str"></param>
        public override void string2Item<T>(string path, T item, string[] str)
        {
            // The mismatch is only logged and the method goes on; the cast below then uses 'as',
            // which gives null rather than throwing when the type differs.
            if (!(item is WarsShipCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsShipCfg");
            }

            WarsShipCfg s_item = item as WarsShipCfg;
            // mark is both the index of the next cell and, after the last read, the count of cells
            // consumed, which the length check at the end relies on.
            int mark = 0;
            s_item.ID = Convert.ToInt32(str[mark++]);
            s_item.ShipName = str[mark++];
            s_item.Dics = str[mark++];
            // The match is case-insensitive and the stored value is the member's position: "DMX"
            // or "dmx" both give 3. Text that names no member makes Enum.Parse throw
            // ArgumentException.
            s_item.NationID = (int)(NationShortForm)Enum.Parse(typeof(NationShortForm), str[mark++], true);
            // Same conversion as NationID: for example "cl" becomes 8. Because the int is the
            // declaration index, reordering HULLClASSIFICATION changes the stored ids.
            s_item.HullClassIfication = (int)(HULLClASSIFICATION)Enum.Parse(typeof(HULLClASSIFICATION), str[mark++], true);
            // Stored as given; the parser does not limit it to the 0 and 1 named in the field
            // comment, so any integer text is accepted.
            s_item.CommonType = Convert.ToInt32(str[mark++]);
            s_item.Year = Convert.ToInt32(str[mark++]);
            s_item.BattleRating = Convert.ToInt32(str[mark++]);
            s_item.Score = Convert.ToInt32(str[mark++]);
            s_item.RespawnTime = Convert.ToInt32(str[mark++]);
            s_item.MaxHP = Convert.ToInt32(str[mark++]);
            // Convert.ToSingle uses the current culture, so the decimal separator in the cell must
            // match it; "1.5" can fail or parse differently under a culture that uses a comma.
            s_item.SightRange = Convert.ToSingle(str[mark++]);
            s_item.Conceal = Convert.ToSingle(str[mark++]);
            s_item.AbsoluteSight = Convert.ToSingle(str[mark++]);
            s_item.MaxSpeed = Convert.ToSingle(str[mark++]);
            s_item.MinSpeed = Convert.ToSingle(str[mark++]);
            s_item.ActualSpeed = Convert.ToSingle(str[mark++]);
            s_item.ExpectSpeed = Convert.ToSingle(str[mark++]);
            s_item.Acceleration = Convert.ToSingle(str[mark++]);
            s_item.Deceleration = Convert.ToSingle(str[mark++]);
            s_item.Resistant = Convert.ToSingle(str[mark++]);
            s_item.FullLoadSpeedRate = Convert.ToSingle(str[mark++]);
            s_item.FullLoadAccRate = Convert.ToSingle(str[mark++]);
            s_item.FullLoadTurnRate = Convert.ToSingle(str[mark++]);
            s_item.MoveDrag = Convert.ToSingle(str[mark++]);
            s_item.TurnDrag = Convert.ToSingle(str[mark++]);
            s_item.DynamicEffect = Convert.ToSingle(str[mark++]);
            s_item.TurningResist = Convert.ToSingle(str[mark++]);
            s_item.TiltPower = Convert.ToSingle(str[mark++]);
            s_item.MinDisplace = Convert.ToInt32(str[mark++]);
            s_item.MaxDisplace = Convert.ToInt32(str[mark++]);
            s_item.DefaultArmorDeck = Convert.ToInt32(str[mark++]);
            s_item.DefaultArmorBelt = Convert.ToInt32(str[mark++]);
            s_item.ArmorWeightDeck = Convert.ToInt32(str[mark++]);
            s_item.ArmorWeightBelt = Convert.ToInt32(str[mark++]);
            s_item.Displacement = Convert.ToInt32(str[mark++]);
            s_item.ExpectDisplacement = Convert.ToInt32(str[mark++]);
            s_item.WeaponWeight = Convert.ToInt32(str[mark++]);
            s_item.ArmorWeight = Convert.ToInt32(str[mark++]);
            s_item.EmptyWeight = Convert.ToInt32(str[mark++]);
            s_item.WeightRate = Convert.ToSingle(str[mark++]);
            s_item.WeaponWeightRate = Convert.ToSingle(str[mark++]);
            s_item.ArmorWeightRate = Convert.ToSingle(str[mark++]);
            s_item.EmptyWeightRate = Convert.ToSingle(str[mark++]);
            s_item.UnlockCostSilver = Convert.ToInt32(str[mark++]);
            s_item.UnlockCostGold = Convert.ToInt32(str[mark++]);
            s_item.Cost = Convert.ToInt32(str[mark++]);
            s_item.Sell = Convert.ToInt32(str[mark++]);
            s_item.ArmorCostDeck = Convert.ToInt32(str[mark++]);
            s_item.ArmorCostBelt = Convert.ToInt32(str[mark++]);
            s_item.ArmorSellDeck = Convert.ToInt32(str[mark++]);
            s_item.ArmorSellBelt = Convert.ToInt32(str[mark++]);
            s_item.FloatPointFront = Convert.ToSingle(str[mark++]);
            s_item.FloatPointLeftX = Convert.ToSingle(str[mark++]);
            s_item.FloatPointLeftZ = Convert.ToSingle(str[mark++]);
            s_item.FloatPower = Convert.ToInt32(str[mark++]);
            s_item.OverFloatRate = Convert.ToSingle(str[mark++]);
            s_item.WaterDragX = Convert.ToSingle(str[mark++]);
            s_item.WaterDragY = Convert.ToSingle(str[mark++]);
            s_item.WaterDragZ = Convert.ToSingle(str[mark++]);

            // Whatever GetItemsFromArray returns sets the array length. If it returns
            // {"12","","7"}, the loop below turns that into {12,-1,7}.
            string[] mounted = GetItemsFromArray(str[mark++]);
            s_item.DefaultGunMounted = new int[mounted.Length];
            for (int i = 0; i < mounted.Length; i++)
            {
                // An empty entry becomes -1 instead of going to Convert.ToInt32, which throws
                // FormatException on empty text. Each slot therefore keeps its position even when
                // it holds no id.
                if (!mounted[i].Equals(string.Empty))
                {
                    int gunId = Convert.ToInt32(mounted[i]);
                    s_item.DefaultGunMounted[i] = gunId;
                }
                else
                {
                    s_item.DefaultGunMounted[i] = -1;
                }
            }

            // fileName, ObjectIcon and ObjectPath are consumed right after the gun cell, so that
            // cell must be exactly one column wide in the source row.
            s_item.fileName = str[mark++];
            s_item.ObjectIcon = str[mark++];
            s_item.ObjectPath = str[mark++];

            s_item.cw_minDis = Convert.ToSingle(str[mark++]);
            s_item.cw_maxDis = Convert.ToSingle(str[mark++]);
            s_item.cw_Height = Convert.ToSingle(str[mark++]);
            s_item.cc_HeightAngleShift = Convert.ToSingle(str[mark++]);
            s_item.cc_minDisZoom = Convert.ToSingle(str[mark++]);
            s_item.cc_maxDisZoom = Convert.ToSingle(str[mark++]);
            s_item.cc_HeightZoom = Convert.ToSingle(str[mark++]);
            s_item.cc_forwardShift = Convert.ToSingle(str[mark++]);
            s_item.cc_leftShift = Convert.ToSingle(str[mark++]);
            s_item.cb_minDis = Convert.ToSingle(str[mark++]);
            s_item.cb_maxDis = Convert.ToSingle(str[mark++]);
            s_item.cb_HeightShift = Convert.ToSingle(str[mark++]);
            s_item.cb_forwardShift = Convert.ToSingle(str[mark++]);
            s_item.cb_leftShift = Convert.ToSingle(str[mark++]);
            s_item.cb_forwardMove = Convert.ToSingle(str[mark++]);
            s_item.cb_UpMove = Convert.ToSingle(str[mark++]);
            s_item.zoom_MinRadius = Convert.ToSingle(str[mark++]);
            s_item.zoom_MaxRadius = Convert.ToSingle(str[mark++]);
            s_item.zoom_MinHeight = Convert.ToSingle(str[mark++]);
            s_item.zoom_MaxHeight = Convert.ToSingle(str[mark++]);
            s_item.L_offsetY = Convert.ToSingle(str[mark++]);
            s_item.L_Radius = Convert.ToSingle(str[mark++]);
            s_item.L_MinDis = Convert.ToSingle(str[mark++]);
            s_item.L_MaxDis = Convert.ToSingle(str[mark++]);
            s_item.W_Long = Convert.ToSingle(str[mark++]);
            s_item.W_offsetY = Convert.ToSingle(str[mark++]);
            s_item.CamHeight = Convert.ToSingle(str[mark++]);

            // Only a row with extra cells reaches this log. A row that is too short throws
            // IndexOutOfRangeException at the first missing str[mark++] before getting here.
            if (str.Length != mark)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }

    /// <summary>
    /// Cells are matched to these names by Enum.Parse, and the member's position becomes NationID.
    /// dgq is 0 and endquot is 16, and inserting a member shifts every value after it.
    /// </summary>
    public enum NationShortForm
    {
        dgq,
        yg,
        mg,
        dmx,
        rl,
        ssx,
        s,
        y,
        fl,
        jk,
        ghjw,
        khjw,
        shp,
        wzz,
        wtf,
        mgwtf,
        endquot
    }
    /// <summary>
    /// Parsed the same way as NationShortForm into HullClassIfication: L is 0 and endquot is 13.
    /// Only the order of the names decides the stored number.
    /// </summary>
    public enum HULLClASSIFICATION
    {
        L,
        M,
        H,
        SB,
        EN,
        CA,
        CB,
        CC,
        CL,
        DD,
        vpd,
        CAS,
        wky,
        endquot
    }
    /// <summary>
    /// Two-cell row: an ID and one integer Max. A row with any other cell count is either logged
    /// or, if too short, throws on indexing.
    /// </summary>
    public class WarsShipMaxValueCfg : BaseCfg
    {
        public int Max; 

        public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsShipMaxValueCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsShipMaxValueCfg");
            }

            WarsShipMaxValueCfg s_item = item as WarsShipMaxValueCfg;
            int mark = 0;
            s_item.ID = Convert.ToInt32(str[mark++]);
            s_item.Max = Convert.ToInt32(str[mark++]);
            
            // Here mark equals 2 after both reads, so a three-cell row is logged as malformed.
            if (str.Length != mark)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }

    /// <summary>
    /// Marked Serializable, unlike the other records here, so Unity can serialize its public
    /// fields; the parser itself does not depend on the attribute.
    /// </summary>
    [System.Serializable]
    public class WarsSkillCfg : BaseCfg
    {
        // 大类型
        public int Type;
        //技能的种类 
        public int SkillType;
        //开启时间
        public float SetupTime;
        //开启方式 
        public int SetupType;
        //间隔时间 
        public float Gap;
        //技能CD
        public float SkillCD;
        //持续时间
        public float KeepTime;
        //概率
        public float Probability;
        //具体数值
        public float Value;
        public string SkillName;
        public string SkillDesc;
        /// <summary>
        /// 技能图片
        /// </summary>
        public string Icon;
        /// <summary>
        ///技能声音
        /// </summary>
        public string SoundPath;

        /// <summary>
        /// Reads 14 cells: ID, then the numeric fields in declared order, then SkillName,
        /// SkillDesc, Icon and SoundPath. The last four are kept verbatim.
        /// </summary>
        public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsSkillCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsSkillCfg");
            }

            WarsSkillCfg w_item = item as WarsSkillCfg;
            int mark = 0;
            w_item.ID = Convert.ToInt32(str[mark++]);
            w_item.Type = Convert.ToInt32(str[mark++]);
            w_item.SkillType = Convert.ToInt32(str[mark++]);
            // SetupTime, Gap, SkillCD, KeepTime, Probability and Value are floats, while Type,
            // SkillType and SetupType are ints. A decimal in an int cell makes Convert.ToInt32
            // throw.
            w_item.SetupTime = Convert.ToSingle(str[mark++]);
            w_item.SetupType = Convert.ToInt32(str[mark++]);
            w_item.Gap = Convert.ToSingle(str[mark++]);
            w_item.SkillCD = Convert.ToSingle(str[mark++]);
            w_item.KeepTime = Convert.ToSingle(str[mark++]);
            w_item.Probability = Convert.ToSingle(str[mark++]);
            w_item.Value = Convert.ToSingle(str[mark++]);
            w_item.SkillName = str[mark++];
            w_item.SkillDesc = str[mark++];
            w_item.Icon = str[mark++];
            w_item.SoundPath = str[mark++];

            if (str.Length != mark)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }

    /// <summary>
    /// Ten-cell row: ID, StageID, PosID, PointID, then position X, Y, Z and rotation X, Y, Z as six
    /// separate floats.
    /// </summary>
    public class WarsSpawnPosCfg : BaseCfg
    {
        public int StageID;
        public int PosID;
        public int PointID;
        public float PosX;
        public float PosY;
        public float PosZ;
        public float RotX;
        public float RotY;
        public float RotZ;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsSpawnPosCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsSpawnPosCfg");
            }

            WarsSpawnPosCfg w_item = item as WarsSpawnPosCfg;
            int mark = 0;
            w_item.ID = Convert.ToInt32(str[mark++]);
            w_item.StageID = Convert.ToInt32(str[mark++]);
            w_item.PosID = Convert.ToInt32(str[mark++]);
            w_item.PointID = Convert.ToInt32(str[mark++]);
            // The six floats are stored separately and never combined into a vector or rotation
            // here. Callers pair PosX..PosZ and RotX..RotZ themselves.
            w_item.PosX = Convert.ToSingle(str[mark++]);
            w_item.PosY = Convert.ToSingle(str[mark++]);
            w_item.PosZ = Convert.ToSingle(str[mark++]);
            w_item.RotX = Convert.ToSingle(str[mark++]);
            w_item.RotY = Convert.ToSingle(str[mark++]);
            w_item.RotZ = Convert.ToSingle(str[mark++]);

            if (str.Length != mark)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
    /// <summary>
    /// Decoded purchase limits for one store entry; ParseBuyLimitParam only creates one when the
    /// JSON cell has at least one known key.
    /// </summary>
    public class BuyLimit
    {
        // 能不能购买的起始与截止时间点
        public bool isHasBeginTime;
        /// <summary>
        /// beginTime and endTime hold meaning only when the matching isHas flag is true. A failed
        /// parse still sets the flag and leaves DateTime.MinValue in the time.
        /// </summary>
        public System.DateTime beginTime;
        public bool isHasEndTime;
        public System.DateTime endTime;

        // 每天的购买次数
        public int buyCountOfDay = -1;

        // 购买的总次数
        public int buyCountOfSum = -1;

		// 价格列表
		public List<int> priceArr = new List<int>();
        
    }
    /// <summary>
    /// One store row of 21 cells. The eleventh is a JSON object decoded into BuyLimitParam, and the
    /// final cell is skipped without being read.
    /// </summary>
    public class WarsStoreCfg : BaseCfg
    {
        /// <summary>
        /// The members have explicit values 0, 1 and 2; BitFlag below is read as a plain int, and
        /// nothing in this class tests it against these members.
        /// </summary>
        public enum BitFlagType
        {
            // 长效礼包
            Gift = 0,
            // 倍数购买(若为空，则为恒定价格)
            Multiple = 1,
            // 每天刷新购买次数(ERefreshShopZeroNoon)
            NeedResetADay = 2,
        }
        // 商品名称
        public string Name;
        // 商品内容描述
        public string Describe;
        // 物品ID
        public int ItemID;
        // 商品数量
        public int ItemNum;
        // 普通价格
        public int NormalPrice;
        // 金币价格
        public int goldPrice;
        // Vip普通价格
        public int vipNormalPrice;
        // Vip金币价格
        public int vipGoldPrice;
        // 购买限制类型
        public int BuyLimitType;
        // 购买限制参数
        public BuyLimit BuyLimitParam;
        public int Gold;
        // 特殊标记字段
        public int BitFlag;
        public int MedalPrice;
        // 人民币
        public float RmbPrice;
        public float InitPrice;
        // 国家类型
        public int Nation;
        // 商店物品Icon
        public string Icon;
		//组
		public int GroupType;
        public int MaxBuyNum;

		public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsStoreCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsStoreCfg");
            }

            WarsStoreCfg s_item = item as WarsStoreCfg;
            int mark = 0;
            s_item.ID = Convert.ToInt32(str[mark++]);
            s_item.Name = str[mark++];
            s_item.Describe = str[mark++];
            s_item.ItemID = Convert.ToInt32(str[mark++]);
            s_item.ItemNum = Convert.ToInt32(str[mark++]);
            s_item.NormalPrice = Convert.ToInt32(str[mark++]);
            s_item.goldPrice = Convert.ToInt32(str[mark++]);
            s_item.vipNormalPrice = Convert.ToInt32(str[mark++]);
            s_item.vipGoldPrice = Convert.ToInt32(str[mark++]);
            s_item.BuyLimitType = Convert.ToInt32(str[mark++]);
            // Passed by ref so ParseBuyLimitParam can assign a new BuyLimit to the field. If the
            // JSON has none of the known keys, the field keeps its previous value, which is null
            // for a fresh record.
            ParseBuyLimitParam(ref s_item.BuyLimitParam, str[mark++]);            
            s_item.Gold = Convert.ToInt32(str[mark++]);
            s_item.BitFlag = Convert.ToInt32(str[mark++]);
            s_item.MedalPrice = Convert.ToInt32(str[mark++]);
            s_item.RmbPrice = Convert.ToSingle(str[mark++]);
            s_item.InitPrice = Convert.ToSingle(str[mark++]);
            s_item.Nation = Convert.ToInt32(str[mark++]);
            s_item.Icon = str[mark++];
            s_item.GroupType = Convert.ToInt32(str[mark++]);
            s_item.MaxBuyNum = Convert.ToInt32(str[mark++]);
            // Advances past one more cell without reading it, so a valid row must have exactly 21
            // cells for the length check to stay quiet.
            mark++;

            if (str.Length != mark)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }

        /// <summary>
        /// Each known key is handled independently and in a fixed order: beginTime, endTime,
        /// buyCountOfDay, buyCountOfSum, priceArr. Unknown keys are ignored. The BuyLimit is
        /// created at the first key found and reused by the rest.
        /// </summary>
        private void ParseBuyLimitParam(ref BuyLimit value, string paramStr)
        {         
            // The direct cast assumes the cell decodes to a JSON object; text such as a bare
            // number or array decodes to another type and makes the cast throw
            // InvalidCastException.
            SimpleJson.JsonObject rObj = (SimpleJson.JsonObject)SimpleJson.SimpleJson.DeserializeObject(paramStr);

            // 解析 beginTime
            if (rObj.ContainsKey("beginTime"))
            {
                // Lazy creation keeps value null when the JSON has no known key, so callers can
                // tell "no limit configured" from a BuyLimit with defaults.
                if (null == value)
                {
                    value = new BuyLimit();
                }

                value.isHasBeginTime = true;
                // ToString on the JSON value feeds DateTime.TryParse, which uses the current
                // culture. On failure it logs "Error" and leaves beginTime at DateTime.MinValue
                // with isHasBeginTime still true.
                if (!DateTime.TryParse(rObj["beginTime"].ToString(), out value.beginTime))
                {
                    Debug.LogError("Error");
                }
            }

            // 解析 endTime
            if (rObj.ContainsKey("endTime"))
            {
                if (null == value)
                {
                    value = new BuyLimit();
                }

                value.isHasEndTime = true;
                if (!DateTime.TryParse(rObj["endTime"].ToString(), out value.endTime))
                {
                    Debug.LogError("Error");
                }
            }

            // 解析 buyCountOfDay
            if (rObj.ContainsKey("buyCountOfDay"))
            {
                if (null == value)
                {
                    value = new BuyLimit();
                }

                // A failed int.TryParse writes 0 into buyCountOfDay, replacing its -1 default. A
                // value like 2.5 in the JSON therefore ends up as 0, not -1.
                if (!int.TryParse(rObj["buyCountOfDay"].ToString(), out value.buyCountOfDay))
                {
                    Debug.LogError("Error");
                }
            }

            // 解析 buyCountOfSum
            if (rObj.ContainsKey("buyCountOfSum"))
            {
                if (null == value)
                {
                    value = new BuyLimit();
                }

                // Same rule as buyCountOfDay: an absent key leaves -1, a present but unparsable
                // one leaves 0 and logs "Error".
                if (!int.TryParse(rObj["buyCountOfSum"].ToString(), out value.buyCountOfSum))
                {
                    Debug.LogError("Error");
                }
            }

            // 解析 priceArr
            if (rObj.ContainsKey("priceArr"))
            {
                if (null == value)
                {
                    value = new BuyLimit();
                }

                // Entries are appended to the existing list rather than replacing it. A freshly
                // created BuyLimit starts with an empty list, so for {"priceArr":[10,20]} the list
                // becomes [10,20].
                JsonArrayToIntList(ref value.priceArr, rObj["priceArr"]);
            }
        }

		/// <summary>
		/// Appends each element of a JSON array to intList in order, and leaves the list untouched
		/// when the object is not a JsonArray.
		/// </summary>
		public void JsonArrayToIntList(ref List<int> intList, System.Object arrayObj)
		{
			SimpleJson.JsonArray arr = arrayObj as SimpleJson.JsonArray;
			if (null != arr)
			{
				for (int i = 0; i < arr.Count; i++)
				{
					// Each element goes through ToString and int.Parse. An element such as "abc"
					// or 1.5 throws FormatException, and the elements already added stay in the
					// list.
					intList.Add(int.Parse(arr[i].ToString()));
				}
			}
			else
			{
				// Reached for null or any non-array value; the list is left as it was, so a
				// BuyLimit keeps an empty priceArr.
				UnityEngine.Debug.LogError("错误:解析成JsonArray出错");
			}
		}

    }

    /// <summary>
    /// Three-cell row: ID, an integer StoreType and a ProductID that stays text, so values with
    /// letters or leading zeros are kept exactly.
    /// </summary>
    public class WarsStoreIDCfg : BaseCfg
    {
        //商店类型
        public int StoreType;
        //商品ID
        public string ProductID;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsStoreIDCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsStoreIDCfg");
            }

            WarsStoreIDCfg s_item = item as WarsStoreIDCfg;
            int mark = 0;
            s_item.ID = Convert.ToInt32(str[mark++]);
            s_item.StoreType = Convert.ToInt32(str[mark++]);
            s_item.ProductID = str[mark++];

            if (str.Length != mark)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
    /// <summary>
    /// 海上舰队Tips
    /// </summary>
    public class WarsTipsCfg : BaseCfg
    {
        /// <summary>
        /// Two-cell row: an ID and free text stored unchanged, with no length limit or trimming.
        /// </summary>
        public string Descr;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsTipsCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsTipsCfg");
            }

            WarsTipsCfg s_item = item as WarsTipsCfg;
            int mark = 0;
            s_item.ID = Convert.ToInt32(str[mark++]);
            s_item.Descr = str[mark++];

            if (str.Length != mark)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }

    /// <summary>
    /// Four-cell row: ID, Description, an integer ConditionType, and Param0 kept as raw text.
    /// Nothing here interprets Param0 against ConditionType.
    /// </summary>
    public class WarsWinConditionCfg : BaseCfg
    {
        public string Description;
        public int ConditionType;
        public string Param0;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsWinConditionCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsWinConditionCfg");
            }

            WarsWinConditionCfg s_item = item as WarsWinConditionCfg;
            int mark = 0;
            s_item.ID = Convert.ToInt32(str[mark++]);
            s_item.Description = str[mark++];
            s_item.ConditionType = Convert.ToInt32(str[mark++]);
            // Param0 is the last cell read, so mark is 4 and a row with a fifth cell is logged as
            // malformed.
            s_item.Param0 = str[mark++];

            if (str.Length != mark)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
