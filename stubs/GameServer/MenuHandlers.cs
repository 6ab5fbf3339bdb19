// Stand-in for the game's server: the settings' gift codes (2600 with actID 0).
using MsgClass;
using NorneDor;

namespace GameServer
{
    static class MenuHandlers
    {
        // 2600: a code of the server's list gives its gold once to each player (pushed as 2015); an activity's award (actID > 0) is not here.
        [Command(CToSEventCode.S_GetActAward)]
        public static void GetActAward(Session s, Packet p)
        {
            Req_getActAward req = p.Read<Req_getActAward>();
            Account a = s.Account;
            int gold = 0;
            ServerErrorCode error = req.actID != 0 ? ServerErrorCode.ErrActNotExist
                : !s.Server.GiftCodes.TryGetValue(req.param, out gold) ? ServerErrorCode.ErrCDKeyNoExist
                : a.RedeemedCodes.Contains(req.param) ? ServerErrorCode.ErrPlayerHadGot
                : ServerErrorCode.Success;
            if (error != ServerErrorCode.Success)
            {
                s.Error(p, error);
                return;
            }
            a.RedeemedCodes.Add(req.param);
            s.Answer(p, new Ans_NormalReturn { retCode = 0 });
            a.Change(GoodsType.GOLD_MONEY, gold);
        }
    }
}
