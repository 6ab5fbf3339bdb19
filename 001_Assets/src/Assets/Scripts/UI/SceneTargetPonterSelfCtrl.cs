/*
 * Each frame turns targetTrans about its vertical axis to face the camera, by aiming at the
 * camera's position moved to the target's own height.
 */
using UnityEngine;
using UnityEngine.UI;



public class SceneTargetPonterSelfCtrl : MonoBehaviour
{
    public Transform targetTrans;

	
	void Start () {
	
	}

    void Update()
    {
        Vector3 vec = Camera.main.transform.position - targetTrans.position;
        vec.x = vec.z = 0.0f;
        targetTrans.LookAt(Camera.main.transform.position - vec);
    }
}
