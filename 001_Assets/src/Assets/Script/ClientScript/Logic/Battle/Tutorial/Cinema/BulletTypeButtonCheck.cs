/*
 * Tutorial step in two phases, chosen by whether FireButtonMask is active. While the mask is
 * shown, the bullet-type button's alpha pulses until the button is clicked. The click shows
 * BulletTypeButtonMask, restores the button's color and hides FireButtonMask. With the mask
 * hidden, the fire button pulses while isAllowed holds, and shooting time is summed until Timer
 * seconds pass; then the officer object is shown and this step hides itself. flashTimer and dir
 * are shared by both pulses.
 */
using UnityEngine;

public class BulletTypeButtonCheck : CinemaPlayer
{
	public UnityEngine.UI.Image BulletButton;
	public Color BulletButtonInitColor;

	public UnityEngine.UI.Image FireButton;
	public Color FireButtonInitColor;

	private float flashTimer = 0.0f;
	private int dir = 1;

	public float Timer = 10.0f;
	private WeaponControl weaponControl;
	private bool isAllowed = true;
	private float time;

	public Transform FireButtonMask;
	public Transform BulletTypeButtonMask;

	public Step5_Officer3 Step5Officer3;

	public void Awake()
	{
		// WeaponControl is looked up on the bullet button's parent, and ProcessCinema and
		// ResetCinema read it from here.
		weaponControl = BulletButton.transform.parent.GetComponent<WeaponControl>();
		UGUIListener.Get(BulletButton.gameObject).onClick += OnClickBulletButton;
		UGUIListener.Get(FireButton.gameObject).onEnter += OnEnterFireButton;
	}

	void OnDestroy()
	{
		if (BulletButton == null) return;

		weaponControl = null;
		UGUIListener.Get(BulletButton.gameObject).onClick -= OnClickBulletButton;
		UGUIListener.Get(FireButton.gameObject).onEnter -= OnEnterFireButton;
	}

	void OnEnable()
	{
		BulletTypeButtonMask.gameObject.SetActive(false);
		ResetCinema();
	}

	public override void ResetCinema()
	{
		flashTimer = 0.0f;
		isAllowed = true;
		time = 0;
		// Clearing IsShooting keeps shooting from before the step out of the Timer count.
		if (weaponControl != null)
		{
			weaponControl.IsShooting = false;
		}
		if (Step5Officer3.gameObject.activeSelf) Step5Officer3.gameObject.SetActive(false);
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
		if (BulletButton != null)
		{
			BulletButton.color = BulletButtonInitColor;
		}
		base.EndCinema();
	}

	public void OnClickBulletButton(GameObject obj)
	{
		BulletTypeButtonMask.gameObject.SetActive(true);
		BulletButton.color = BulletButtonInitColor;
		isAllowed = false;
		Invoke("ResetStep", 1.5f);

		FireButtonMask.gameObject.SetActive(false);
	}

	public void OnEnterFireButton(GameObject obj)
	{
		isAllowed = false;
		FireButton.color = FireButtonInitColor;
	}

	public override void ProcessCinema()
	{
		if (isAllowed && FireButtonMask.gameObject.activeSelf)
		{
			// Alpha moves ten units per second and turns at 0 or 1: from 0 it reaches 1 after 0.1
			// s, and it can pass the bound by one frame's step.
			flashTimer += Time.deltaTime * dir * 10;
			if (flashTimer >= 1)
			{
				dir = -1;
			}
			else if (flashTimer <= 0)
			{
				dir = 1;
			}
			BulletButton.color = new Color(BulletButton.color.r, BulletButton.color.g, BulletButton.color.b, flashTimer);
		}

		if (FireButtonMask == null)
		{
			return;
		}

		if (!FireButtonMask.gameObject.activeSelf)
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

			// time grows only on frames where IsShooting is true and is not cleared when shooting
			// stops. With Timer at 10, ten seconds of shooting in total trigger EnableOfficer3.
			if (weaponControl.IsShooting)
			{
				time += Time.deltaTime;
				if (time >= Timer)
				{
					time = 0;
					EnableOfficer3();
				}
			}
		}
	}

	void EnableOfficer3()
	{
		Step5Officer3.gameObject.SetActive (true);
		this.gameObject.SetActive (false);
		FireButtonMask.gameObject.SetActive (true);
	}
}
