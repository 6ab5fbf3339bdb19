/*
 * Builds the activity screen: a menu of activity tips on the left and a detail area that shows one
 * of six layouts for the chosen activity. SetVisible(true) runs Init, which fills the menu through
 * ShowActivityList and then the detail area through ShowRewardItemList; SetVisible(false) runs
 * Reset, which destroys the spawned children and clears the stored choice. The chosen activity is
 * kept in Wars_Values.p_data.curActivityChoiced_ActivityID, and every detail method looks the
 * activity up by that ID. The tip objects in ShowActivityObjList carry a "Prompt" child, which
 * CheckSpecActIsRewarding turns on when a reward can be claimed. Reward items reach the panel
 * through the static _ins to refresh that badge.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class ActivityPanel : BaseUIClass
{
    /// <summary>
    /// Signature for listeners that are told when RemainTime changes.
    /// </summary>
    public delegate void ChangeRemainTimeTextEvent();

    public ChangeRemainTimeTextEvent _ChangeRemainTextEvent;

    /// <summary>
    /// Set to the most recently awakened panel; ActivityRewardItem uses it to refresh the claim
    /// badge after a reward changes state.
    /// </summary>
    public static ActivityPanel _ins = null;



    public Texture Gold;

    public Texture Silver;

    public Texture Medal;

    public Texture Oil;

    public Transform Activities_Content;

    public GameObject Type1;

    public Transform RewardItems_Content;

    public ActivityDetail actDetail;

    public GameObject Type2;

    public ActivitySpecialRewardItem SpecialRewardItem;

    public ActOilBgSetting ActOilBgSetting;

    public GameObject Type3;

    public FirstPay firstPay;

    private GameObject curActivityTipClick = null;

    /// <summary>
    /// Icons handed out in order by GetQualityIcon; it reads index 4 after the fourth call, so at
    /// least five entries are needed.
    /// </summary>
    public List<Texture> QualityIconList = new List<Texture>();

    public GameObject Type4;

    public CardActivityCtrl cardActCtrl;

    public GameObject Type5;

    public MonthSignCtrl monthSignCtrl;

    public GameObject Type6;

    public MialBindRewardItem mailBindRewardItem;

    public List<Activity> showActivityInfoList = new List<Activity>();

    /// <summary>
    /// Spawned menu tip objects, kept in the same order as showActivityInfoList.
    /// </summary>
    private List<GameObject> ShowActivityObjList = new List<GameObject>();

    /// <summary>
    /// The tip that was highlighted last; CurActivityTipClickEvent compares against it to skip
    /// clicks on the already chosen tip.
    /// </summary>
    private GameObject preActivityTipClick = null;

    public GameObject CloseBut;

    /// <summary>
    /// Assigning this runs CurActivityTipClickEvent, which redraws the detail area. That redraw
    /// reads curActivityChoiced_ActivityID, so the ID must be updated before the assignment, or the
    /// old activity's rewards are shown again.
    /// </summary>
    public GameObject CurActivityTipClick
    {
        get
        {
            return curActivityTipClick;
        }
        set
        {
            curActivityTipClick = value;
            CurActivityTipClickEvent();
        }
    }

    private string remainTime;

    /// <summary>
    /// Setting this notifies _ChangeRemainTextEvent when a listener is attached; with no listener
    /// only the field changes.
    /// </summary>
    public string RemainTime
    {
        get
        {
            return remainTime;
        }
        set
        {
            remainTime = value;
            if (_ChangeRemainTextEvent != null)
            {
                _ChangeRemainTextEvent();
            }
        }
    }

    /// <summary>
    /// Turns on the "Prompt" badge of the menu tip for the given activity type when at least one of
    /// its rewards is in the AllowRewared state, and turns it off otherwise. It does nothing when
    /// the type is not shown or the tip has no match.
    /// </summary>
    public void CheckSpecActIsRewarding(int curActivityType)
    {
        if (showActivityInfoList.Count == 0)
        {
            return;
        }

        if (showActivityInfoList.Find(t => { return t.ActivityType == curActivityType; }) == null)
        {
            return;
        }

        if (ShowActivityObjList.Count == 0)
        {
            return;
        }

        List<ActivityReward> actRewardList = new List<ActivityReward>();
        actRewardList = showActivityInfoList.Find(t => { return t.ActivityType == curActivityType; }).ActivityRewardList;

        GameObject _Prompt = null;

        if (ShowActivityObjList.Count != 0)
        {
            // Matches tips by the ActivityTip component's activity type, so each spawned tip must
            // carry an ActivityTip.
            if (ShowActivityObjList.Find(t => { return t.transform.GetComponent<ActivityTip>().activity.ActivityType == curActivityType; }) != null)
            {
                _Prompt = ShowActivityObjList.Find(t => { return t.transform.GetComponent<ActivityTip>().activity.ActivityType == curActivityType; }).transform.FindChild("Prompt").gameObject;
            }
        }

        if (_Prompt == null)
        {
            return;
        }


        if (_Prompt != null)
        {
            // The badge is hidden first, so an activity with an empty reward list ends with the
            // badge off.
            _Prompt.SetActive(false);
        }

        // Stops at the first claimable reward. For example, with states NotCompleted, AllowRewared
        // and IsRewared the badge is set off, then on, and the loop ends.
        for (int i = 0; i < actRewardList.Count; i++)
        {
            if (actRewardList[i].RewardState == RewardState.AllowRewared)
            {
                _Prompt.SetActive(true);
                break;
            }
            else
            {
                _Prompt.SetActive(false);
            }
        }
    }

    private void Awake()
    {
        _ins = this;
        // Binds the close button; OnDestroy clears the same handler.
        UGUIListener.Get(CloseBut).onClick = OnCloseButClick;
    }

    private void OnDisable()
    {
        // Each time the panel is disabled, the manager checks the timed play activities again.
        if (ActivityManager.ins != null)
        {
            ActivityManager.ins.CheckPlayTimeActIswearding();
        }
    }

    private void OnDestroy()
    {
        UGUIListener.Get(CloseBut).onClick = null;
    }

    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            Init();
        }
        else
        {
            Reset();
            if (ActivityManager.ins != null)
            {
                // After hiding, the manager checks all activities again so badges outside this
                // panel can update.
                ActivityManager.ins.CheckActivityIsRewarding();
            }
        }
    }


    public void Init()
    {
        this.gameObject.SetActive(true);
        // Hides the confirm-buy popup and the go-to-store popup, so reopening never shows them
        // left over from the last visit.
        if (activityConfirmBuyPanel.gameObject != null)
        {
            activityConfirmBuyPanel.gameObject.SetActive(false);

        }
        UIManager.ins.SetUIVisible<GoToStoreCheckPanel>("ActivityGoToStoreCheckPanel", false);
        ShowActivityList();
        ShowRewardItemList();
        // Registers this panel with the return panel so that going back is tied to the activity
        // screen.
        UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetOpenTypeAndOpen(ReturnPanel.OpenPanelType.Activity, UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel"));

        // Runs after ShowActivityList has filled ShowActivityObjList, because the badge lookup
        // needs the spawned tips.
        for (int i = 0; i < showActivityInfoList.Count; i++)
        {
            CheckSpecActIsRewarding(showActivityInfoList[i].ActivityType);
        }
    }

    private void Reset()
    {
        this.gameObject.SetActive(false);

        // Clearing the choice means the next Init selects the first shown activity again.
        Wars_Values.p_data.curActivityChoiced_ActivityID = 0;

        foreach (Transform item in Activities_Content)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }

        ShowActivityObjList.Clear();

        foreach (Transform item in RewardItems_Content)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
    }

    private void OnCloseButClick(GameObject ob)
    {
        SetVisible(false);
    }

    private void ShowActivityList()
    {
        foreach (Transform item in Activities_Content)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
        ShowActivityObjList.Clear();

        // Asks the manager which activities to show, based on the player's full activity list.
        showActivityInfoList = ActivityManager.ins.GetShowActivityInfoList(ref Wars_Values.p_data.m_ActivityInfoList);

        // With no stored choice, the first shown activity becomes the choice. Element 0 is read,
        // so at least one activity must be shown here.
        if (Wars_Values.p_data.curActivityChoiced_ActivityID == 0)
        {
            Wars_Values.p_data.curActivityChoiced_ActivityID = showActivityInfoList[0].ActivityID;
        }

        GameObject Tip = Resources.Load("Prefabs/Activity/ActivityTip") as GameObject;

        for (int i = 0; i < showActivityInfoList.Count; i++)
        {
            GameObject prefabObj = Instantiate(Tip);
            prefabObj.transform.SetParent(Activities_Content);
            prefabObj.transform.localEulerAngles = Vector3.zero;
            prefabObj.transform.localScale = Vector3.one;

            prefabObj.GetComponent<ActivityTip>().SetActivityMenuTip(showActivityInfoList[i]);

            LayoutElement actlayoutElement = prefabObj.GetComponent<LayoutElement>();
            actlayoutElement.preferredHeight = 150f;

            ShowActivityObjList.Add(prefabObj);

            ActivityTip testPanel = prefabObj.GetComponent<ActivityTip>();

            if (Wars_Values.p_data.curActivityChoiced_ActivityID == showActivityInfoList[i].ActivityID)
            {
                // Assigns the field directly rather than the property, so no
                // CurActivityTipClickEvent redraw runs while the list is being built; Init draws
                // the detail area afterwards.
                curActivityTipClick = prefabObj;

                if (testPanel != null)
                {
                    testPanel.SetStateChoiced(true);
                }

                if (curActivityTipClick != null)
                {
                    curActivityTipClick.transform.FindChild("Image_Choiced").gameObject.SetActive(true);
                }
                // Records the initial highlight so that a later click on a different tip can turn
                // this one off.
                preActivityTipClick = prefabObj;
            }
            else
            {
                if (testPanel != null)
                {
                    testPanel.SetStateChoiced(false);
                }
            }
        }
        // Scrolls the menu back to its start.
        Activities_Content.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    private void CurActivityTipClickEvent()
    {
        if (curActivityTipClick == preActivityTipClick)
        {
            return;
        }

        if (preActivityTipClick != null)
        {
            // Unhighlights the previous tip both through its "Image_Choiced" child and through its
            // ActivityTip state.
            preActivityTipClick.transform.FindChild("Image_Choiced").gameObject.SetActive(false);

            ActivityTip _actvityTip = preActivityTipClick.GetComponent<ActivityTip>();

            if (_actvityTip != null)
            {
                _actvityTip.SetStateChoiced(false);
            }
        }
        ShowRewardItemList();
        // Updated only after the redraw, so the next click compares against the tip that is now
        // highlighted.
        preActivityTipClick = curActivityTipClick;

        if (ActivityManager.ins != null)
        {
            ActivityManager.ins.CheckPlayTimeActIswearding();

        }
    }

    private void ShowRewardItemList()
    {
        // Looks the activity up in the player's full list, not in showActivityInfoList; the type
        // methods below search showActivityInfoList. A ShowType outside 1 to 6 leaves every layout
        // hidden.
        Activity curActivity = Wars_Values.p_data.m_ActivityInfoList.Find(t => { return t.ActivityID == Wars_Values.p_data.curActivityChoiced_ActivityID; });

        ResetAllTypes();
        switch (curActivity.ShowType)
        {
            case 1:
                ShowRewardType1();
                break;

            case 2:
                ShowRewardType2();
                break;

            case 3:
                ShowRewardType3();
                break;

            case 4:
                ShowRewardType4();
                break;

            case 5:
                ShowRewardType5();
                break;
            case 6:
                ShowRewardType6();
                break;
        }
    }


    /// <summary>
    /// Hides all six layouts so that only the one turned on by ShowRewardItemList is visible.
    /// </summary>
    private void ResetAllTypes()
    {
        Type1.SetActive(false);
        Type2.SetActive(false);
        Type3.SetActive(false);
        Type4.SetActive(false);
        Type5.SetActive(false);
        Type6.SetActive(false);
    }

    private void ShowRewardType1()
    {
        Type1.SetActive(true);

        ShowActDetail();
        ShowActRewardItemList();
    }

    private void ShowActDetail()
    {
        Activity curActivity = showActivityInfoList.Find(t => { return t.ActivityID == Wars_Values.p_data.curActivityChoiced_ActivityID; });

        actDetail.SetActivityDetailPanel(curActivity);
    }

    /// <summary>
    /// Rebuilds the reward rows for the chosen activity in the order given by GetShowActRewardList,
    /// each 222 units high, and scrolls back to the top.
    /// </summary>
    public void ShowActRewardItemList()
    {
        scrollBar.value = 1;
        foreach (Transform item in RewardItems_Content)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }

        Activity curActivity = showActivityInfoList.Find(t => { return t.ActivityID == Wars_Values.p_data.curActivityChoiced_ActivityID; });

        List<ActivityReward> curActRewardList = curActivity.ActivityRewardList;

        List<ActivityReward> showRewardList = GetShowActRewardList(ref curActRewardList);

        GameObject Item = Resources.Load("Prefabs/Activity/RewardItem") as GameObject;

        for (int i = 0; i < showRewardList.Count; i++)
        {
            GameObject prefabObj = Instantiate(Item);
            prefabObj.transform.SetParent(RewardItems_Content);
            prefabObj.transform.localEulerAngles = Vector3.zero;
            prefabObj.transform.localScale = Vector3.one;
            var getedActRewardList = showRewardList[i];
            // The row keeps the activity and reward references and subscribes to the reward's
            // change events.
            prefabObj.GetComponent<ActivityRewardItem>().SetActivityRewardItem(ref curActivity, ref getedActRewardList);
            LayoutElement actlayoutElement = prefabObj.GetComponent<LayoutElement>();
            actlayoutElement.preferredHeight = 222f;
        }
        RewardItems_Content.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Shows the special reward card for the first claimable reward, with background mode 1. When
    /// no reward is claimable, the card is hidden and mode 0 is used.
    /// </summary>
    public void ShowRewardType2()
    {
        Activity curActivity = showActivityInfoList.Find(t => { return t.ActivityID == Wars_Values.p_data.curActivityChoiced_ActivityID; });

        List<ActivityReward> curActRewardList = curActivity.ActivityRewardList;

        ActivityReward canOil = null;

        for (int i = 0; i < curActRewardList.Count; i++)
        {
            if (curActRewardList[i].RewardState == RewardState.AllowRewared)
            {
                canOil = curActRewardList[i];
                break;
            }
        }

        Type2.SetActive(true);

        if (canOil != null)
        {
            ActOilBgSetting.SetOilActBg(ref curActivity, 1);
            SpecialRewardItem.SetSpecialRewardItem(ref curActivity, ref canOil);
        }
        else
        {
            ActOilBgSetting.SetOilActBg(ref curActivity, 0);
            SpecialRewardItem.gameObject.SetActive(false);
        }
    }

    public Scrollbar scrollBar;
    public ActivityConfirmBuyPanel activityConfirmBuyPanel;

    private void ShowRewardType3()
    {
        Type3.SetActive(true);
        Activity curActivity = showActivityInfoList.Find(t => { return t.ActivityID == Wars_Values.p_data.curActivityChoiced_ActivityID; });

        List<ActivityReward> curActRewardList = curActivity.ActivityRewardList;

        firstPay.SetFirstPayPanel(ref curActivity);
    }

    public void ShowFirstPayRewardItem(ref Activity curActivity, ref List<ActivityReward> curActRewardList)
    {
        for (int i = 0; i < curActRewardList.Count; i++)
        {
        }
    }

    /// <summary>
    /// The card control is filled only when the activity has at most one reward, using element 0.
    /// With two or more rewards the layout is shown but left unfilled.
    /// </summary>
    private void ShowRewardType4()
    {
        Type4.SetActive(true);
        Activity curActivity = showActivityInfoList.Find(t => { return t.ActivityID == Wars_Values.p_data.curActivityChoiced_ActivityID; });

        List<ActivityReward> curActRewardList = curActivity.ActivityRewardList;

        if (curActRewardList.Count <= 1)
        {
            ActivityReward curActivityReward = curActRewardList[0];
            cardActCtrl.SetCardActivity(ref curActivity, ref curActivityReward);
        }
    }

    private int curQualityIconIndex = 0;

    private void ShowRewardType5()
    {
        Type5.SetActive(true);

        // Resets the icon counter so the month-sign layout gets icons starting from index 0 again.
        curQualityIconIndex = 0;

        Activity curActivity = showActivityInfoList.Find(t => { return t.ActivityID == Wars_Values.p_data.curActivityChoiced_ActivityID; });
        monthSignCtrl.SetMonthSignActPanel(ref curActivity);
    }

    public void ShowRewardType6()
    {
        Activity curActivity = showActivityInfoList.Find(t => { return t.ActivityID == Wars_Values.p_data.curActivityChoiced_ActivityID; });
        List<ActivityReward> curActRewardList = curActivity.ActivityRewardList;

        Type6.SetActive(true);
        mailBindRewardItem.SetMailBindRewardItem(ref curActivity, ref curActRewardList);
    }

    /// <summary>
    /// Returns the next icon on each call and clamps at index 4. For example, calls one to five
    /// return indexes 0, 1, 2, 3 and 4, and every later call returns index 4 until ShowRewardType5
    /// resets the counter.
    /// </summary>
    public Texture GetQualityIcon()
    {
        Texture img = null;
        if (curQualityIconIndex >= 4)
        {
            img = QualityIconList[4];
        }
        else
        {
            img = QualityIconList[curQualityIconIndex];
        }
        curQualityIconIndex++;
        return img;
    }

    /// <summary>
    /// Orders rewards for display as claimable first, then NotAwarded, then NotCompleted, then
    /// already claimed, and keeps the input order within each group. For example, states
    /// [IsRewared, AllowRewared, NotCompleted] become [AllowRewared, NotCompleted, IsRewared]. Any
    /// other state is dropped.
    /// </summary>
    private List<ActivityReward> GetShowActRewardList(ref List<ActivityReward> actRewardList)
    {
        List<ActivityReward> returnList = new List<ActivityReward>();

        List<ActivityReward> allowRewardList = new List<ActivityReward>();
        List<ActivityReward> notAwardedList = new List<ActivityReward>();
        List<ActivityReward> notCompletedList = new List<ActivityReward>();
        List<ActivityReward> isRewardedList = new List<ActivityReward>();

        for (int i = 0; i < actRewardList.Count; i++)
        {
            switch (actRewardList[i].RewardState)
            {
                case RewardState.NotCompleted:
                    notCompletedList.Add(actRewardList[i]);
                    break;
                case RewardState.NotAwarded:
                    notAwardedList.Add(actRewardList[i]);
                    break;
                case RewardState.AllowRewared:
                    allowRewardList.Add(actRewardList[i]);
                    break;
                case RewardState.IsRewared:
                    isRewardedList.Add(actRewardList[i]);
                    break;
                default:
                    break;
            }
        }
        returnList.AddRange(allowRewardList);
        returnList.AddRange(notAwardedList);
        returnList.AddRange(notCompletedList);
        returnList.AddRange(isRewardedList);

        return returnList;
    }
}
