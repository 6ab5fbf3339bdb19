/*
 * Turns a part such as a radar around its local Y axis. It either spins at a constant rate, or
 * follows the ship's faceAngle and stays inside ±MaxRot of its starting heading.
 */
using UnityEngine;

public class RotatingObject : MonoBehaviour
{
    public RadarType radarType;
    public float RotationSpeed = 35f;
    public Wars_ShipLocalValue shipValue;
    public float MaxRot = 120;
    public float localRot;

    private void Awake()
    {
        // Stores the starting yaw relative to the ship root, mapped into [-180, 180]. For example,
        // 300 - 30 = 270 becomes -90.
        localRot = transform.eulerAngles.y - transform.root.eulerAngles.y;

        if (localRot > 180)
        {//-180-180取值
            localRot -= 360f;
        }
        else if (localRot < -180)
        {
            localRot += 360f;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // OnlyRotate spins without stopping. SyncWithCam stops turning while the ship is sunk or
        // diving, or when no shipValue is set.
        if(radarType == RadarType.OnlyRotate)
            transform.Rotate(Vector3.up, RotationSpeed * Time.deltaTime, Space.Self);
        else if(radarType == RadarType.SyncWithCam && shipValue != null && !shipValue.sunk && !shipValue.diving)
        {//跟随主炮
            // MoveTowardsAngle takes the shorter way around, and each frame it moves the local yaw
            // at most RotationSpeed * deltaTime degrees toward the target.
            transform.localEulerAngles = new Vector3(0, Mathf.MoveTowardsAngle(transform.localEulerAngles.y, FCSRotation() - transform.root.eulerAngles.y, RotationSpeed * Time.deltaTime), 0);
            //当前角度绕Y轴旋转到和FCS相同角度
        }
    }
    public float FCSRotation()
    {
        //当前角度:
        float nowAngle = transform.eulerAngles.y - transform.root.eulerAngles.y - localRot;
        // C# % keeps the sign, so -400 becomes -40, and the steps below bring the result into
        // [-180, 180].
        nowAngle %= 360;
        if (nowAngle > 180)
        {//-180-180取值
            nowAngle -= 360f;
        }
        else if (nowAngle < -180)
        {
            nowAngle += 360f;
        }
        //目标角度:
        float targetAngle = shipValue.faceAngle - transform.root.eulerAngles.y - localRot;
        targetAngle %= 360;
        if (targetAngle > 180)
        {//-180-180取值
            targetAngle -= 360f;
        }
        else if (targetAngle < -180)
        {
            targetAngle += 360f;
        }
        // Clamps the target to the allowed arc. For example, a relative target of 150 with MaxRot
        // 120 becomes 120.
        if (targetAngle <= MaxRot * -1)
        {       //最大值
            targetAngle = MaxRot * -1;
        }
        else if (targetAngle >= MaxRot)
        {
            targetAngle = MaxRot;
        }
        // If reaching the target would mean sweeping 180 degrees or more, the part goes back to
        // its starting heading. For example, a current angle of -90 and a target of 120 differ by
        // 210, so the target becomes 0.
        if (Mathf.Abs(targetAngle - nowAngle) >= 180)
        {
            targetAngle = 0;
        }
        // Adds back the starting offset and the root yaw so the result is in world yaw.
        targetAngle = targetAngle + localRot + transform.root.eulerAngles.y;
        return targetAngle;
    }
    public enum RadarType
    {
        OnlyRotate,
        SyncWithCam
    }
}
