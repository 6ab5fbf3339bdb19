/*
 * Tutorial step that points a finger at ship CL1 until the player taps its target marker.
 * StartCinema clears the locked target and fetches CL1's marker from TargetingSystem, then
 * registers and listens for its click. ProcessCinema keeps the finger over the ship's screen
 * position and bobs it. After the click, it counts Timer seconds and then activates Step4Officer4.
 * Pointer-enter on the finger hides it only the first time after a reset.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Step4_Prompt : CinemaPlayer 
{
	[SerializeField]
	private float _updownvalue;
	private int _isDown = 1;
	public float MoveValue;
    public float Timer = 2.0f;
    public GameObject FingerObj;
	public Image Finger;
    private bool _firstMove = false;
	public ShipPlayer CL1;
    private TargetMarker marker1 = null;
    public GameObject Step4Officer4;
    private float time;
    private bool isAllowed = false;
	void OnEnable()
    {
		ResetCinema();
    }
    void OnDisable()
    {
        if (FingerObj != null)
        {
            FingerObj.SetActive(false);
        }
    }
    public override void StartCinema()
    {
        base.StartCinema();
        FingerObj.SetActive(true);
        // Assigning with = replaces any earlier enter handler on FingerObj.
        UGUIListener.Get(FingerObj).onEnter = OnFingerEnter;
        TargetingSystem._ins.LockedTarget = null;
        marker1 = TargetingSystem._ins._targets[CL1.GetShipComp()];
        if (marker1 != null)
        {
            marker1.RegisterClickEvent();
            UGUIListener.Get(marker1.GetMarker()).onClick += OnMarkerClick;
        }
    }
    void OnMarkerClick(GameObject ob)
    {

        isAllowed = true;
        // Unsubscribing inside the handler means only the first marker click counts.
        UGUIListener.Get(marker1.GetMarker()).onClick -= OnMarkerClick;
    }
    void OnFingerEnter(GameObject ob)
    {
        if (_firstMove)
        {
            _firstMove = false;
            FingerObj.SetActive(false);
        }       
    }
    public override void EndCinema()
    {
        base.EndCinema();
    }
    void Update()
    {
        CheckPlay();
    }
    public override void ProcessCinema()
	{
        // Until the pointer has entered the finger, _firstMove is true and the finger is kept
        // visible. After that, it stays hidden.
        if (!FingerObj.activeSelf && _firstMove)
        {
            FingerObj.SetActive(true);
        }
		if(FingerObj != null &&  CL1.GetShipComp() != null)
		{
            // The ship's world position goes through the main camera to screen pixels, and z is
            // set to 0 for the UI.
            Vector3 sPos = Camera.main.WorldToScreenPoint(CL1.GetShipComp().transform.position);
            FingerObj.GetComponent<RectTransform>().position = new Vector3(sPos.x, sPos.y, 0);
        }
        if (Finger.gameObject.activeInHierarchy)
		{
			_updownvalue += Time.deltaTime * _isDown;
			if (_updownvalue >= 1 || _updownvalue <= -1)
			{
				_isDown *= -1;
			}
			Finger.rectTransform.localPosition = new Vector3(Finger.rectTransform.localPosition.x, MoveValue * _updownvalue, Finger.rectTransform.localPosition.z);
			Finger.rectTransform.SetAsLastSibling();
		}
        if (isAllowed)
        {
            time += Time.deltaTime;
            // time counts scaled seconds after the marker click. With the default Timer of 2, the
            // officer appears two seconds later, and clearing isAllowed makes this fire once.
            if (time >= Timer)
            {
                time = 0;
                ShowOfficer4();
            }
        }
	}
    private void ShowOfficer4()
    {
        isAllowed = false;
        Step4_Officer4 s = Step4Officer4.GetComponent<Step4_Officer4>();
        Step4Officer4.SetActive(true);
    }
    public override void ResetCinema()
    {
        _firstMove = true;
        time = 0;
        isAllowed = false;
    }
}
