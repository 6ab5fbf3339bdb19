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

        /// <summary>Empty item slots of the bag.</summary>
        public int FreeItemSlots() { return ItemSlots - Goods.Count(g => g.goodsType == (int)GoodsType.ITEM); }

        /// <summary>Item slots the goods take: each item a new slot per stack (WarsItemCfg.Stack), as ItemInfo.CountSlot counts.</summary>
        internal static int SlotsFor(IEnumerable<GoodsInfo> goods)
        {
            return goods.Where(g => g.goodsType == (int)GoodsType.ITEM).Sum(g => (g.goodsNum + Stack(g.goodsID) - 1) / Stack(g.goodsID));
        }

        static int Stack(int itemId) { return Math.Max(1, Tables.Int("WarsItemCfg", itemId, 6)); }

        /// <summary>The goods of a package (WarsPackageGoodsCfg: ID, name, type, goods id, min, max, rate in %), each row drawn by its rate.</summary>
        internal static List<GoodsInfo> Package(int packageId)
        {
            List<GoodsInfo> goods = new List<GoodsInfo>();
            foreach (string[] r in Tables.Rows("WarsPackageGoodsCfg").Where(r => r[0] == packageId.ToString()))
            {
                if (Random.Shared.Next(100) >= int.Parse(r[6])) continue;
                goods.Add(new GoodsInfo { goodsType = int.Parse(r[2]), goodsID = int.Parse(r[3]), goodsNum = Random.Shared.Next(int.Parse(r[4]), int.Parse(r[5]) + 1) });
            }
            return goods;
        }

        /// <summary>Gives goods and tells the client (2503 the bag, 2015 money, fuel and medals, 2507 what was got); false, giving nothing, when the bag lacks room.</summary>
        internal bool Give(List<GoodsInfo> goods)
        {
            if (SlotsFor(goods) > FreeItemSlots()) return false;
            Ans_UpdateGoods bag = new Ans_UpdateGoods();
            foreach (GoodsInfo g in goods)
            {
                switch ((GoodsType)g.goodsType)
                {
                    case GoodsType.ITEM:
                        for (int left = g.goodsNum; left > 0; left -= Stack(g.goodsID))
                        {
                            int slot = Enumerable.Range(0, ItemSlots).First(i => !Goods.Any(x => x.goodsType == g.goodsType && x.slotID == i));
                            PlayerGoodsInfo item = new PlayerGoodsInfo { slotID = slot, goodsType = g.goodsType, goodsID = g.goodsID, goodsNum = Math.Min(left, Stack(g.goodsID)) };
                            Goods.Add(item);
                            bag.playerGoodsInfo.Add(item);
                        }
                        break;
                    case GoodsType.GOLD_MONEY:
                    case GoodsType.NORMAL_MONEY:
                    case GoodsType.FUEL:
                    case GoodsType.MEDAL:
                        Change((GoodsType)g.goodsType, g.goodsNum);
                        break;
                    case GoodsType.Exp:
                        Exp += g.goodsNum;
                        break;
                }
            }
            if (Session != null && goods.Count > 0)
            {
                if (bag.playerGoodsInfo.Count > 0) Session.Push((int)SToCEventCode.C_UpdateGoods, bag);
                Ans_NotifyShowGetGoods got = new Ans_NotifyShowGetGoods();
                got.goodsInfo.AddRange(goods);
                Session.Push((int)SToCEventCode.C_NotifyShowGetGoods, got);
            }
            return true;
        }
    }
}
