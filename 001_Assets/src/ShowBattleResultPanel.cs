/*
 * Shows BattleResultPanel on Awake when ReceiveDataHandler has battle results queued; with an
 * empty queue, nothing is shown.
 */
using UnityEngine;

/// <summary>
/// 显示战斗结算界面
/// </summary>
public class ShowBattleResultPanel : MonoBehaviour
{
    void Awake()
    {
        Debug.Log("ShowBattleResultPanel.Awake");
        if (ReceiveDataHandler.battleResultQueue.Count > 0)
        {
            UIManager.ins.SetUIVisible<BattleResultPanel>("BattleResultPanel", true);
        }
    }
}
