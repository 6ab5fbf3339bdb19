/*
 * Drives the battle HUD for one occupy point: a progress bar, a tip text and two rows of team slot
 * images. Start subscribes to three server events, hides every slot and reads the capture and lose
 * times from the scene's capture point config. Each CPInfoUpdate sets the bar from the reported
 * hold time and, when a time flag is set, starts a coroutine that keeps moving the bar between
 * updates. Player battle info events claim one slot per seat ID, with the first event expected to
 * be the local player. Wreck events hide the FrontBg child of the slot that belongs to the sunk
 * seat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NorneDor;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/*
占领点UI组件
挂在OccupyPanel 预制体上
1、管理占领点UI显示
 */

public class OccupyPanel : MonoBehaviour
{
    public Slider m_OccupySlider;
    public Text m_TipsText;
    public Image[] m_OwnTeamImages;
    public Image[] m_OtherTeamImages;

    public Color Red;
    public Color Green;

    public Image Slider_Image;

    private float m_OccupyTime;
    /// <summary>
    /// These defaults hold until GetOccupyCfgData replaces them. The bar fills over m_CaptureTime
    /// seconds and drains over m_LoseTime seconds.
    /// </summary>
    private float m_CaptureTime = 60f;
    private float m_LoseTime = 30f;

    /// <summary>
    /// Seconds between bar updates in ContinueShow.
    /// </summary>
    private float MPerTime = 0.1f;
    /// <summary>
    /// The first player info event is treated as the local player. It fixes m_OwnTeamId and claims
    /// slot 0 of the own row.
    /// </summary>
    private bool m_IsFirstReceive = true;
    private int m_OwnTeamId;

    void Start()
    {
        AddDelegate();
        Reset();
        GetOccupyCfgData();
    }

    void GetOccupyCfgData()
    {
        var occupyCfgList = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsCapturePointCfg>(CfgType.WarsCapturePoint, Wars_Values.CombatData.BattleSceneID);
        if (occupyCfgList == null)
        {
            Debug.LogError("错误:在WarsCapturePointCfg中找不到ID为" + Wars_Values.CombatData.BattleSceneID + "的占领点配置信息");
            return;
        }
        // Only entry 0 of the scene's config list supplies the timings.
        m_CaptureTime = occupyCfgList[0].CaptureTime;
        m_LoseTime = occupyCfgList[0].LoseTime;
    }

    void AddDelegate()
    {
        EventClass.AddListener(SToCEventCode.BattlePlayerStatusInfo, _receivePlayerBattleInfo);
        EventClass.AddListener(SToCEventCode.Wreck, _receiveWreck);
        EventClass.AddListener(SToCEventCode.CPInfoUpdate, _receiveCPInfoUpdate);

    }

    void RemoveDelegate()
    {
        EventClass.RemoveListener(SToCEventCode.BattlePlayerStatusInfo, _receivePlayerBattleInfo);
        EventClass.RemoveListener(SToCEventCode.Wreck, _receiveWreck);
        EventClass.RemoveListener(SToCEventCode.CPInfoUpdate, _receiveCPInfoUpdate);


    }

    void OnDestroy()
    {
        // Unsubscribing and stopping coroutines keeps events and ContinueShow from touching this
        // object once it is destroyed.
        RemoveDelegate();
        StopAllCoroutines();

    }

