/*
 * Runs the in-game store screen: it shows the player's gold, silver and medal counts and lets
 * bottom tab buttons switch between product groups. Each group's item views are built from the
 * store config table the first time the group is shown; when another group is picked they are
 * moved under a holding parent and reused later. Opening the panel may first ask the server for
 * purchase records, then decides whether the limit-time group still has anything buyable and opens
 * the requested group. Server events refresh the currency texts, report purchase results and
 * re-check the items on show. FastBuyGold remembers the panel it hid so the return button can
 * bring it back instead of the main menu.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NorneDor;
using CToGSEventCode = CToSEventCode;

public class GameStorePanel : BaseUIClass
{
    #region 字段、属性

    /// <summary>
    /// RequestServer sends a request only while this is true and then clears it, so one request
    /// goes out each time the flag is set.
    /// </summary>
    public static bool IsNeedRefreshData = false;

    public Text m_TitleText;
    public GameObject Btn_Return;
    /// <summary>
    /// AddDelegate attaches each button's array index as its group id, so the array order must
    /// match the StoreGroup values; InitShow also indexes this array with the group value.
    /// </summary>
    public GameObject[] Bottom_Buttons;
    public RectTransform m_SelectBKTrans;
    public Text m_GoldText;//金币
    public Text m_SilverText;//银币
    public Text m_MedalText;//勋章
    /// <summary>
    /// Holds the item views of hidden groups; they are moved here rather than destroyed, so a group
    /// is only instantiated once per panel instance.
    /// </summary>
    public Transform m_TempParent;

    public ScrollRect m_PropsScrollRect;
    public SendGoodsPanel m_SendGoodsPanel;
    public DrawCardPanel m_DrawCardUI;

    //每个道具的资源
    public GameObject m_StorePropPrefab;
    /// <summary>
    /// Parent of the currently shown group's items; UpdatePropsShow walks its children.
    /// </summary>
    public Transform m_PropsTrans;

    /// <summary>
    /// Index of the group on show; -1 means none, which also lets the same group be shown again
    /// after Reset.
    /// </summary>
    private int m_LastIndex = -1;

    //表格解决方案需要的资源
    private Dictionary<int, StoreGroupCfg> m_StoreGroupCfgDic;//储存标题字段的数据

    /// <summary>
    /// Unselected tab text is grey (167, 175, 179 out of 255); unselected tab images keep full
    /// colour but drop to half alpha.
    /// </summary>
    Color UnSelectCor = new Color(167f / 255f, 175f / 255f, 179f / 255f, 1f);
    Color SelectCor = new Color(1, 1, 1, 1);

    Color SelectImageCor = new Color(1, 1, 1, 1);
    Color UnSelectImageCor = new Color(1f, 1f, 1f, 0.5f);

    /// <summary>
    /// Filled in Awake in the same order as Bottom_Buttons, so index i of both lists belongs to
    /// button i.
    /// </summary>
    List<Text> BtnText = new List<Text>();
    List<Image> BtnImage = new List<Image>();

    /// <summary>
    /// Panel hidden by FastBuyGold; null means the store was opened normally and the return button
    /// goes to the main menu.
    /// </summary>
    BaseUIClass m_FastBuyClass = null;
    private bool m_IsHasReturnPanel = false;

    /// <summary>
    /// 储存各组商品的游戏对象
    /// </summary>
    private Dictionary<int, List<GameObject>> m_AllPropsDic = new Dictionary<int, List<GameObject>>();
    /// <summary>
    /// 储存各组商品的游戏对象对应的国旗的Nation
    /// </summary>
    private Dictionary<int, List<int>> m_FlagsDic = new Dictionary<int, List<int>>();

    /// <summary>
    /// Recomputed on every Init from the current server time and purchase records.
    /// </summary>
    bool m_IsOpenGroupLimitTime = true;
    /// <summary>
    /// 储存所有商店中的商品，每次的打开都使用这个初始化。避免列表的频繁分配内存
    /// </summary>
    List<WarsStoreCfg> m_StoreCfgList = new List<WarsStoreCfg>();

    public GameObject m_FastGoldBtn;
    #endregion

    #region 方法
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            // The reply arrives later through _receiveUpdateProductBuyData, which re-checks the
            // items already on show.
            RequestServer();

            Init(StoreGroup.LimitTime);
        }
        else
        {
            // Reset runs while the object is still active, parking the current group's items and
            // clearing the selection.
            Reset();

            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 向服务器请求数据
    /// </summary>
    void RequestServer()
    {
        if (GameStorePanel.IsNeedRefreshData == true)
        {
            var sdata = new MsgClass.Req_GetProductBuyData();
            NetManager.Send(sdata, (CToSEventCode)(CToGSEventCode.GetProductBuyData));

            GameStorePanel.IsNeedRefreshData = false;
        }
    }

    /// <summary>
    /// Does the same parking of the shown group's items as ShowWhichGroup, then marks no group as
    /// selected.
    /// </summary>
    void Reset()
    {
        if (m_LastIndex != -1)
        {
            if (m_LastIndex >= 0)
            {
                List<GameObject> childs = null;
                m_AllPropsDic.TryGetValue(m_LastIndex, out childs);
                if (childs != null && childs.Count > 0)
                {
                    for (int i = 0; i < m_AllPropsDic[m_LastIndex].Count; i++)
                    {
                        m_AllPropsDic[m_LastIndex][i].transform.SetParent(m_TempParent);
                    }
                }
            }
            // Hidden whenever a group was selected, whether or not it was the draw group.
            m_DrawCardUI.SetVisible(false);

            m_LastIndex = -1;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(StoreGroup groupIndex)
    {
        this.gameObject.SetActive(true);
        m_IsOpenGroupLimitTime = InitData();
        // Only a request for the limit-time group falls back to Ship; any other requested group
        // opens as asked.
        if (groupIndex == StoreGroup.LimitTime && m_IsOpenGroupLimitTime == false)
        {
            groupIndex = StoreGroup.Ship;
        }
        InitShow((int)groupIndex);

        Singleton<CommonFunc>.Instance.CheckPvpTimeAtOpen();
    }

    bool InitData()
    {
        // Filled only while empty, so the config table is read on the first open and the list is
        // reused afterwards.
        if (m_StoreCfgList.Count == 0)
        {
            var storeCfgs = CfgMgr.Instance.GetUniqueDic<WarsStoreCfg>(CfgType.WarsStore);
            foreach (var item in storeCfgs)
            {
                m_StoreCfgList.Add(item.Value);
            }
        }
        return IsOpenGroupLimitTime();
    }

    /// <summary>
    /// 是否开启时限商城（商店界面默认打开第一个界面，如果该界面不该打开则打开第二个默认界面）
    /// </summary>
    /// <returns></returns>
    public bool IsOpenGroupLimitTime()
    {
        // Returns true as soon as one limit-time product can still be bought, and false when the
        // group is empty or every product is used up.
        List<WarsStoreCfg> limitTimeGroupCfgs = m_StoreCfgList.FindAll((t) => { return t.GroupType == (int)StoreGroup.LimitTime; });
        if (limitTimeGroupCfgs.Count <= 0)
        {
            return false;
        }

        for (int i = 0; i < limitTimeGroupCfgs.Count; i++)
        {
            var storeCfg = limitTimeGroupCfgs[i];
            // A product with no limit settings counts as buyable.
            if (storeCfg.BuyLimitParam != null)
            {
                DateTime nowTime = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(MonoSingleton<TimeSystem>.Instance.GetServerTime());//从服务器的最低角度确定时间（防止过度作弊）;

                //判断时间，是否启用
                if (storeCfg.BuyLimitParam.isHasEndTime && storeCfg.BuyLimitParam.endTime.CompareTo(nowTime) < 0)
                {
                    // A product whose end time is already past is skipped and the next one is
                    // checked.
                    continue;
                }

                //可购买数量
                var productData = Wars_Values.p_data.productBuyDataList.Find((t) => { return t.productID == storeCfg.ID; });
                // No purchase record means the product was never bought, so it is buyable.
                if (productData != null)
                {
                    // The total limit wins over the daily limit: with buyCountOfSum 3, a buyNum of
                    // 2 is buyable, while a buyNum of 3 moves on to the next product without
                    // checking the daily count.
                    if (storeCfg.BuyLimitParam.buyCountOfSum > 0)
                    {
                        if (productData.buyNum < storeCfg.BuyLimitParam.buyCountOfSum)
                        {
                            return true;//仅第一个可用的商品能显示
                        }
                    }
                    else if (storeCfg.BuyLimitParam.buyCountOfDay > 0)
                    {
                        DateTime buyTime = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(productData.lastBuyTime);
                        // A last purchase on an earlier calendar day resets the daily count,
                        // whatever buyNum says; on the same day, buyNum 5 against a daily limit of
                        // 5 is not buyable.
                        if (nowTime.Year != buyTime.Year || nowTime.Month != buyTime.Month || nowTime.Day != buyTime.Day)
                        {
                            return true;//第二天，有购买次数
                        }
                        if (productData.buyNum < storeCfg.BuyLimitParam.buyCountOfDay)
                        {
                            return true;//同一天，购买次数小于上限
                        }
                    }
                    else
                    {
                        // Neither limit is positive, so the product has no purchase cap.
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    void InitShow(int groupIndex)
    {
        m_GoldText.text = Wars_Values.p_data.p_moneyG.ToString();
        m_SilverText.text = Wars_Values.p_data.p_moneyN.ToString();
        m_MedalText.text = Wars_Values.p_data.p_Medal.ToString();
        // Goes through the same path as a tab click, so the limit-time and SDK checks apply; if
        // that group is already selected, the click does nothing.
        OnBottomButtonClick(Bottom_Buttons[groupIndex]);

        //表格滚动视窗移到开始位置
        m_PropsScrollRect.horizontalNormalizedPosition = 0f;
    }
    #endregion
    #region Monobehavior

    // Use this for initialization
    void Awake()
    {
        AddDelegate();

        for (int i = 0; i < Bottom_Buttons.Length; i++)
        {
            // Needs each button to have its tab image under its first child, with the label text
            // below that image.
            BtnImage.Add(Bottom_Buttons[i].transform.GetChild(0).GetComponentInChildren<Image>());
        }
        for (int i = 0; i < BtnImage.Count; i++)
        {
            BtnText.Add(BtnImage[i].transform.GetComponentInChildren<Text>());
        }

    }

    void OnDestroy()
    {
        RemoveDelegate();
    }
    #endregion

    #region 事件
    void AddDelegate()
    {
        // Uses the no-sound hook because the return handler plays its own click sound.
        UGUIListener.Get(Btn_Return).onClickNoSound = OnButtonReturnClick;
        for (int i = 0; i < Bottom_Buttons.Length; i++)
        {
            // The attached index is what OnBottomButtonClick reads back as the group id.
            UIContext.Attach(Bottom_Buttons[i], i);//储存商店类型ID
            UGUIListener.Get(Bottom_Buttons[i]).onClick = OnBottomButtonClick;
        }
        EventClass.AddListener((SToCEventCode)(SToCEventCode.MoneyChange), new DelegateSessionData(_receiveMoneyChange));
        EventClass.AddListener((SToCEventCode)(SToCEventCode.BuyProduct), new DelegateSessionData(_receiveBuyProduct));
        // Both the full purchase-data reply and single product changes lead to the same re-check
        // of shown items.
        EventClass.AddListener((SToCEventCode)(SToCEventCode.GetProductBuyData), new DelegateSessionData(_receiveUpdateProductBuyData));
        EventClass.AddListener((SToCEventCode)(SToCEventCode.ProductChange), new DelegateSessionData(_receiveUpdateProductBuyData));
        UGUIListener.Get(m_FastGoldBtn).onClick = OnClickFastGoldBtn;
    }

    private void _receiveBuyProduct(SessionData sd)
    {
        DebugHandler.Log("2501 ConfirmBuyPanel._receiveBuyProduct");
        var ans = sd.getData<MsgClass.Ans_BuyProduct>(); //返回参数:0无 1失败 2已下架 3已卖光 4余额不足
        // Any nonzero return code shows the same generic failure message.
        var code = ans.retCode == 0 ? (int)EnErrorCode.BuySuccess : (int)EnErrorCode.BuyFailed;
        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(code);
    }
    private void _receiveUpdateProductBuyData(SessionData sd)
    {
        // Ignored while hidden; the items are re-checked in ShowWhichGroup anyway when the panel
        // opens.
        if (gameObject.activeSelf)
        {
            DebugHandler.Log("2504或2505 GameStorePanel.UpdateProductBuyData");
            UpdatePropsShow();
        }

    }

    private void UpdatePropsShow()
    {
        // Each child carries its store config ID, attached when it was created in ShowWhichGroup.
        for (int i = 0; i < m_PropsTrans.childCount; i++)
        {
            var propGO = m_PropsTrans.GetChild(i).gameObject;
            var propCfgId = UIContext.Get<int>(propGO);
            Singleton<CommonFunc>.Instance.IsShowProp(propGO, propCfgId);
        }
    }



    void RemoveDelegate()
    {
        UGUIListener.Get(Btn_Return).onClickNoSound = null;
        for (int i = 0; i < Bottom_Buttons.Length; i++)
        {
            UIContext.Dettach(Bottom_Buttons[i]);
            UGUIListener.Get(Bottom_Buttons[i]).onClick = null;
        }
        EventClass.RemoveListener((SToCEventCode)(SToCEventCode.MoneyChange), new DelegateSessionData(_receiveMoneyChange));
        EventClass.RemoveListener((SToCEventCode)(SToCEventCode.BuyProduct), new DelegateSessionData(_receiveBuyProduct));
        EventClass.RemoveListener((SToCEventCode)(SToCEventCode.GetProductBuyData), new DelegateSessionData(_receiveUpdateProductBuyData));
        EventClass.RemoveListener((SToCEventCode)(SToCEventCode.ProductChange), new DelegateSessionData(_receiveUpdateProductBuyData));

        UGUIListener.Get(m_FastGoldBtn).onClick = null;

    }

    void OnButtonReturnClick(GameObject obj)
    {
        SourceManager2.ins.PlayAudioSound("Click2");

        // Opened normally: close the store and go back to the main menu.
        if (m_FastBuyClass == null)
        {
            SetVisible(false);

            UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", true);

            Singleton<CommonFunc>.Instance.CheckPvpTimeAtClose(true);
            return;
        }

        if (m_IsHasReturnPanel == true)
        {
            var rppanel = UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel");
            rppanel.SetVisible(true);
        }

        // 显示原面板
        SetVisible(false);
        // Brings back the panel that FastBuyGold hid.
        m_FastBuyClass.gameObject.SetActive(true);

        // 如果原面板为主界面，同时有匹配等待
        // 则再次显示匹配等待计时器
        if (m_FastBuyClass is MainMenuPanel && Wars_Values.p_data.IsShowingPvpWaitTime)
        {
            var go = UIManager.ins.GetCompByName<CountDownTimePanel>("CountDownTimePanel").gameObject;
            go.SetActive(true);

            UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").EnableWaitingBattleMode(true);
        }

        // Cleared so the next normal open returns to the main menu.
        m_FastBuyClass = null;
    }



    /// <summary>
    /// 表格解决方案，点击某个商店标题（最底部的按钮）
    /// </summary>
    /// <param name="obj"></param>
    void OnBottomButtonClick(GameObject obj)
    {
        int groupIndex = UIContext.Get<int>(obj);

        // Tapping the limit-time tab while it has nothing buyable only shows an expiry message.
        if ((StoreGroup)groupIndex == StoreGroup.LimitTime && m_IsOpenGroupLimitTime == false)
        {
            //这个值其实不会出现
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg((int)EnErrorCode.LimitTimeExpire);
            return;
        }

        if (m_LastIndex == groupIndex)
        {
            //已经选中后的按钮，不需要再一次选中
            return;
        }
        // The recharge group is blocked when the SDK is off; FastBuyGold and the gold button reach
        // this check through Init too.
        if (GameSetting.ins.IsOpenSDK == false && (int)StoreGroup.Recharge==groupIndex) {
            Singleton<CommonFunc>.Instance.ShowNotOpened();
            return;
        }
        // ShowWhichGroup still needs the old m_LastIndex to hide the previous group, so the index
        // is updated only afterwards.
        ShowWhichGroup(groupIndex);
        ChangeBottomButtonsStatus(groupIndex);
        m_LastIndex = groupIndex;
    }
    /// <summary>
    /// 显示指定的商品组
    /// </summary>
    /// <param name="groupIndex">选中商品的下标</param>
    void ShowWhichGroup(int groupIndex)
    {
        // The selection background is moved under the chosen button's parent and reset to a fixed
        // offset.
        m_SelectBKTrans.SetParent(this.Bottom_Buttons[groupIndex].transform.parent);

        for (int i = 0; i < this.Bottom_Buttons.Length; i++)
        {
            if (i != groupIndex)
            {
                BtnImage[i].color = UnSelectImageCor;
                BtnText[i].color = UnSelectCor;
            }
            else
            {
                BtnImage[i].color = SelectImageCor;
                BtnText[i].color = SelectCor;
            }
        }

        Singleton<CommonFunc>.Instance.NormalizeTrans(m_SelectBKTrans);
        m_SelectBKTrans.anchoredPosition = new Vector2(1.45f, 0.9f);
        // Made the first sibling so it is drawn behind the button's own graphics.
        m_SelectBKTrans.SetAsFirstSibling();

        //隐藏上一轮的表格
        if (m_LastIndex >= 0)
        {
            List<GameObject> childs = null;
            m_AllPropsDic.TryGetValue(m_LastIndex, out childs);
            if (childs != null && childs.Count > 0)
            {
                for (int i = 0; i < m_AllPropsDic[m_LastIndex].Count; i++)
                {
                    m_AllPropsDic[m_LastIndex][i].transform.SetParent(m_TempParent);
                }
            }

            m_DrawCardUI.SetVisible(false);
        }


        //“抽奖”表格
        if (groupIndex == (int)StoreGroup.Draw)
        {
            // The draw group uses its own panel and builds no items, so the item re-check and
            // scroll reset below are skipped.
            m_DrawCardUI.SetVisible(true);
            return;
        }

        //显示本回合表格（非抽奖）
        if (!m_AllPropsDic.ContainsKey(groupIndex))
        {
            // Added before building, so a group with no config rows gets an empty list and is not
            // rebuilt on later visits.
            m_AllPropsDic.Add(groupIndex, new List<GameObject>());

            //select target group's all props
            var targetGroupItems = m_StoreCfgList.FindAll((t) => { return t.GroupType == groupIndex; });

            //Nation list for nation flag
            List<int> nations = null;
            // A flag list is kept only when the group config asks for flags and the group has
            // items; its entries follow the same order as the group's item list.
            if (CfgMgr.Instance.GetFromUniqueDic<StoreGroupCfg>(CfgType.StoreGroup, groupIndex).IsShowFlag && targetGroupItems.Count > 0)
            {
                nations = new List<int>();
                m_FlagsDic.Add(groupIndex, nations);
            }



            //全部购物表格按顺序进行(ID序)实例化
            for (int i = 0; i < targetGroupItems.Count; i++)
            {
                // Items are created in the order FindAll returns the config rows.
                var go = GameObject.Instantiate(m_StorePropPrefab);
                go.transform.SetParent(m_PropsTrans);
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.GetComponent<StoreProp>().Show(targetGroupItems[i]);
                go.SetActive(true);
                // This config ID is what UpdatePropsShow reads back to decide how the item is
                // shown.
                UIContext.Attach(go, targetGroupItems[i].ID);

                m_AllPropsDic[groupIndex].Add(go);

                //顺便记录需要显示的Flag（和上面的购物表绑定）
                if (m_FlagsDic.ContainsKey(groupIndex))
                {
                    nations.Add(targetGroupItems[i].Nation);
                }
            }
            nations = null;
        }
        else
        {
            // Reused items get their parent, rotation and scale back, since they were parked under
            // the holding parent.
            if (m_AllPropsDic[groupIndex].Count > 0)
            {
                for (int i = 0; i < m_AllPropsDic[groupIndex].Count; i++)
                {
                    var item = m_AllPropsDic[groupIndex][i].transform;
                    item.SetParent(m_PropsTrans);
                    // 恢复缩放
                    item.transform.localEulerAngles = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                    //显示拉
                    m_AllPropsDic[groupIndex][i].SetActive(true);
                }
            }
        }

        // 点击需购买物品 更新商品状态
        UpdatePropsShow();

        //表格滚动视窗移到开始位置
        m_PropsScrollRect.horizontalNormalizedPosition = 0f;
    }

    /// <summary>
    /// 处理商店标题UI的状态
    /// </summary>
    /// <param name="newIndex"></param>
    void ChangeBottomButtonsStatus(int newIndex)
    {
    }

    /// <summary>
    /// Reads the current totals from the player data rather than from the event.
    /// </summary>
    private void _receiveMoneyChange(SessionData data)
    {
        DebugHandler.Log("GameStorePanel._receiveMoneyChange");
        m_GoldText.text = Wars_Values.p_data.p_moneyG.ToString();
        m_SilverText.text = Wars_Values.p_data.p_moneyN.ToString();
        m_MedalText.text = Wars_Values.p_data.p_Medal.ToString();
    }

    /// <summary>
    /// 显示商店界面为充值商品组: 用于快速打开(比如金币不足)
    /// </summary>
    public void FastBuyGold(BaseUIClass uiClass, bool isHasReturnPanel = true)
    {
        // Remembered so the return button restores this panel and, if asked, the return panel.
        m_FastBuyClass = uiClass;
        m_IsHasReturnPanel = isHasReturnPanel;
        // 隐藏原面板
        uiClass.gameObject.SetActive(false);
        if (isHasReturnPanel == true)
        {
            UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").gameObject.SetActive(false);
        }

        // 打开商店面板，显示充值商品
        Init(StoreGroup.Recharge);
    }

    /// <summary>
    /// Opens the recharge group without setting m_FastBuyClass, so return behaves as it was before
    /// this click.
    /// </summary>
    private void OnClickFastGoldBtn(GameObject obj)
    {
        // 打开商店面板，显示充值商品
        Init(StoreGroup.Recharge);
    }
    #endregion
}
