/*
 * Tutorial step that pauses the game and guides the player to drag the speed slider to one end.
 * StartCinema enables the slider, sets time scale 0, highlights the SpeedControl, shows the finger
 * and arrow, and hides the blocker. ProcessCinema ends the step when the slider reaches 0
 * (MoveRate ≥ 0) or 1 (MoveRate < 0), and animates the finger until then. ResetCinema runs on
 * enable and on end and undoes the highlight and visuals. EndCinema also disables the slider and
 * restores time scale 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class SpeedSlider : CinemaPlayer
{

    [SerializeField]
    public  int MoveRate = 1;
    public float MoveValue;
    public GameObject FingerObj;
    public GameObject SpeedCtrlBlock;
    public GameObject Arrow;
    public Image Finger1;
    private float _updownvalue;
    public SpeedControl speedControl;

    void OnEnable()
    {
        ResetCinema();
    }
    void Update()
    {
        CheckPlay();
    }

    public override void StartCinema()
    {
        base.StartCinema();
        speedControl.m_SpeedSlider.interactable = true;
        Time.timeScale = 0;
        // The highlight target is the SpeedControl's own RectTransform, and ResetCinema cancels
        // the same one.
        RectTransform rect = (speedControl as MonoBehaviour).gameObject.transform as RectTransform;
        HighLightEffectWidget.Instance.SetHighLight(rect);

        FingerObj.SetActive(true);
        Arrow.SetActive(true);
        SpeedCtrlBlock.SetActive(false);
        speedControl.m_SpeedSlider.onValueChanged.AddListener((a) => { OnSliderValueChange(); });
    }
    void OnSliderValueChange()
    {
        speedControl.m_SpeedSlider.onValueChanged.RemoveListener((a) => { OnSliderValueChange(); });
    }
    public override void EndCinema()
    {
        ResetCinema();
        speedControl.m_SpeedSlider.interactable = false;
        Time.timeScale = 1;
        base.EndCinema();
    }
    public override void ProcessCinema()
    {
        if (MoveRate >= 0)
        {
            // The thresholds 0.0001 and 0.9999 mean the ends do not depend on exact float
            // equality.
            if (speedControl.m_SpeedSlider.value <= 0.0001f)
                EndCinema();
        }
        else
        {
            if (speedControl.m_SpeedSlider.value >= 0.9999f)
                EndCinema();
        }
        if (Finger1.gameObject.activeInHierarchy)
        {
            // Unscaled time is used because the time scale is 0 during this step. With MoveRate 1
            // the value climbs from 0 to 1 in one second, then drops by 1, so the finger sweeps
            // from 0 to MoveValue and jumps back. A negative MoveRate runs the same loop the other
            // way.
            _updownvalue += Time.unscaledDeltaTime * MoveRate;
            if (_updownvalue * MoveRate >= 1)
            {
                Finger1.rectTransform.localPosition = new Vector3(Finger1.rectTransform.localPosition.x, MoveValue * _updownvalue * -1, Finger1.rectTransform.localPosition.z);
                _updownvalue -= 1 * MoveRate;
            }
            Finger1.rectTransform.localPosition = new Vector3(Finger1.rectTransform.localPosition.x, MoveValue * _updownvalue, Finger1.rectTransform.localPosition.z);
           
            Finger1.rectTransform.SetAsLastSibling();
        }
    }

    public override void ResetCinema()
    {
        RectTransform rect = (speedControl as MonoBehaviour).gameObject.transform as RectTransform;
        HighLightEffectWidget.Instance.CancelHighLight(rect);
        FingerObj.SetActive(false);
        Arrow.SetActive(false);
        SpeedCtrlBlock.SetActive(true);
    }
}
