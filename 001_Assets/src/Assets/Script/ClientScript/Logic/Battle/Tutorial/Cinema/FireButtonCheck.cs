/*
 * Tutorial step that pulses the fire button until the pointer enters it, then waits for Timer
 * seconds of shooting before showing the officer object and hiding itself. WeaponControl is taken
 * from the fire button's parent in Awake.
 */
using UnityEngine;

public class FireButtonCheck : CinemaPlayer
{
	public UnityEngine.UI.Image FireButton;
	public Color FireButtonInitColor;

	private float flashTimer = 0.0f;
	private int dir = 1;

	public float Timer = 10.0f;
	private WeaponControl weaponControl;
	private bool isAllowed = true;
	private float time;

	public Step5_Officer2 Step5Officer2;

	public void Awake()
	{

		weaponControl = FireButton.transform.parent.GetComponent<WeaponControl>();
		UGUIListener.Get(FireButton.gameObject).onEnter += OnEnterFireButton;
	}

	void OnDestroy()
	{
		if (FireButton == null) return;
		weaponControl = null;
		UGUIListener.Get(FireButton.gameObject).onEnter -= OnEnterFireButton;
	}

	void OnEnable()
	{
		ResetCinema();
	}

	public override void ResetCinema()
	{
		flashTimer = 0.0f;
		isAllowed = true;
		time = 0;
		// IsShooting is cleared so that shooting from before the step does not count toward Timer.
		if (weaponControl != null)
		{
			weaponControl.IsShooting = false;
		}
		if (Step5Officer2.gameObject.activeSelf) Step5Officer2.gameObject.SetActive(false);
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
		isAllowed = true;
		if (FireButton != null)
		{
			FireButton.color = FireButtonInitColor;
		}
		base.EndCinema();
	}

	public void OnEnterFireButton(GameObject obj)
	{
		isAllowed = false;
		FireButton.color = FireButtonInitColor;
	}

	public override void ProcessCinema()
	{
		if (isAllowed)
		{
			flashTimer += Time.deltaTime * dir * 10;
			if (flashTimer >= 1)
			{
				dir = -1;
			}
			else if (flashTimer <= 0)
			{
				dir = 1;
			}
			FireButton.color = new Color(FireButton.color.r, FireButton.color.g, FireButton.color.b, flashTimer);
		}
		// time is not cleared when shooting stops, so separate bursts add up. It is zeroed only on
		// reset or when the step fires.
		if(weaponControl.IsShooting)
		{
			time+= Time.deltaTime;
			if(time >= Timer)
			{
				time = 0;
				EnableOfficer2();
			}
		}
	}
	void EnableOfficer2()
	{
		Step5Officer2.gameObject.SetActive(true);
		// Hiding this object stops its Update, so the step stays idle until it is enabled again,
		// when OnEnable resets it.
		this.gameObject.SetActive(false);
	}
}
