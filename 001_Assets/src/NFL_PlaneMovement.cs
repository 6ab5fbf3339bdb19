/*
 * Holds public movement state for a plane, plus helpers that measure heading and distance on the
 * horizontal XZ plane and ignore height.
 */
using UnityEngine;

public class NFL_PlaneMovement : MonoBehaviour
{
	public float m_Speed;
	public float m_HorizonSpeed;
	public float m_RotSpeed;
	public float m_RotX;
	public float m_TargetSpeed;
	public float m_TargetRotSpeed;
	public float m_TargetHeight = 20f;
	public float m_TargetAngle;
	public float m_preAnlge;
	public float m_TrueAngular;
	public float m_SmoothX;
	public float m_SmoothY;
	public float m_SmoothZ;
	public float m_lastRotSign;
	public float angleDiff;
	public Vector3 m_Pos;
	public Vector3 m_Angle;
	public Vector3 m_Dir;
	public Vector3 m_lastPos;
	private Vector3 ConvertV2;

	protected float GetTargetDirection(Vector3 from, Vector3 to)
	{
		ConvertV2 = to - from;
		// This is a heading in degrees taken from Atan2(x, z). A target straight along +z gives 0
		// and one along +x gives 90; the constant converts radians to degrees.
		return Mathf.Atan2(ConvertV2.x, ConvertV2.z) * 57.29578f;
	}

	protected bool CompareDistanceWithXR(Vector3 posA, Vector3 posB, float r, float x)
	{
		// Compares the squared XZ distance with the square of r*x, so no square root is needed.
		// For example, an offset of (3, 4) with r*x = 5 gives 25 >= 25, which is true.
		return (posB.x - posA.x) * (posB.x - posA.x) + (posB.z - posA.z) * (posB.z - posA.z) >= r * x * (r * x);
	}

	public static float DistanceRate(Vector3 posA, Vector3 posB, float r, float x)
	{
		// Returns the squared distance divided by the squared range. With an offset of (3, 4) and
		// r*x = 10, the result is 25/100 = 0.25, and values of 1 or less mean the point is inside
		// the range.
		return ((posB.x - posA.x) * (posB.x - posA.x) + (posB.z - posA.z) * (posB.z - posA.z)) / (r * x * (r * x));
	}
}
