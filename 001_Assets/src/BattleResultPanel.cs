/*
 * Shows the result screen for one finished battle at a time, taken from the front of
 * ReceiveDataHandler.battleResultQueue. Showing the panel runs Init, which peeks at the queued
 * result and fills the main tab through InitShow: win or loss, battle name, MVP badge, damage
 * digits, stat icons, rewards and part tips. Init then schedules the level-up check and only after
 * that dequeues the result. The player's own start record and settlement record are found by
 * player ID and then by seat ID, and are kept in fields that the tab handlers and the delayed
 * level-up check read later. Three top buttons switch between the main, detail and officer tabs;
 * the detail and officer tabs build their rows on the first visit and reuse them until the next
 * Init. The return button either loads the next queued result or opens the main menu.
 */
using MsgClass;
using NorneDor;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

    public class BattleResultPanel : BaseUIClass
    {
        public GameObject m_DetailBtn;
        public GameObject m_DetailUIObj;
    
        public GameObject m_ReturnBtn;
        public GameObject m_SuccessObj;
        public GameObject m_SuccessTexObj;
        public GameObject m_FailObj;
        public Text m_RoleLevelText;
        public Text m_NationLevelText;
        public RectTransform m_PartDevelopTipsTrans;
        public GameObject m_PartDevelopTipsBK;
        public RectTransform m_PartInstallTipsTrans;
        public GameObject m_PartInstallTipsBK;
    
        public GameObject m_ComonUIObj;
        public Image m_ExpSlider;
        [SerializeField] GameObject m_ExpAddObj;
        [SerializeField] Text m_ExpCurValueText;
        [SerializeField] Text m_ExpAddValueText;
        public GameObject m_MainBtn;
        public GameObject m_MainUIObj;
        public Text m_PlayerNameText;
        public Text m_ShipClassText;
        public Image[] m_ShipTypesImageList;
        public Image m_ShipTypeImage;
        public Text m_BattleNameText;
        [SerializeField] Image m_MainMvpImage;
        [SerializeField] Image[] m_MvpImages;
        public Image[] m_DamageNumImages;
        public Image[] m_NumImages;
        [SerializeField] GameObject m_ShowQuanChangObj;
        [SerializeField] Transform[] m_ExpressionTrans;
        [SerializeField] Image[] m_ExpressionTypeImages;
        public Transform m_RewardGridTrans;
        public GameObject m_RewardItemPrefab;
     
        public GameObject m_ShipManBtn;
  
        public GameObject m_ShipManUIObj;
        public GameObject m_ShipMansObj;
        public Transform m_ShipManGridTrans;
        public GameObject m_ResultOfficerItemPrefab;
        public Text m_NationNameText;
        public Text m_NationYearText;
        public BattleLvUpPanel LvUpPanel;
        public Text m_OfficerAddExpValue;
        public Text m_OfficerAddSkillValue;

        /// <summary>
        /// Text colour of the two top tabs that are not selected; SetTopBtnColor gives the selected
        /// tab MColorSelect (white).
        /// </summary>
        readonly Color MColorNormal = new Color(0.545f, 0.5765f, 0.592f);
        readonly Color MColorSelect = new Color(1, 1, 1);

        public GameObject m_ResultMemPrefab;
        /// <summary>
        /// The queued result now on screen. ShowResultMems reads it later to build the detail rows,
        /// so it must stay set between Init and any tab click.
        /// </summary>
        private ReceiveDataHandler.BattleStartResultInfo m_CurBattleInfo;
        /// <summary>
        /// This player's own entry in the battle-start list, found by matching
        /// Wars_Values.p_data.id. Its seatID links it to the settlement record, and its officer
        /// list resolves officer IDs in OnClickShipManBtn.
        /// </summary>
        private Ans_PlayerBattleInfo m_CurPlayerStartBattleInfo;
        /// <summary>
        /// This player's settlement record, found by seat ID. The exp, reward, officer and level-up
        /// code all read from it.
        /// </summary>
        private PlayerBattleSettle m_CurPlayerBattleReslut;
        /// <summary>
        /// Seat with the highest damage in PvP. It stays -1 when no seat dealt more than zero
        /// damage, so no damage star is shown then.
        /// </summary>
        private int m_MaxDamageSeatID = -1;
        private bool m_IsWin;

        public Transform m_GridTrans;

        /// <summary>
        /// Set once the detail rows are built for the current result. InitData clears it so that
        /// the next result builds its own rows.
        /// </summary>
        private bool m_IsShowDetailsBefore;

        /// <summary>
        /// Handlers are bound once for the lifetime of the object and unbound in OnDestroy, so
        /// SetVisible can toggle the panel repeatedly without adding handlers again.
        /// </summary>
        private void Awake()
        {
            AddDelegate();
        }

        private void Start()
        {

        }

        #region 进入/退出战斗结算面板  
        /// <summary>
        /// On show, the panel fills from the queued result; a result must be queued, because Init
        /// peeks at the queue without checking. The battle dictionaries and chat list on
        /// Wars_Values.p_data are then cleared. On hide, the panel asks LvLimitPanel to run its
        /// guide check.
        /// </summary>
        public override void   SetVisible(bool isVisible)
        {
            if (isVisible)
            {
                gameObject.SetActive(true);
                Init();
                Wars_Values.p_data.BattleInfoDic.Clear();
                Wars_Values.p_data.ansChatsForBattle.Clear();
                Wars_Values.p_data.occupyPvpInfoDic.Clear();
                Wars_Values.p_data.lastOccupyPvpInfoDic.Clear();
                Wars_Values.p_data.curReplenishmentInfoDic.Clear();
            }
            else
            {
                gameObject.SetActive(false);
                UIManager.ins.GetCompByName<LvLimitPanel>("LvLimitPanel").CheckGuide();
            }
        }
        #endregion
        /// <summary>
        /// Order matters here. InitShow works on the peeked item while it is still at the front of
        /// the queue, and the dequeue comes last. Clearing the officer grid forces
        /// OnClickShipManBtn to rebuild it for this result, because that method only builds rows
        /// when the grid is empty.
        /// </summary>
        private void Init()
        {
            InitData();
            CommonFunc.Instance.DestroyAllChild(m_ShipManGridTrans);
            ReceiveDataHandler.BattleStartResultInfo resultInfo = ReceiveDataHandler.battleResultQueue.Peek() as ReceiveDataHandler.BattleStartResultInfo;
            InitShow(resultInfo);
            // Unity's Invoke calls the method by name after 2.25 seconds, letting the result
            // screen settle before a level-up popup appears. The method relies on
            // m_CurPlayerBattleReslut, which InitShow has just set.
            Invoke("DealPlayerLevelChangeEvent", 2.25f);
            ReceiveDataHandler.battleResultQueue.Dequeue();
        }

        private void InitData()
        {
            m_IsShowDetailsBefore = false;
        }

        /// <summary>
        /// The popup appears only when the stored pre-battle level is non-zero and lower than the
        /// settled level. For example, old 12 and new 13 shows the popup for level 13, while an old
        /// level of 0 shows nothing.
        /// </summary>
        private void DealPlayerLevelChangeEvent()
        {
            int curPlayerLevel = m_CurPlayerBattleReslut.settleInfo.playerLevel;
            if (Wars_Values.p_data.playerOldLevel < curPlayerLevel && Wars_Values.p_data.playerOldLevel != 0)
            {
                LvUpPanel.ShowLvUpPanel(curPlayerLevel);
            }
        }

        /// <summary>
        /// The settlement record is looked up by this player's seat ID. A result that has no start
        /// or settle entry for the player would leave the lookups null.
        /// </summary>
        private void InitShow(ReceiveDataHandler.BattleStartResultInfo firstInfo)
        {

            SetTopBtnColor(m_MainBtn);
            m_CurBattleInfo = firstInfo;
            // The details tab is hidden for results flagged isAdvancedExit.
            m_DetailBtn.SetActive(!firstInfo.isAdvancedExit);

            m_CurPlayerStartBattleInfo = firstInfo.psStartInfo.psInfoList.Find(t => t.playerID == Wars_Values.p_data.id);
            int curseatID = m_CurPlayerStartBattleInfo.seatID;
            m_CurPlayerBattleReslut = firstInfo.psOverInfo.playerBattleSettle.Find(t => t.seatID == curseatID);
            // A win is decided only by comparing this player's team with the winTeam sent in the
            // result.
            m_IsWin = m_CurPlayerStartBattleInfo.team == firstInfo.psOverInfo.winTeam;

            m_SuccessObj.SetActive(m_IsWin);
            m_SuccessTexObj.SetActive(m_IsWin);
            m_FailObj.SetActive(!m_IsWin);
            m_PlayerNameText.text = CommonFunc.Instance.GetShortName(m_CurPlayerStartBattleInfo.playerName);
            m_ShipClassText.text = CommonFunc.Instance.GetShortName(firstInfo.psStartInfo.shipClassName);

            int typeIndex = (int)Wars_Values.ShipInfo(m_CurPlayerStartBattleInfo.shipInfo.shipClass).type;
            // Ship type values start at 1, so type 1 uses the first sprite in
            // m_ShipTypesImageList.
            m_ShipTypeImage.sprite = m_ShipTypesImageList[typeIndex - 1].sprite;
            // Battle type 1 takes its name from the mission config by missionID. Types 2, 3 and 4
            // take it from the PvP battle config keyed by the battle type.
            if (1 == Wars_Values.CombatData.battleType)
            {
                m_BattleNameText.text = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, firstInfo.psStartInfo.missionID)
                    .Name;
            }
            else if (3 == Wars_Values.CombatData.battleType)
            {
                m_BattleNameText.text = Singleton<CommonFunc>.Instance.GetPvpWarsBattleCfg(Wars_Values.CombatData.battleType).Name;
            }
            else if (2 == Wars_Values.CombatData.battleType)
            {
                m_BattleNameText.text = Singleton<CommonFunc>.Instance.GetPvpWarsBattleCfg(Wars_Values.CombatData.battleType).Name;
            }
            else if (4 == Wars_Values.CombatData.battleType)
            {
                m_BattleNameText.text = Singleton<CommonFunc>.Instance.GetPvpWarsBattleCfg(Wars_Values.CombatData.battleType).Name;
            }
            else
            {
                // An unknown battle type logs and stops here. The MVP, exp, damage, stat icons and
                // rewards below are then left as the previous result set them.
                DebugHandler.LogError("错误:没有该种战斗或该种战斗模式暂未开放!");
                return;
            }

            if (1 == Wars_Values.CombatData.battleType)
            {
                m_MainMvpImage.gameObject.SetActive(false);
            }
            else
            {
                // The MVP badge uses sprite 0 on a win and sprite 1 on a loss; type 1 battles
                // never show it.
                if (m_CurPlayerBattleReslut.isMvp)
                {//是MVP显示MVP
                    m_MainMvpImage.gameObject.SetActive(true);
                    m_MainMvpImage.sprite = m_MvpImages[m_IsWin ? 0 : 1].sprite;
                }
                else
                {//不是MVP不显示
                    m_MainMvpImage.gameObject.SetActive(false);
                }
            }

            ShowRoleExp();

            ShowCauseDamage(m_CurPlayerBattleReslut.battleInfo.damageToken);

            if (1 == Wars_Values.CombatData.battleType)//pve无伤害之星
            {
                m_ShowQuanChangObj.SetActive(false);
            }
            else//pvp显示伤害之星
            {
                // The damage star appears only when this player's seat holds the highest damage.
                // Ties go to the earlier entry in the settle list.
                m_MaxDamageSeatID = FindMaxDamageSeatID(firstInfo.psOverInfo.playerBattleSettle);
                m_ShowQuanChangObj.SetActive(curseatID == m_MaxDamageSeatID);
            }

            // 表情
            int showIndex = 0;
            // All slots are hidden first. Only stats above zero are then packed into the slots
            // from the left, in the order sunk, hits, fires, floods. For example, sunk 0, hits 5
            // and fires 2 fill slot 0 with hits and slot 1 with fires. There must be at least as
            // many slots as non-zero stats.
            for (int i = 0; i < m_ExpressionTrans.Length; i++) m_ExpressionTrans[i].gameObject.SetActive(false);

            if (m_CurPlayerBattleReslut.battleInfo.shipSunk > 0)
            {
                ShowExpression(showIndex, 0, m_CurPlayerBattleReslut.battleInfo.shipSunk);
                showIndex++;
            }
            if (m_CurPlayerBattleReslut.battleInfo.hits > 0)
            {
                ShowExpression(showIndex, 1, m_CurPlayerBattleReslut.battleInfo.hits);
                showIndex++;
            }
            if (m_CurPlayerBattleReslut.battleInfo.enemyFireCount > 0)
            {
                ShowExpression(showIndex, 2, m_CurPlayerBattleReslut.battleInfo.enemyFireCount);
                showIndex++;
            }
            if (m_CurPlayerBattleReslut.battleInfo.enemyWaterCount > 0)
            {
                ShowExpression(showIndex, 3, m_CurPlayerBattleReslut.battleInfo.enemyWaterCount);
                showIndex++;
            }

            // Old reward items are removed so that a second result shown through the return button
            // does not stack rewards. Items are appended in the order silver, medal, the two part
            // exp kinds, then drops.
            CommonFunc.Instance.DestroyAllChild(m_RewardGridTrans);
            // 战斗奖励
            if (m_CurPlayerBattleReslut.settleInfo.chgNormalMoney > 0)//银币
            {
                ShowRewardItem(GoodsType.NORMAL_MONEY, MoneyCfgID.Silver, m_CurPlayerBattleReslut.settleInfo.chgNormalMoney, null);
            }

            bool canShowMedal = false;
            bool isGetMedal = false;

            // Medals can show only in battle types 2 and 3, and only if that battle's config
            // allows medals.
            if (2 == Wars_Values.CombatData.battleType || 3 == Wars_Values.CombatData.battleType)
            {
                isGetMedal = CommonFunc.Instance.GetPvpWarsBattleCfg(Wars_Values.CombatData.battleType).IsGetMedal;
            }
            // The medal cap comes from global setting entry 4. The medal item appears when medals
            // were gained, or when none were gained but the player already holds at least the cap,
            // so a capped player sees a zero gain. For example, with a cap of 100, holding 100 and
            // gaining 0 still shows the item.
            int gotMedalMaxValue = int.Parse(Singleton<CfgMgr>.Instance.GetFromUniqueDic<GlobalSettingCfg>(CfgType.GlobalSetting, 4).Value);
            bool needShowwGotMedal = m_CurPlayerBattleReslut.settleInfo.chgMedal > 0;
            bool needShowMyMedal = m_CurPlayerBattleReslut.settleInfo.chgMedal == 0 && Wars_Values.p_data.p_Medal >= gotMedalMaxValue;
            canShowMedal = isGetMedal && (needShowwGotMedal || needShowMyMedal);

            if (canShowMedal)//圣牌
            {
                ShowRewardItem(GoodsType.MEDAL, MoneyCfgID.Medal, m_CurPlayerBattleReslut.settleInfo.chgMedal, null);
            }

            if (m_CurPlayerBattleReslut.settleInfo.chgRexp > 0)//配件
            {
                ShowRewardItem(GoodsType.None, MoneyCfgID.PartGoldExp, m_CurPlayerBattleReslut.settleInfo.chgRexp, null);

            }
            if (m_CurPlayerBattleReslut.settleInfo.chgTechExp > 0)//操作
            {
                ShowRewardItem(GoodsType.None, MoneyCfgID.PartNormalExp, m_CurPlayerBattleReslut.settleInfo.chgTechExp, null);
            }

            List<DropGoodsInfo> dropGoodsList = m_CurPlayerBattleReslut.dropGoodsInfos;
            // Most drops add one item that carries its count in goodsInfo. Officers instead add
            // one item per unit, so two officers show as two items.
            for (int i = 0; i < dropGoodsList.Count; i++)//掉落道具
            {
                GoodsType goodType = (GoodsType)dropGoodsList[i].goodsType;

                if (GoodsType.OFFICER != goodType)//不是船员
                {
                    ShowRewardItem(goodType, MoneyCfgID.None, 0, dropGoodsList[i]);
                }
                else//是船员比如掉落两个船员那么就显示两次
                {
                    for (int j = 0; j < dropGoodsList[i].goodsNum; j++)
                    {
                        ShowRewardItem(goodType, MoneyCfgID.None, 0, dropGoodsList[i]);
                    }
                }
            }

            // Part tips appear only when the player level is strictly above the limit in
            // WarsLvLimit entry 10.
            int partOpenLv = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsLvLimitCfg>(CfgType.WarsLvLimit, 10).LevelLimit;
            if (Wars_Values.p_data.p_level > partOpenLv)
            {
                ShowIsCanDevelopAPart(m_CurPlayerStartBattleInfo.shipInfo.shipClass);
                ShowIsCanInstallAPart(m_CurPlayerStartBattleInfo.shipInfo.shipClass);
            }
        }

        /// <summary>
        /// Each reward is a new prefab instance appended to the reward grid. Rotation and scale are
        /// reset after parenting so the grid shows it upright at unit scale, and
        /// BattleResultGoodsItem draws either the money value or the drop info.
        /// </summary>
        private void ShowRewardItem(GoodsType goodType, MoneyCfgID moneyType, int chgMoneyValue, DropGoodsInfo goodsInfo)
        {
            GameObject rewardItem = GameObject.Instantiate(m_RewardItemPrefab);
            rewardItem.transform.SetParent(m_RewardGridTrans);
            rewardItem.transform.SetAsLastSibling();
            rewardItem.SetActive(true);
            rewardItem.transform.localEulerAngles = Vector3.zero;
            rewardItem.transform.localScale = Vector3.one;

            BattleResultGoodsItem item = rewardItem.GetComponent<BattleResultGoodsItem>();
            item.Show(goodType, moneyType, chgMoneyValue, goodsInfo);
        }

        //显示是否可开发配件
        private void ShowIsCanDevelopAPart(int shipClass)
        {
            // When a part can be developed for this ship class, the tip slides along x from -595
            // to -960 at y 540 over 1.5 seconds.
            bool isCan = CommonFunc.Instance.IsCanDevelopAPart(shipClass);
            if (isCan)
            {
                Vector2 fromPos = new Vector2(-595, 540);
                Vector2 toPos = new Vector2(-960, 540);
                UITween.ins.TweenPos(m_PartDevelopTipsTrans, fromPos, toPos, 1.5f, null, ANIMA_TWEEN_STYLE.ONCE_TRUE);
            }
        }

        //显示是否可安装配件
        private void ShowIsCanInstallAPart(int shipClass)
        {
            // Uses the same slide as the develop tip, but at y 735.75 so the two tips sit apart.
            bool isCan = CommonFunc.Instance.IsCanInstallAPart(shipClass);
            if (isCan)
            {
                Vector2 fromPos = new Vector2(-595, 735.75f);
                Vector2 toPos = new Vector2(-960, 735.75f);
                UITween.ins.TweenPos(m_PartInstallTipsTrans, fromPos, toPos, 1.5f, null, ANIMA_TWEEN_STYLE.ONCE_TRUE);
            }
        }
    
        /// <summary>
        /// Both tip backgrounds share this handler, which closes the result panel and opens
        /// ShipPartPanel.
        /// </summary>
        private void OnClickPartTipsBK(GameObject obj)
        {
            SetVisible(false);
            UIManager.ins.SetUIVisible<ShipPartPanel>("ShipPartPanel", true);
        }

        /// <summary>
        /// 找到最大输出值的seatID
        /// </summary>
        private int FindMaxDamageSeatID(List<PlayerBattleSettle> infoList)
        {
            // The running maximum starts at 0 and uses a strict comparison. Only damage above zero
            // counts, and a tie keeps the first seat found. For example, damages 300, 500, 500
            // give the seat of the second entry, and all zeros give -1.
            int maxValueSeatID = -1;
            int maxDamageValue = 0;
            for (int i = 0; i < infoList.Count; i++)
            {
                if (infoList[i].battleInfo.damageToken > maxDamageValue)
                {
                    maxDamageValue = infoList[i].battleInfo.damageToken;
                    maxValueSeatID = infoList[i].seatID;
                }
            }

            return maxValueSeatID;
        }

        private void ShowExpression(int showIndex, int typeIndex, int count)
        {
            // Fills one slot by its child objects named "Icon" and "Num". typeIndex picks the
            // sprite from m_ExpressionTypeImages.
            m_ExpressionTrans[showIndex].gameObject.SetActive(true);
            m_ExpressionTrans[showIndex].Find("Icon").GetComponent<Image>().sprite = this.m_ExpressionTypeImages[typeIndex].sprite;
            m_ExpressionTrans[showIndex].Find("Num").GetComponent<Text>().text = count.ToString();
        }

        /// <summary>
        /// Shared by the role and nation views, which both draw into the same bar and value texts.
        /// isShowRole only chooses which level label gets the level. The role label is prefixed
        /// "Lv.", while the nation label shows the number alone.
        /// </summary>
        private void ShowExp(bool isShowRole, int level, bool isShowUpObj, int addValue, string curValueStr, float curPercent)
        {
            if (isShowRole)
            {
                m_RoleLevelText.text = "Lv." + level.ToString();
            }
            else
            {
                m_NationLevelText.text = level.ToString();
            }

            m_ExpSlider.fillAmount = curPercent;
            m_ExpCurValueText.text = curValueStr;
            m_ExpAddObj.SetActive(isShowUpObj);
            if (isShowUpObj) m_ExpAddValueText.text = addValue.ToString();
        }

        /// <summary>
        /// 显示造成的伤害
        /// </summary>
        private void ShowCauseDamage(Int32 damageValue)
        {
            // Each decimal digit picks its sprite from m_NumImages by value, and digit images
            // beyond the length are hidden. For example, 1234 shows four images using sprites 1,
            // 2, 3, 4. The digit count must not exceed m_DamageNumImages.Length.
            string damageStr = damageValue.ToString();
            Int32 strLength = damageStr.Length;
            for (int i = 0; i < m_DamageNumImages.Length; i++)
            {
                m_DamageNumImages[i].gameObject.SetActive(i < strLength);
            }

            char[] chars = damageStr.ToCharArray();
            for (int i = 0; i < strLength; i++)
            {
                Int32 num = int.Parse(chars[i].ToString());
                m_DamageNumImages[i].sprite = this.m_NumImages[num].sprite;
            }
        }

        private void AddDelegate()
        {
            UGUIListener.Get(m_MainBtn).onClick = OnClickMainBtn;
            UGUIListener.Get(m_DetailBtn).onClick = OnClickDetailBtn;
            UGUIListener.Get(m_ShipManBtn).onClick = OnClickShipManBtn;
            UGUIListener.Get(m_ReturnBtn).onClick = OnClickReturnBtn;
            UGUIListener.Get(m_PartDevelopTipsBK).onClick = OnClickPartTipsBK;
            UGUIListener.Get(m_PartInstallTipsBK).onClick = OnClickPartTipsBK;
        }

        /// <summary>
        /// Runs from OnDestroy, so these buttons call no handler once the panel object is gone.
        /// </summary>
        private void RemoveDelegate()
        {
            UGUIListener.Get(m_MainBtn).onClick = null;
            UGUIListener.Get(m_DetailBtn).onClick = null;
            UGUIListener.Get(m_ShipManBtn).onClick = null;
            UGUIListener.Get(m_ReturnBtn).onClick = null;
            UGUIListener.Get(m_PartDevelopTipsBK).onClick = null;
            UGUIListener.Get(m_PartInstallTipsBK).onClick = null;
        }
        private void OnDestroy()
        {
            RemoveDelegate();
        }

        /// <summary>
        /// 点击返回按钮
        /// </summary>
        private void OnClickReturnBtn(GameObject obj)
        {
            if (ReceiveDataHandler.battleResultQueue.Count > 0)
            {
                Init();
                OnClickMainBtn(m_MainBtn);
            }
            else
            {
                UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", true);
                CommonFunc.Instance.DestroyAllChild(m_ShipManGridTrans);
            }
        }

        /// <summary>
        /// 点击主界面按钮
        /// </summary>
        private void OnClickMainBtn(GameObject obj)
        {
            SetTopBtnColor(obj);
            m_ComonUIObj.SetActive(true);
            m_MainUIObj.SetActive(true);
            m_DetailUIObj.SetActive(false);
            m_ShipManUIObj.SetActive(false);
            m_SuccessTexObj.SetActive(m_IsWin);
            ShowRoleExp();
        }

        /// <summary>
        /// 点击详情按钮
        /// </summary>
        private void OnClickDetailBtn(GameObject obj)
        {
            SetTopBtnColor(obj);
            m_ComonUIObj.SetActive(false);
            m_MainUIObj.SetActive(false);
            m_DetailUIObj.SetActive(true);
            m_ShipManUIObj.SetActive(false);
            m_SuccessTexObj.SetActive(false);
            ShowResultMems();
        }

        /// <summary>
        /// 点击船员按钮
        /// </summary>
        private void OnClickShipManBtn(GameObject obj)
        {
            SetTopBtnColor(obj);
            m_ComonUIObj.SetActive(true);
            m_MainUIObj.SetActive(false);
            m_DetailUIObj.SetActive(false);
            m_ShipManUIObj.SetActive(true);
            m_SuccessTexObj.SetActive(m_IsWin);

            ShowNationExp();
            int nationId = Wars_Values.p_data.p_ships[m_CurPlayerBattleReslut.dockID].shipInfo.nationID;
            m_NationNameText.text = Singleton<CfgMgr>.Instance.GetFromUniqueDic<NationCfg>(CfgType.Nation, nationId).Name;

            // 船员经验
            m_NationYearText.text = (1900 + m_CurPlayerBattleReslut.settleInfo.nationLevel).ToString();

            // With no officers settled, the officer list is hidden and the totals below are not
            // updated.
            if (m_CurPlayerBattleReslut.settleInfo.officers.Count == 0)
            {
                m_ShipMansObj.SetActive(false);
                return;
            }

            m_ShipMansObj.SetActive(true);

            // Rows are created only while the grid is empty, so later visits for the same result
            // reuse them. Each settled officer is matched to its start record by dataID to get its
            // officerID, and a row with no match is left unfilled.
            if (m_ShipManGridTrans.childCount == 0)
            {
                for (int i = 0; i < m_CurPlayerBattleReslut.settleInfo.officers.Count; i++)
                {
                    GameObject shipManObj = GameObject.Instantiate(m_ResultOfficerItemPrefab);
                    shipManObj.transform.SetParent(m_ShipManGridTrans);
                    shipManObj.transform.SetAsLastSibling();
                    shipManObj.SetActive(true);
                    shipManObj.transform.localEulerAngles = Vector3.zero;
                    shipManObj.transform.localScale = Vector3.one;
                    PlayerOfficerInfo officerData = m_CurPlayerStartBattleInfo.officerInfo.Find(t => t.dataID == m_CurPlayerBattleReslut.settleInfo.officers[i].dataID);
                    if (officerData == null)
                    {
                        Debug.LogError("错误:从战斗开始接收到的玩家数据中找不到对应dataID的船员");
                    }
                    else
                    {
                        shipManObj.GetComponent<ResultOfficerItem>().Show(m_CurPlayerBattleReslut.settleInfo.officers[i], officerData.officerID);
                    }
                }
            }

            m_OfficerAddExpValue.text = m_CurPlayerBattleReslut.settleInfo.chgOfficerExp.ToString();
            m_OfficerAddSkillValue.text = m_CurPlayerBattleReslut.settleInfo.chgOfficerSkilful.ToString();
        }

        /// <summary>
        /// 刷新顶部按钮文字颜色
        /// </summary>
        private void SetTopBtnColor(GameObject whichBtn)
        {
            // Each top tab looks up its child named "Text". The clicked tab gets white and the
            // others get the normal grey.
            m_MainBtn.transform.Find("Text").GetComponent<Text>().color = whichBtn == m_MainBtn ? this.MColorSelect : this.MColorNormal;
            m_DetailBtn.transform.Find("Text").GetComponent<Text>().color = whichBtn == m_DetailBtn ? this.MColorSelect : this.MColorNormal;
            m_ShipManBtn.transform.Find("Text").GetComponent<Text>().color = whichBtn == m_ShipManBtn ? this.MColorSelect : this.MColorNormal;
        }

        private void ShowRoleExp()
        {
            if (m_CurPlayerBattleReslut == null)
            {
                Debug.LogError("m_CurPlayerBattleReslut is null");
            }

            // The grade config is keyed by the settled player level. A PlayerExp of -1 marks the
            // top level, where the bar is full, shows "MAX" and hides the gain. Otherwise, exp 250
            // against 1000 fills 0.25 and reads "250/1000".
            WarsGradeCfg cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsGradeCfg>(CfgType.WarsGrade, m_CurPlayerBattleReslut.settleInfo.playerLevel);
            int totalExp = cfg.PlayerExp;
            bool isMaxLevel = -1 == cfg.PlayerExp;

            float curPercent = 0f;
            string curValueStr = string.Empty;
            if (isMaxLevel)
            {
                curPercent = 1f;
                curValueStr = "MAX";
            }
            else
            {
                curPercent = (float)m_CurPlayerBattleReslut.settleInfo.playerExp / (float)totalExp;
                curValueStr = m_CurPlayerBattleReslut.settleInfo.playerExp.ToString() + "/" + totalExp.ToString();
            }

            ShowExp(true, m_CurPlayerBattleReslut.settleInfo.playerLevel,
                !isMaxLevel, m_CurPlayerBattleReslut.settleInfo.chgPlayerExp,
                curValueStr,
                curPercent);
        }

        private void ShowNationExp()
        {
            // Same scheme as ShowRoleExp, but using NationExp at the settled nation level.
            WarsGradeCfg cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsGradeCfg>(CfgType.WarsGrade, m_CurPlayerBattleReslut.settleInfo.nationLevel);
            int totalExp = cfg.NationExp;
            bool isMaxLevel = -1 == cfg.NationExp;
            float curPercent = 0f;
            string curValueStr = string.Empty;
            if (isMaxLevel)
            {
                curPercent = 1f;
                curValueStr = "MAX";
            }
            else
            {
                curPercent = (float)m_CurPlayerBattleReslut.settleInfo.nationExp / (float)totalExp;
                curValueStr = m_CurPlayerBattleReslut.settleInfo.nationExp.ToString() + "/" + totalExp.ToString();
            }

            ShowExp(false, 1900 + m_CurPlayerBattleReslut.settleInfo.nationLevel,
                !isMaxLevel, m_CurPlayerBattleReslut.settleInfo.chgNationExp,
                curValueStr,
                curPercent);
        }

        /// <summary>
        /// 显示战斗结果详细内容(相关人员信息)
        /// </summary>
        private void ShowResultMems()
        {
            // 数据已经显示后就不再显示
            if (m_IsShowDetailsBefore) return;

            m_IsShowDetailsBefore = true;

            // 清除子物体
            for (int i = m_GridTrans.childCount - 1; i >= 0; i--)
            {
                // DestroyImmediate removes the old rows now rather than at frame end, so they are
                // gone before the new rows are added.
                DestroyImmediate(m_GridTrans.GetChild(i).gameObject);
            }

            int ownTeamId = (m_CurBattleInfo.psStartInfo.psInfoList.Find(t => t.playerID == Wars_Values.p_data.id)).team;
            // There is one row per index up to the larger team. For example, 3 own and 2 other
            // players give 3 rows, and the right side of the last row is empty.
            int figureLeftCount = (m_CurBattleInfo.psStartInfo.psInfoList.FindAll(t => t.team == ownTeamId)).Count;
            int figureRightCount = (m_CurBattleInfo.psStartInfo.psInfoList.FindAll(t => !(t.team == ownTeamId))).Count;
            int figureTem = figureLeftCount > figureRightCount ? figureLeftCount : figureRightCount;// 人数最多的一边人数

            List<GameObject> childGoList = new List<GameObject>();
            for (int i = 0; i < figureTem; i++)
            {
                GameObject obj = GameObject.Instantiate(m_ResultMemPrefab);
                obj.transform.SetParent(m_GridTrans);
                CommonFunc.Instance.NormalizeTrans(obj.GetComponent<RectTransform>());
                childGoList.Add(obj);
            }

            List<PlayerResultInfo> totalInfoList = new List<PlayerResultInfo>();
            for (int i = 0; i < m_CurBattleInfo.psStartInfo.psInfoList.Count; i++)
            {
                PlayerResultInfo newInfo = new PlayerResultInfo();
                newInfo.startInfo = m_CurBattleInfo.psStartInfo.psInfoList[i];
                // Players with no settle entry for their seat are logged and left out, so they get
                // no row.
                newInfo.overInfo = m_CurBattleInfo.psOverInfo.playerBattleSettle.Find(t => t.seatID == newInfo.startInfo.seatID);
                if (newInfo.overInfo == null)
                {
                    DebugHandler.Log("Error:Can not find seatId" + newInfo.startInfo.seatID + " overInfo");
                    continue;
                }
                totalInfoList.Add(newInfo);
            }

            List<PlayerResultInfo> ownTeamInfoList = totalInfoList.FindAll(t => t.startInfo.team == ownTeamId);
            // Negating CompareTo sorts each team by battleGrade, highest first.
            ownTeamInfoList.Sort((PlayerResultInfo x, PlayerResultInfo y) => -x.overInfo.battleInfo.battleGrade.CompareTo(y.overInfo.battleInfo.battleGrade));

            List<PlayerResultInfo> otherTeamInfoList = totalInfoList.FindAll(t => !(t.startInfo.team == ownTeamId));
            otherTeamInfoList.Sort((PlayerResultInfo x, PlayerResultInfo y) => -x.overInfo.battleInfo.battleGrade.CompareTo(y.overInfo.battleInfo.battleGrade));

            bool isPve = 1 == Wars_Values.CombatData.battleType;

            // Each row is filled twice: first with the own-team player at that rank (side flag
            // true), then with the other team's player (side flag false). Ranks past a team's size
            // get null. winTeam is 0 if an MVP's team won, 1 if it lost, and -1 for non-MVPs and
            // PvE.
            for (int i = 0; i < childGoList.Count; i++)
            {
                if (i < ownTeamInfoList.Count)
                {
                    childGoList[i].SetActive(true);
                    bool isMvp = false;
                    int winTeam = -1;
                    if (!isPve)
                    {
                        bool isMVP = ownTeamInfoList[i].overInfo.isMvp;
                        if (isMVP)
                        {
                            isMvp = true;
                            winTeam = ownTeamInfoList[i].startInfo.team == m_CurBattleInfo.psOverInfo.winTeam ? 0 : 1;
                        }
                    }
                    childGoList[i].GetComponent<ResultMemberItem>().Show(isPve, ownTeamInfoList[i], true, i, isMvp, winTeam);
                }
                else
                {
                    childGoList[i].GetComponent<ResultMemberItem>().Show(isPve, null, true, i, false, 0);
                }
            }
            for (int i = 0; i < childGoList.Count; i++)
            {
                if (i < otherTeamInfoList.Count)
                {
                    childGoList[i].SetActive(true);
                    bool isMvp = false;
                    int winTeam = -1;
                    if (!isPve)
                    {
                        bool isMVP = otherTeamInfoList[i].overInfo.isMvp;
                        if (isMVP)
                        {
                            isMvp = true;
                            winTeam = otherTeamInfoList[i].startInfo.team == m_CurBattleInfo.psOverInfo.winTeam ? 0 : 1;
                        }
                    }
                    childGoList[i].GetComponent<ResultMemberItem>().Show(isPve, otherTeamInfoList[i], false, i, isMvp, winTeam);
                }
                else
                {
                    childGoList[i].GetComponent<ResultMemberItem>().Show(isPve, null, false, i, false, 0);
                }
            }
        }

        #region 船员
        /// <summary>
        /// Pairs a player's battle-start entry with its settlement entry for one detail row.
        /// </summary>
        public class PlayerResultInfo
        {
            public Ans_PlayerBattleInfo startInfo;
            public PlayerBattleSettle overInfo;
        }

        public GameObject m_OfficerObj;//船员具象图面板
        public Sprite[] m_OfficerNationIconList;
        public Image m_OfficerKuangImage;//船员底框图
        public Color[] m_OfficerRankColorList;//船员底框颜色表
        public Image[] m_OfficerStarImages;
        public Sprite m_OfficerBrightStar;//船员星星图片
        public Sprite m_OfficerGrayStar;//船员灰色星星
        public RawImage m_OfficerIcon;
        public Text m_OfficerNameText;
        public RawImage m_JobIcon;//船员工程师图标

        /// <summary>
        /// The frame colour is picked by RankLimit, starting from 1. The first RankLimit stars show
        /// and the first Rank of those are bright. For example, Rank 2, RankLimit 4 and five star
        /// images give two bright, two grey and one hidden.
        /// </summary>
        public void ShowOfficerHalfBodyPic(WarsOfficerInfo officerData)
        {
            m_OfficerObj.SetActive(true);
            int curRank = officerData.Rank;
            int rankMaxValue = officerData.RankLimit;
            m_OfficerKuangImage.color = m_OfficerRankColorList[rankMaxValue - 1];
            for (int i = 0; i < m_OfficerStarImages.Length; i++)
            {
                if (i < rankMaxValue)
                {
                    m_OfficerStarImages[i].gameObject.SetActive(true);
                    if (i < curRank)
                    {
                        m_OfficerStarImages[i].sprite = m_OfficerBrightStar;
                    }
                    else
                    {
                        m_OfficerStarImages[i].sprite = m_OfficerGrayStar;
                    }
                }
                else
                {
                    m_OfficerStarImages[i].gameObject.SetActive(false);
                }
            }
            m_OfficerIcon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, officerData.MaxIconID) as Texture;//图像
            m_OfficerNameText.text = officerData.OfficerName;
            m_JobIcon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, officerData.JobIconID) as Texture;
        }

        public void HideOfficerHalfBodyPic()
        {
            m_OfficerObj.SetActive(false);
        }
        #endregion
    }
