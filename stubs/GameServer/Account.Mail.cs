// Stand-in for the game's server: the player's mail, and the goods a mail, task or activity gives (into the bag, the purse or the tank).
using System;
using System.Collections.Generic;
using System.Linq;
using MsgClass;
using NorneDor;

namespace GameServer
{
    public sealed partial class Account
    {
        public const int MailLifeDays = 30;
        public const int Read = 2;                       // NetMailState.GotAtt: read, and its attachments claimed
        public const int SystemMail = 1;                 // MailBoxPanel.MailType.System: title and content are WarsMailCfg ids
        public const int WelcomeMail = 1;                // WarsMailCfg: the new player's welcome, with a gift
        public static readonly GoodsInfo[] WelcomeGift =
        {
            new GoodsInfo { goodsType = (int)GoodsType.ITEM, goodsID = 101, goodsNum = 2 },
            new GoodsInfo { goodsType = (int)GoodsType.NORMAL_MONEY, goodsNum = 1000 },
        };

        public readonly List<MailInfo> Mails = new List<MailInfo>();
        readonly HashSet<int> _notified = new HashSet<int>();
        int _lastMailId;

        public int UnreadMails { get { return Mails.Count(m => m.status != Read); } }

        /// <summary>Puts a mail in the box; an online player is told at once (2020), the others at their next login.</summary>
        public MailInfo SendMail(int type, string sender, string title, string content, params GoodsInfo[] goods)
        {
            MailInfo m = new MailInfo { mailID = ++_lastMailId, typeID = type, senderName = sender, title = title, content = content, createTime = Now() };
            m.expireTime = m.createTime + MailLifeDays * 86400;
            m.mailAwardInfo.AddRange(goods.Select(g => new MailAwardInfo { goodsType = g.goodsType, goodsID = g.goodsID, goodsNum = g.goodsNum }));
            Mails.Add(m);
            NotifyNewMails();
            return m;
        }

        /// <summary>2020: the mails the player has not been told of yet (at the first login, the welcome).</summary>
        internal void NotifyNewMails()
        {
            if (Session == null) return;
            if (_lastMailId == 0)
            {
                SendMail(SystemMail, "", WelcomeMail.ToString(), WelcomeMail.ToString(), WelcomeGift);
                return;
            }
            Ans_NotifyNewMail ans = new Ans_NotifyNewMail();
            ans.mail.AddRange(Mails.Where(m => _notified.Add(m.mailID)));
            if (ans.mail.Count > 0) Session.Push((int)SToCEventCode.C_NotifyNewMail, ans);
        }

        /// <summary>Gives goods and tells the client (2503 the bag, 2015 money, fuel and medals, 2507 what was got); false, giving nothing, when the bag lacks room.</summary>
        internal bool Give(List<GoodsInfo> goods)
        {
            if (RoomError(goods) != 0) return false;
            List<PlayerGoodsInfo> changed = new List<PlayerGoodsInfo>();
            List<GoodsInfo> got = new List<GoodsInfo>();
            Give(goods, changed, got);
            PushGoods(changed, got);
            return true;
        }
    }
}
