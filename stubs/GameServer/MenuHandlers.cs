// Stand-in for the game's server: the settings' gift codes (2600 with actID 0, from ActivityHandlers).
using MsgClass;
using NorneDor;

namespace GameServer
{
    static class MenuHandlers
    {
        // A code of the server's list gives its gold once to each player (pushed as 2015).
        internal static void RedeemCode(Session s, Packet p, string code)
        {
            Account a = s.Account;
            int gold = 0;
            ServerErrorCode error = !s.Server.GiftCodes.TryGetValue(code, out gold) ? ServerErrorCode.ErrCDKeyNoExist
                : a.RedeemedCodes.Contains(code) ? ServerErrorCode.ErrPlayerHadGot : ServerErrorCode.Success;
            if (error != ServerErrorCode.Success)
            {
                s.Error(p, error);
                return;
            }
            a.RedeemedCodes.Add(code);
            s.Answer(p, new Ans_NormalReturn { retCode = 0 });
            a.Change(GoodsType.GOLD_MONEY, gold);
        }
    }
}
