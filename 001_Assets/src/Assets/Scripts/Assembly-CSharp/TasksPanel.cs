/*
 * Shows the task screen as tabs whose indexes in Top_Buttons match the AchieveType values: daily
 * and permanent. Opening goes through SetVisible(true) and Init, which may roll over daily tasks,
 * cache the task list from TaskManager and select a first tab. A tab click goes to ShowWhichGroup,
 * which rebuilds the rows under m_ContentTrans from the tasks GetShowTaskList picks and orders.
 * m_LastIndex holds the selected tab and is shared by the click guard, the sprite swap and
 * GetRewardBut. Closing destroys the rows and puts back the disabled tab sprites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using NorneDor;

public class TasksPanel : BaseUIClass {

    /// <summary>
    /// Set in Awake to the latest instance, so other code reaches the panel through this field.
    /// </summary>
    public static TasksPanel _ins = null;

    public GameObject[] Top_Buttons;
    private List<GameObject> curTaskList;

    /// <summary>
    /// Both sprite arrays are indexed by tab index, so every index in Top_Buttons must also be
    /// valid here (two slots by default).
    /// </summary>
    public Sprite[] Button_Disable_Sprites = new Sprite[2];
    public Sprite[] Button_Enable_Sprites = new Sprite[2];

    /// <summary>
    /// Selected tab index, or -1 when none; Init sets -1 so the first tab selection is not
    /// swallowed by the repeat-click guard.
    /// </summary>
    public int m_LastIndex = -1;

    public ScrollRect m_TasksScrollRect;           
    public Transform m_ContentTrans;

    public Transform m_TempParent;

    public Texture Gold, Silver, Medal;

    public Scrollbar m_scrollBar;

    /// <summary>
    /// WaitRewardReady keeps yielding until this becomes true.
    /// </summary>
    public bool _isReady;

    List<Vector3> curDownTaskPosList = new List<Vector3>();

    // 任务组
    private List<Task> m_TaskList;
    /// <summary>
    /// Row click tracking; ShowWhichGroup clears all three on every tab change.
    /// </summary>
    private int preClickTask_ID = -1, curClickTask_ID = -1;
    private GameObject preClickTask;
    private Dictionary<int,StoreGroupCfg> m_StoreGroupCfgDic;

    /// <summary>
    /// AddDelegate must run before any tab click can arrive; InitData may leave m_TaskList null
    /// here if TaskManager is not ready yet, and Init retries it.
    /// </summary>
    void Awake() {
        _ins = this;

        AddDelegate();
        InitTopButtons();
        InitData();
    }

    /// <summary>
    /// Turns on the tab's Prompt child as soon as one task of that type is CompletedAndNotRewarded,
    /// and turns it off only after every task was checked without a match; an empty list leaves the
    /// prompt as it was.
    /// </summary>
    public void CheckSpecTaskIsRewarding(AchieveType targetAchieveType)
    {
        List<Task> tempTaskTypeToShowRewardPointList = null;
        GameObject targetRewardPointObj = null;
        switch (targetAchieveType)
        {
            case AchieveType.Daily:
                tempTaskTypeToShowRewardPointList = m_TaskList.FindAll(t => t.AchieveType == AchieveType.Daily);
                targetRewardPointObj = Top_Buttons[(int)AchieveType.Daily].transform.FindChild("Prompt").gameObject;
                break;
            case AchieveType.Permanent:
                tempTaskTypeToShowRewardPointList = m_TaskList.FindAll(t => t.AchieveType == AchieveType.Permanent);
                targetRewardPointObj = Top_Buttons[(int)AchieveType.Permanent].transform.FindChild("Prompt").gameObject;
                break;
        }

        // With three tasks and none waiting for a reward, checkCount reaches 3 on the last task,
        // and only then is the prompt hidden.
        int checkCount = 0;
        for (int i = 0; i < tempTaskTypeToShowRewardPointList.Count; i++)
        {
            if (tempTaskTypeToShowRewardPointList[i].AchieveState == AchieveState.CompletedAndNotRewarded)
            {
                targetRewardPointObj.SetActive(true);
                break;
            }
            else
            {
                checkCount++;
                if (checkCount == tempTaskTypeToShowRewardPointList.Count)
                    targetRewardPointObj.SetActive(false);
            }
        }
    }

    public override void SetVisible(bool isVisible) {
        if (isVisible) {
            // 初始化界面
            Init((int)AchieveType.Daily);
        } else {
            // 将数据置位，防止刷新的时候出问题了
            Reset();

            // Reset runs before the panel is hidden, so the next Init starts with no rows left
            // over.
            base.gameObject.SetActive(false);

            if (TaskManager._ins != null)
                TaskManager._ins.CheckTasksIsRewarding();
        }
    }

    /// <summary>
    /// 等待奖励界面准备
    /// </summary>
    public IEnumerator WaitRewardReady() {
        // Selects the Permanent tab directly, without OnTopButtonClick, so the same-index guard
        // does not apply here.
        ShowWhichGroup((int)AchieveType.Permanent);
        ChangeTopButtonsStatus((int)AchieveType.Permanent);
        m_LastIndex = (int)AchieveType.Permanent;
        // Checks once per frame.
        while (!_isReady)
            yield return null;
    }

    /// <summary>
    /// 获取新手引导中需要的Btn
    /// </summary>
    public GameObject GetRewardBut() {
        GameObject btnObj = null;
        // Returns the first row's reward button only while the Permanent tab is selected and rows
        // exist; otherwise null.
        if (m_ContentTrans.childCount != 0 && m_LastIndex == (int)AchieveType.Permanent) {
            TaskUI task = m_ContentTrans.GetChild(0).GetComponent<TaskUI>();
            if (task != null) {
                btnObj = task.RewardBut;
            }
        }
        return btnObj;
    }

    public void UpdateGoldAndSilverNumInfo() {
    }

    private void Reset() {

        foreach (Transform trans in m_ContentTrans) {
            if (trans != null)
                Destroy(trans.gameObject);
        }

        foreach (Transform trans in m_TempParent) {
            if (trans != null)
                Destroy(trans.gameObject);
        }

        curTaskList = null;

        InitTopButtons();
    }

    public void Init(int whichFirst) {
        // Cleared first so ChangeTopButtonsStatus has no old tab to restore and OnTopButtonClick
        // accepts whichFirst.
        m_LastIndex = -1;
        DailyTaskReset();
        base.gameObject.SetActive(true);
        InitData();
        InitShow(whichFirst);
        UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetOpenTypeAndOpen(ReturnPanel.OpenPanelType.Task, UIManager.ins.GetCompByName<TasksPanel>("TasksPanel"));
        CheckSpecTaskIsRewarding(AchieveType.Daily);
        CheckSpecTaskIsRewarding(AchieveType.Permanent);
    }

    /// <summary>
    /// 重置每日任务
    /// </summary>
    private void DailyTaskReset() {
        // When server time has reached the stored reset time, the saved tasks are cleared, rebuilt
        // by TaskManager and given the next reset time. Without TaskManager the reset waits, even
        // if it is due.
        double curServerTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();
        if (curServerTime >= Wars_Values.p_data.TaskResetTime && TaskManager._ins != null) {
            // 清空列表数据
            Wars_Values.p_data.m_TaskList.Clear();
            // 重新初始化任务列表
            TaskManager._ins.InitAchieveInfoList();
            // 更新下次任务重置的时间
            Wars_Values.p_data.TaskResetTime = TaskManager.ComputeResetTime();
        }
    }

    /// <summary>
    /// Caches the task list only once, and only when TaskManager exists and has tasks; later calls
    /// keep the first list.
    /// </summary>
    private void InitData() {
        // 任务数据
        if (m_TaskList == null && TaskManager._ins != null && TaskManager._ins.GetTaskList().Count != 0) {
            m_TaskList = TaskManager._ins.GetTaskList();
        }
    }

    private void InitShow(int whichFirst) {
        for (int i = 0; i < Top_Buttons.Length; i++)
            SetTopButState(Top_Buttons[i], false);

        // Every tab is faded to the unselected state first, and then the chosen tab goes through
        // the normal click path.
        OnTopButtonClick(Top_Buttons[whichFirst]);
    }

    void OnDestroy() {
        RemoveDelegate();
    }

    /// <summary>
    /// 事件注册
    /// </summary>
    private void AddDelegate() {
        for (int i = 0; i < Top_Buttons.Length; i++) {
            // Attaches each button's array index to it, so OnTopButtonClick reads that index back
            // as the group (AchieveType) number.
            UIContext.Attach(Top_Buttons[i], i);
            UGUIListener.Get(Top_Buttons[i]).onClick = OnTopButtonClick;
        }
    }

    private void RemoveDelegate() {
        for (int i = 0; i < Top_Buttons.Length; i++) {
            UIContext.Dettach(Top_Buttons[i]);
            UGUIListener.Get(Top_Buttons[i]).onClick = null;
        }
    }

    /// <summary>
    /// 关闭按钮的点击事件
    /// </summary>
    /// <param name="ob"></param>
    private void OnCloseButClick(GameObject ob) {
        SetVisible(false);
    }

    /// <summary>
    /// 顶部按钮的点击事件
    /// </summary>
    /// <param name="obj"></param>
    private void OnTopButtonClick(GameObject obj) {

        // The index attached in AddDelegate says which tab was clicked.
        int index = UIContext.Get<int>(obj);

        // 当第二次点击同一按钮时直接返回，防止断网时连续两次加载的问题
        if (m_LastIndex == index)
            return;

        ShowWhichGroup(index);
        ChangeTopButtonsStatus(index);
        m_LastIndex = index;

    }

    /// <summary>
    /// 设置顶部按钮选中时的状态
    /// </summary>
    /// <param name="ItemBtn"></param>
    /// <param name="isChoicing"></param>
    private void SetTopButState(GameObject ItemBtn, bool isChoicing) {
        GameObject TopLogo = ItemBtn.transform.Find("Logo").gameObject;
        GameObject TopText = ItemBtn.transform.Find("Text").gameObject;

        if (TopLogo == null || TopText == null)
            return;

        if (isChoicing) {
            // Fades from alpha 0.5 to 1 over 0.25 × 0.6 = 0.15 s; the else branch runs the same
            // fade in reverse.
            UITween.ins.ChangeObjAlpha(TopLogo, 0.5f, 1, 0.25f * 0.6f);
            UITween.ins.ChangeObjAlpha(TopText, 0.5f, 1, 0.25f * 0.6f);
        }
        else {
            UITween.ins.ChangeObjAlpha(TopLogo, 1, 0.5f, 0.25f * 0.6f);
            UITween.ins.ChangeObjAlpha(TopText, 1, 0.5f, 0.25f * 0.6f);
        }
    }

    private void ShowWhichGroup(int groupIndex) {
        //  将顶部按钮点击标记置位
        preClickTask_ID = -1;
        curClickTask_ID = -1;
        preClickTask = null;

        // Reset Scrollbar
        m_scrollBar.value = 1f;

        // Rebuilds the rows and then swaps the tab sprites; OnTopButtonClick calls
        // ChangeTopButtonsStatus again after this.
        UpdateCurrentGroup(groupIndex);
        ChangeTopButtonsStatus(groupIndex);
    }

    /// <summary>
    /// 分配任务
    /// </summary>
    /// <param name="groupIndex">点击获取的顶部按钮Btn</param>
    public void UpdateCurrentGroup(int groupIndex) {
        // 清除旧的UI的公用
        foreach (Transform trans in m_ContentTrans) {
            // Unity's Destroy takes effect at the end of the frame, so the old rows stay children
            // of m_ContentTrans for the rest of this frame.
            if (trans != null)
                Destroy(trans.gameObject);
        }

        curTaskList = null;

        if (curTaskList == null) {
            // 生成新的UI渲染
            curTaskList = new List<GameObject>();

            // 页面签区分
            List<Task> curGruopTaskInfoList = m_TaskList.FindAll(t => (int)t.AchieveType == groupIndex);

            // 预处理列表数据
            List<Task> curShowTaskList = GetShowTaskList(ref curGruopTaskInfoList);

            // 每页签下面的生成的方法公用
            GameObject TaskItem = Resources.Load("Prefabs/UI/TaskItemUI") as GameObject;
            // Each new row is parented to the content, gets its rotation and scale reset after
            // parenting, shows one task, and is given a fixed preferred height of 222 for the
            // layout.
            for (int i = 0; i < curShowTaskList.Count; i++) {
                GameObject newItem = GameObject.Instantiate(TaskItem) as GameObject;
                newItem.transform.SetParent(m_ContentTrans);
                newItem.transform.localEulerAngles = Vector3.zero;
                newItem.transform.localScale = Vector3.one;
                newItem.GetComponent<TaskUI>().ShowTask(curShowTaskList[i]);
                newItem.GetComponent<LayoutElement>().preferredHeight = 222f;
                curTaskList.Add(newItem);
            }
        }
    }

    /// <summary>
    /// 预处理当前页签列表数据
    /// </summary>
    /// <param name="curGroupTaskList">点击获取的顶部Btn页分组</param>
    /// <returns></returns>
    private List<Task> GetShowTaskList(ref List<Task> curGroupTaskList) {
        // Tasks are first grouped by Weight, and one task per group is kept. For Weight 3 with
        // PreCondition 1 (Rewarded), 2 (Actived) and 3 (Locked), the sort puts 1 first, 1 is
        // skipped, and 2 is shown.
        Dictionary<int, List<Task>> GroupTasksDic = new Dictionary<int, List<Task>>();
        GroupTasksDic.Clear();

        #region 复杂处理列表数据
        // 在第一次加载时，先将本组数据按其内部分组与状态作区分
        for (int i = 0; i < curGroupTaskList.Count; i++) {
            // 获取任务对应组
            int groupIndex = curGroupTaskList[i].Weight;

            // 容器是否包含这个标签
            if (!GroupTasksDic.ContainsKey(groupIndex)) {
                // 如果不包含，则添加此分组对应的新声明的组
                List<Task> TaskGroupList = new List<Task>();
                TaskGroupList.Add(curGroupTaskList[i]);

                GroupTasksDic.Add(groupIndex, TaskGroupList);
            }
            else {
                // 如果包含，则将任务添加至此任务组
                GroupTasksDic[groupIndex].Add(curGroupTaskList[i]);
            }
        }

        // 显示最终列表
        List<Task> ShowList = new List<Task>();

        // 组间分类，获取存放各组按前置条件排序最小的值，存储到最终显示的列表中
        foreach (int tempIndex in GroupTasksDic.Keys) {
            // A group with one task shows that task whatever its state; a larger group shows only
            // its first task by PreCondition that is neither CompletedAndNoReward nor Rewarded,
            // and nothing if none qualifies.
            if (GroupTasksDic[tempIndex].Count == 1) {
                ShowList.Add(GroupTasksDic[tempIndex][0]);
            }
            else if (GroupTasksDic[tempIndex].Count > 1) {
                // 组内根据前置条件，正序排序
                GroupTasksDic[tempIndex].Sort((x, y) => x.PreCondition.CompareTo(y.PreCondition));

                for (int i = 0; i < GroupTasksDic[tempIndex].Count; i++) {
                    if (GroupTasksDic[tempIndex][i].AchieveState != AchieveState.CompletedAndNoReward &&
                        GroupTasksDic[tempIndex][i].AchieveState != AchieveState.Rewarded) {
                        ShowList.Add(GroupTasksDic[tempIndex][i]);
                        break;
                    }
                }
            }
        }
        #endregion

        #region 复杂预处理任务显示列表
        // 列表资源数据按状态排序
        ShowList.Sort((x, y) => x.AchieveState.CompareTo(y.AchieveState));


        // 根据状态分别暂存数据
        List<Task> lockedTemp = new List<Task>();
        List<Task> activedTemp = new List<Task>();
        List<Task> completeNoRewardTemp = new List<Task>();
        List<Task> rewardedTemp = new List<Task>();

        // The buckets decide the final order, so the earlier state sort has no effect on it.
        // CompletedAndNotRewarded tasks go into lockedTemp, which is placed first, and Locked
        // tasks go into completeNoRewardTemp, which is placed third. A state with no case here
        // drops out of the list.
        for (int i = 0; i < ShowList.Count; i++) {
            switch (ShowList[i].AchieveState) {
                case AchieveState.Locked:
                    completeNoRewardTemp.Add(ShowList[i]);
                    break;
                case AchieveState.Actived:
                    activedTemp.Add(ShowList[i]);
                    break;
                case AchieveState.CompletedAndNotRewarded:
                    lockedTemp.Add(ShowList[i]);
                    break;
                case AchieveState.Rewarded:
                    rewardedTemp.Add(ShowList[i]);
                    break;

            }
        }

        // 分组内，按照列表权重，正序排序
        lockedTemp.Sort((x, y) => x.Weight.CompareTo(y.Weight));
        // Weight, which also keyed the groups, orders the tasks within each state bucket.
        activedTemp.Sort((x, y) => x.Weight.CompareTo(y.Weight));
        completeNoRewardTemp.Sort((x, y) => x.Weight.CompareTo(y.Weight));
        rewardedTemp.Sort((x, y) => x.Weight.CompareTo(y.Weight));


        // 存放最后显示的组
        List<Task> FinalList = new List<Task>();

        // 最终数据按照状态：已完成未领奖->进行中->未解锁->已领奖 的次序排列
        FinalList.AddRange(lockedTemp);
        // The buckets are joined in the order lockedTemp, activedTemp, completeNoRewardTemp,
        // rewardedTemp.
        FinalList.AddRange(activedTemp);
        FinalList.AddRange(completeNoRewardTemp);
        FinalList.AddRange(rewardedTemp);
        #endregion

        return FinalList;
    }

    /// <summary>
    /// ChangeGroupPage
    /// </summary>
    /// <param name="newIndex">newpage</param>
    private void ChangeTopButtonsStatus(int newIndex) {
        // The previous tab gets its disabled sprite and faded state back only if one was selected;
        // -1 skips this.
        if (m_LastIndex >= 0) {
            Top_Buttons[m_LastIndex].GetComponent<Image>().sprite = Button_Disable_Sprites[m_LastIndex];
            SetTopButState(Top_Buttons[m_LastIndex], false);
        }

        Top_Buttons[newIndex].GetComponent<Image>().sprite = Button_Enable_Sprites[newIndex];
        SetTopButState(Top_Buttons[newIndex], true);

        m_LastIndex = newIndex;
    }

    /// <summary>
    /// 初始化创建页签
    /// </summary>
    private void InitTopButtons() {
        // Gives every tab its disabled sprite without a fade, as at startup and on close.
        for (int i = 0; i < Top_Buttons.Length; i++) {
            Top_Buttons[i].GetComponent<Image>().sprite = Button_Disable_Sprites[i];
        }
    }
}
