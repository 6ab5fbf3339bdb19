// Stand-in for the game's server: the mailbox (2017 2018 2019 2021; 2016 is in PlayerHandlers, the 2020 push in Account.Mail).
using System.Collections.Generic;
using System.Linq;
using MsgClass;

namespace GameServer
{
    static class MailHandlers
    {
        // 2017: the mails not expired.
        [Command(CToSEventCode.S_PlayerMails)]
        public static void PlayerMails(Session s, Packet p)
        {
            s.Account.Mails.RemoveAll(m => m.expireTime <= Account.Now());
            Ans_PlayerMails ans = new Ans_PlayerMails();
            ans.mails.AddRange(s.Account.Mails);
            s.Answer(p, ans);
        }

        // 2018: deletes the mails asked for; the answer lists those deleted.
        [Command(CToSEventCode.S_DelMail)]
        public static void DelMail(Session s, Packet p)
        {
            Ans_DelMail ans = new Ans_DelMail();
            foreach (SimpleMailInfo m in p.Read<Req_DelMail>().delMails)
            {
                if (s.Account.Mails.RemoveAll(x => x.mailID == m.mailID) > 0) ans.delMails.Add(m);
            }
            s.Answer(p, ans);
        }

        // 2019: a mail without attachments is done once read (MailBoxSlot._onClickMail); the protocol has no answer.
        [Command(CToSEventCode.S_ReadMails)]
        public static void ReadMails(Session s, Packet p)
        {
            foreach (SimpleMailInfo m in p.Read<Req_ReadMails>().readMails)
            {
                MailInfo mail = s.Account.Mails.Find(x => x.mailID == m.mailID);
                if (mail != null && mail.mailAwardInfo.Count == 0) mail.status = Account.Read;
            }
        }

        // 2021: gives the attachments of each mail in turn while the bag has room; retCode 1 when it stopped for a full bag.
        [Command(CToSEventCode.S_GetMailAward)]
        public static void GetMailAward(Session s, Packet p)
        {
            List<MailInfo> mails = p.Read<Req_GetMailAward>().awardMails.Select(m => s.Account.Mails.Find(x => x.mailID == m.mailID)).ToList();
            if (mails.Contains(null))
            {
                s.Error(p, ServerErrorCode.ErrMailDataNotExsit);
                return;
            }
            if (mails.Count == 1 && mails[0].status == Account.Read)
            {
                s.Error(p, ServerErrorCode.ErrMailDataHadGot);
                return;
            }
            Ans_GetMailAward ans = new Ans_GetMailAward();
            foreach (MailInfo m in mails.Where(m => m.status != Account.Read))
            {
                if (!s.Account.Give(m.mailAwardInfo.Select(g => new GoodsInfo { goodsType = g.goodsType, goodsID = g.goodsID, goodsNum = g.goodsNum }).ToList()))
                {
                    ans.retCode = 1;
                    break;
                }
                m.status = Account.Read;
                ans.awardMails.Add(new SimpleMailInfo { mailID = m.mailID, typeID = m.typeID });
            }
            s.Answer(p, ans);
        }
    }
}
