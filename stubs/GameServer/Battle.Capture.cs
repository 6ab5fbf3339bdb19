// Stand-in for the game's server: the contended capture points of a fleet battle (WarsCapturePointCfg of its scene). A ship that reports
// itself inside one (2412) holds it while its synced position stays in the radius; one team alone there takes it in CaptureTime seconds, a point
// left half taken loses its progress in LoseTime; each change goes to every player (2422). A team scores its points' first Param scoreArr a second (2418).
using System;
using System.Collections.Generic;
using System.Linq;
using MsgClass;

namespace GameServer
{
    public sealed partial class Battle
    {
        const int Neutral = 2;      // WarsCapturePointCfg TeamID of a point nobody holds

        sealed class Point
        {
            public int Id, Team, Status, Radius, CaptureTime, LoseTime, Score, Capturer = -1;
            public float X, Z, Time;
            public readonly List<Seat> Holders = new List<Seat>();
        }

        List<Point> _points;
        readonly int[] _score = new int[2];

        List<Point> Points
        {
            get
            {
                if (_points == null)
                    _points = Type == Mission ? new List<Point>() : Tables.Rows("WarsCapturePointCfg", SceneId)
                        .Where(r => Tables.Cell("WarsCapturePointCfg", r, "IsContend") == "1").Select(r =>
                        {
                            int team = int.Parse(Tables.Cell("WarsCapturePointCfg", r, "TeamID"));
                            List<int> pos = Tables.Ints(Tables.Cell("WarsCapturePointCfg", r, "Position"));
                            return new Point
                            {
                                Id = int.Parse(Tables.Cell("WarsCapturePointCfg", r, "PointID")), Team = team == Neutral ? -1 : team, Status = team == Neutral ? 0 : 1,
                                Radius = int.Parse(Tables.Cell("WarsCapturePointCfg", r, "Radius")), CaptureTime = int.Parse(Tables.Cell("WarsCapturePointCfg", r, "CaptureTime")),
                                LoseTime = int.Parse(Tables.Cell("WarsCapturePointCfg", r, "LoseTime")), X = pos[0], Z = pos[1],
                                Score = (int)Newtonsoft.Json.Linq.JObject.Parse(Tables.Cell("WarsCapturePointCfg", r, "Param"))["scoreArr"][0],
                            };
                        }).ToList();
                return _points;
            }
        }

        static bool Inside(Point p, Seat s) { return !s.Sunk && Math.Pow(s.Pos.posX - p.X, 2) + Math.Pow(s.Pos.posZ - p.Z, 2) < p.Radius * p.Radius; }

        /// <summary>2412: the seat says it is inside the point; it holds it if its position is there.</summary>
        public void Hold(int seatId, int pointId)
        {
            Point p = Points.Find(x => x.Id == pointId);
            Seat s = Seats.Find(x => x.SeatId == seatId);
            if (Over || p == null || s == null || p.Holders.Contains(s) || !Inside(p, s)) return;
            p.Holders.Add(s);
            Send(p, 0);
        }

        // Each second: the holders still inside; a lone team's progress (the point is its own at CaptureTime), or an empty point's progress lost.
        void Capture()
        {
            bool scored = false;
            foreach (Point p in Points.Where(x => x.Status == 1)) { _score[p.Team] += p.Score; scored = true; }
            if (scored) foreach (Seat s in Players) SendScore(s);
            foreach (Point p in Points)
            {
                p.Holders.RemoveAll(s => !Inside(p, s));
                List<int> teams = p.Holders.Select(s => s.Team).Distinct().ToList();
                int flag = 0;
                if (teams.Count == 1 && !(p.Status == 1 && p.Team == teams[0]))
                {
                    if (p.Capturer != teams[0]) { p.Capturer = teams[0]; p.Time = 0; }
                    p.Time = Math.Min(p.CaptureTime, p.Time + 1);
                    flag = 1;
                    if (p.Time >= p.CaptureTime) { p.Team = p.Capturer; p.Status = 1; p.Capturer = -1; flag = 0; }
                }
                else if (teams.Count == 0 && p.Capturer != -1)
                {
                    p.Time = Math.Max(0, p.Time - (float)p.CaptureTime / p.LoseTime);
                    flag = -1;
                    if (p.Time <= 0) { p.Capturer = -1; flag = 0; }
                }
                else continue;
                Send(p, flag);
            }
        }

        /// <summary>2422 asked: each point's state to that player.</summary>
        public void SendPoints(Seat to)
        {
            foreach (Point p in Points) Push(to, SToCEventCode.C_CPInfoUpdate, Info(p, 0));
        }

        /// <summary>2418: both teams' scores to that player.</summary>
        public void SendScore(Seat to)
        {
            var ans = new Ans_RefreshTeamScore();
            for (int team = 0; team < 2; team++) ans.battleTeamInfo.Add(new BattleTeamInfo { battleTeamID = team, battleScore = _score[team] });
            Push(to, SToCEventCode.C_RefreshTeamScore, ans);
        }

        void Send(Point p, int flag)
        {
            foreach (Seat s in Players) Push(s, SToCEventCode.C_CPInfoUpdate, Info(p, flag));
        }

        static Ans_CPInfoUpdate Info(Point p, int flag)
        {
            var ans = new Ans_CPInfoUpdate { pointID = p.Id, status = p.Status, holdTeam = p.Status == 1 ? p.Team : p.Capturer, holdTime = p.Status == 1 ? p.CaptureTime : p.Time, timeFlag = flag };
            ans.holdList.AddRange(p.Holders.Select(s => s.SeatId));
            return ans;
        }
    }
}
