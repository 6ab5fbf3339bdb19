// Stand-in for the game's server: officer draws (WarsDrawCfg: cost in tickets, free draws, pools drawn at random from WarsRandomPackageGoodsCfg).
using System;
using System.Collections.Generic;
using System.Linq;
using MsgClass;
using NorneDor;

namespace GameServer
{
    public sealed partial class Account
    {
        /// <summary>The ticket item (WarsItemCfg) a draw costs, by draw type: 1 standard, 2 premium (DrawCardPanel's papers).</summary>
        public static readonly int[] DrawTicket = { 0, 201, 202 };

        /// <summary>The draw record of a type, with the tickets in the bag; a free draw of an earlier day no longer counts.</summary>
        internal PlayerDrawInfo DrawInfo(int type)
        {
            PlayerDrawInfo info = Draws.Find(d => d.drawType == type);
            if (info == null) Draws.Add(info = new PlayerDrawInfo { drawType = type, lastFreeDrawTime = -1 });
            if (info.lastFreeDrawTime != -1 && Day(info.lastFreeDrawTime) != Day(Now()))
            {
                info.freeDrawnNum = 0;
                info.lastFreeDrawTime = -1;
            }
            info.drawItemNum = ItemCount(DrawTicket[type]);
            return info;
        }

        /// <summary>Draws as WarsDrawCfg row drawId says: free when its free draw is ready, else for its tickets. 0 or the error code.</summary>
        internal int Draw(int drawId, Ans_Draw ans)
        {
            // WarsDrawCfg: 1 DrawType, 3 CostNum, 4 DrawCount, 6 FirstPotID, 7 PotID, 8 CycleNodeCount, 9 CycleNodePotID, 11 RefreshInterval (min), 12 RefreshLimit
            string[] row = Tables.Rows("WarsDrawCfg").Find(r => r[0] == drawId.ToString());
            if (row == null || Convert.ToInt32(row[1]) < 1 || Convert.ToInt32(row[1]) >= DrawTicket.Length) return Session.Code(ServerErrorCode.ErrParameter);
            int[] col = row.Select(c => int.TryParse(c, out int v) ? v : 0).ToArray();
            PlayerDrawInfo info = DrawInfo(col[1]);
            bool free = col[4] == 1 && col[11] != -1 && col[12] != 0 && (col[12] == -1 || info.freeDrawnNum < col[12])
                && (info.lastFreeDrawTime == -1 || Now() >= info.lastFreeDrawTime + col[11] * 60);
            if (!free && info.drawItemNum < col[3]) return Session.Code(ServerErrorCode.ErrItemNotEnought);
            int node = info.nodeDrawnNum;
            for (int i = 0; i < col[4]; i++)
            {
                int pot = info.totalDrawnNum + i == 0 && col[6] > 0 ? col[6] : ++node >= col[8] ? col[9] : col[7];
                if (node >= col[8]) node = 0;
                ans.drawGoodsInfo.Add(FromPot(pot));
            }
            int error = RoomError(ans.drawGoodsInfo);
            if (error != 0) return error;
            List<PlayerGoodsInfo> changed = new List<PlayerGoodsInfo>();
            if (free)
            {
                info.freeDrawnNum++;
                info.lastFreeDrawTime = Now();
            }
            else TakeItem(DrawTicket[col[1]], col[3], changed);
            Give(ans.drawGoodsInfo, changed, new List<GoodsInfo>());
            info.nodeDrawnNum = node;
            info.totalDrawnNum += col[4];
            PushGoods(changed, new List<GoodsInfo>());
            info = DrawInfo(col[1]);
            if (Session != null) Session.Push((int)SToCEventCode.C_NotifyUpdateDrawInfo, new Ans_NotifyUpdateDrawInfo { playerDrawInfo = info });
            return 0;
        }

        /// <summary>One goods of a pool, at random by the rows' Rate (WarsRandomPackageGoodsCfg: 2 Type, 3 GoodsID, 4 MinNum, 5 MaxNum, 6 Rate).</summary>
        static GoodsInfo FromPot(int pot)
        {
            List<int[]> rows = Tables.Rows("WarsRandomPackageGoodsCfg").Where(r => r[0] == pot.ToString())
                .Select(r => r.Skip(2).Select(c => Convert.ToInt32(c)).ToArray()).ToList();
            int roll = Random.Shared.Next(rows.Sum(r => r[4]));
            int[] got = rows.First(r => (roll -= r[4]) < 0);
            return new GoodsInfo { goodsType = got[0], goodsID = got[1], goodsNum = Random.Shared.Next(got[2], got[3] + 1) };
        }
    }
}
