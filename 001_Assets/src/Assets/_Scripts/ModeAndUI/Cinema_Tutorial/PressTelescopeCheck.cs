/*
 * Tutorial step that waits for a click on one assigned UI button. Awake subscribes to the click
 * once and OnDestroy removes it. StartCinema moves the finger onto the button, highlights it and
 * hides the mask so the button can be pressed. A click while this object is active runs EndCinema,
 * which reverses those three changes before calling the base class.
 */
using UnityEngine;
using UnityEngine.UI;
public class PressTelescopeCheck : CinemaPlayer 
{
    public Image UIButton;
    public Vector2 TargetShipPos;
    public GameObject UIButtonMask;
    public GameObject finger;
    public void Awake()
    {
        UGUIListener.Get(UIButton.gameObject).onClick += OnClickUIButton;

    }
    void OnDestroy()
    {
        if (UIButton == null)
        {
            return;
        }
        UGUIListener.Get(UIButton.gameObject).onClick -= OnClickUIButton;
    }
    void OnEnable()
    {
        ResetCinema();
    }
    public override void ResetCinema()
    {
        if (!UIButtonMask.activeSelf)
        {
            UIButtonMask.SetActive(true);
        }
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
        // finger is required here, while StartCinema allows it to be null.
        finger.SetActive(false);
        UIButtonMask.SetActive(true);
        RectTransform rect1 = UIButton.transform as RectTransform;
        HighLightEffectWidget.Instance.CancelHighLight(rect1);
        base.EndCinema();
    }
    public void OnClickUIButton(GameObject obj)
    {
        if (this.gameObject.activeSelf)
        {
            EndCinema();
        }
    }
    public override void StartCinema()
    {
        base.StartCinema();
        if (finger != null)
        {
            finger.SetActive(true);
            RectTransform rect = finger.transform as RectTransform;
            if (rect != null)
            {
                rect.position = UIButton.rectTransform.position;
            }
        }
        RectTransform rect1 = UIButton.transform as RectTransform;
        HighLightEffectWidget.Instance.SetHighLight(rect1);
        UIButtonMask.SetActive(false);
    }
    public override void ProcessCinema()
    {
    }

}
