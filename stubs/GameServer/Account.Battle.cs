// Stand-in for the game's server: a player's battle (the one joined or queued for, the seat in it).
namespace GameServer
{
    public sealed partial class Account
    {
        public const int SweepTicket = 33901;           // BattleStartPanel.MWipeJuanCfgId

        public Battle Battle;
        public Seat Seat;
    }
}
