using UnityEngine;

public class BattleResultRotate : MonoBehaviour
{
    public RectTransform m_CurTrans;
    public float m_RotateSpeed = 5.0f;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // deltaTime makes m_RotateSpeed degrees per second, independent of frame rate.
        m_CurTrans.Rotate(Vector3.forward, Time.deltaTime * m_RotateSpeed, Space.Self);
    }
}
