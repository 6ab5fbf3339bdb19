/*
 * Shows both team scores in a PvP battle and plays an announcement when a team nears the goal
 * score. Awake subscribes to team-score answers. When battleType is 3 it also requests a refresh
 * and reads the goal from the first configured win condition whose ConditionType is 3. Each answer
 * updates the two score labels and compares the lead before and after against the goal.
 * ShowScoreAndTimeBg toggles the backgrounds and moves the remaining-time widget.
 */
using System.Collections.Generic;
using NorneDor;
using UnityEngine;
using UnityEngine.UI;

public class PvpScorePanel : BaseUIClass
{
    public Text m_SelfTeamScoreText;
    public Text m_OtherTeamScoreText;
    public Text m_GoalText;

    /// <summary>
    /// Key into Wars_Values.stringsDic for the text placed before the goal value.
    /// </summary>
    private const int _conditionMsg = 2169;
    public GameObject TimeBg;
    public GameObject ScoreBg;
    public GameObject Score;

    
    /// <summary>
    /// Stays 0 when the battle type is not 3, when no matching condition exists or when Param0 does
    /// not parse.
    /// </summary>
    private int _goalScore = 0;
    void Awake()
    {
        // The listener is added for every battle type and removed in OnDestroy.
        EventClass.AddListener(SToCEventCode.Ans_RefreshTeamScore,_receiveRefreshTeamScore);

        if (Wars_Values.CombatData.battleType == 3)
        {
            MsgClass.Req_RefreshTeamScore req = new MsgClass.Req_RefreshTeamScore();
            NetManager.Send(req, CToSEventCode.Req_RefreshTeamScore);
            List<int> conditionList = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<WarsMultiPvpCfg>(CfgType.WarsMultiPvp,Wars_Values.CombatData.BattleSceneID).WinCondition;

            WarsWinConditionCfg tempWinCondition = null;
            //找出重生模式中的积分要求
            for (int i = 0; i < conditionList.Count; i++)
            {
                var condition = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<WarsWinConditionCfg>(CfgType.WarsWinCondition, conditionList[i]);
                if (condition.ConditionType == 3)
                {
                    tempWinCondition = condition;
                    break;
                }
            }
            // Returns early with the goal left at 0; the listener and refresh request are already
            // in place.
            if (tempWinCondition == null)
            {
                Debug.LogError("错误:重生模式PVP ID为" + Wars_Values.CombatData.BattleSceneID + "找不到目标积分配置");
                return;
            }

            if (Wars_Values.stringsDic.ContainsKey(_conditionMsg))
            {
                // The goal label joins the looked-up text and the raw Param0 string.
                m_GoalText.text = Wars_Values.stringsDic[_conditionMsg] + tempWinCondition.Param0;
            }

            int.TryParse(tempWinCondition.Param0,out _goalScore);

        }
    }

    void OnDestroy()
    {
        EventClass.RemoveListener(SToCEventCode.Ans_RefreshTeamScore,_receiveRefreshTeamScore);
    }

    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
    private void _receiveRefreshTeamScore(SessionData data)
    {
        DebugHandler.Log("2418 PvpScorePanel._receiveRefreshTeamScore");


        MsgClass.Ans_RefreshTeamScore ans = data.getData<MsgClass.Ans_RefreshTeamScore>();
        // Our team id comes from the start info of the current battle; every entry with another id
        // counts as the other team.
        int selfTeamID = ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].teamID;
        if (ans.battleTeamInfo.Count > 2)
        {
            DebugHandler.LogError("错误:2418 PvpScorePanel._receiveRefreshTeamScore pvp积分推送的队伍组数大于2");
            return;
        }
       

        // The earlier scores are read back from the labels, so both must already hold integer
        // text; int.Parse throws otherwise.
        int  selfScore = int.Parse(m_SelfTeamScoreText.text);
        int otherScore = int.Parse(m_OtherTeamScoreText.text);

        System.Nullable<bool> lastIsSelfWin = null;//积分在临界点：true or false
        // The earlier leader is recorded only when the higher score was within 200 of the goal,
        // otherwise it stays null. A tie counts as not winning.
        if (_goalScore - Mathf.Max(selfScore,otherScore) <= 200)
        {
            lastIsSelfWin = selfScore > otherScore ? true:false;
        }

        for (int i = 0; i < ans.battleTeamInfo.Count; i++)
        {
            if (ans.battleTeamInfo[i].battleTeamID == selfTeamID)
            {
                selfScore = ans.battleTeamInfo[i].battleScore;
                m_SelfTeamScoreText.text = ans.battleTeamInfo[i].battleScore.ToString();
            }
            else
            {
                otherScore = ans.battleTeamInfo[i].battleScore;
               m_OtherTeamScoreText.text = ans.battleTeamInfo[i].battleScore.ToString();
            }

        }

        bool curIsSelfWin = selfScore > otherScore ? true : false;//积分临界点播报你要赢了
        
        // An announcement plays when the higher score first comes within 200 of the goal, or when
        // the leader changes inside that zone. Example with goal 1000: 700 to 600 (no record)
        // becoming 850 to 600 plays the win sound. Then 850 to 800 becoming 850 to 900 flips the
        // leader and plays the enemy sound.
        if (_goalScore - Mathf.Max(selfScore, otherScore) <= 200
            && lastIsSelfWin == null)
        {
            if (curIsSelfWin)
            {
                SourceManager2.ins.PlayAudioSound("Sound_of_we_will_win");
                //进入临界点
            }
            else
            {
                SourceManager2.ins.PlayAudioSound("Sound_of_enemy_will_win");

            }
        }
        else if (_goalScore - Mathf.Max(selfScore, otherScore) <= 200
            && lastIsSelfWin != null)
        {
            
            if(lastIsSelfWin.Value != selfScore > otherScore
                ||lastIsSelfWin == null)
            {
                if (curIsSelfWin)
                {
                    SourceManager2.ins.PlayAudioSound("Sound_of_we_will_win");
                    //进入临界点
                }
                else
                {
                    SourceManager2.ins.PlayAudioSound("Sound_of_enemy_will_win");

                }
           }
        }
    }

    public void ShowScoreAndTimeBg(int type)
    {
        // The widget is looked up before the switch, so a type other than 1 to 3 still needs it
        // but changes nothing.
        RectTransform timeRectTransform = UIManager.ins.GetCompByName<BattleRemainTime>("BattleRemainTime").GetComponent<RectTransform>();
        switch (type)
        {
            // Type 1 shows only the time background, type 2 adds the score background, type 3 also
            // shows the score and moves the time widget up to y -26.
            case 1: TimeBg.SetActive(true);
                ScoreBg.SetActive(false);
                Score.SetActive(false);
                timeRectTransform.anchoredPosition = new Vector2(22f,-44f);
                break;
            case 2:
                TimeBg.SetActive(true);
                ScoreBg.SetActive(true);
                Score.SetActive(false);
                timeRectTransform.anchoredPosition = new Vector2(22f, -44f);
                break;
            case 3:
                TimeBg.SetActive(true);
                ScoreBg.SetActive(true);
                Score.SetActive(true);
                timeRectTransform.anchoredPosition = new Vector2(22f, -26f);
                break;
        }
    }
}
