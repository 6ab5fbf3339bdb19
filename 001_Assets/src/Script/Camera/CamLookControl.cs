/*
 * Orbits the main camera around a target while the right mouse button is held. The angle grows
 * with time, and the camera moves on an ellipse around the target in the XZ plane while keeping
 * its own height. It then looks at the target. Both the camera spot and the look point are shifted
 * sideways along the camera's right axis by xOffset.
 */
using UnityEngine;

public class CamLookControl : MonoBehaviour
{
	public float a = 15;
	public float b = 15;

    public float xOffset = -3;

	private Transform m_LookCamTrans;
    private Transform m_LookObjTrans;
	public float m_RotateSpeed = 1;
    private float m_CamLookAngle = 0;

	
	void Start () {
        m_LookCamTrans = Camera.main.transform;
	}

    public void SetLookObjTrans(Transform objTrans)
    {
        m_LookObjTrans = objTrans;
    }

	// Update is called once per frame
	void Update () {

        // When no target has been set, the current ship is taken as the target, retried each frame
        // until one exists.
        if (m_LookObjTrans == null && Singleton<CommonFunc>.Instance.GetCurShipLocalValue() != null)
        {
            m_LookObjTrans = Singleton<CommonFunc>.Instance.GetCurShipLocalValue().transform;
            Debug.Log("GetShip");
        }

	if (m_LookObjTrans != null && Input.GetMouseButton(1)) 
	    {
		m_CamLookAngle += Time.deltaTime* m_RotateSpeed;
                Vector3 targetShipPos = m_LookObjTrans.position;
                Vector3 camPos = new Vector3(targetShipPos.x + b * Mathf.Cos(m_CamLookAngle), 0, targetShipPos.z + a * Mathf.Sin(m_CamLookAngle));
                Debug.DrawRay(camPos, Vector3.up * 10);
                m_LookCamTrans.position = new Vector3(camPos.x, m_LookCamTrans.position.y, camPos.z) + m_LookCamTrans.right * xOffset;
                m_LookCamTrans.LookAt(m_LookObjTrans.position + m_LookCamTrans.right * xOffset);
	    }
    }
}
