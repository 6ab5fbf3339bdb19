/*
 * Turns this object to face the main camera every frame, using the camera found at Awake; if no
 * main camera existed then, it never turns.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {

    private Transform m_Trans;
    private Transform m_CamTrans;

    void Awake()
    {
        m_Trans = transform;
        if (Camera.main != null)
        {
            m_CamTrans = Camera.main.transform;
        }
    }

    void Update()
    {
        if (m_CamTrans != null)
        {
            m_Trans.LookAt(m_CamTrans);
        }
    }

}
