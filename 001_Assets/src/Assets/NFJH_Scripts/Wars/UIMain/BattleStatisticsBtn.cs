/*
 * Opens the BattleStatisticsPanel when this object is clicked. The handler is set in Start and
 * cleared in OnDestroy.
 */
using UnityEngine;

public class BattleStatisticsBtn : MonoBehaviour
{
    private void Start ()
    {
        UGUIListener.Get(gameObject).onClick = OnClickBtn;
    }

    void OnDestroy()
    {
        UGUIListener.Get(gameObject).onClick = null;
    }

    void OnClickBtn(GameObject obj)
    {
        UIManager.ins.GetCompByName<BattleStatisticsPanel>("BattleStatisticsPanel").SetVisible(true);
    }
}
