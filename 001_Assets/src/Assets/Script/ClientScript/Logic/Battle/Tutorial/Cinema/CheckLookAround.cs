/*
 * Tutorial step that waits for the player to turn the camera by LookValue degrees in total, with a
 * finger hint turned toward the chosen side. It then snaps the camera to MaxAngle and ends.
 */
using UnityEngine;

public class CheckLookAround : CinemaPlayer
{
	public enum FingerMoveType
	{
		Left,
		Right
	}

	public float LookValue = 0.0f;
	public GameObject MoveFinger;

	public float MoveValue;
	public float _currentValue = 0.0f;
	private float _lastValue = 0.0f;

	private float _leftrightvalue;
	public float MaxAngle = 0.0f;

	public FingerMoveType m_FingerMovetype = FingerMoveType.Right;
	private int _isLeft = 1;

	void OnEnable()
	{
		ResetCinema();
	}

	void Update()
	{
		CheckPlay ();
	}

	public override void StartCinema()
	{
		base.StartCinema();
		BattleCamera._ins.StartCameraRotateLimit(m_FingerMovetype);	
		// Starting from the current angle means only turning done after the step begins counts;
		// this overwrites the zero set by ResetCinema.
		_lastValue = BattleCamera.GetCameraFaceAngle();
		switch (m_FingerMovetype)
		{

		case FingerMoveType.Left:
			MoveFinger.transform.localEulerAngles = new Vector3 (180.0f, 0.0f, 180.0f);
			break;
		case FingerMoveType.Right:
			MoveFinger.transform.localEulerAngles = Vector3.zero;
			break;
		}
		MoveFinger.SetActive(true);
	}

	public override void EndCinema()
	{
		BattleCamera._ins.StopCameraRotateLimit();
		MoveFinger.SetActive(false);
		base.EndCinema();
	}

	public override void ProcessCinema()
	{
		if (BattleCamera.GetCameraFaceAngle() != _lastValue)
		{
			if (_currentValue < LookValue)
			{
				// DeltaAngle takes the short way round, so turning from 350 to 10 adds 20, not
				// 340.
				_currentValue += Mathf.Abs(Mathf.DeltaAngle(_lastValue, BattleCamera.GetCameraFaceAngle()));
				_lastValue = BattleCamera.GetCameraFaceAngle();
			}
		}

		if (_currentValue >= LookValue)
		{
			BattleCamera.SetCameraFaceAngle(MaxAngle);
			EndCinema();
		}
	}

	public override void ResetCinema()
	{
		_lastValue = 0;
		_currentValue = 0.0f;
	}
}
