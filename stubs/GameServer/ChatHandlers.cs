// Stand-in for the game's server: chat (2800-2803): a message goes to the players of its channel (world: one speaker, sent as the
// marquee's channel; team; private; battle: the players of the sender's battle), not from a player under a ban or too soon after the last
// one; a GM mutes and unmutes players.
using System;
using System.Collections.Generic;
using System.Linq;
using MsgClass;
using NorneDor;

namespace GameServer
{
    static class ChatHandlers
    {
        const int Speaker = 7;          // the channel ServerEventMgr.AddNewChatInfo shows in the marquee and the world channel
        const int QuickPhrase = 1;      // Req_Chat.toPlayerID of QuickInfo: msg is the ID of a preset phrase (msgType 1)
        const int SystemPlayer = 0;     // fromPlayerID of the server's own lines

        // 2800: relays the message, or tells the sender why not (2803 for a ban or the interval, else an error).
        [Command(CToSEventCode.S_SendChatInfo)]
        public static void Chat(Session s, Packet p)
        {
            Req_Chat req = p.Read<Req_Chat>();
            Account a = s.Account;
            if (a.Silence != 0 || (DateTime.UtcNow - a.LastChat).TotalSeconds < Account.ChatInterval)
            {
                s.Push((int)SToCEventCode.C_AdminCmd, new Ans_AdminCmd { fromPlayerID = a.PlayerId, toPlayerID = SystemPlayer,
                    time = a.Silence != 0 ? a.Silence : (int)ChatBanState.CHAT_NEEDS_INTERVAL });
                return;
            }
            Ans_Chat chat = new Ans_Chat { channel = req.channel, fromPlayerID = a.PlayerId, fromPlayerName = a.Name, msg = req.msg };
            IEnumerable<Account> to = new Account[0];
            ServerErrorCode error = 0;
            switch ((EChatChannel)req.channel)
            {
                case EChatChannel.World:
                    if (a.Speakers <= 0) error = ServerErrorCode.ErrWorldChatSpeakerNotEnough;
                    chat.channel = Speaker;
                    to = s.Server.Accounts.Where(x => x.MenuChat == 1);
                    break;
                case EChatChannel.Team:
                    if (a.Team == null) error = ServerErrorCode.ErrChatPlayerHadNotJoinedTeam;
                    else to = a.Team.members.Select(m => s.Server.FindAccount(m.playerID));
                    chat.msgType = req.toPlayerID == QuickPhrase ? 1 : 0;
                    break;
                case EChatChannel.Private:
                    Account target = req.toPlayerID > 0 ? s.Server.FindAccount(req.toPlayerID) : s.Server.Accounts.FirstOrDefault(x => x.Name == req.toPlayerName);
                    if (target == null || target.Session == null) error = ServerErrorCode.ErrPrivateChatToPlayerOffline;
                    else to = new[] { target, a }.Distinct();
                    break;
                case EChatChannel.Battle:
                    if (a.Battle == null) error = ServerErrorCode.ErrChatPlayerNotBattling;
                    else to = a.Battle.Players.Select(x => x.Account);
                    chat.msgType = req.toPlayerID == QuickPhrase ? 1 : 0;
                    break;
                default:
                    error = ServerErrorCode.ErrChatChannelNotExist;
                    break;
            }
            if (error == 0 && (string.IsNullOrEmpty(req.msg) || chat.msgType == 1 && !int.TryParse(req.msg, out int _))) error = ServerErrorCode.ErrChatMsgInvalid;
            if (error != 0)
            {
                s.Error(p, error);
                return;
            }
            a.LastChat = DateTime.UtcNow;
            if (chat.channel == Speaker)
            {
                a.Speakers--;
                s.Push((int)SToCEventCode.C_PlayerWarsInfoChg, new Ans_PlayerWarsInfoChg { goodsType = (int)GoodsType.SPEAKER, num = a.Speakers, chgNum = -1 });
            }
            foreach (Account x in to) if (x.Session != null) x.Session.Push((int)SToCEventCode.C_ReceiveChatInfo, chat);
        }

        // 2801: whether the player hears the world channel (ChatSwitch 1/0); the protocol has no answer to it.
        [Command(CToSEventCode.S_JoinChatChannel)]
        public static void JoinChatChannel(Session s, Packet p)
        {
            s.Account.MenuChat = p.Read<Req_JoinChatChannel>().option;
        }

        // 2802: when the player's chat ban ends (0: not banned, -1: until lifted).
        [Command(CToSEventCode.S_GetChatBanInfo)]
        public static void ChatBanInfo(Session s, Packet p)
        {
            s.Answer(p, new Ans_ChatData { chatInfo = new ChatDataInfo { silenceTime = s.Account.Silence } });
        }

        // 2803: a GM's command on a player (by ID, or name): "mute" for msg minutes (none: until lifted), "unmute". The GM and the player hear it.
        [Command(CToSEventCode.S_AdminCmd)]
        public static void AdminCmd(Session s, Packet p)
        {
            Req_AdminCmd req = p.Read<Req_AdminCmd>();
            Account target = req.toPlayerID > 0 ? s.Server.FindAccount(req.toPlayerID) : s.Server.Accounts.FirstOrDefault(x => x.Name == req.toPlayerName);
            if (!s.Account.Admin || req.adminCmd != "mute" && req.adminCmd != "unmute") s.Error(p, ServerErrorCode.ErrChatMsgInvalid);
            else if (target == null) s.Error(p, ServerErrorCode.ErrBeGivenPlayerNotExist);
            else
            {
                target.SilenceTime = req.adminCmd == "unmute" ? 0 : int.TryParse(req.msg, out int minutes) && minutes > 0 ? Account.Now() + minutes * 60 : -1;
                Ans_AdminCmd ans = new Ans_AdminCmd { fromPlayerID = s.Account.PlayerId, toPlayerID = target.PlayerId, time = target.SilenceTime };
                s.Answer(p, ans);
                if (target.Session != null && target != s.Account) target.Session.Push((int)SToCEventCode.C_AdminCmd, ans);
            }
        }
    }
}
