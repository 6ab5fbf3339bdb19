/*
 * Lets the player pick button control or rudder (drag) control for the ship. Enabling the panel
 * hides both control UIs, clears clickedObj and wires the two choices. A choice saves 0 (buttons)
 * or 1 (rudder) under "NFLShipOperateType", shows the speed gauge, turning indicator and chosen
 * control UI, and hides the panel. Deactivating the panel fires OnDisable, which removes both
 * handlers.
 */
using UnityEngine;

/// <summary>
/// 舵的控制方式选择，按钮操作方式还是舵操作方式
/// </summary>
public class TutorialRudderChoicePanel : MonoBehaviour {

    private GameObject Rudder1;
    private GameObject Rudder2;

    private ShipSpeedControl2 shipSpeedControl2;

    private DragUI dragUI;

    public static GameObject clickedObj;

    void OnEnable () {

        // Static, so other code can read which button was last chosen; reset on each showing.
        clickedObj = null;
        Rudder1 = transform.Find("Rudder1").gameObject;
        Rudder2 = transform.Find("Rudder2").gameObject;

        UGUIListener.Get(Rudder1).onClick = OnRudder1ButClick;
        UGUIListener.Get(Rudder2).onClick = OnRudder2ButClick;
        shipSpeedControl2 = UIManager.ins.GetCompByName<ShipSpeedControl2>("ShipSpeedControl2");
        // Both control schemes are hidden while the choice is pending.
        shipSpeedControl2.gameObject.SetActive(false);

        dragUI = UIManager.ins.GetCompByName<DragUI>("JoyControl");
        // The object hidden is two levels above the DragUI, taking the whole joystick group with
        // it.
        dragUI.transform.parent.parent.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        UGUIListener.Get(Rudder1).onClick = null;
        UGUIListener.Get(Rudder2).onClick = null;
    }

    /// <summary>
    /// 选择按钮控制方式
    /// </summary>
    /// <param name="ob"></param>
    public void OnRudder1ButClick(GameObject ob)
    {
        Debug.Log("您选择了按钮方式！" + ob);
        clickedObj = ob;

        PlayerPrefs.SetInt("NFLShipOperateType", 0);
        // Saving right away writes the choice to storage instead of waiting for the application to
        // quit.
        PlayerPrefs.Save();

        ShowSpeedAndTurnIndicator();
        shipSpeedControl2.gameObject.SetActive(true);
        // Hiding the panel fires OnDisable, which clears both click handlers.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 选择舵控制方式
    /// </summary>
    /// <param name="ob"></param>
    public void OnRudder2ButClick(GameObject ob)
    {
        Debug.Log("您选择了舵方式！" + ob);
        clickedObj = ob;

        PlayerPrefs.SetInt("NFLShipOperateType", 1);
        PlayerPrefs.Save();


        ShowSpeedAndTurnIndicator();
        // The same grandparent of JoyControl that OnEnable hid is shown again.
        dragUI.transform.parent.parent.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }


    /// <summary>
    /// 选择分叉口显示油门速度指示界面
    /// </summary>
    private void ShowSpeedAndTurnIndicator()
    {
        //显示油门速度表界面
        var SpeedControl = UIManager.ins.GetCompByName<SpeedControl>("SpeedControl");
        SpeedControl.gameObject.SetActive(true);
        // The component is enabled as well as its object, in case it was left disabled.
        SpeedControl.enabled = true;


        //显示转向提示条
        var TurningIndicator = UIManager.ins.GetCompByName<TutorialTurningIndicator>("TurningIndicator");//TurningIndicator
        TurningIndicator.gameObject.SetActive(true);
    }
}
