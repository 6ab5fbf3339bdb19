// Stand-in for the game's server: the parts of each ship class (one bit flag a part type, a bit a part set) and the free (gold) experience.
using System.Linq;
using MsgClass;
using NorneDor;

namespace GameServer
{
    public sealed partial class Account
    {
        /// <summary>A newly unlocked class: no part developed or installed, one flag a part type (WarsPartTypeCfg).</summary>
        internal static PlayerTechInfo NewTech(int shipClass)
        {
            PlayerTechInfo tech = new PlayerTechInfo { shipClass = shipClass };
            tech.installPart.AddRange(new int[Tables.Rows("WarsPartTypeCfg").Count]);
            tech.developPart.AddRange(new int[Tables.Rows("WarsPartTypeCfg").Count]);
            return tech;
        }

        /// <summary>The WarsPartCfg row of a part of a class (ID = class, PartType in column 2, PartSet in 3), or null.</summary>
        internal static string[] Part(int shipClass, int partType, int partSet)
        {
            return Tables.Rows("WarsPartCfg").FirstOrDefault(r => r[0] == shipClass.ToString() && r[2] == partType.ToString() && r[3] == partSet.ToString());
        }

        /// <summary>Whether an installed part of the class gives the skill (WarsPartCfg: IsSkill in column 4, the WarsSkillCfg ID in PropertyValue, 6).</summary>
        internal static bool SkillInstalled(PlayerTechInfo tech, int skillId)
        {
            return tech != null && Tables.Rows("WarsPartCfg", tech.shipClass).Any(r => r[4] == "1" && r[6] == skillId.ToString()
                && (tech.installPart[int.Parse(r[2])] >> int.Parse(r[3]) & 1) == 1);
        }

        /// <summary>Adds chg to the free experience and tells the client (2015, GoldExp).</summary>
        internal void ChangeGoldExp(int chg)
        {
            GoldExp += chg;
            if (Session != null) Session.Push((int)SToCEventCode.C_PlayerWarsInfoChg, new Ans_PlayerWarsInfoChg { goodsType = (int)GoodsType.GoldExp, num = GoldExp, chgNum = chg });
        }
    }
}
