// Stand-in for the game's server: one player's state in memory and the server's rules (starting values, names, prices).
using System;
using System.Collections.Generic;
using MsgClass;
using NorneDor;

namespace GameServer
{
    public sealed partial class Account
    {
        public const int StartNormalMoney = 50000;
        public const int StartGoldMoney = 1000;
        public const int StartFuel = 120;               // FuelSystem.PlayerEnergyMax
        public const int StartDocks = 5;
        public const int StartItemSlots = 24;           // two pages of 12 in the inventory
        public const int StartOfficerSlots = 24;
        public const int RenameGold = 750;              // ChangeNamePanel.GoldCount; the first name is free
        public const int NameMaxLength = 16;            // the name boxes' inputLengthLimit
        public const int Nations = 9;                   // PlayerData.p_nationData

        public readonly int PlayerId;
        public string Name = "";
        public int Progress;
        public int Level = 1;
        public int Exp;
        public int NormalMoney = StartNormalMoney;
        public int GoldMoney = StartGoldMoney;
        public int Medal;
        public int GoldExp;
        public int Fuel = StartFuel;
        public int LastRecoverFuelTime;
        public int ActiveDocks = StartDocks;
        public int ItemSlots = StartItemSlots;
        public int OfficerSlots = StartOfficerSlots;
        public int CreateTime;
        public int SelectedDock = -1;
        public int SilenceTime;
        public int MenuChat;
        public readonly int[] NationLevel = new int[Nations];
        public readonly int[] NationExp = new int[Nations];
        public readonly List<PlayerTechInfo> Techs = new List<PlayerTechInfo>();
        public readonly List<PlayerShipInfo> Ships = new List<PlayerShipInfo>();
        public readonly List<PlayerAppearanceInfo> Appearances = new List<PlayerAppearanceInfo>();
        public readonly List<PlayerGoodsInfo> Goods = new List<PlayerGoodsInfo>();
        public readonly List<ProductBuyData> BuyData = new List<ProductBuyData>();
        public readonly List<PlayerDrawInfo> Draws = new List<PlayerDrawInfo>();
        public readonly List<int> CompletedMissions = new List<int>();
        internal Session Session;

        public Account(int playerId)
        {
            PlayerId = playerId;
            CreateTime = LastRecoverFuelTime = Now();
            for (int i = 0; i < Nations; i++) NationLevel[i] = 1;
            foreach (int officerId in StartOfficers) AddOfficer(officerId);
        }

        /// <summary>Seconds the server's clock runs ahead of this machine's (a setting, to bring on the day's turn).</summary>
        public static int ClockOffset;

        public static int Now() { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ClockOffset; }

        public PlayerTechInfo Tech(int shipClass) { return Techs.Find(t => t.shipClass == shipClass); }

        public PlayerShipInfo Ship(int dock) { return Ships.Find(s => s.dock == dock); }

        /// <summary>Adds chg to money, medals, fuel, docks or item slots and tells the client (2015).</summary>
        internal void Change(GoodsType type, int chg)
        {
            if (chg == 0) return;
            if (type == GoodsType.GOLD_MONEY && chg < 0) SpentGold(-chg);
            int num = type == GoodsType.GOLD_MONEY ? GoldMoney += chg : type == GoodsType.NORMAL_MONEY ? NormalMoney += chg : type == GoodsType.MEDAL ? Medal += chg
                : type == GoodsType.GOODS_SLOT ? ItemSlots += chg : type == GoodsType.DOCK_SLOT ? ActiveDocks += chg : Fuel += chg;
            if (Session != null)
            {
                Session.Push((int)SToCEventCode.C_PlayerWarsInfoChg, new Ans_PlayerWarsInfoChg { goodsType = (int)type, num = num, chgNum = chg, param = type == GoodsType.FUEL ? LastRecoverFuelTime : 0 });
            }
        }

        /// <summary>Sets the progress and tells the client (2004).</summary>
        internal void SetProgress(int progress)
        {
            Progress = progress;
            if (Session != null) Session.Push((int)SToCEventCode.C_UpdatePlayerProgress, new Ans_UpdatePlayerProgress { progress = progress });
        }

        /// <summary>0 if the name may be this player's new name, else the error code.</summary>
        internal int NameError(string name, GameServer server)
        {
            if (string.IsNullOrEmpty(name)) return Session.Code(ServerErrorCode.ErrPlayerNameEmpty);
            if (name.Trim().Length != name.Length) return (int)NFLServerError.NameStartWithBlank;
            if (name.Length > NameMaxLength) return Session.Code(ServerErrorCode.ErrParameter);
            if (HasBadWord(name)) return Session.Code(ServerErrorCode.ErrPlayerNameContainBadWords);
            if (name == Name || server.NameTaken(name, this)) return Session.Code(ServerErrorCode.ErrPlayerNameExist);
            return 0;
        }

        /// <summary>The game's bad-word list (BadWordsCfg, word in column 1), matched as GamePlayUtility.BadWorldsFilter does.</summary>
        internal static bool HasBadWord(string text)
        {
            foreach (string[] row in Tables.Rows("BadWordsCfg"))
            {
                if (row.Length > 1 && row[1].Length > 0 && text.ToLower().Contains(row[1].ToLower())) return true;
            }
            return false;
        }

        /// <summary>Unlock price of a ship class: ShipCostCfg (ID, UnLockNormal, UnLockGold, CostNormal, ...); free when the table is absent.</summary>
        internal static int UnlockPrice(int shipClass, bool gold) { return Tables.Int("ShipCostCfg", shipClass, gold ? 2 : 1); }

        /// <summary>Price in normal money of a new ship of a class: ShipCostCfg.CostNormal; free when the table is absent.</summary>
        internal static int ShipPrice(int shipClass) { return Tables.Int("ShipCostCfg", shipClass, 3); }
    }
}
