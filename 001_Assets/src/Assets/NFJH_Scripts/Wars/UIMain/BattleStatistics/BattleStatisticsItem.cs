/*
 * Fills one row of the battle statistics list, putting one player's data on either the left or the
 * right half of the row. Show reads the name, ship class and sunk-ship count from a player
 * battle-info message, looks up the ship type and name in Wars_Values, and writes them into that
 * side's widgets.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleStatisticsItem : MonoBehaviour
{
    public Image[] m_ShipTypesImageList;

    public GameObject m_LeftObj;
    public GameObject m_RightObj;

    public Text m_LeftPlayerName;
    public Image m_LeftShipIcon;
    public Text m_LeftShipName;
    public Text m_LeftKill;

    public GameObject m_LeftBlackBK;

    public Text m_RightPlayerName;
    public Image m_RightShipIcon;
    public Text m_RightShipName;
    public Text m_RightKill;

    public GameObject m_RightBlackBK;

    public void Show(MsgClass.Ans_PlayerBattleInfo info,bool isShowLeft,int num)
    {
        string playerName = info.playerName;
        // Ship types start at 1, so the sprite index is shipType-1. For example, type 1 uses
        // element 0 of m_ShipTypesImageList.
        int shipType = (int)Wars_Values.ShipInfo(info.shipInfo.shipClass).type;

        // Both halves get the dark background on odd row numbers, so the stripe matches across the
        // row. Row 1 is dark and row 2 is not.
        m_LeftBlackBK.SetActive(num % 2 == 1);
        m_RightBlackBK.SetActive(num % 2 == 1);

        string shipName = Wars_Values.typesShipNameDic[info.shipInfo.shipClass];
        // Each branch turns on only its own half and never turns off the other half.
        if (isShowLeft)
        {
            m_LeftObj.SetActive(true);
            m_LeftPlayerName.text = playerName;
            m_LeftShipIcon.sprite = m_ShipTypesImageList[shipType-1].sprite;
            m_LeftShipName.text = shipName;
            m_LeftKill.text = info.battleData.shipSunk.ToString();
        }
        else
        {
            m_RightObj.SetActive(true);
            m_RightPlayerName.text = playerName;
            m_RightShipIcon.sprite = m_ShipTypesImageList[shipType-1].sprite;
            m_RightShipName.text = shipName;
            m_RightKill.text = info.battleData.shipSunk.ToString();
        }
    }
}
