// Stand-in for the game's server: developing and installing a ship class's parts, and turning its experience into free experience (2202 2203).
using System;
using System.Linq;
using MsgClass;
using NorneDor;

namespace GameServer
{
    static class PartHandlers
    {
        // 2202: option 0 develops a part with the class's experience (then free experience; a premium class uses free experience only),
        // option 1 installs a developed part for normal money (WarsPartCfg: RequiredNationLv 7, InstallNormalPrice 8, DevelopExp 9).
        // The sets of a part type come in order: each needs the ones before it developed (installed) first.
        [Command(CToSEventCode.S_UnLockParts)]
        public static void UnLockParts(Session s, Packet p)
        {
            Req_UnLockParts req = p.Read<Req_UnLockParts>();
            Account a = s.Account;
            PlayerTechInfo tech = a.Tech(req.classType);
            string[] part = Account.Part(req.classType, req.partType, req.partSet);
            if (tech == null || part == null)
            {
                s.Error(p, tech == null ? ServerErrorCode.ErrPlayerTechIsLocked : ServerErrorCode.ErrunLockPartSetNoExist);
                return;
            }
            bool develop = req.option == 0;
            int flags = develop ? tech.developPart[req.partType] : tech.installPart[req.partType];
            bool before = Enumerable.Range(0, req.partSet).All(set => Account.Part(req.classType, req.partType, set) == null || (flags >> set & 1) == 1);
            bool premium = (int)ShipData.Ship(req.classType)["commonType"] == (int)Wars_ObjectData.CommonType.Premium;
            int nation = (int)ShipData.Ship(req.classType)["nationID"];
            int cost = Convert.ToInt32(part[develop ? 9 : 8]);
            ServerErrorCode error = ServerErrorCode.Success;
            if (req.option != 0 && req.option != 1 || (flags >> req.partSet & 1) == 1) error = ServerErrorCode.ErrParameter;
            else if (!before || a.NationLevel[nation] < Convert.ToInt32(part[7])) error = ServerErrorCode.ErrunLockPartConditionNotFulfilled;
            else if (!develop && (tech.developPart[req.partType] >> req.partSet & 1) == 0) error = ServerErrorCode.ErrunLockPartConditionNotFulfilled;
            else if (develop && (premium ? 0 : tech.exp) + a.GoldExp < cost) error = ServerErrorCode.ErrunLockPartConditionNotFulfilled;
            else if (!develop && a.NormalMoney < cost) error = ServerErrorCode.ErrPlayerNoEnoughNormalMoney;
            if (error != ServerErrorCode.Success)
            {
                s.Error(p, error);
                return;
            }
            if (develop)
            {
                int fromClass = premium ? 0 : Math.Min(tech.exp, cost);
                tech.exp -= fromClass;
                a.ChangeGoldExp(fromClass - cost);
                tech.developPart[req.partType] |= 1 << req.partSet;
            }
            else
            {
                a.Change(GoodsType.NORMAL_MONEY, -cost);
                tech.installPart[req.partType] |= 1 << req.partSet;
            }
            s.Answer(p, new Ans_UnlockParts { playerTechInfo = tech, partType = req.partType, partSet = req.partSet, option = req.option });
        }

        // 2203: exp of a class's experience becomes free experience, for one gold each GlobalSettingCfg 5 experience.
        [Command(CToSEventCode.S_ExchangeExp)]
        public static void ExchangeExp(Session s, Packet p)
        {
            Req_ExchangeExp req = p.Read<Req_ExchangeExp>();
            Account a = s.Account;
            PlayerTechInfo tech = a.Tech(req.shipClass);
            int rate = Tables.Int("GlobalSettingCfg", 5, 1);
            ServerErrorCode error = ServerErrorCode.Success;
            if (tech == null) error = ServerErrorCode.ErrPlayerTechIsLocked;
            else if (req.exp <= 0 || req.exp % rate != 0 || req.exp > tech.exp) error = ServerErrorCode.ErrParameter;
            else if (a.GoldMoney < req.exp / rate) error = ServerErrorCode.ErrPlayerGoldMoneyNotEnough;
            if (error != ServerErrorCode.Success)
            {
                s.Error(p, error);
                return;
            }
            tech.exp -= req.exp;
            a.Change(GoodsType.GOLD_MONEY, -req.exp / rate);
            a.ChangeGoldExp(req.exp);
            s.Answer(p, new Ans_NormalReturn { retCode = 0, retMsg = "" });
        }
    }
}
