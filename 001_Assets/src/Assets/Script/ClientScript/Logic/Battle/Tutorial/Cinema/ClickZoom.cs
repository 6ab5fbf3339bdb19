/*
 * Tutorial step that makes the zoom button pulse and bobs a finger beside it until the telescope
 * is clicked, then shows the zoom mask and the next officer object. It runs from FixedUpdate, so
 * Time.deltaTime there is the fixed step.
 */
using UnityEngine;

public class ClickZoom : CinemaPlayer
{
	public UnityEngine.UI.Image  Zoomer;
	public Color ZoomerInitColor;

	private float flashTimer = 0.0f;
	private int dir = 1;

	public float Timer = 3.0f;
	private TelescopeControl telecopeControl;
	private bool isAllowed = true;
	public GameObject ZoomButtonMask;
	public GameObject Step4Officer2;
	public GameObject Step4Officer3;
	private int clickCount = 0;
	private float time;
	//arrow pic
	public GameObject finger;
	private float _updownvalue;
	private int _isDown = 2;
	public float MoveValue = 1.0f;

	public void Awake()
	{
		telecopeControl = Zoomer.GetComponent<TelescopeControl>();
		UGUIListener.Get(Zoomer.gameObject).onClick += OnClickTelescope;
	}

	void OnDestroy()
	{
		if (Zoomer == null) return;

		telecopeControl = null;
		UGUIListener.Get(Zoomer.gameObject).onClick -= OnClickTelescope;
	}

	void OnEnable()
	{
		ResetCinema();
	}

	public override void ResetCinema()
	{
		flashTimer = 0.0f;
		isAllowed = true;
		clickCount = 0;
		time = 0;
		// Both officer objects are hidden on reset so the step starts before either is shown.
		if (Step4Officer2.activeSelf) Step4Officer2.SetActive(false);
		if (Step4Officer3.activeSelf) Step4Officer3.SetActive(false);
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
		isAllowed = true;
		if (Zoomer != null)
		{
			Zoomer.color = ZoomerInitColor;
		}
		base.EndCinema();
	}

	public void OnClickTelescope(GameObject obj)
	{
		// Clearing isAllowed stops both the pulse and the finger motion in ProcessCinema.
		isAllowed = false;
		Zoomer.color = ZoomerInitColor;
		ZoomButtonMask.SetActive(true);
		finger.SetActive(false);
		Step4_Officer3 tmpStep4Officer3 = Step4Officer3.GetComponent<Step4_Officer3>();
		Step4Officer3.SetActive(true);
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
			Zoomer.color = new Color(Zoomer.color.r, Zoomer.color.g, Zoomer.color.b, flashTimer);
			if (!finger.activeSelf)
			{
				finger.SetActive(true);
			}

			// _isDown is plus or minus 2, so from 0 the offset reaches 1 in half a second, then
			// sweeps to -1 over one second. The finger sits 10 right of and 20 below the button,
			// shifted by MoveValue times this offset.
			_updownvalue += Time.deltaTime * _isDown;
			if (_updownvalue >= 1.0f || _updownvalue <= -1.0f)
			{
				_isDown *= -1;
			}
			finger.transform.position = new Vector2 (Zoomer.transform.position.x + 10.0f, Zoomer.transform.position.y - 20.0f + MoveValue*_updownvalue);
		}
	}
}
