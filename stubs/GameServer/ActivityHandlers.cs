// Stand-in for the game's server: activities (2600 2603; the 2601 push, and the 2602 pushes in Account.Activity).
using MsgClass;

namespace GameServer
{
    static class ActivityHandlers
    {
        // 2603: asks again for the activity data, which comes as 2601 (also sent after login).
        [Command(CToSEventCode.S_GetPlayerActInfo)]
        public static void GetPlayerActInfo(Session s, Packet p)
        {
            PushActInfo(s);
        }

        public static void PushActInfo(Session s)
        {
            Ans_getPlayerActInfo ans = new Ans_getPlayerActInfo();
            ans.actInfo.AddRange(s.Account.ActInfos());
            s.Push((int)SToCEventCode.C_GetPlayerActInfo, ans);
        }

        // 2600: an activity's reward (param: its number, 1 on); actID 0 is a gift code (SettingPanel, MenuHandlers).
        [Command(CToSEventCode.S_GetActAward)]
        public static void GetActAward(Session s, Packet p)
        {
            Req_getActAward req = p.Read<Req_getActAward>();
            if (req.actID == 0)
            {
                MenuHandlers.RedeemCode(s, p, req.param);
                return;
            }
            int error = s.Account.ClaimAct(req.actID, req.param);
            if (error != 0) s.Error(p, error);
            else s.Answer(p, req);
        }
    }
}
