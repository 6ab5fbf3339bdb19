/*
 * Click handler on the tutorial officer figure: each click runs the UI and camera setup for the
 * tutorial manager's current step, then removes itself. Start caches the TutorialManager, wires
 * the click and shows the dialog. Since the handler is removed after one click, the next one needs
 * RegisterOffiecrEvent. After the switch, the officer and dialog are hidden unless the step is
 * Step4. The static OfficerClicked flag is set on every click and is never cleared in this class.
 */
using UnityEngine;

/// <summary>
/// 熟悉船舶控制系统阶段副官Ctrl
/// </summary>
public class TutorialOffiecrCtrl : MonoBehaviour
{
    private TutorialManager m_tutorialManager;
    private TutorialDialog dialog;//副官对话框

    /// <summary>
    /// Static, so it is shared by every officer instance and survives between them; this class only
    /// ever sets it to true.
    /// </summary>
    public static bool OfficerClicked = false;

    void Start()
    {
        // An explicit cast, so it throws InvalidCastException if the scene manager is not a
        // TutorialManager.
        m_tutorialManager = (TutorialManager)NFLSceneManager._instance;

        // Start runs only once. If OnDisable clears this handler, re-enabling does not restore it;
        // RegisterOffiecrEvent must be called.
        UGUIListener.Get(gameObject).onClick = OnClickEvent;

        dialog = UIManager.ins.GetCompByName<TutorialDialog>("Dialog");
        // The officer's dialog is shown when the officer first starts.
        dialog.gameObject.SetActive(true);
    }

    void Update()
    {
    }

    void OnDisable()
    {
        // Clears the click so a disabled officer does not react.
        UGUIListener.Get(gameObject).onClick = null;
    }

