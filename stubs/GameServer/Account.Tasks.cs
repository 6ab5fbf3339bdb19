// Stand-in for the game's server: the player's tasks and achievements, kept as WarsAchieveCfg gives them, and the days the player logged in.
using System;
using System.Collections.Generic;
using System.Linq;
using MsgClass;
using NorneDor;

namespace GameServer
{
    public sealed partial class Account
    {
        // AchieveRow.status (AchieveState); WarsAchieveCfg.Event: what moves a task's counter.
        public const int NotCompleted = 0, Locked = 1, Completed = 2, Rewarded = 3;
        public const int EventReported = 0, EventSink = 1, EventBattles = 2, EventShips = 3, EventLogin = 4;
        const int Permanent = 1;                        // WarsAchieveCfg.AchieveType; the others are daily

        public readonly List<AchieveRow> Achieves = new List<AchieveRow>();
        public int LoginDays;
        int _achieveDay, _loginDay;

        /// <summary>The server's day number of a time (its local calendar, as the client's day turn).</summary>
        public static int Day(int time) { return (int)(DateTimeOffset.FromUnixTimeSeconds(time).ToLocalTime().DateTime.Date - DateTime.UnixEpoch).TotalDays; }

        public static int Today() { return Day(Now()); }

        static string[] AchieveCfg(int id) { return Tables.Rows("WarsAchieveCfg").First(r => r[0] == id.ToString()); }

        /// <summary>The rows of every task, brought up to date: new tasks added, the daily ones started again on a new day, ships counted.</summary>
        public List<AchieveRow> AchieveRows()
        {
            foreach (string[] r in Tables.Rows("WarsAchieveCfg").Where(r => !Achieves.Any(a => a.id.ToString() == r[0])))
                Achieves.Add(new AchieveRow { id = int.Parse(r[0]), count = int.Parse(r[6]) });
            if (_achieveDay != Today())
            {
                _achieveDay = Today();
                foreach (AchieveRow a in Achieves.Where(a => int.Parse(AchieveCfg(a.id)[10]) != Permanent)) a.counter = a.status = 0;
            }
            foreach (AchieveRow a in Achieves.Where(a => int.Parse(AchieveCfg(a.id)[5]) == EventShips)) a.counter = Math.Max(a.counter, Math.Min(a.count, Ships.Count));
            foreach (AchieveRow a in Achieves.Where(a => a.status != Rewarded))
            {
                int pre = int.Parse(AchieveCfg(a.id)[14]);
                a.status = pre != 0 && Achieves.Find(x => x.id == pre)?.status != Rewarded ? Locked : a.counter >= a.count ? Completed : NotCompleted;
            }
            return Achieves;
        }

        /// <summary>Moves on the tasks counting an event (those reported: only the one asked for) and tells the client of the rows changed (2702).</summary>
        public void AchieveEvent(int eventId, int amount, int reportedId = 0)
        {
            List<AchieveRow> before = Snapshot();
            foreach (AchieveRow a in Achieves.Where(a => a.status != Rewarded && int.Parse(AchieveCfg(a.id)[5]) == eventId && (eventId != EventReported || a.id == reportedId)))
                a.counter = Math.Min(a.count, a.counter + amount);
            PushChanged(before);
        }

        List<AchieveRow> Snapshot() { return AchieveRows().Select(a => new AchieveRow { id = a.id, counter = a.counter, status = a.status }).ToList(); }

        void PushChanged(List<AchieveRow> before)
        {
            Ans_AchieveUpdate ans = new Ans_AchieveUpdate();
            ans.rows.AddRange(AchieveRows().Where(a => before.Any(b => b.id == a.id && (b.counter != a.counter || b.status != a.status))));
            if (Session != null && ans.rows.Count > 0) Session.Push((int)SToCEventCode.C_GetAchieveUpdate, ans);
        }

        /// <summary>0 if the task's reward was given (WarsAchieveCfg.PackageID), else the error code; the tasks it unlocks are told (2702).</summary>
        internal int ClaimAchieve(int id)
        {
            AchieveRow a = AchieveRows().Find(x => x.id == id);
            if (a == null) return Session.Code(ServerErrorCode.ErrParameter);
            if (a.status == Rewarded) return Session.Code(ServerErrorCode.ErrPlayerHadGot);
            if (a.status != Completed) return Session.Code(ServerErrorCode.ErrParameter);
            if (!Give(Package(int.Parse(AchieveCfg(id)[12])))) return Session.Code(ServerErrorCode.ErrSlotNotEnought);
            List<AchieveRow> before = Snapshot();
            a.status = Rewarded;
            PushChanged(before.Where(b => b.id != id).ToList());
            return 0;
        }

        /// <summary>At each login: the mails not told of yet, and on the first login of a day a day more logged in.</summary>
        internal void LoggedIn()
        {
            NotifyNewMails();
            if (_loginDay == Today()) return;
            _loginDay = Today();
            LoginDays++;
            AchieveEvent(EventLogin, 1);
        }
    }
}
