/*
 * Tutorial step that highlights the auto-aim button, puts the finger on it, locks TargetShip and
 * uncovers the button. A click while active hides the finger, covers the button, removes the
 * highlight and starts a countdown in Update. After about one second the step ends.
 */
using UnityEngine;

public class PressAutoAim : CinemaPlayer
{
	public UnityEngine.UI.Image UIButton;
	public ShipPlayer TargetShip;
	public GameObject UIButtonMask;
	public GameObject finger;
	private bool isStartAim = false;

	private float TimeDel = 0;

	private float AllTime = 1;

	public void Awake()
	{
		UGUIListener.Get(UIButton.gameObject).onClick += OnClickUIButton;
	}

	void OnDestroy()
	{
		if (UIButton == null) return;
		UGUIListener.Get(UIButton.gameObject).onClick -= OnClickUIButton;

	}

	void OnEnable()
	{
		ResetCinema();
	}

	public override void ResetCinema()
	{
		// The mask is shown on enable so the button stays covered until StartCinema runs.
		if (!UIButtonMask.activeSelf) UIButtonMask.SetActive(true);
	}

	void Update()
	{
		CheckPlay();
		// TimeDel grows after the click until it passes AllTime, one second; it is then clamped
		// and the step ends once.
		if (isStartAim)
		{
			if (TimeDel > AllTime)
			{
				TimeDel = AllTime;
				EndCinema();
				isStartAim = false;
			} else
			{
				TimeDel += Time.deltaTime;
			}
		}
	}

	void OnDisable()
	{

	}

	public override void EndCinema()
	{
		base.EndCinema();
	}

	public void OnClickUIButton(GameObject obj)
	{
		// Clicks while this object is inactive are ignored.
		if(gameObject.activeSelf)
		{
			isStartAim = true;
			finger.SetActive (false);
			UIButtonMask.SetActive (true);
			RectTransform rtf = UIButton.transform as RectTransform;
			Singleton<HighLightEffectWidget>.Instance.CancelHighLight (rtf);
		}

	}

	public override void StartCinema()
	{
		base.StartCinema();

		if (finger != null)
		{
			finger.SetActive(true);
			RectTransform rt = finger.transform as RectTransform;
			if (rt != null)
			{
				rt.position = UIButton.rectTransform.position;
			}
		}
		RectTransform rtg = UIButton.transform as RectTransform;
		Singleton<HighLightEffectWidget>.Instance.SetHighLight (rtg);
		TargetingSystem.RegistLockableTarget(TargetShip.GetShipComp());
		TargetingSystem.SetLockTarget(TargetShip.GetShipComp());
		UIButtonMask.SetActive(false);
	}

	public override void ProcessCinema()
	{
	}
}
