/*
 * Tutorial step that uncovers the fire button, pulses it and bobs a finger beside it until the
 * pointer enters the button. On start it also adds a BulletHitCheck to the ship of CL1_shipPlayer.
 * EndCinema restores the button color, and ResetCinema shows the mask again.
 */
using UnityEngine;

public class FireButtonCheck1 : CinemaPlayer
{
	public UnityEngine.UI.Image FireButton;
	public Color FireButtonInitColor;

	private float flashTimer = 0.0f;
	private int dir = 1;

	public float Timer = 10.0f;
	private WeaponControl weaponControl;
	private bool isAllowed = true;
	private float time;
	public GameObject FireButtonMask;

	//arrow pic
	public GameObject finger;
	private float _updownvalue;
	private int _isDown = 2;
	public float MoveValue = 1.0f;

	//contorl
	public ShipPlayer CL1_shipPlayer;
	private Wars_ShipLocalValue CL1Ship;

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
		// Awake runs before OnEnable in Unity, so weaponControl is already set here. The weapon
		// component is switched on if it was off.
		if(!weaponControl.enabled)
		{
			weaponControl.enabled = true;
		}
	}

	public override void ResetCinema()
	{
		flashTimer = 0.0f;
		isAllowed = true;
		time = 0;
		if (weaponControl != null)
		{
			weaponControl.IsShooting = false;
		}
		if(!FireButtonMask.activeSelf)FireButtonMask.SetActive(true);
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
		// Entering the button stops the pulse and the finger bob and hides the finger.
		isAllowed = false;
		FireButton.color = FireButtonInitColor;
		finger.SetActive(false);
	}

	public override void StartCinema()
	{
		base.StartCinema();
		FireButtonMask.SetActive(false);
		if(CL1_shipPlayer==null)
		{
			return;
		}
		CL1Ship = CL1_shipPlayer.GetShipComp();
		// AddComponent puts a new BulletHitCheck on the ship on each start that has a ship; the
		// component is switched on if it is disabled.
		var bhCheck = CL1Ship.gameObject.AddComponent<BulletHitCheck>();
		if(!bhCheck.enabled)
		{
			bhCheck.enabled = true;
		}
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
			if (!finger.activeSelf)
			{
				finger.SetActive(true);
			}

			// Same bob as the zoom hint: it moves at 2 units per second, turns at plus or minus 1,
			// and sits 10 right of and 20 below the button.
			_updownvalue += Time.deltaTime * _isDown;
			if (_updownvalue >= 1.0f || _updownvalue <= -1.0f)
			{
				_isDown *= -1;
			}
			finger.transform.position = new Vector2 (FireButton.transform.position.x + 10.0f, FireButton.transform.position.y - 20.0f + MoveValue*_updownvalue);
		}
	}
}
