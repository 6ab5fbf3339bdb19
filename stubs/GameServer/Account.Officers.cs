// Stand-in for the game's server: one player's officers and the officers ever owned (the collection book).
using System.Collections.Generic;
using MsgClass;

namespace GameServer
{
    public sealed partial class Account
    {
        public const int BasicSkillful = IDCardPanel.BasicSkillful;
        /// <summary>A new commander's crew (WarsOfficerCfg rows): a gunner and an engineer of the first nation and two midshipmen.</summary>
        public static readonly int[] StartOfficers = { 1, 3, 10, 10 };

        public readonly List<int> Collection = new List<int>();
        public readonly List<int> NewCollection = new List<int>();
        int _lastOfficerDataId;

        public PlayerOfficerInfo Officer(int dataId) { return Officers.Find(o => o.dataID == dataId); }

        /// <summary>A new officer of WarsOfficerCfg row officerId, at level 1 and seen by no one yet; the client is told (2309, New).</summary>
        public PlayerOfficerInfo AddOfficer(int officerId)
        {
            PlayerOfficerInfo o = new PlayerOfficerInfo { dataID = ++_lastOfficerDataId, officerID = officerId, level = 1, dock = -1, setsID = -1, skilful = BasicSkillful, createTime = Now() };
            Officers.Add(o);
            Collect(officerId);
            if (Session != null)
            {
                Ans_ModifyOfficer ans = new Ans_ModifyOfficer { modifyType = (int)OfficerInventoryPanel.OfficerModifyType.New };
                ans.officerInfo.Add(o);
                Session.Push((int)SToCEventCode.C_ModifyOfficer, ans);
            }
            return o;
        }

        internal void Collect(int officerId)
        {
            if (Collection.Contains(officerId)) return;
            Collection.Add(officerId);
            NewCollection.Add(officerId);
        }

        /// <summary>The officers' table (WarsOfficerCfg: ID, Job, OfficerName, Code, Nation, LvLimit, Rank, RankLimit, ..., TransferItem, TransferID, DismissalPackage, ...).</summary>
        internal static int OfficerCfg(int officerId, OfficerColumn column) { return Tables.Int("WarsOfficerCfg", officerId, (int)column); }

        internal enum OfficerColumn { Job = 1, Nation = 4, LvLimit = 5, Rank = 6, RankLimit = 7, TransferItem = 12, TransferID = 13, DismissalPackage = 14 }
    }
}
