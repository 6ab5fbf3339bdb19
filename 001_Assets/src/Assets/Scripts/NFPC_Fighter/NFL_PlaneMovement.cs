/*
 * Flight state fields and static heading and distance helpers for plane motion; a subclass fills
 * the fields each physics step and calls these helpers to choose speed and heading.
 */
using UnityEngine;


public class NFL_PlaneMovement : MonoBehaviour {
	public float m_TargetAngle;
	public float m_TargetHeight;
	public float m_TargetSpeed;
	public float m_TargetRotSpeed;
	public float m_TargetDisFactor;
	public float m_TargetDis;
	public Vector3 m_TargetDir = Vector3.zero;

	public float m_Speed;
	public float m_HorizonSpeed;
	public Vector3 m_Pos;
	public Vector3 m_Angle;
	public Vector3 m_Dir;
	public float m_RotSpeed;
	public float m_lastRotSign;
	public float m_SmoothX;
	public float m_SmoothZ;
	public float m_TrueAngular;
	public Vector3 m_lastPos;
	public float angleDiff;

	public NFL_PlaneMovement() {
	}

	public void Awake() {
	}

	public void Start() {
	}

	public void Update() {
	}

	/// <summary>
	/// Maps distance onto 0 to 1 with an arctangent curve, at 0.5 when distance equals maxSpeed *
	/// dis.
	/// </summary>
	public static float DistanceRate(Vector3 targetPos , Vector3 pos , float maxSpeed , float dis) {
		float distance = Vector3.Distance(targetPos , pos);
		return Mathf.Atan((distance - maxSpeed * dis) / maximum_main_turret.WEAPON_RANGE_MULTIPLIER * 2f) / Mathf.PI + 0.5f;
	}

	/// <summary>
	/// Yaw in degrees with 0 along +z and 90 along +x: (1,0) gives 90, (-1,0) 270, (1,1) 45. A
	/// near-zero x offset is treated as straight ahead or behind to avoid dividing by it.
	/// </summary>
	public static float GetTargetDirection(Vector3 shipPosition , Vector3 targetPos) {
		float result;
		if (Mathf.Abs(targetPos.x - shipPosition.x) <= 0.3f) {
			if (targetPos.z - shipPosition.z > 0f) {
				result = 0f;
			} else {
				result = 180f;
			}
		} else {
			result = Mathf.Atan((targetPos.z - shipPosition.z) / (targetPos.x - shipPosition.x)) * -57.29578f + 90f;
			if (targetPos.x < shipPosition.x) {
				result += 180f;
			}
		}
		return result;
	}

	/// <summary>
	/// Distance in the XZ plane from the origin to the line through pos along dir; radius cancels
	/// out, but a zero radius or flat dir leaves a zero denominator.
	/// </summary>
	public static float DistancetoLine(Vector3 pos , Vector3 dir , float radius) {
		Vector3 lineStart = pos - dir.normalized * radius;
		Vector3 lineEnd = pos + dir.normalized * radius;
		Vector3 point = Vector3.zero;
		return Mathf.Abs((lineEnd.x - lineStart.x) * (lineStart.z - point.z) - (lineStart.x - point.x) * (lineEnd.z - lineStart.z)) / Mathf.Sqrt(Mathf.Pow(lineEnd.x - lineStart.x , 2f) + Mathf.Pow(lineEnd.z - lineStart.z , 2f));
	}
}
