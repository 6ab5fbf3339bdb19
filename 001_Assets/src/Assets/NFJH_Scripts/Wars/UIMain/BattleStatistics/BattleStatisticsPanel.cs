/*
 * Battle statistics panel that lists the players of the current battle in paired rows, with the
 * own team on the left and the enemies on the right, followed by win conditions and capture-point
 * details. SetVisible(true) runs InitShow. InitShow rebuilds every row from ReceiveDataHandler's
 * start info for the current battle, so each time the panel opens it shows fresh sunk counts. The
 * win-condition texts are written only on the first open. Clicking the background object hides the
 * panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorneDor;

public class BattleStatisticsPanel : BaseUIClass
{
    public Transform m_GridTrans;
    public GameObject m_ItemPrefab;
    public GameObject m_OtherClickBK;
    public Text[] m_ConditionTextList;
    public GameObject pointsDetail;

    /// <summary>
    /// Set to true on the first InitShow and never cleared here, so later opens keep the condition
    /// texts already written.
    /// </summary>
    private bool m_IsShowedWinCondition = false;
	
    void Awake()
    {
        AddDelegate();
    }

    void AddDelegate()
    {
        // Registered in Awake and cleared in OnDestroy through RemoveDelegate.
        UGUIListener.Get(m_OtherClickBK).onClick = OnClickOtherBK;
    }

    void RemoveDelegate()
    {
        UGUIListener.Get(m_OtherClickBK).onClick = null;
    }

    void OnDestroy()
    {
        RemoveDelegate();
    }

    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            gameObject.SetActive (true);
            Init ();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void OnClickOtherBK(GameObject obj)
    {
        SetVisible(false);
    }
    void Init()
    {
         InitShow();
    }

    void InitShow()
    {
        // The local player must appear in psInfoList. Find returns null if the id is missing, and
        // reading .team would then throw.
        int ownTeamId = ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].psInfoList.Find(t => t.playerID == Wars_Values.p_data.id).team;
        // Both lists are sorted by seatID so that row i pairs the i-th seat of each side. The
        // enemy list holds every player whose team differs from the local player's team.
        List<MsgClass.Ans_PlayerBattleInfo> ownTeamPlayerList = ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].psInfoList.FindAll(t => t.team == ownTeamId);
        ownTeamPlayerList.Sort((x,y)=>x.seatID.CompareTo(y.seatID));
        List<MsgClass.Ans_PlayerBattleInfo> enemyTeamPlayerList = ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].psInfoList.FindAll(t => t.team != ownTeamId);
        enemyTeamPlayerList.Sort((x,y)=>x.seatID.CompareTo(y.seatID));


        // Runs backwards because each immediate destroy removes the child at once and shifts the
        // indices after it. DestroyImmediate also keeps the old rows from sitting next to the new
        // ones until the end of the frame.
        for (int i = m_GridTrans.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(m_GridTrans.GetChild(i).gameObject);
        }

        int ownTeamPlayerCount = ownTeamPlayerList.Count;
        int enemyTeamPlayerCount = enemyTeamPlayerList.Count;

        // The row count is the size of the larger team. For example, with 3 own players and 5
        // enemies there are 5 rows, and rows 3 and 4 fill only their right half.
        int showPlayerCount = ownTeamPlayerCount > enemyTeamPlayerCount ? ownTeamPlayerCount : enemyTeamPlayerCount;

        List<GameObject> itemList = new List<GameObject>();
        for (int i = 0; i < showPlayerCount; i++)
        {
            GameObject obj = GameObject.Instantiate(m_ItemPrefab) as GameObject;
            obj.transform.SetParent(m_GridTrans);
            Singleton<CommonFunc>.Instance.NormalizeTrans(obj.GetComponent<RectTransform>());
            itemList.Add(obj);
        }
        // This pass fills the left halves and the next pass fills the right halves of the same
        // rows. The index i is passed on as the row number used for striping.
        for (int i = 0; i < itemList.Count; i++)
        {
            if (i < ownTeamPlayerList.Count )
            {
                itemList[i].SetActive(true);
                itemList[i].GetComponent<BattleStatisticsItem>().Show(ownTeamPlayerList[i],true,i);
            }
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            if (i < enemyTeamPlayerList.Count)
            {
                itemList[i].SetActive(true);
                itemList[i].GetComponent<BattleStatisticsItem>().Show(enemyTeamPlayerList[i],false,i);
            }
        }

        ownTeamPlayerList = null;
        enemyTeamPlayerList = null;

        if (!m_IsShowedWinCondition)
        {
            m_IsShowedWinCondition = true;
            // Mission battles read condition ids from the mission config by MissionID. Every other
            // battle type reads them from the multi-PvP config by BattleSceneID.
            // m_ConditionTextList needs at least as many entries as there are ids. Only the slots
            // used get their parent turned on.
            if (Wars_Values.CombatData.battleType == (int)BATTLE_TYPE.Mission)
            {
                List<int> winConIdList = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, Wars_Values.CombatData.MissionID).WinConIDList;
                for (int i = 0; i < winConIdList.Count; i++)
                {
                    m_ConditionTextList[i].transform.parent.gameObject.SetActive(true);
                    WarsWinConditionCfg cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsWinConditionCfg>(CfgType.WarsWinCondition, winConIdList[i]);
                    m_ConditionTextList[i].text = Singleton<CommonFunc>.Instance.GetWinConditionStr(cfg);
                }
            }
            else
            {
                int BattleSceneID = Wars_Values.CombatData.BattleSceneID;
                List<int> winConIdList = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMultiPvpCfg>(CfgType.WarsMultiPvp, BattleSceneID).WinCondition;
                for (int i = 0; i < winConIdList.Count; i++)
                {
                    m_ConditionTextList[i].transform.parent.gameObject.SetActive(true);
                    WarsWinConditionCfg cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsWinConditionCfg>(CfgType.WarsWinCondition, winConIdList[i]);
                    m_ConditionTextList[i].text = Singleton<CommonFunc>.Instance.GetWinConditionStr(cfg);
                }
            }
        }

        // The capture-point detail is shown only when the scene has at least one capture point.
        if(Wars_SceneManage._ins.capturePointInfoList.Count != 0)
        {
            pointsDetail.SetActive(true);
        }else
        {
            pointsDetail.SetActive(false);
        }
    }
}
