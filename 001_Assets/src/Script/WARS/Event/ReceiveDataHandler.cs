/*
 * Holds static battle state from the server: start info keyed by battle ID, the current battle ID,
 * and a queue of finished-battle results. Handlers find the local player by ID in the current
 * battle's start info, then use that player's seat to pick their entry from server data.
 * ReceiveBattleOver queues its result before it triggers WarsBattleOver, so listeners already find
 * that result in battleResultQueue.
 */
using System.Collections.Generic;
using MsgClass;

public static class ReceiveDataHandler
{
    public class BattleStartInfo
    {
        public int missionID;
        public int battleType;
        public int teamID;
        public string shipName;
        public string shipClassName;
        public List<Ans_PlayerBattleInfo> psInfoList;
    }

    public class BattleStartResultInfo
    {
        public BattleStartInfo psStartInfo;
        public Ans_BattleOver psOverInfo;
        public bool isAdvancedExit;
    }

    public static Dictionary<int, BattleStartInfo> battleStartInfoDic = new Dictionary<int, BattleStartInfo>();
    public static int currentBattleID;
    public static Queue<BattleStartResultInfo> battleResultQueue = new Queue<BattleStartResultInfo>();

    public static int GetPlayerSeatId()
    {
        // Throws KeyNotFoundException when currentBattleID has no start info; returns -1 when the
        // local player is not listed.
        Ans_PlayerBattleInfo info = battleStartInfoDic[currentBattleID].psInfoList.Find(t => t.playerID == Wars_Values.p_data.id);
        return info == null ? -1 : info.seatID;
    }

    /// <summary>2414, registered by ServerEventMgr.Init: the player's settle applied and the result queued for the menu.</summary>
    public static void ReceiveBattleOver(SessionData sd)
    {
        DebugHandler.Log("2414 ReceiveDataHandler.ReceiveBattleOver");
        Ans_BattleOver msg = sd.getData<Ans_BattleOver>();
        BattleStartInfo startInfo;
        // A missing message, missing start info or missing settle for the player's seat drops the
        // message: nothing is queued or triggered.
        if (msg == null || !battleStartInfoDic.TryGetValue(currentBattleID, out startInfo))
            return;
        Ans_PlayerBattleInfo self = startInfo.psInfoList.Find(t => t.playerID == Wars_Values.p_data.id);
        PlayerBattleSettle settle = self == null ? null : msg.playerBattleSettle.Find(t => t.seatID == self.seatID);
        if (settle == null)
            return;
        int shipClass = self.shipInfo.shipClass;
        Singleton<CommonFunc>.Instance.DealBattleResultSettleInfo(settle.settleInfo, Wars_Values.CombatData.battleType, shipClass, Wars_Values.ShipInfo(shipClass).nationID, settle.dockID);
        // isAdvancedExit is true when no battle scene manager exists when the result arrives.
        battleResultQueue.Enqueue(new BattleStartResultInfo { psStartInfo = startInfo, psOverInfo = msg, isAdvancedExit = Wars_SceneManage._ins == null });
        EventClass.TriggerEvent(SToCEventCode.WarsBattleOver, sd);
    }
}
