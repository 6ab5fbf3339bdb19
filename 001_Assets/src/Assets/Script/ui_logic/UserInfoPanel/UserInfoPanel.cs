/*
 * Builds the player's profile popup from Wars_Values.p_data each time it opens: level badge, name,
 * experience bar, creation time, win-rate chart, VIP state and one statistics row. Opening wires
 * the edit, VIP, background and close buttons. Closing clears those listeners so they act only
 * while the panel is shown, reports the close to CommonFunc, and refreshes the main menu's name
 * text so a rename made through ChangeNamePanel appears there. Buying VIP closes this panel and
 * the main menu, then opens the store on its VIP group.
 */
using UnityEngine;
using UnityEngine.UI;
using NorneDor;

public class UserInfoPanel : BaseUIClass
{
    /// <summary>
    ///  等级头像
    /// </summary>
    public RawImage Level_Image;

    /// <summary>
    /// 等级文本
    /// </summary>
    public Text Level_Text;

    /// <summary>
    /// 舰队名称
    /// </summary>
    public Text FleetName_Text;

    /// <summary>
    /// 玩家名称
    /// </summary>
    public Text PlayerName_Text;

    /// <summary>
    /// 编辑按钮
    /// </summary>
    public GameObject PlayerEditBut;

    /// <summary>
    /// 经验条
    /// </summary>
    public Slider Exp_Slider;

    /// <summary>
    /// 经验文本
    /// </summary>
    public Text Exp_Text;

    /// <summary>
    /// 账户有效期
    /// </summary>
    public Text CreateTime_Text;

    /// <summary>
    /// 饼图
    /// </summary>
    public UserInfo_ChartCtrl ChartCtrl;
    /// <summary>
    /// 统计项的父节点
    /// </summary>
    public Transform StatisticItemParent;

    public GameObject BgObj;

    /// <summary>
    /// VIP
    /// </summary>
    public GameObject VIP_Yes;

    /// <summary>
    /// 不是VIP
    /// </summary>
    public GameObject VIP_Not;

    /// <summary>
    /// VIP剩余时间
    /// </summary>
    public Text LeftTimeText;

    /// <summary>
    /// VIP失效时间
    /// </summary>
    public Text ExpireTimeText;

    /// <summary>
    /// 购买VIP按钮
    /// </summary>
    public GameObject BuyVipBtn;

    public GameObject BuyText;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject CloseBtn;

    public override void SetVisible(bool isVisible)
    {
        if (isVisible == true)
        {
            InitUserInfoPanel();
        }
        else
        {
            Reset();
        }
    }

    /// <summary>
    /// 初始化用户信息面板
    /// </summary>
    private void InitUserInfoPanel()
    {
        gameObject.SetActive(true);
        SetLevelImageAndText(Wars_Values.p_data.p_level);//等级
        FleetName_Text.text = Wars_Values.stringsDic[5603];//舰队名称
        PlayerName_Text.text = Wars_Values.p_data.playerName;//玩家名称
        UGUIListener.Get(PlayerEditBut).onClick = OnPlayerNameEditButClick;
        SetPlayerExp();
        SetPlayerCreateTime();
        int victory = Wars_Values.p_data.win;
        // The chart total is win plus loss plus duce. The chart handles a total of zero itself.
        int total = (Wars_Values.p_data.win + Wars_Values.p_data.loss + Wars_Values.p_data.duce);
        ChartCtrl.SetUserInfoChart(victory, total);

        SetVIPItem();//vip
        UGUIListener.Get(BuyVipBtn).onClick = OnBuyVIPBtnClickEvent;
        SetStatictisItems();
        UGUIListener.Get(BgObj).onClick = OnCloseEvent;
        UGUIListener.Get(CloseBtn).onClick = OnCloseEvent;

        Singleton<CommonFunc>.Instance.CheckPvpTimeAtOpen();
    }