    #region 占领历程
    // 初始重置阶段
    void Reset()
    {
        for (int i = 0; i < m_OwnTeamImages.Length; i++)
        {
            m_OwnTeamImages[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < m_OtherTeamImages.Length; i++)
        {
            m_OtherTeamImages[i].gameObject.SetActive(false);
        }
    }

    void _receiveCPInfoUpdate(SessionData sd)
    {
        DebugHandler.Log("OccupySlider._receiveCPInfoUpdate");


        ////-->如果占领点有人占领. 显示占领时间
        if (Wars_Values.p_data.occupyPvpInfo.holdTeam != -1)
        {
            UpdateShow(Wars_Values.p_data.occupyPvpInfo.holdTime);
        }
        else
        {
            Slider_Image.fillAmount = 0;
            m_TipsText.text = string.Empty;
        }

        // Any running ContinueShow is stopped first, so only one coroutine moves the bar. A
        // timeFlag of 1 counts up, any other non-zero value counts down, and 0 leaves the bar at
        // the reported value.
        StopAllCoroutines();
        if (Wars_Values.p_data.occupyPvpInfo.timeFlag != 0)
        {
            StartCoroutine(ContinueShow(Wars_Values.p_data.occupyPvpInfo.holdTime, 1 == Wars_Values.p_data.occupyPvpInfo.timeFlag));
        }
    }

    void UpdateShow(float occupyTime)
    {
        m_OccupyTime = occupyTime;

        // The bar and text change only while a team holds the point and status is 0. Otherwise
        // only m_OccupyTime is stored.
        bool isOccupy = Wars_Values.p_data.occupyPvpInfo.holdTeam != -1 && 0 == Wars_Values.p_data.occupyPvpInfo.status;
        if (!isOccupy)
        {
            return;
        }

        ////-->读取本玩家阵营
        int ownTeamId = ReceiveDataHandler.battleStartInfoDic[Wars_Values.CombatData.battleID].psInfoList.Find(t => t.playerID == Wars_Values.p_data.id).team;

        // For example, 45 seconds held against a 60 second capture time fills 0.75.
        Slider_Image.fillAmount = m_OccupyTime / m_CaptureTime;

        // The tip string and its colour differ depending on whether the local team or another team
        // holds the point.
        string did = ownTeamId == Wars_Values.p_data.occupyPvpInfo.holdTeam ? Wars_Values.stringsDic[693] : Wars_Values.stringsDic[694];
        m_TipsText.text = did;

        if (ownTeamId == Wars_Values.p_data.occupyPvpInfo.holdTeam) // 占领区
        {
            m_TipsText.color = Green;
        }
        else   //非占领区
        {
            m_TipsText.color = Red;
        }
    }

    IEnumerator ContinueShow(float occupyTime, bool isAdd)
    {
        // Elapsed time is measured with realtimeSinceStartup from the coroutine's start, so
        // Time.timeScale does not affect it.
        float m_BeginTime = Time.realtimeSinceStartup;
        while (true)
        {
            yield return new WaitForSeconds(MPerTime);

            float addTime = Time.realtimeSinceStartup - m_BeginTime;
            // Counting down runs m_CaptureTime / m_LoseTime times faster than counting up. With 60
            // and 30, a bar at 60 seconds drops 2 seconds per real second and empties in 30
            // seconds.
            m_OccupyTime = occupyTime + addTime * (isAdd ? 1.0f : -m_CaptureTime / m_LoseTime);

            int ownTeamId = ReceiveDataHandler.battleStartInfoDic[Wars_Values.CombatData.battleID].psInfoList.Find(t => t.playerID == Wars_Values.p_data.id).team;

            // The sound plays on the tick where progress crosses about 75% from below. The check
            // reads the old fillAmount before it is updated further down.
            if (Slider_Image.fillAmount < Mathf.Abs(0.7499f)
                    && m_OccupyTime / m_CaptureTime >= Mathf.Abs(0.7499f))
            {
                if (ownTeamId == Wars_Values.p_data.occupyPvpInfo.holdTeam)
                {
                    SourceManager2.ins.PlayAudioSound("Sound_of_we_will_win");
                }
                else
                {
                    SourceManager2.ins.PlayAudioSound("Sound_of_enemy_will_win");
                }

            }

            Slider_Image.fillAmount = m_OccupyTime / m_CaptureTime;
        }
    }
    #endregion

    #region 人员阵亡
    void _receiveWreck(SessionData sd)
    {
        MsgClass.Ans_Wreck ans = sd.getData(typeof(MsgClass.Ans_Wreck)) as MsgClass.Ans_Wreck;
        // Searches the own row first and stops at the first slot whose attached seat ID matches.
        // The other row is searched only when no own slot matched.
        for (int i = 0; i < m_OwnTeamImages.Length; ++i)
        {
            bool isSuccess = true;
            // isSuccess turns false when no seat ID has been attached to the slot yet.
            int seatID = UIContext.Get<int>(m_OwnTeamImages[i].gameObject, ref isSuccess);
            if (isSuccess && seatID == ans.wreckSeatID)
            {
                UpdateShipSunk(true, i);
                return;
            }
        }

        for (int i = 0; i < m_OtherTeamImages.Length; ++i)
        {
            bool isSuccess = true;
            int seatID = UIContext.Get<int>(m_OtherTeamImages[i].gameObject, ref isSuccess);
            if (isSuccess && seatID == ans.wreckSeatID)
            {
                UpdateShipSunk(false, i);
                break;
            }
        }
    }

    void UpdateShipSunk(bool isOwnTeam, int index)
    {
        ((isOwnTeam ? m_OwnTeamImages : m_OtherTeamImages)[index]).transform.FindChild("FrontBg").gameObject.SetActive(false);
    }
    #endregion
    #region 游轮状态(封锁/1s/位置)

    void _receivePlayerBattleInfo(SessionData sd)
    {
        DebugHandler.Log("OccupyPanel._receivePlayerBattleInfo");
        MsgClass.Ans_PlayerBattleInfo bpInfo = sd.getData<MsgClass.Ans_PlayerBattleInfo>();

        GamePlayUtility.BitFlagObject playerStatus = new GamePlayUtility.BitFlagObject(bpInfo.status);
        bool IsOnWreck = playerStatus.GetBitStatus((int)PlayerStatus.IsOnWreck);

        // If the first event is not for the local player, it is logged and dropped.
        // m_IsFirstReceive is still cleared, so later events go to the else branch.
        if (m_IsFirstReceive)
        {
            m_IsFirstReceive = false;
            if (sd.getData<MsgClass.Ans_PlayerBattleInfo>().playerID != Wars_Values.p_data.id)
            {
                DebugHandler.LogError("错误:首个推送的战斗准备信息不是本玩家!");
                return;
            }
            m_OwnTeamId = bpInfo.team;
            m_OwnTeamImages[0].gameObject.SetActive(true);
            // Attaching the seat ID here is what GetIndexInGroup and _receiveWreck later match on.
            UIContext.Attach(m_OwnTeamImages[0].gameObject, bpInfo.seatID);
            if (IsOnWreck)
            {
                UpdateShipSunk(true, 0);
                if (UIManager.ins.GetCompByName<BattleSettingPanel>("BattleSettingPanel") != null)
                {
                    UIManager.ins.GetCompByName<BattleSettingPanel>("BattleSettingPanel")._receiveWreck();
                }
            }
            UIManager.ins.GetCompByName<ArmorSystem>("ArmorSystem").RefreshAromr();
        }
        else
        {
            // Other players are sorted into rows by comparing their team with the local team saved
            // from the first event.
            bool isOwnTeam = (m_OwnTeamId == bpInfo.team);
            if (isOwnTeam)
            {
                int OwnIndex = GetIndexInGroup(ref m_OwnTeamImages, bpInfo.seatID);
                m_OwnTeamImages[OwnIndex].gameObject.SetActive(true);
                UIContext.Attach(m_OwnTeamImages[OwnIndex].gameObject, bpInfo.seatID);
                if (IsOnWreck)
                {
                    UpdateShipSunk(true, OwnIndex);
                }
            }
            else
            {
                int OtherIndex = GetIndexInGroup(ref m_OtherTeamImages, bpInfo.seatID);
                m_OtherTeamImages[OtherIndex].gameObject.SetActive(true);
                UIContext.Attach(m_OtherTeamImages[OtherIndex].gameObject, bpInfo.seatID);
                if (IsOnWreck)
                {
                    UpdateShipSunk(false, OtherIndex);
                }
            }
        }
    }

    /// <summary>
    /// Returns the slot that already holds this seat ID. Failing that, it returns the first slot
    /// with no seat attached, and failing that, -1000 after logging an error.
    /// </summary>
    int GetIndexInGroup(ref Image[] teamImages, int beFindSeatID)
    {
        for (int i = 0; i < teamImages.Length; ++i)
        {
            bool isSuccess = true;
            int foundSeatID = UIContext.Get<int>(teamImages[i].gameObject, ref isSuccess);
            if (isSuccess && foundSeatID == beFindSeatID)
            {
                return i;
            }
        }

        //找出一个新的位置
        int newIndex = -1000;
        for (int i = 0; i < teamImages.Length; ++i)
        {
            bool isSuccess = true;
            UIContext.Get<int>(teamImages[i].gameObject, ref isSuccess);
            if (!isSuccess)
            {
                newIndex = i;
                break;
            }
        }

        if (newIndex == -1000)
        {
            Debug.LogError("错误:在TeamImages的Length不够");
        }
        return newIndex;
    }

    int FindNewIndexInTeam(ref Image[] teamImages)
    {
        int newIndex = -1;
        for (int i = 0; i < teamImages.Length; ++i)
        {
            bool isSuccess = true;
            int foundSeatID = UIContext.Get<int>(teamImages[i].gameObject, ref isSuccess);

            if (!isSuccess)
            {
                newIndex = i;
                break;
            }
        }
        return newIndex;
    }
    #endregion
}
