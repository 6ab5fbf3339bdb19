/*
 * Shows only the child object whose array index equals the current ship operate type's integer
 * value.
 */
using UnityEngine;

public class InitShipOperateType : MonoBehaviour
{
    public GameObject[] m_OperateTypeObjs;

    void Start()
    {
        int tIndex = (int)Singleton<CommonFunc>.Instance.GetCurShipOperateType();
        for (int i = 0; i < m_OperateTypeObjs.Length; i++)
        {
            m_OperateTypeObjs[i].SetActive(i == tIndex);
        }
    }

}
