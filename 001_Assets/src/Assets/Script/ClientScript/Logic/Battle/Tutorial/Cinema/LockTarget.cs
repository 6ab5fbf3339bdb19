/*
 * Tutorial step that locks CL1's ship as target and starts camera rotation while an arrow points
 * from screen centre toward the ship. Each FixedUpdate the ship is projected to the screen, and
 * the step ends once it lands in a small window around the crosshair.
 */
using UnityEngine;

public class LockTarget : CinemaPlayer
{
	public ShipPlayer CL1;
	public RectTransform ChrossChair;
	public RectTransform Direction;
	public UnityEngine.UI.Image Direction_Img;

	private float flashTimer = 0.0f;
	private int dir = 1;
	Vector2 Dir_H = new Vector2(0, 1);
	Vector3 _tmpVec3= Vector3.zero;

	public void Awake()
	{

	}

	void OnDestroy()
	{

	}

	void OnEnable()
	{
		ResetCinema();
	}

	public override void ResetCinema()
	{
		flashTimer = 0.0f;
		if (Direction.gameObject.activeSelf)
		{
			Direction.gameObject.SetActive(false);
		}
	}

	void FixedUpdate()
	{
		CheckPlay();
	}

	void OnDisable()
	{

	}

	public override void EndCinema()
	{
		BattleCamera._ins.StopCameraRotate();
		Direction.gameObject.SetActive(false);
		base.EndCinema();
	}

	public override void StartCinema()
	{
		base.StartCinema();
		BattleCamera._ins.StartCameraRotate();
		Direction.gameObject.SetActive(true);
		Direction.anchoredPosition = ChrossChair.anchoredPosition;
		TargetingSystem.RegistLockableTarget(CL1.GetShipComp());
		TargetingSystem.SetLockTarget(CL1.GetShipComp());

	}

	public override void ProcessCinema()
	{
		Vector3 schreenPos = Camera.main.WorldToScreenPoint(CL1.GetShipComp().transform.position);
		// Positive z means the ship is in front of the camera; when it is behind, the arrow is
		// hidden.
		if (schreenPos.z > 0)
		{
			Direction.gameObject.SetActive(true);
		} else
		{
			Direction.gameObject.SetActive(false);
		}

		if (Direction.gameObject.activeSelf)
		{
			Vector2 dir = new Vector2(schreenPos.x, schreenPos.y);
			Vector2 dir2 = new Vector2(Screen.width / 2, Screen.height / 2);
			Vector2 dir3 = Vector3.Normalize(dir - dir2);
			// This is the angle from straight up to the centre-to-ship direction. A ship right of
			// centre gives (1,0) and 90 degrees, which is negated to -90 and turns the arrow
			// clockwise.
			float i = VectorAngle(Dir_H, dir3);
			_tmpVec3.x = 0.0f;
			_tmpVec3.y = 0.0f;
			_tmpVec3.z = i;
			Direction.eulerAngles = _tmpVec3;
			// The window is within 2% of the crosshair's x and the 1% just below its y. For a
			// crosshair at (640, 360), that is x from 627.2 to 652.8 and y from 356.4 to 360.
			if (schreenPos.x >= (ChrossChair.position.x) * 0.98f && schreenPos.x <= (ChrossChair.position.x) * 1.02f)
			{
				if (schreenPos.y >= (ChrossChair.position.y) * 0.99f && schreenPos.y <= ChrossChair.position.y)
				{
					EndCinema();
				}
			}
		}
	}

	private float VectorAngle(Vector2 from, Vector2 to)
	{
		float angle;
		// Arc cosine of the normalized dot product, converted from radians to degrees.
		angle = Mathf.Acos(Vector3.Dot(from, to) / (from.magnitude * to.magnitude)) * 180 / 3.1415925f;
		return to.x < 0 ? angle : angle * -1;
	}
}
