/*
 * Spins the given RectTransform clockwise on screen at m_RotateSpeed degrees per second.
 */
using UnityEngine;

public class StateRotate : MonoBehaviour
{
    public RectTransform m_Trans;
    public float m_RotateSpeed = 50f;

    void Update()
    {
        m_Trans.Rotate(Vector3.forward, -Time.deltaTime * m_RotateSpeed, Space.World);
    }
}
