/*
 * Runs a move-to-target step. On enable it removes the first enemy group, makes the ship named
 * "WoErKe(USA)(Clone)" the player, places a target zone offset from the player and gathers five
 * friendly ships. Each frame those ships take the player's speed and turn angle so they sail along
 * with it. On disable the list is cleared and the zone destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 阶段8控制器：移动至目标位置
/// </summary>

public class Step8Ctrl : MonoBehaviour
{
    private TutorialManager m_tutorialManager;

    public GameObject TargetZonePrefab;

    private GameObject targetZone;

    private List<Wars_ShipLocalValue> ships = new List<Wars_ShipLocalValue>();

    private void OnEnable()
    {
        Reset();
    }

    private void OnDisable()
    {
        /// 清除阶段8中需要跟随玩家船的友方船列表
        ships.Clear();
        /// 销毁目标位置区域
        Destroy(targetZone);
    }

    private void Reset()
    {
        m_tutorialManager = NFLSceneManager._instance as TutorialManager;

        /// 销毁敌方战舰
        m_tutorialManager.DestroyEnemyShipsFirst();
        /// 确保设置沃尔克号玩家船对象
        NFLSceneManager.player = m_tutorialManager.GetShip("WoErKe(USA)(Clone)");

        /// 设置让玩家船行驶到的目标位置
        SetTargetZone();

        /// 获取需要跟随玩家船的船只
        GetFollowShips();
        
        /// 官员旁白恢复初始状态
        UIManager.ins.ShowOfficerPrompt(7, 6);
    }

    private void Update()
    {
        if (ships.Count != 0)
        {
            FollowPlayer();
        }
    }

    private void SetTargetZone()
    {
        if (NFLSceneManager.player != null)
        {
            Vector3 currentPos = NFLSceneManager.player.transform.position;
            /// 目标位置
            Vector3 targetPos = new Vector3(currentPos.x + 50.0f, currentPos.y + 10.0f, currentPos.z - 250.0f);
            // A player at (0, 0, 0) gets the zone at (50, 10, -250).
            targetZone = Instantiate(TargetZonePrefab, Vector3.zero, Quaternion.identity) as GameObject;
            targetZone.transform.position = targetPos;
            Debug.Log("设置玩家船需要行驶到的目标位置！");
        }
    }

    private void GetFollowShips()
    {
        Debug.Log("获取需要跟随Player的船只==============" + m_tutorialManager);
        /// 友军舰队（即需要设置为行驶跟随玩家船的船只）
        ships.Add(m_tutorialManager.GetShip("GeWen(USA)(Clone)"));
        ships.Add(m_tutorialManager.GetShip("PuLeiSiDun(USA)(Clone)"));
        ships.Add(m_tutorialManager.GetShip("BenHaMu(USA)(Clone)"));
        ships.Add(m_tutorialManager.GetShip("HuaShengDun(USA)(Clone)"));
        ships.Add(m_tutorialManager.GetShip("NanDe(USA)(Clone)"));
    }

    private void FollowPlayer()
    {
        foreach (Wars_ShipLocalValue v in ships)
        {
            // A null entry ends the whole pass, so ships listed after it are not updated that
            // frame.
            if (v == null)
            {
                return;
            }

            // Speed is set through the ship manager, while turnAngle is copied straight onto each
            // ship value.
            v.GetComponent<Wars_ShipManager>().ChangeShipSpeed(NFLSceneManager.player.objectSpeed);
            v.turnAngle = NFLSceneManager.player.turnAngle;
        }
    }
}
