// Stand-in for the game's server: the player's progress in each activity of WarsActivityCfg (PlayerActInfo: finishTask, status, actValue) and its rules for a reward.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Text.Json;
using MsgClass;
using NorneDor;

namespace GameServer
{
    public sealed partial class Account
    {
        // WarsActivityCfg.ActivityType (ActivityNameIndex).
        const int CumulateLogin = 3, TimeRun = 4, FuelGive = 5, FirstPay = 6, Consume = 8, LevelGift = 9, MonthlyCard = 10, MonthSign = 11, BindPrize = 12;

        sealed class ActCfg { public int Id, Type, Begin; public bool Daily; public string[] Params; public int[] Awards; }

        public readonly Dictionary<int, PlayerActInfo> Acts = new Dictionary<int, PlayerActInfo>();
        /// <summary>Gold bought with real money, gold spent, the end of the monthly card (0: none), an e-mail bound (the web server's).</summary>
        public int PaidGold, GoldSpent, CardEnd;
        public bool EmailBound;
        int _actDay;

        // A row's paramArr (days, minutes, hours "from-to", gold, levels) and awardArr (WarsPackageGoodsCfg ids); BitFlag bits 1 and 2: open (as InitActivityInfoList), bit 0: started again each day.
        static IEnumerable<ActCfg> ActCfgs()
        {
            foreach (string[] r in Tables.Rows("WarsActivityCfg").Where(r => (int.Parse(r[9]) & 6) == 6))
            {
                JsonElement p = JsonDocument.Parse(r[10]).RootElement;
                yield return new ActCfg
                {
                    Id = int.Parse(r[0]), Type = int.Parse(r[1]), Daily = (int.Parse(r[9]) & 1) != 0,
                    Begin = (int)new DateTimeOffset(DateTime.Parse(r[5])).ToUnixTimeSeconds(),
                    Params = p.GetProperty("paramArr").EnumerateArray().Select(x => x.ToString()).ToArray(),
                    Awards = p.GetProperty("awardArr").EnumerateArray().Select(x => x.GetInt32()).ToArray(),
                };
            }
        }

        /// <summary>Every activity's progress, brought up to date (a new day starts the daily ones again).</summary>
        public List<PlayerActInfo> ActInfos()
        {
            bool newDay = _actDay != Today();
            _actDay = Today();
            foreach (ActCfg c in ActCfgs())
            {
                if (!Acts.TryGetValue(c.Id, out PlayerActInfo i)) Acts[c.Id] = i = new PlayerActInfo { actID = c.Id };
                if (newDay && c.Daily && c.Type != MonthSign) i.status = i.finishTask = i.actValue = 0;
                int reached(int value) { return c.Params.Count(x => int.Parse(x) <= value); }
                switch (c.Type)
                {
                    case CumulateLogin: i.finishTask = reached(LoginDays); break;
                    case TimeRun: if (i.actValue == 0 && i.finishTask < c.Params.Length) i.actValue = Now() + int.Parse(c.Params[i.finishTask]) * 60; break;
                    case FirstPay: i.finishTask = PaidGold > 0 ? Math.Min(BitOperations.PopCount((uint)i.status) + 1, c.Params.Length) : 0; break;
                    case Consume: i.actValue = GoldSpent; i.finishTask = reached(GoldSpent); break;
                    case LevelGift: i.finishTask = reached(Level); break;
                    case MonthlyCard: i.actValue = CardEnd; break;
                    case MonthSign: if (i.actValue == 0) i.actValue = c.Begin; break;   // the last day signed: none yet, the activity's first
                    case BindPrize: i.finishTask = EmailBound ? 1 : 0; break;
                }
            }
            return Acts.Values.ToList();
        }

        /// <summary>0 if reward n (1 on) of the activity was given, else the error code; the activity's progress is told (2602).</summary>
        internal int ClaimAct(int actId, string param)
        {
            ActCfg c = ActCfgs().FirstOrDefault(x => x.Id == actId);
            if (c == null) return Session.Code(ServerErrorCode.ErrActNotExist);
            if (!int.TryParse(param, out int n) || n < 1 || n > c.Awards.Length) return Session.Code(ServerErrorCode.ErrParameter);
            ActInfos();
            PlayerActInfo i = Acts[actId];
            int k = n - 1, claimed = BitOperations.PopCount((uint)i.status);
            bool got = (i.status >> k & 1) == 1, ok;
            switch (c.Type)
            {
                case CumulateLogin: case Consume: case LevelGift: ok = k < i.finishTask; break;
                case FirstPay: case TimeRun: ok = k < c.Params.Length && k == claimed && (c.Type == FirstPay ? k < i.finishTask : Now() >= i.actValue); break;
                case FuelGive:
                    int[] hours = c.Params[k].Split('-').Select(int.Parse).ToArray();
                    int hour = DateTimeOffset.FromUnixTimeSeconds(Now()).ToLocalTime().Hour;
                    ok = hour >= hours[0] && hour < hours[1];
                    break;
                case MonthlyCard: ok = CardEnd > Now(); break;
                case MonthSign: ok = k == i.finishTask && Day(i.actValue) != Today(); break;
                case BindPrize: ok = EmailBound && (k == 0 || (i.status & 6) == 0); break;
                default: ok = false; break;
            }
            if (got) return Session.Code(ServerErrorCode.ErrPlayerHadGot);
            if (!ok) return Session.Code(ServerErrorCode.ErrParameter);
            int price = c.Type == FirstPay ? int.Parse(c.Params[k]) : 0;   // after the first pay, each gift is bought for its gold
            if (GoldMoney < price) return Session.Code(ServerErrorCode.ErrPlayerGoldMoneyNotEnough);
            if (!Give(Package(c.Awards[k]))) return Session.Code(ServerErrorCode.ErrSlotNotEnought);
            i.status |= 1 << k;
            if (c.Type == MonthSign) { i.finishTask++; i.actValue = Now(); }
            if (c.Type == TimeRun) { i.finishTask++; i.actValue = 0; }
            Change(GoodsType.GOLD_MONEY, -price);
            PushActs(x => x.Id == actId);
            return 0;
        }

        /// <summary>2602: the progress of the activities chosen.</summary>
        void PushActs(Func<ActCfg, bool> which)
        {
            List<PlayerActInfo> infos = ActInfos();
            foreach (ActCfg c in ActCfgs().Where(which))
                if (Session != null) Session.Push((int)SToCEventCode.C_GetPlayerActInfoChg, new Ans_playerActInfoChg { actInfo = infos.Find(x => x.actID == c.Id) });
        }

        /// <summary>Gold spent counts for the consume activities.</summary>
        internal void SpentGold(int gold)
        {
            GoldSpent += gold;
            PushActs(c => c.Type == Consume);
        }

        /// <summary>The web server bound the player's e-mail: the bind activity's rewards open.</summary>
        public void BindEmail()
        {
            EmailBound = true;
            PushActs(c => c.Type == BindPrize);
        }
    }
}
