/*
 * Tutorial step that blinks the left and right speed buttons until the pointer has entered each
 * one. OnEnable subscribes to pointer-enter on LeftBut and RightBut, and OnDisable removes those
 * handlers. Each side keeps its own flag, timer and direction. Entering a button restores its
 * colour and stops its blink. While either blink is still running, ProcessCinema shows the finger
 * and swings it sideways beside the left speed button. EndCinema restores both colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedButtonsCheck : CinemaPlayer 
{
	public Image LeftBut;
	public Image LeftSpeedButton;
	public Color LeftSpeedInitColor;
	public Image RightBut;
    public Image RightSpeedButton;
	public Color RightSpeedInitColor;
	public GameObject finger;
    public float MoveValue = 15f;
    private float _updownvalue;
    private int _isDown = 1;
    private int dir1 = 1;
	private bool isAllowed1 = true;
	private float flashTimer1;
	private int dir2 = 1;
	private bool isAllowed2 = true;
	private float flashTimer2;

    public void Awake()
    {
    }
    void OnDestroy()
    {
        if (LeftSpeedButton == null || RightSpeedButton == null)
        {
            return;
        }
    }
    void OnEnable()
    {
		UGUIListener.Get(LeftBut.gameObject).onEnter += OnLeftButton;
		UGUIListener.Get(RightBut.gameObject).onEnter += OnRightButton;
        ResetCinema();
    }
    public override void ResetCinema()
    {
        flashTimer1 = 0.0f;
        isAllowed1 = true;
		flashTimer2 = 0.0f;
		isAllowed2 = true;
    }
    void Update()
    {
        CheckPlay();
    }
    void OnDisable()
    {
		if (LeftBut != null)
		{
			UGUIListener.Get(LeftBut.gameObject).onEnter -= OnLeftButton;
		}
		if (RightBut != null)
		{
			UGUIListener.Get(RightBut.gameObject).onEnter -= OnRightButton;
		}
    }
    public override void EndCinema()
    {
		isAllowed1 = true;
		isAllowed2 = true;
        if (LeftSpeedButton != null)
        {
			LeftSpeedButton.color = LeftSpeedInitColor;
        }
		if (RightSpeedButton != null)
		{
			RightSpeedButton.color = RightSpeedInitColor;
		}
        base.EndCinema();
    }
    public void OnLeftButton(GameObject obj)
    {
		if (LeftSpeedButton != null)
		{
			LeftSpeedButton.color = LeftSpeedInitColor;
		}
		isAllowed1 = false;
        // The finger is hidden here, but ProcessCinema turns it back on the next frame while the
        // other button still blinks.
        finger.SetActive(false);
    }
	public void OnRightButton(GameObject obj)
	{
		if (RightSpeedButton != null)
		{
            RightSpeedButton.color = RightSpeedInitColor;
		}
		isAllowed2 = false;
        finger.SetActive(false);
    }
    public override void ProcessCinema()
    {
		// Alpha rises at 10 per second to 1 and then falls to 0. The blink stops once the flag
		// clears, and OnLeftButton has already reset the colour at that point.
		if (isAllowed1)
		{
			flashTimer1 += Time.deltaTime * dir1 * 10;
			if (flashTimer1 >= 1)
			{
				dir1 = -1;
			}
			else if (flashTimer1 <= 0)
			{
				dir1 = 1;
			}
            LeftSpeedButton.color = new Color(LeftSpeedButton.color.r, LeftSpeedButton.color.g, LeftSpeedButton.color.b, flashTimer1);
		}
		if (isAllowed2)
		{
			flashTimer2 += Time.deltaTime * dir2 * 10;
			if (flashTimer2 >= 1)
			{
				dir2 = -1;
			}
			else if (flashTimer2 <= 0)
			{
				dir2 = 1;
			}
            RightSpeedButton.color = new Color(RightSpeedButton.color.r, RightSpeedButton.color.g, RightSpeedButton.color.b, flashTimer2);
		}
		if (isAllowed1 || isAllowed2)
		{
            if (!finger.activeSelf)
            {
                finger.SetActive(true);
            }
            // _updownvalue swings between -1 and 1 at one unit per second, and it can sit just
            // past ±1 for one frame before the direction flips.
            _updownvalue += Time.deltaTime * _isDown;
            if (_updownvalue >= 1 || _updownvalue <= -1)
            {
                _isDown *= -1;
            }

            // With MoveValue at 15, the finger's x is the left speed button's x plus 35 to 65, and
            // y is 20 below it. It follows the left button even when only the right one still
            // blinks.
            finger.transform.position = new Vector2(LeftSpeedButton.transform.position.x + 50 + MoveValue * _updownvalue, LeftSpeedButton.transform.position.y - 20);
        }
    }
}
