/*
 * A trigger zone for the Step8 transition. When a collider whose parent is named
 * "WoErKe(USA)(Clone)" enters, it plays camera transitions, removes the friendly ships, sets the
 * dialog back, hides the officer, moves the tutorial to Step9 and hides the speed and steering UI.
 * Each frame it checks whether it is still inside the main camera's view; if not, it jumps to a
 * fixed offset from the player.
 */
using UnityEngine;

/// <summary>
/// 锁定区域范围
/// </summary>
public class TutorialTargetZone : MonoBehaviour
{
    private TutorialManager m_tutorialManager;

    private TutorialTargetZoneDirectPrompt ZoneDirectPrompt;

    void OnEnable()
    {
        m_tutorialManager = (TutorialManager)NFLSceneManager._instance;
        ZoneDirectPrompt = UIManager.ins.GetCompByName<TutorialTargetZoneDirectPrompt>("TargetZoneDirectPrompt");
        // Clears any pending move from an earlier activation.
        isChanging = false;
    }

    void OnDisable()
    {
        m_tutorialManager = null;
    }

    /// <summary>
    /// The name test is on the entering collider's parent, so the collider has to be a child of the
    /// named ship.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        //判断玩家是否到达双方领地边界
        if (collider != null
            && collider.transform.parent.gameObject.name == "WoErKe(USA)(Clone)")
        {
            Debug.Log("玩家已经开到了指定的区域，阶段8过渡到阶段9！");


            //镜头转场
            TutorialCamera._instance.SetTransitionAni(0f, 1f, 1.5f);
            TutorialCamera._instance.SetTransitionAni(1.5f, 0f, 1.5f);

            //销毁新出现的三艘友军单位
            m_tutorialManager.DestroyFriendShips();

            //显示对话框
            var Dialog = UIManager.ins.GetCompByName<TutorialDialog>("Dialog");
            Dialog.SetDialogBack();

            //显示副官退场界面提示
            var TeacherOfficer = UIManager.ins.GetCompByName<TutorialOffiecrCtrl>("Officer");
            // The officer goes away for this transition.
            TeacherOfficer.gameObject.SetActive(false);

            //更新阶段到阶段9并且隐藏手指指示和箭头指示
            m_tutorialManager.SetCurrentStep(1.5f, Step.Step9);

            //界面的油门速度界面和转向指示的东西添加隐藏
            HideSpeedAndTurnIndicator();
        }
    }


    /// <summary>
    /// 隐藏速度和转向指针左右的界面
    /// </summary>
    private void HideSpeedAndTurnIndicator()
    {
        //隐藏左右摇杆控制指示
        var SpeedControl = UIManager.ins.GetCompByName<SpeedControl>("SpeedControl");
        SpeedControl.gameObject.SetActive(false);


        //隐藏转向提示条
        var TurningIndicator = UIManager.ins.GetCompByName<TutorialTurningIndicator>("TurningIndicator");//TurningIndicator
        TurningIndicator.gameObject.SetActive(false);


        //只能隐藏按钮操作界面，之后从阶段8开始不存在巡航模式
        var ShipSpeedControlWithButt = UIManager.ins.GetCompByName<ShipSpeedControl2>("ShipSpeedControl2");
        // Both steering schemes are hidden no matter which one the player picked.
        ShipSpeedControlWithButt.gameObject.SetActive(false);

        var ShipSpeedControlWithRudder = UIManager.ins.GetCompByName<DragUI>("JoyControl");
        ShipSpeedControlWithRudder.transform.parent.parent.gameObject.SetActive(false);
    }





    /// <summary>
    /// 是否到达镜头外
    /// </summary>
    private bool isChanging;

    void Update()
    {
        //到达镜头视角外，更新新的区域范围
        CheckUpInSight();
        // Relocation happens in the same frame as the check.
        if (isChanging)
        {
            isChanging = false;

            Vector3 playerPos = NFLSceneManager.player.transform.position;

            // World-axis offset from the player: a player at (0, 0, 0) puts the zone at (50, 15,
            // -125).
            Vector3 NewPos = new Vector3(playerPos.x + 50, playerPos.y + 15, playerPos.z - 125);
            transform.position = NewPos;
        }
    }

    /// <summary>
    /// 判断锁定区域是否到达视角之外
    /// </summary>
    /// <returns></returns>
    private void CheckUpInSight()
    {
        Vector3 v = Camera.main.WorldToViewportPoint(transform.position);
        // The zone counts as in view only when both viewport coordinates are strictly between 0
        // and 1. A point exactly on an edge counts as outside.
        if ((v.x < 1 && v.x > 0) && (v.y < 1 && v.y > 0))
        {
            return;
        }

        isChanging = true;
    }
}
