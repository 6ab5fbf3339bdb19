/*
 * Tutorial step that uncovers the fire button, places the finger on it and waits for the pointer
 * to enter or click it. That ends the step and covers the button again. On start it makes sure
 * CL1_shipPlayer's ship carries an enabled BulletHitCheck, reusing one already there.
 */
using UnityEngine;

public class FireCheck : CinemaPlayer
{
	public UnityEngine.UI.Image FireButton;

	private WeaponControl weaponControl;
	public GameObject FireButtonMask;
	public GameObject finger;

	//contorl
	public ShipPlayer CL1_shipPlayer;
	private Wars_ShipLocalValue CL1Ship;
	public void Awake()
	{
		weaponControl = FireButton.transform.parent.GetComponent<WeaponControl>();
	}

	void OnDestroy()
	{
		if (FireButton == null) return;
		weaponControl = null;
	}

	void OnEnable()
	{
		ResetCinema();
		if(!weaponControl.enabled)
		{
			weaponControl.enabled = true;
		}
		// Handlers are added here and removed in OnDisable, so they fire only while this object is
		// enabled and are not added twice.
		UGUIListener.Get(FireButton.gameObject).onEnter += OnEnterFireButton;
		UGUIListener.Get(FireButton.gameObject).onClick += OnEnterFireButton;
	}

	public override void ResetCinema()
	{
		if (weaponControl != null)
		{
			weaponControl.IsShooting = false;
		}
		// ResetCinema keeps the button covered until StartCinema hides the mask.
		if(!FireButtonMask.activeSelf)FireButtonMask.SetActive(true);
	}

	void OnDisable()
	{
		UGUIListener.Get(FireButton.gameObject).onClick -= OnEnterFireButton;
		UGUIListener.Get(FireButton.gameObject).onEnter -= OnEnterFireButton;
	}

	public override void EndCinema()
	{
		finger.SetActive(false);
		FireButtonMask.SetActive(true);

		base.EndCinema();
	}

	public void OnEnterFireButton(GameObject obj)
	{
		// The activeSelf check keeps a pointer event from ending the step while its object is
		// inactive.
		if(gameObject.activeSelf)EndCinema();
	}

	public override void StartCinema()
	{
		base.StartCinema();
		FireButtonMask.SetActive(false);
		if (finger != null)
		{
			finger.SetActive(true);
			RectTransform rt = finger.transform as RectTransform;
			if (rt != null)
			{
				rt.position = FireButton.rectTransform.position;
			}
		}
		if(CL1_shipPlayer==null)
		{
			return;
		}
		CL1Ship = CL1_shipPlayer.GetShipComp();
		BulletHitCheck bhCheck=null;
		bhCheck = CL1Ship.gameObject.GetComponent<BulletHitCheck>();
		if (bhCheck == null)
		{
			
			bhCheck = CL1Ship.gameObject.AddComponent<BulletHitCheck>();
		}
		if(!bhCheck.enabled)
		{
			bhCheck.enabled = true;
		}
	}

	public override void ProcessCinema()
	{
	}
}
