// Stand-in for the game's server: a fleet battle's capture points and score (2412, 2418, 2422); Battle.Capture keeps them.
using MsgClass;

namespace GameServer
{
    static class CaptureHandlers
    {
        // 2412: the player's ship is inside a capture point.
        [Command(CToSEventCode.S_HoldCapturePoint)]
        public static void HoldCapturePoint(Session s, Packet p)
        {
            Req_HoldCapturePoint req = p.Read<Req_HoldCapturePoint>();
            Battle battle = s.Account.Battle;
            if (battle != null && battle.Started && s.Account.Seat.SeatId == req.seatID) battle.Hold(req.seatID, req.pointID);
        }

        // 2418: both teams' scores.
        [Command(CToSEventCode.S_RefreshTeamScore)]
        public static void RefreshTeamScore(Session s, Packet p)
        {
            if (s.Account.Battle != null && s.Account.Battle.Started) s.Account.Battle.SendScore(s.Account.Seat);
        }

        // 2422: the state of each contended point, as pushed when it changes.
        [Command(CToSEventCode.S_CPInfoUpdate)]
        public static void CPInfoUpdate(Session s, Packet p)
        {
            if (s.Account.Battle != null && s.Account.Battle.Started) s.Account.Battle.SendPoints(s.Account.Seat);
        }
    }
}