    private void OnClickEvent(GameObject go)
    {
        OfficerClicked = true;

        Debug.Log("阶段 " + m_tutorialManager.CurrentStep + "中的副官被点击，可以继续······");

        // Steps 1, 7, 12, 13 and 15 do nothing inside the switch, but still go through the removal
        // and hiding below.
        switch (m_tutorialManager.CurrentStep)
        {
            case Step.Step1:
                break;
            case Step.Step2:
                //设置引导阶段2打开视角转动和缩放提示的触摸事件
                TutorialCamera._instance.SetStep2CameraTouchInput();
                // Step2 switches the camera to its Step2 touch input, shows the gesture hint and
                // removes the finger pointer.
                var Step2PromptOfCamera = UIManager.ins.GetCompByName<TutorialPerspectivePrompt>("PerspectivePrompt");
                Step2PromptOfCamera.gameObject.SetActive(true);
                UIManager.ins.HideFinger();
                break;
            case Step.Step3:
                var TeleBut = UIManager.ins.GetCompByName<TutorialTelescopeButCtrl>("TelescopeBut");
                TeleBut.gameObject.SetActive(true);

                // The finger is placed at 78% of the button's y. A button at y 500 puts the finger
                // at y 390.
                Vector3 TelescopeBut = new Vector3(TeleBut.transform.position.x, TeleBut.transform.position.y * 0.78f, TeleBut.transform.position.z);
                UIManager.ins.ShowFinger(TelescopeBut);
                break;
            case Step.Step4:
                UIManager.ins.ShowOfficerPrompt(4, 3);

                //设置为内川敌船的锁定的提示
                var Ship = m_tutorialManager.GetShip("NeiChuan(JAPAN)(Clone)");
                // Step4 converts the enemy ship's world position to screen space. The finger goes
                // at 90% of that height and the click zone at 105%: for v.y 400, they land at 360
                // and 420.
                Vector3 v = Camera.main.WorldToScreenPoint(Ship.transform.position);
                Vector3 FingerPos = new Vector3(v.x, v.y * 0.9f, v.z);
                UIManager.ins.ShowFinger(FingerPos);

                var LockEnemyClickZone = UIManager.ins.GetCompByName<TutorialLockedEnemyClickZone>("LockedEnemyClickZone");
                LockEnemyClickZone.transform.position = new Vector3(v.x, v.y * 1.05f, v.z);
                // The click zone is shown while the officer stays visible, because the check at
                // the end skips hiding in Step4.
                LockEnemyClickZone.gameObject.SetActive(true);
                break;
            case Step.Step5:
                //设置引导阶段5中打开副炮控制界面的指示
                TutorialCamera._instance.SetStep5CameraTouchInput();


                WeaponControl StandardSetsForControlGunsUI2 = UIManager.ins.GetCompByName<WeaponControl>("CtrlUI");
                StandardSetsForControlGunsUI2.gameObject.SetActive(true);
                // NFLSceneManager.singleScene is a static flag that this switch sets to false here
                // and in Steps 10, 11 and 14, and to true in Step6.
                NFLSceneManager.singleScene = false;


                //显示副炮控制箭头指向副炮控制界面
                TutorialGunDirPrompt Step5_GunDirPrompt = UIManager.ins.GetCompByName<TutorialGunDirPrompt>("GunDirPrompt");
                Step5_GunDirPrompt.gameObject.SetActive(true);

                //隐藏手指提示
                UIManager.ins.HideFinger();
                break;
            case Step.Step6:
                //开打
                //使敌舰外挂TutorialEnemyCheckBullets脚本
                var Ship1 = m_tutorialManager.GetShip("NeiChuan(JAPAN)(Clone)");
                // Step6 arms the enemy's bullet checker with HitNum 100 and TargetStep Step7. If
                // the ship has no such component, this is skipped without error.
                var currenTutorialID2 = Ship1.GetComponent<TutorialEnemyCheckBullets>();
                if (currenTutorialID2 != null)
                {
                    currenTutorialID2.enabled = true;
                    currenTutorialID2.HitNum = 100;
                    currenTutorialID2.TargetStep = Step.Step7;
                }


                //显示开火和装填按钮
                WeaponControl StandardSetsForControlGunsUI = UIManager.ins.GetCompByName<WeaponControl>("CtrlUI");
                //装填按钮
                StandardSetsForControlGunsUI.transform.FindChild("Reload").gameObject.SetActive(true);
                //开火按钮
                StandardSetsForControlGunsUI.transform.FindChild("FireButton").gameObject.SetActive(true);

                //开启不死模式
                NFLSceneManager.singleScene = true;


                //设置开火按钮的手指指示
                Vector3 FingerPosOfFireBut = new Vector3(StandardSetsForControlGunsUI.transform.position.x
                    , StandardSetsForControlGunsUI.transform.position.y * 0.5f
                    , StandardSetsForControlGunsUI.transform.position.z);
                // The fire-button finger sits at half the y of the CtrlUI root.
                UIManager.ins.ShowFinger(FingerPosOfFireBut);
                break;
            case Step.Step7:
                break;
            case Step.Step8:
                // Step8 removes the finger and opens the choice between button and rudder control.
                UIManager.ins.HideFinger();
                //打开舵的选择界面
                TutorialRudderChoicePanel TutorialRudderChoicePanel = UIManager.ins.GetCompByName<TutorialRudderChoicePanel>("RuddersChoicePanel");
                TutorialRudderChoicePanel.gameObject.SetActive(true);
                break;
            case Step.Step9:
                //开启阶段9推动舵打开运动视角和缩放视角的友军的阶段提示
                UIManager.ins.HideFinger();
                //设置引导阶段2打开视角转动和缩放提示的触摸事件
                TutorialCamera._instance.SetStep2CameraTouchInput();
                // Step9 reuses the Step2 camera input and the same gesture hint.
                var StepPromptOfCamera = UIManager.ins.GetCompByName<TutorialPerspectivePrompt>("PerspectivePrompt");
                StepPromptOfCamera.gameObject.SetActive(true);
                break;
            case Step.Step10:
                //解除巡航模式
                NFLSceneManager.singleScene = false;
                //显示副炮控制界面和开火装填
                WeaponControl StandardSetsForControlGunsUI3 = UIManager.ins.GetCompByName<WeaponControl>("CtrlUI");
                // Step10 shows the weapon controls with reload and fire, then points at the weapon
                // icon.
                StandardSetsForControlGunsUI3.gameObject.SetActive(true);
                //装填按钮
                StandardSetsForControlGunsUI3.transform.FindChild("Reload").gameObject.SetActive(true);
                //开火按钮
                StandardSetsForControlGunsUI3.transform.FindChild("FireButton").gameObject.SetActive(true);

                //显示提示武器切换的指示
                var TWeaponIcon = UIManager.ins.GetCompByName<TutorialWeaponSwtich>("WeaponIcon");
                TWeaponIcon.gameObject.SetActive(true);

                //武器切换的手指指示
                Vector3 FingerPosOfReload = new Vector3(TWeaponIcon.transform.position.x
                    , TWeaponIcon.transform.position.y * 0.5f
                    , TWeaponIcon.transform.position.z);
                // The finger goes at half the weapon icon's y.
                UIManager.ins.ShowFinger(FingerPosOfReload);
                break;
            case Step.Step11:
                // Step11 clears the flag, removes the finger, switches the camera input and shows
                // the gun-direction arrow.
                NFLSceneManager.singleScene = false;

                UIManager.ins.HideFinger();
                //开启触摸视角转动任意角度的方式
                TutorialCamera._instance.SetStep11CameraTouchInput();

                //显示副炮控制箭头指向副炮控制界面
                TutorialGunDirPrompt Step11_GunDirPrompt = UIManager.ins.GetCompByName<TutorialGunDirPrompt>("GunDirPrompt");
                Step11_GunDirPrompt.gameObject.SetActive(true);
                break;
            case Step.Step12:
                break;
            case Step.Step13:
                break;
            case Step.Step14:
                //显示副炮控制箭头指向副炮控制界面
                TutorialGunDirPrompt Step14_GunDirPrompt = UIManager.ins.GetCompByName<TutorialGunDirPrompt>("GunDirPrompt");
                // Step14 shows the arrow, weapon controls and ammo switch hint, and sets the
                // Step14 camera input.
                Step14_GunDirPrompt.gameObject.SetActive(true);

                //显示副炮控制界面和开火装填
                WeaponControl StandardSetsForControlGunsUI4 = UIManager.ins.GetCompByName<WeaponControl>("CtrlUI");
                StandardSetsForControlGunsUI4.gameObject.SetActive(true);
                //装填按钮
                StandardSetsForControlGunsUI4.transform.FindChild("Reload").gameObject.SetActive(true);
                //开火按钮
                StandardSetsForControlGunsUI4.transform.FindChild("FireButton").gameObject.SetActive(true);

                //显示切换弹药装填的指示
                var TBulletsSwitch = UIManager.ins.GetCompByName<TutorialBulletsSwitch>("BulletsSwitch");
                TBulletsSwitch.gameObject.SetActive(true);

                //设置引导阶段14:打开视角转动为任意角度方位的触摸事件
                TutorialCamera._instance.SetStep14CameraTouchInput();

                var WeaponControlUI14 = UIManager.ins.GetCompByName<WeaponControl>("CtrlUI");
                WeaponControlUI14.gameObject.SetActive(true);
                //解除巡航模式
                NFLSceneManager.singleScene = false;
                break;
            case Step.Step15:
                break;
            case Step.Step16:
                UIManager.ins.HideFinger();
                // Step16 shows the speed UI and hands over to the manager's scene ending.
                m_tutorialManager.ShowSpeedUI();
                m_tutorialManager.SceneToEnd();
                break;
        }

        // Each registration allows exactly one handled click.
        UGUIListener.Get(gameObject).onClick = null;

        // This reads CurrentStep after the switch has run.
        if (m_tutorialManager.CurrentStep != Step.Step4)
        {
            gameObject.SetActive(false);
            dialog.gameObject.SetActive(false);
        }
    }

    //注册官员的点击事件
    public void RegisterOffiecrEvent()
    {
        //添加官员的事件
        UGUIListener.Get(gameObject).onClick = OnClickEvent;
    }
}
