/*
 * Drives TargetTransform over a cinema step using timeValue. ShipSpawner sets LookTarget and
 * SnapTransform to the spawned ship. Position either snaps to a point in SnapTransform's local
 * space or blends along a path; rotation either looks at a target or blends Euler angles.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
public class TranformPlayer : CinemaPlayer {

	public Transform TargetTransform;
	public Vector3 StartPos;
	public Vector3 StartDirection;
	
	public bool SnapObject;
	public bool MoveToSnapObject;
	public Transform SnapTransform;
	public Vector3 SnapOffset;
	
	public bool LookAtObject;
	public Transform LookTarget;
	public bool UseLookOffset;
	public Vector3 LookOffset;
	
	public bool MoveLookOffset;
	public Vector3 EndLookOffset;
	
	public bool ChangePosition;
	public Vector3 EndPos;
	public bool ChangeDirection;
	public Vector3 EndDirection;
	
	
	private Vector3 _originalPos;
	void Start () {
	
	}
	
	void OnEnable()
	{
		ResetCinema();
	}

	void Update () {
		CheckPlay();
	}

	public override void StartCinema()
	{
		base.StartCinema();
		if(!useStartStatus)
		{
			TargetTransform.position = StartPos;
			TargetTransform.eulerAngles = StartDirection;
		}
		// Captured after any start pose is applied; MoveToSnapObject blends from this point.
		_originalPos = TargetTransform.position;
	}

	public override void EndCinema ()
	{
		base.EndCinema ();
	}

	public override void ProcessCinema ()
	{
		if(SnapObject)
		{
			if(SnapTransform != null)
			{
				if(!MoveToSnapObject)
				{
					// TransformPoint applies the snap object's position, rotation and scale, so
					// the target follows the ship as it turns.
					TargetTransform.position = SnapTransform.TransformPoint(SnapOffset);
				}
				else
				{
					// The end point moves with the ship, so at timeValue 0.5 the target sits
					// halfway to wherever the ship is on that frame.
					TargetTransform.position = Vector3.Lerp(_originalPos,SnapTransform.TransformPoint(SnapOffset),timeValue);
				}
			}
		}
		else
		{
			//Normal Move
			if(ChangePosition)
			{
				TargetTransform.position = Vector3.Lerp(StartPos,EndPos,timeValue);
			}
		}
		
		
		if(LookAtObject)
		{
			if(LookTarget != null)
			{
				if(UseLookOffset)
				{
					if(MoveLookOffset)
					{
						TargetTransform.LookAt(LookTarget.TransformPoint(Vector3.Lerp(LookOffset,EndLookOffset,timeValue)));
					}
					else
					{
						TargetTransform.LookAt(LookTarget.TransformPoint(LookOffset));
					}
				}
				else
				{
					TargetTransform.LookAt(LookTarget);
				}
			}
		}
		else
		{
			//Normal Rotation
			if(ChangeDirection)
			{
				// LerpAngle takes the short way around. For example, from 350 to 10 the angle
				// passes 0, covering 20 degrees rather than 340.
				TargetTransform.eulerAngles = new Vector3(Mathf.LerpAngle(StartDirection.x,EndDirection.x,timeValue),
				                                          Mathf.LerpAngle(StartDirection.y,EndDirection.y,timeValue),
				                                          Mathf.LerpAngle(StartDirection.z,EndDirection.z,timeValue));
			}
		}
	}
	/// <summary>
	/// Unlike the other overrides, this does not call the base method.
	/// </summary>
	public override void ResetCinema ()
	{
		if(!useStartStatus)
		{
			TargetTransform.position = StartPos;
			TargetTransform.eulerAngles = StartDirection;
		}
	}

}
