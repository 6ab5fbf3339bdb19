/*
 * Switches the battle view between ships and aircraft using two top buttons, only one of which is
 * shown: the one leading to the other view. Each switch records the view in
 * Wars_Values.currentMapType. When the map is open (Wars_Values.isInMap), it also swaps the ship
 * map and the BattleAircraftPanel found by name. ResetToLookShip restores the ship state of the
 * buttons and the map type without touching any panel.
 */
using UnityEngine;
using NorneDor;

public class BattleAircraft : MonoBehaviour
{
    // 顶部按钮去往飞机
    public GameObject m_GotoPlaneBtn;

    // 顶部按钮去往船
    public GameObject m_GotoShipBtn;

    // 飞机页面
    public BattleAircraftPanel m_AircraftPanel;

    void Awake()
    {
        AddDelegate();
    }

    #region 按钮监听
    private void AddDelegate()
    {
        // 顶部按钮去往飞机
        UGUIListener.Get(m_GotoPlaneBtn).onClick = OnClickGotoPlaneBtn;
        // 顶部按钮去往船
        UGUIListener.Get(m_GotoShipBtn).onClick = OnClickGotoShipBtn;
    }

    private void RemoveDelegate()
    {
        UGUIListener.Get(m_GotoPlaneBtn).onClick = null;
        UGUIListener.Get(m_GotoShipBtn).onClick = null;
    }

    private void OnDestroy()
    {
        RemoveDelegate();
    }
    #endregion


    // 点击Goto飞机按钮
    void OnClickGotoPlaneBtn(GameObject obj)
    {
        // With no player or no planes, the switch stops with error message 10335 and nothing
        // changes.
        if (NFLSceneManager.player == null || !NFLSceneManager.player.HasPlanes)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10335);
            return;
        }

        // While IsNeedDisploy is 1, the switch is refused silently, with no message.
        if (Wars_Values.CombatData.IsNeedDisploy == 1)
        {
            return;
        }

        // The buttons flip only after both checks pass, so a refused click leaves the UI as it
        // was.
        m_GotoPlaneBtn.SetActive(false);
        m_GotoShipBtn.SetActive(true);

        Wars_Values.currentMapType = BattleMapType.Plane;
        if (Wars_Values.isInMap)
        {
            UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn").CloseShipMap(true);
            UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").SetVisible(true);
            UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").GotoPlaneMap(true);
        }
        else
        {
            m_AircraftPanel.SetVisible(true);
        }

    }

    // 点击Goto船按钮
    void OnClickGotoShipBtn(GameObject obj)
    {
        m_GotoPlaneBtn.SetActive(true);
        m_GotoShipBtn.SetActive(false);

        Wars_Values.currentMapType = BattleMapType.Ship;

        if (Wars_Values.isInMap)
        {
            UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").SetVisible(false);
            UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn").OpenShipMap();
        }
        else
        {
	        // Off the map only the panel is hidden; the ship map is reopened just in the map
	        // branch.
	        UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").SetVisible(false);
        }
    }

    public void ResetToLookShip()
    {
        m_GotoPlaneBtn.SetActive(true);
        m_GotoShipBtn.SetActive(false);
        Wars_Values.currentMapType = BattleMapType.Ship;
    }
}