    private void Reset()
    {
        UGUIListener.Get(PlayerEditBut).onClick = null;
        UGUIListener.Get(BgObj).onClick = null;
        UGUIListener.Get(CloseBtn).onClick = null;
        UGUIListener.Get(BuyVipBtn).onClick = null;
        gameObject.SetActive(false);
        Singleton<CommonFunc>.Instance.CheckPvpTimeAtClose(false);
        // The lookup is checked before use, so closing still completes when MainMenuPanel cannot
        // be found.
        if (UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel") != null)
        {
            UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").RefreshPlayerNameText();
        }
    }

    #region OnButClickEvent

    /// <summary>
    /// VIP购买按钮事件
    /// </summary>
    /// <param name="obj"></param>
    private void OnBuyVIPBtnClickEvent(GameObject obj)
    {
        // SetVisible(false) goes through Reset, so the listeners are cleared and CommonFunc is
        // told of the close before the store opens.
        this.SetVisible(false);
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").SetVisible(false);
        UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").Init(StoreGroup.VIP);
    }

    /// <summary>
    /// 关闭事件（点击四周黑色区域。
    /// </summary>
    /// <param name="ob"></param>
    private void OnCloseEvent(GameObject ob)
    {
        this.Reset();
    }

    /// <summary>
    /// 点击玩家昵称编辑按钮事件
    /// </summary>
    /// <param name="ob"></param>
    private void OnPlayerNameEditButClick(GameObject ob)
    {
        UIManager.ins.GetCompByName<ChangeNamePanel>("ChangeNamePanel").SetVisible(true);
    }
    #endregion

    #region METHOD

    /// <summary>
    /// 设置玩家头像图片和文本
    /// </summary>
    /// <param name="playerLevel"></param>
    private void SetLevelImageAndText(int playerLevel)
    {
        // Only levels 1 to 30 change the badge: 1-9 use Level_Low, 10-19 use Level_Middle and
        // 20-30 use Level_Up. For example, level 15 loads Level_Middle and shows Lv15. Any other
        // level leaves the previous icon and text in place.
        if (playerLevel >= 1 && playerLevel <= 30)
        {
            string iconKey=null;
            if (playerLevel <= 9)
            {
                iconKey = "Level_Low";
            }
            else if (playerLevel <= 19)
            {
                iconKey = "Level_Middle";
            }
            else if (playerLevel <= 29)
            {
                iconKey = "Level_Up";
            }
            else
            {
                iconKey = "Level_Up";
            }

            UnityEngine.Texture icon = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.None, iconKey) as UnityEngine.Texture;
            Level_Image.texture = icon;
            Level_Text.text = "Lv" + playerLevel.ToString();//等级
        }
    }

    /// <summary>
    /// 设置玩家经验相关
    /// </summary>
    private void SetPlayerExp()
    {
        // Below level 30, the WarsGrade entry for the current level gives the experience the bar
        // is measured against. For example, 300 of 1200 sets the slider to 0.25 and the text to
        // 300/1200. Level 30 shows a full bar and MAX; higher levels leave both as they were.
        if (Wars_Values.p_data.p_level < 30)
        {
            int playerTotalExp = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsGradeCfg>(NorneDor.CfgType.WarsGrade, Wars_Values.p_data.p_level).PlayerExp;
            float expPercentValue = (float)Wars_Values.p_data.p_exp / (float)playerTotalExp;
            Exp_Slider.value = expPercentValue;
            Exp_Text.text = Wars_Values.p_data.p_exp + "/" + playerTotalExp;
        }
        else if (Wars_Values.p_data.p_level == 30)
        {
            Exp_Slider.value = 1;
            Exp_Text.text = "MAX";
        }
    }

    /// <summary>
    /// 设置玩家账户有效期
    /// </summary>
    private void SetPlayerCreateTime()
    {
        // createTime is a Unix timestamp converted by GamePlayUtility and printed after string
        // 5604 in year/month/day form.
        System.DateTime date = GamePlayUtility.UnixTimeStampToSpecificDateTime(Wars_Values.p_data.createTime);
        CreateTime_Text.text = Wars_Values.stringsDic[5604] + " " + date.ToString("yyyy/MM/dd");
    }

