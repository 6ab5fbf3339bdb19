// Stand-in for the game's server: the player's chat: speakers for the world channel, the time of the last message, the right to give GM commands.
using System;

namespace GameServer
{
    public sealed partial class Account
    {
        public const int StartSpeakers = 5;
        public const double ChatInterval = 2;           // seconds between two messages (ChatBottomCtrl.SendMsgCD)

        public int Speakers = StartSpeakers;
        public DateTime LastChat;
        /// <summary>A GM may mute and unmute players (2803).</summary>
        public bool Admin;

        /// <summary>The chat ban in force: 0 none, -1 until lifted, else the time it ends (SilenceTime, cleared once past).</summary>
        internal int Silence
        {
            get
            {
                if (SilenceTime > 0 && SilenceTime <= Now()) SilenceTime = 0;
                return SilenceTime;
            }
        }
    }
}
