/*
 * Panel for choosing a battle mode. Start wires the button handlers through UGUIListener and
 * OnDestroy clears them. SetVisible(true) activates the panel, fills the gold and silver texts
 * from Wars_Values.p_data and toggles the first-win reward marker. The mission and PVP buttons
 * first scan the WarsBattle config for an entry of their mode. If one exists, they hide this
 * panel, record an analytics event, tell BattleStartPanel the mode and show it; otherwise they
 * show message 2156.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using NorneDor;

/// <summary>
/// 选择战斗类型的面板(副本、pvp、pve等)
/// </summary>
public class BattleModeSelectPanel : BaseUIClass
{
    public GameObject m_ReturnBtn;
    public GameObject m_MissionBtn;
    public GameObject m_PvpBtn;
    public Text m_GoldValue;
    public Text m_SilverValue;
    public GameObject FirstReward;
    public GameObject m_FastGoldBtn;
    public GameObject m_FastSilverBtn;

    void Start()
    {
        AddDelegate();
    }
    void AddDelegate()
    {
        // Return uses the no-sound event and plays "Click2" itself. Mission and PVP handlers are
        // added with +=, while the fast-buy handlers replace whatever was assigned.
        UGUIListener.Get(m_ReturnBtn).onClickNoSound = OnClickReturnBtn;
        UGUIListener.Get(m_MissionBtn).onClick += OnClickMissionBtn;
        UGUIListener.Get(m_PvpBtn).onClick += OnClickPvpBtn;
        UGUIListener.Get(m_FastGoldBtn).onClick = OnClickFastGoldBtn;
        UGUIListener.Get(m_FastSilverBtn).onClick = OnClickFastSilverBtn;
    }
    void RemoveDelegate()
    {
        // Assigning null clears every subscriber on these listener events, not only the handlers
        // this panel added.
        UGUIListener.Get(m_ReturnBtn).onClickNoSound = null;
        UGUIListener.Get(m_MissionBtn).onClick = null; ;
        UGUIListener.Get(m_PvpBtn).onClick = null;
        UGUIListener.Get(m_FastGoldBtn).onClick = null;
        UGUIListener.Get(m_FastSilverBtn).onClick = null;
    }
    void OnDestroy()
    {
        RemoveDelegate();
    }
    public override void SetVisible(bool isVisible)
    {
        // Currency and the reward marker are re-read on every show, so they reflect the player
        // data at that moment.
        if (isVisible)
        {
            this.gameObject.SetActive(true);
            Init();
            SetFirstRewardObjVisable();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    #region 初始化
    void Init()
    {
        m_GoldValue.text = Wars_Values.p_data.p_moneyG.ToString();
        m_SilverValue.text = Wars_Values.p_data.p_moneyN.ToString();

    }
    // 是否在首胜奖励的界面显示 model  就只显示当天第一次
    private void SetFirstRewardObjVisable()
    {
        bool isShow = false;
        // The marker can only appear at level 7 or above. A lastWinTime of zero or less counts as
        // no recorded win, so the marker is shown.
        if (Wars_Values.p_data.p_level >= 7)
        {
            if (Wars_Values.p_data.lastWinTime <= 0)
            {
                Debug.Log("Wars_Values.p_data.lastWinTime=" + Wars_Values.p_data.lastWinTime + "isShow:" + isShow);
                isShow = true;
            }
            else
            {
                // Both stamps go through the same conversion and are compared by calendar date
                // only. A win earlier on the same date as server time hides the marker, while a
                // win on any earlier date shows it.
                System.DateTime lastWinDate = GamePlayUtility.UnixTimeStampToSpecificDateTime(Wars_Values.p_data.lastWinTime);
                System.DateTime nowTime = GamePlayUtility.UnixTimeStampToSpecificDateTime(TimeSystem.Instance.GetServerTime());
                if (lastWinDate.Date == nowTime.Date) // 同一天
                {
                    isShow = false;
                }
                else
                {
                    isShow = true;
                }
            }
        }

        if(isShow)
        {
            FirstReward.SetActive(true);
        }
        else
        {
            FirstReward.SetActive(false);
        }
    }
    #endregion

    // 战斗选择类型
    public class BattleMapInfo
    {
        public BattleMode type; //战斗类型 副本、pvp等
        public int missionIdOrPvpBattleType;  //星图id 或者 pvp战斗类型 （1 为 AI战  ）
        public int nationID; //战斗类型为 pvp时候 有个国家
        public bool isFromGather;   //是否是从集结界面跳转过来
        /// <summary>
        /// Display texts and icon path default to empty strings rather than null.
        /// </summary>
        public string name = string.Empty;
        public string desc = string.Empty;
        public string iconPath = string.Empty;
    }

    #region 响应方法
    void OnClickReturnBtn(GameObject obj)
    {
        // The panel hides itself before the main menu panel is shown.
        SetVisible(false);
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").SetVisible(true);
        SourceManager2.ins.PlayAudioSound("Click2");
    }
    void OnClickMissionBtn(GameObject obj)
    {
        // 如果配置中没有副本战斗，则进不了对战
        Dictionary<int, NorneDor.WarsBattleCfg> dic = CfgMgr.Instance.GetUniqueDic<NorneDor.WarsBattleCfg>(CfgType.WarsBattle);
        bool isExistBattle = false;

        // Stops at the first config entry whose GameType is Mission. An empty dictionary leaves
        // the flag false and leads to message 2156.
        foreach (KeyValuePair<int, NorneDor.WarsBattleCfg> kv in dic)
        {
            if(kv.Value.GameType == BattleMode.Mission)
            {
                isExistBattle = true;
                break;
            }
        }
        dic = null;

        if(isExistBattle)
        {
            this.SetVisible(false);

            // 星图分析统计
            GameAnalysticsHandler._ins.SetEventBattleModeSelect(GameAnalysticsHandler.BattleModeEnum.Mission);

            // The battle mode is handed to BattleStartPanel before that panel is made visible.
            UIManager.ins.GetCompByName<BattleStartPanel>("BattleStartPanel").SetWhichBattle(BattleMode.Mission);
            UIManager.ins.SetUIVisible<BattleStartPanel>("BattleStartPanel", true);
        }
        else
        {
            MessageBox.Show(new MessageBoxInfo { contentStrId = 2156});
        }
    }

    void OnClickPvpBtn(GameObject obj)
    {
        // 如果配置中没有多人战斗，则进不了对战
        Dictionary<int, NorneDor.WarsBattleCfg> dic = CfgMgr.Instance.GetUniqueDic<NorneDor.WarsBattleCfg>(CfgType.WarsBattle);
        bool isExistBattle = false;

        // Same scan as the mission button, but matching BattleMode.PVP; the failure message uses
        // the same string id.
        foreach (KeyValuePair<int, NorneDor.WarsBattleCfg> kv in dic)
        {
            if (kv.Value.GameType == BattleMode.PVP)
            {
                isExistBattle = true;
                break;
            }
        }
        dic = null;


        if(isExistBattle)
        {
            this.SetVisible(false);

            // 星图分析统计
            GameAnalysticsHandler._ins.SetEventBattleModeSelect(GameAnalysticsHandler.BattleModeEnum.PVP);

            UIManager.ins.GetCompByName<BattleStartPanel>("BattleStartPanel").SetWhichBattle(BattleMode.PVP);
            UIManager.ins.SetUIVisible<BattleStartPanel>("BattleStartPanel", true);
        }
        else
        {
            MessageBox.Show(new MessageBoxInfo { contentStrId = 2156});
        }
    }

    // 特惠金币
    void OnClickFastGoldBtn(GameObject obj)
    {
		// Passes this panel and false to the store's fast gold purchase.
		UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").FastBuyGold(this, false);
    }

    void OnClickFastSilverBtn(GameObject obj)
    {
    }
    #endregion
}
