/*
 * Keeps a minimap marker on one ship: Show sets its hull sprite, side colour, position and
 * heading, and Update repeats position and heading each frame until the ship sinks, then hides the
 * marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleShipTag : MonoBehaviour
{
    public bool IsUsed;
    public RectTransform m_RectTrans;
    public Image m_Image;
    public Sprite[] m_ShipTypeList;

    public Color EnemyColor;
    public Color FriendColor;
    public Color TeamColor;
    public Color SelfColor;

    private Wars_ShipLocalValue m_ShipValue;

    public void Show(Wars_ShipLocalValue shipValue, HULLClASSIFICATION shipType, bool isEnemy, bool isSelf, bool isTeam)
    {
        m_ShipValue = shipValue;

        this.gameObject.SetActive(true);
        // The hull value is offset by one, so value 1 uses m_ShipTypeList[0].
        m_Image.sprite = m_ShipTypeList[(int)shipType - 1];

        if (isSelf)
        {
            m_Image.color = SelfColor;
        }
        else if (isEnemy)
        {
            m_Image.color = EnemyColor;
        }
        else
        {
            m_Image.color = isTeam ? TeamColor : FriendColor;
        }

        Vector3 uiBottomPos = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(m_ShipValue.transform.position);
        m_RectTrans.position = new Vector3(uiBottomPos.x, uiBottomPos.y, 0);
        // World yaw is negated into the UI's z angle so the icon turns the same way on screen as
        // the ship does seen from above.
        m_RectTrans.eulerAngles = new Vector3(0, 0, -m_ShipValue.transform.eulerAngles.y);
    }

    void Update()
    {
        if (m_ShipValue != null)
        {
            if (!m_ShipValue.sunk)
            {
                Vector3 uiBottomPos = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(m_ShipValue.transform.position);
                m_RectTrans.position = new Vector3(uiBottomPos.x, uiBottomPos.y, 0);
                m_RectTrans.eulerAngles = new Vector3(0, 0, -m_ShipValue.transform.eulerAngles.y);
            }
            else
            {
                if (gameObject.activeSelf)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
