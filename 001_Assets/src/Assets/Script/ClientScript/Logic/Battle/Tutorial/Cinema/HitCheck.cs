/*
 * Tutorial step that uncovers the fire button, shows the finger and arms a BulletHitCheck on the
 * target ship with HitDmg, then polls it until a hit is recorded. On a hit it disarms the check,
 * sinks the ship with a kill message and explosion if NeedSunk is set, and ends, covering the
 * button again.
 */
using UnityEngine;

public class HitCheck : CinemaPlayer
{
	public int HitDmg = 3000;
	public bool NeedSunk;

	//used for checking hit ,change into ship only
	public ShipPlayer TargetToCheck;

	public GameObject FingerPic;

	public GameObject FireButtonMask;

	private Wars_ShipLocalValue _ship;
	private BulletHitCheck _bhCheck;

	void Awake()
	{
	}

	void OnEnable()
	{
		ResetCinema();
	}
	
	public override void ResetCinema()
	{
	}
	
	void Update()
	{
		CheckPlay();
	}
	
	void OnDisable()
	{
	}
	
	public override void EndCinema()
	{
		if (FingerPic != null)
			FingerPic.SetActive(false);
		if (FireButtonMask != null)
		{
			FireButtonMask.SetActive(true);
		}
		
		base.EndCinema();
	}
	
	public override void StartCinema()
	{
		base.StartCinema();
		FireButtonMask.SetActive(false);
		if (FingerPic != null)
			FingerPic.SetActive(true);
		
		if(TargetToCheck!=null)
		{
			_ship = TargetToCheck.GetShipComp();
			_bhCheck = _ship.gameObject.GetComponent<BulletHitCheck>();
			if (_bhCheck == null)
			{
				
				_bhCheck = _ship.gameObject.AddComponent<BulletHitCheck>();
			}
			if(!_bhCheck.enabled)
			{
				_bhCheck.enabled = true;
			}
			// Active state and damage are set on each start, so a component already on the ship
			// takes this step's damage.
			_bhCheck.SetLocalActive(true);
			_bhCheck.SetDmg(HitDmg);
		}
	}
	
	public override void ProcessCinema()
	{

		if (TargetToCheck!=null&&_bhCheck!=null&&_bhCheck.GetHitStatus())
		{
			// The flag is cleared before ending so the check holds no old hit when it is armed
			// again.
			_bhCheck.SetHitStatus(false);
			_bhCheck.SetLocalActive(false);
			if (NeedSunk)
			{
				_ship.sunk = true;
				//show killmsg
				string killMsgStr;
				// The text is looked up by id, and the message is shown only if that text is
				// present and not empty.
				Wars_Values.stringsDic.TryGetValue(2162, out killMsgStr);
				if (!string.IsNullOrEmpty(killMsgStr))
				{
					KillMessage.Instance.SetKillMsg(string.Empty, killMsgStr, 2161, KillMessage.CampType.Friend);
				}
				if (_ship.shipElements.ShipExplosion != null)
				{
					_ship.shipElements.ShipExplosion.SetActive(true);
					_ship.shipElements.ShipExplosion.GetComponent<ParticleSystem>().Play();
				}
			}
		
			EndCinema();
		}
	}

	void OnDestroy()
	{
	}
}
