/*
 * Handles the battle-map button: a click toggles the map for the current map type, ship or plane.
 * Around the map it hides or restores the ship HUD, fog, the capture-point panel and the aircraft
 * panel. Wars_Values.isInMap decides whether a click opens or closes; OpenMap sets it and CloseMap
 * clears it. The settings panel reports the ship control layout through OnOperateTypeChangeEvent,
 * and HideSomeUIElements remembers which layout object it hid so that restoring the HUD can show
 * it again.
 */
using UnityEngine;
using System.Collections;

//地图开关控制
public class MapOpenBtnCtrl : MonoBehaviour {
    public Camera mainCamera;
    public GameObject backPrmopt;
    public GameObject CtrlUI;
    public GameObject GunAimer;
    public GameObject ShipOperateType0;
    public GameObject ShipOperateType1;
    public GameObject ShipOperateType2;
    /// <summary>
    /// Control-layout object hidden along with the HUD and shown again when the HUD is restored.
    /// </summary>
    private GameObject TargetShipOperateType;
    public GameObject TurningIndicator;
    public GameObject SpeedControl;
    public GameObject Crosshair_Main;
    public GameObject TargetingSystem;
    public GameObject FlashRed;
    public GameObject BattleMapMask;

    void Awake()
    {
        backPrmopt.SetActive(false);
        // Clicks on this object's own GameObject toggle the map.
        UGUIListener.Get(gameObject).onClick = OnOpenMapBtnClickEvent;
    }

    void Start()
    {
        // Layout changes are tracked only when the settings panel can be found here.
        if (UIManager.ins != null && UIManager.ins.GetCompByName<BattleSettingPanel>("BattleSettingPanel") != null) {
            UIManager.ins.GetCompByName<BattleSettingPanel>("BattleSettingPanel").operateTypeChangeEvent = OnOperateTypeChangeEvent;
        }
    }

    void OnDestroy() {
        UGUIListener.Get(gameObject).onClick = null;
        if (UIManager.ins != null && UIManager.ins.GetCompByName<BattleSettingPanel>("BattleSettingPanel") != null) {
            UIManager.ins.GetCompByName<BattleSettingPanel>("BattleSettingPanel").operateTypeChangeEvent = null;
        }
    }

    private void OnOperateTypeChangeEvent(GameObject obj) {
        TargetShipOperateType = obj;
    }

    /// <summary>
    /// 地图按钮点击事件
    /// </summary>
    void OnOpenMapBtnClickEvent(GameObject obj)
    {
        // Opening turns targeting off for both map types; closing turns it back on.
        if (!Wars_Values.isInMap) { //打开地图面板
            if (Wars_Values.currentMapType == BattleMapType.Ship) {
                OpenShipMap();	//打开战舰地图
            } else if (Wars_Values.currentMapType == BattleMapType.Plane) {
                OpenMap();	//打开紧急出击本局模式地图
                UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").GotoPlaneMap(true);
            }
            TargetingSystem.SetActive(false);
        } else {		//关闭地图面板
            // While IsNeedDisploy equals 1 the map cannot be closed, so the click is ignored.
            if (Wars_Values.CombatData.IsNeedDisploy == 1) {
                return ;
            }
            if (Wars_Values.currentMapType == BattleMapType.Ship) {
                CloseShipMap();	//关闭战舰地图
                // Leaving the ship map also takes the aircraft panel out of map mode and hides it.
                UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").GotoPlaneMap(false);	//进入飞机驾驶
                UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").SetVisible(false);
            } else if (Wars_Values.currentMapType == BattleMapType.Plane) {
                // The plane map closes without restoring the ship HUD, which CloseMap leaves
                // hidden for this type; instead, the aircraft panel is shown and returned to
                // flight view.
                CloseMap(BattleMapType.Plane);	//关闭紧急出击本局模式地图
                
                UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").SetVisible(true);
                UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").GotoPlaneMap(false);
                UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").FromMapToAircraft();
            }
            TargetingSystem.SetActive(true);
        }
    }

