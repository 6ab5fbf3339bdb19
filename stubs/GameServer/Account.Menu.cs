// Stand-in for the game's server: a player's profile (VIP end, battle record) and the gift codes redeemed.
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class Account
    {
        public int VipEnd;                              // Unix time the VIP ends (Ans_GetPlayerWarsInfo.premium)
        public int Wins, Losses, Ties, ShipsSunk, TimesSunk;     // battles won, lost, drawn; ships sunk and times sunk
        public readonly List<string> RedeemedCodes = new List<string>();
    }
}
