/*
 * Reads a thirty-one-column row into a WarsBattleCfg that sets match rules, reward multipliers and
 * assist toggles for one level. Integer and text cells are read in order, and one cell is skipped.
 * Flag columns are decoded by comparing the integer to 1. Float columns go through
 * Convert.ToSingle without a culture argument, so they follow the current culture's decimal
 * separator. That differs from the InvariantCulture parsing used elsewhere.
 */
using System;

namespace NorneDor
{
    public enum BattleMode //游戏类型
    {
        BM_Normal = 0,
        BM_TeamDeath = 1,
        BM_RandomElimination = 2,
    }

    public class WarsBattleCfg : BaseCfg
    {
        public int Order;               //关卡顺序
        public int BattleType;          //关卡类型
        public string BattleName;       //关卡名字
        public string BattleClass;      //战斗关卡类型，决定加载哪个战场怪
        public int MaxNum;              //最大人数
        public int MinNum;              //最小人数
        public int TeamPlayerMaxNum;    //最大队伍数（人对战强制为1）
        public int ConfirmRate;         //通用倍数（确定游戏后的倍数）
        public int XpRate;              //经验倍数
        public int FirstWinRewardRate;  //首次抽屉奖励倍数
        public float VipAwardRate;      //Vip额外倍数
        public int TipNormalMoney;      //提示消耗的金币
        public bool IsGetSilver;        //能否获得银币
        public bool IsGetMedal;         //能否获得奖章
        public global::BattleMode GameType;     //游戏类型
        public string Name;             //关卡名称
        public string Icon;             //图标
        public string Desc;             //说明
        public bool AutoAim;            //自动瞄准开关
        public bool AimingAssist;       //目标辅助瞄准开关
        public bool DisplayHP;          //可以看到血量开关
        public bool FullSight;          //可以看到所有视野
        public float WeaponReloadRate;  //武器装填时间
        public float WeaponRotateRate;  //武器旋转速度倍数
        public float Acceleration;      //加速度倍数
        public float MaxTurning;        //舰体转动速度倍数
        public bool UsePreAim;          //范围覆盖的预测炮弹落点
        public bool NotSlowDown;        //重型舰不减速
        public float DisRate;          //切换视野速度
        public bool SelfLock;          //操作舰船自动锁定武器和切换瞄准设置

        public WarsBattleCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsBattleCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsBattleCfg");
            }

            WarsBattleCfg config = item as WarsBattleCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.Order = System.Convert.ToInt32(str[index++]);
            config.BattleType = System.Convert.ToInt32(str[index++]);
            config.BattleName = str[index++];
            config.BattleClass = str[index++];
            config.MaxNum = System.Convert.ToInt32(str[index++]);
            config.MinNum = System.Convert.ToInt32(str[index++]);
            config.TeamPlayerMaxNum = System.Convert.ToInt32(str[index++]);
            config.ConfirmRate = System.Convert.ToInt32(str[index++]);
            index++;	//GroupRate 组队倍数，已废弃
            config.FirstWinRewardRate = System.Convert.ToInt32(str[index++]);
            // Convert.ToSingle(string) uses the current culture here and for the later float
            // cells.
            config.VipAwardRate = System.Convert.ToSingle(str[index++]);
            config.TipNormalMoney = System.Convert.ToInt32(str[index++]);
            // Each flag is true only when the cell is exactly 1, so 0, 2 and -1 all read as false.
            config.IsGetSilver = (1 == System.Convert.ToInt32(str[index++]));
            config.IsGetMedal = (1 == System.Convert.ToInt32(str[index++]));
            // The cast does not check the value, so a number outside the defined members is stored
            // as is with no error.
            config.GameType = (global::BattleMode)System.Convert.ToInt32(str[index++]);
            config.Name = str[index++];
            config.Icon = str[index++];
            config.Desc = str[index++];
            config.AutoAim = (1 == System.Convert.ToInt32(str[index++]));
            config.AimingAssist = (1 == System.Convert.ToInt32(str[index++]));
            config.DisplayHP = (1 == System.Convert.ToInt32(str[index++]));
            config.FullSight = (1 == System.Convert.ToInt32(str[index++]));
            config.WeaponReloadRate = System.Convert.ToSingle(str[index++]);
            config.WeaponRotateRate = System.Convert.ToSingle(str[index++]);
            config.Acceleration = System.Convert.ToSingle(str[index++]);
            config.MaxTurning = System.Convert.ToSingle(str[index++]);
            config.UsePreAim = (1 == System.Convert.ToInt32(str[index++]));
            config.NotSlowDown = (1 == System.Convert.ToInt32(str[index++]));
            // DisRate is the second-to-last cell and SelfLock the last, making 31 cells in all.
            config.DisRate = System.Convert.ToSingle(str[index++]);
            config.SelfLock = (1 == System.Convert.ToInt32(str[index++]));

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
