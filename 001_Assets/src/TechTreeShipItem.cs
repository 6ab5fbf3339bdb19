/*
 * Shows one ship in the tech tree, with its class name, year, icon and a lock overlay, and opens
 * the unlock panel when clicked. Its ship index is -1 until TechTreePanel assigns it from config;
 * the display is rebuilt from game data each time the item is enabled. Server unlock messages can
 * hide the lock while the item is active.
 */
using NorneDor;
using UnityEngine;
using UnityEngine.UI;

public class TechTreeShipItem : MonoBehaviour
{
    public Text m_ClassName;
    public RawImage m_ShipIcon;
    public GameObject m_LockObj;
    public GameObject m_ClickBK;
    public Text m_Year;

    /// <summary>
    /// Holds -1 until TechTreePanel copies the value from the item config after cloning.
    /// </summary>
    public int m_ShipIndexAtDataPath = -1;

    private void Awake()
    {
        AddDelegate();
    }

    private void AddDelegate()
    {
        // Uses += so other handlers on the same click target are kept.
        UGUIListener.Get(m_ClickBK).onClick += OnClickShipBK;
        EventClass.AddListener(SToCEventCode.receiveUnlockTechInfo, _receiveUnlockTechInfo);
        EventClass.AddListener(SToCEventCode.receiveUnlockTechFailInfo, _receiveUnlockTechInfo);
    }

    private void RemoveDelegate()
    {
        UGUIListener.Get(m_ClickBK).onClick -= OnClickShipBK;
        EventClass.RemoveListener(SToCEventCode.receiveUnlockTechInfo, _receiveUnlockTechInfo);
        EventClass.RemoveListener(SToCEventCode.receiveUnlockTechFailInfo, _receiveUnlockTechInfo);
    }

    void OnDestroy()
    {
        RemoveDelegate();
    }

    /// <summary>
    /// Rereads the data on each activation, so the lock reflects UnLockTechDic even if messages
    /// arrived while inactive.
    /// </summary>
    void OnEnable()
    {
        InitShow();
    }

    private void OnClickShipBK(GameObject obj)
    {
        // The tech tree is hidden first; the EventClass calls below still update its slider and
        // highlight while it is hidden.
        UIManager.ins.GetCompByName<TechTreePanel>("TechTreePanel").SetVisible(false);

        if (UIManager.ins.GetCompByName<ShipUnlockPanel>("ShipUnlockPanel") == null)
        {
            Debug.LogError("Error:Can not find ShipUnlockPanel");
        }

        UIManager.ins.GetCompByName<ShipUnlockPanel>("ShipUnlockPanel").SetData(m_ShipIndexAtDataPath);
        UIManager.ins.GetCompByName<ShipUnlockPanel>("ShipUnlockPanel").SetVisible(true);

        if (EventClass.OnClickedTechTreeShipItem != null)
        {
            EventClass.OnClickedTechTreeShipItem(m_ShipIndexAtDataPath);
        }
        if (EventClass.OnClickedTechTreeShipItemTrans != null)
        {
            // obj is m_ClickBK, so its parent is passed, and the panel looks up "BK" under it.
            EventClass.OnClickedTechTreeShipItemTrans(obj.transform.parent);
        }
    }

    private void InitShow()
    {
        Wars_ObjectData objectData = Wars_Values.ShipInfo(m_ShipIndexAtDataPath);

        // If no ship data is found, the prefab's text, icon and lock state are left unchanged.
        if (objectData != null)
        {
             m_ClassName.text = Wars_Values.typesShipNameDic[m_ShipIndexAtDataPath];
             m_Year.text = objectData.year.ToString();


            Texture texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Ship, objectData.objectIcon) as Texture;
            m_ShipIcon.texture = texture;

            if (Wars_Values.p_data.UnLockTechDic.ContainsKey(m_ShipIndexAtDataPath))
            {
                m_LockObj.SetActive(false);
            }
            else
            {
                m_LockObj.SetActive(true);
            }
        }
    }

    private void _receiveUnlockTechInfo(SessionData sd)
    {
        // Inactive items ignore the message; OnEnable picks up the state later.
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        MsgClass.PlayerTechInfo data = sd.getData(typeof(MsgClass.PlayerTechInfo)) as MsgClass.PlayerTechInfo;

        // The failure event uses this handler too; the lock is hidden only when the payload parses
        // and its shipClass matches this item.
        if (data != null && m_ShipIndexAtDataPath == data.shipClass)
        {
            m_LockObj.SetActive(false);
        }
    }
}