   	/// <summary>
    /// 战舰地图设置
    /// </summary>
    public void OpenShipMap() {
        if (UIManager.ins != null) {
            UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").SetVisible(true);
        }
        OpenMap();
        TargetingSystem.SetActive(false);
    }
    /// <summary>
    /// 打开战斗地图
    /// </summary>
    private void OpenMap() {
        // The telescope is reset to its second zoom setting before the map is shown.
        TelescopeControl.SetTelescopeZoom2();
        
        if (UIManager.ins != null && UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel") != null) {
            UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").ShowCapturePanel(false);
        }
        HideSomeUIElements(true);
        backPrmopt.SetActive(true);
        // Fog is turned off while the map is open and turned back on in CloseMap.
        RenderSettings.fog = false;
        Wars_Values.isInMap = true;
    }
    /// <summary>
    /// 关闭战舰地图
    /// </summary>
    public void CloseShipMap(bool isOnlyCloseMinimapPanel = false){
        // With true, only the minimap panel is hidden; isInMap, fog and the HUD stay as they were.
        if (isOnlyCloseMinimapPanel) {
            if (UIManager.ins != null) {
                UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").SetVisible(false);
            }
        } else {
            if (UIManager.ins != null) {
                UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").SetVisible(false);
            }
            CloseMap(BattleMapType.Ship);
        }
    }
    /// <summary>
    /// 关闭战斗地图
    /// </summary>
    private void CloseMap(BattleMapType type)
    {
        if (UIManager.ins != null && UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel") != null) {
            UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").ShowCapturePanel(true);
        }
        // Only the ship map restores the HUD and targeting; for the plane map, the click handler
        // manages its own panels.
        if (type == BattleMapType.Ship) {
            HideSomeUIElements(false);
            TargetingSystem.SetActive(true);
        }
        backPrmopt.SetActive(false);
        RenderSettings.fog = true;
        Wars_Values.isInMap = false;
    }

    public void DelayCloseBigMapanel() {
        // Started by name, so the coroutine method must keep the name DelayCloseMapPanel.
        StartCoroutine("DelayCloseMapPanel");
    }

    private IEnumerator DelayCloseMapPanel() {
        // Waits 0.15 seconds of scaled game time, then does a full ship-map close.
        yield return new WaitForSeconds(0.15f);
        CloseShipMap();
    }

    public void HideSomeUIElements(bool isHide) {
        if (isHide) {
            // Cleared so the layout object is always chosen from the current operate type,
            // replacing any value set by OnOperateTypeChangeEvent.
            TargetShipOperateType = null;
            CtrlUI.SetActive(false);
            GunAimer.SetActive (false);
            if (TargetShipOperateType == null) {
                // Default maps to ShipOperateType0, RockingBar to ShipOperateType1 and Rudder to
                // ShipOperateType2.
                if (Singleton<CommonFunc>.Instance.GetCurShipOperateType() == ShipOperateType.Default) {
                    TargetShipOperateType = ShipOperateType0;
                } else if (Singleton<CommonFunc>.Instance.GetCurShipOperateType() == ShipOperateType.RockingBar) {
                    TargetShipOperateType = ShipOperateType1;
                } else if (Singleton<CommonFunc>.Instance.GetCurShipOperateType() == ShipOperateType.Rudder) {
                    TargetShipOperateType = ShipOperateType2;
                }
            }
            TargetShipOperateType.SetActive(false);
            TurningIndicator.SetActive (false);
            SpeedControl.SetActive(false);
            Crosshair_Main.SetActive (false);
            FlashRed.SetActive(false);
            BattleMapMask.SetActive(false);
        } else {
            CtrlUI.SetActive(true);
            GunAimer.SetActive (true);
            // Null when the HUD is restored before anything was hidden and no layout was reported.
            if (TargetShipOperateType != null) {
                TargetShipOperateType.SetActive(true);
            }
            TurningIndicator.SetActive (true);
            SpeedControl.SetActive(true);
            Crosshair_Main.SetActive (true);
            FlashRed.SetActive(true);
            BattleMapMask.SetActive(true);
        }
    }
}