    /// <summary>
    /// 设置玩家VIP内容显示
    /// </summary>
    private void SetVIPItem()
    {
        // VipTime is compared with server time and treated as seconds. A non-positive VipTime, or
        // one already passed, shows the non-VIP view.
        if (Wars_Values.p_data.VipTime > 0)
        {
            string leftTime_Str;
            double curTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();
            double leftTime = Wars_Values.p_data.VipTime - curTime;
            if (leftTime > 0)
            {
                // Whole days come first, then whole hours from the remainder. For example, 200000
                // seconds left gives 2 days (172800) with 27200 seconds over, which is 7 hours, so
                // the text is string 2114, 2, string 2115, 7, string 2218. Hours are left out when
                // they are zero.
                int leftDay = ((int)leftTime) / (86400);
                leftTime = leftTime % 86400;

                int leftHour = ((int)leftTime) / 3600;

                if (leftDay > 0)
                {
                    leftTime_Str = Wars_Values.stringsDic[2114];
                    leftTime_Str += leftDay.ToString();
                    leftTime_Str += Wars_Values.stringsDic[2115];
                    if (leftHour > 0)
                    {
                        leftTime_Str += leftHour.ToString();
                        leftTime_Str += Wars_Values.stringsDic[2218];
                    }
                    ShowVIPContentType(1, leftTime_Str);
                }
                else if (leftHour > 0)
                {
                    leftTime_Str = Wars_Values.stringsDic[2114];
                    leftTime_Str += leftHour.ToString();
                    leftTime_Str += Wars_Values.stringsDic[2218];
                    ShowVIPContentType(1, leftTime_Str);
                }
                else
                {
                    // With under one hour left, this branch shows the number 1 between strings
                    // 2220 and 2218.
                    leftTime_Str = Wars_Values.stringsDic[2114];
                    leftTime_Str += Wars_Values.stringsDic[2220];
                    leftTime_Str += "1";
                    leftTime_Str += Wars_Values.stringsDic[2218];
                    ShowVIPContentType(1, leftTime_Str);
                }
            }
            else
            {
                ShowVIPContentType(0, string.Empty);
            }
        }

        else
        {
            ShowVIPContentType(0, string.Empty);
        }
    }

    /// <summary>
    /// 显示VIP内容
    /// </summary>
    private void ShowVIPContentType(int vip, string leftTimeStr)
    {
        // Mode 0 shows the buy button, its text and the non-VIP badge, and hides the VIP badge and
        // both time texts. Mode 1 swaps these and fills both texts. Any other value changes
        // nothing.
        switch (vip)
        {
            case 0:
                VIP_Not.SetActive(true);
                BuyVipBtn.SetActive(true);
                BuyText.SetActive(true);
                VIP_Yes.SetActive(false);
                LeftTimeText.gameObject.SetActive(false);
                ExpireTimeText.gameObject.SetActive(false);
                break;
            case 1:
                VIP_Not.SetActive(false);
                BuyVipBtn.SetActive(false);
                BuyText.SetActive(false);
                VIP_Yes.SetActive(true);
                LeftTimeText.gameObject.SetActive(true);
                LeftTimeText.text = leftTimeStr;
                ExpireTimeText.gameObject.SetActive(true);
                string temp;
                // TryGetValue leaves temp null when key 2219 is missing, and concatenating null
                // adds nothing, so the expiry time is then shown without a suffix.
                Wars_Values.stringsDic.TryGetValue(2219, out temp);
                System.DateTime date = GamePlayUtility.UnixTimeStampToSpecificDateTime(Wars_Values.p_data.VipTime);
                ExpireTimeText.text = date.ToString("yyyy-MM-dd HH:mm:ss") + temp;
                break;
        }
    }

    /// <summary>
    /// 设置统计数据
    /// </summary>
    private void SetStatictisItems()
    {
        StatisticItemParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(2f, 0);
        GameObject gb = Resources.Load("Prefabs/UserInfo/StatisticalItem") as GameObject;
        // Destroy is deferred to the end of the frame, so removing children while iterating works
        // here. The old rows disappear after the new one has been added.
        foreach (Transform tr in StatisticItemParent)
        {
            if (tr != null)
            {
                Destroy(tr.gameObject);
            }
        }
        
        int totalNum = (Wars_Values.p_data.win + Wars_Values.p_data.loss + Wars_Values.p_data.duce);
        int victory = Wars_Values.p_data.win;
        int failure = Wars_Values.p_data.loss;
        int destroy = Wars_Values.p_data.shipSunk;
        int damaged = Wars_Values.p_data.beSunked;
        GameObject obj = Instantiate(gb) as GameObject;
        obj.transform.SetParent(StatisticItemParent);
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        // The arguments follow StatisticItem's order: total, win, loss, shipSunk, beSunked.
        obj.GetComponent<StatisticItem>().SetStatisticItem(totalNum, victory, failure, destroy, damaged);
        obj.GetComponent<LayoutElement>().preferredHeight = 325;
        obj.SetActive(true);
    }

    #endregion
}
