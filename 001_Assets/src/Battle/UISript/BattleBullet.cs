/*
 * Registers `OnClickBtn` as its own GameObject's click handler through `UGUIListener` in Awake,
 * and clears that handler in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleBullet : MonoBehaviour {

    private GameObject m_CurBtn;

    void Awake()
    {
        m_CurBtn = gameObject;
        UGUIListener.Get(m_CurBtn).onClick = OnClickBtn;
    }
    void OnDestroy()
    {
        UGUIListener.Get(m_CurBtn).onClick = null;
    }

    private void ShowBtnUI()
    {

        GetBullets();
    }
    private void OnClickBtn(GameObject obj)
    {

    }
 
    private void GetBullets()
    {

    }
}
