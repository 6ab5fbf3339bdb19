/*
 * Pauses the game and highlights the direction button until the player presses it. StartCinema
 * zeroes the target speed, sets the time scale to 0, highlights the button, puts the finger on it
 * and hides CtrlBlock. A click on the button resumes time, undoes the highlight and calls
 * EndCinema. EndCinema runs ResetCinema again and sets the time scale to 1.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 教學畫面-左右轉航向步驟
/// </summary>
public class TurningLeft : CinemaPlayer {
    public GameObject FingerObj;
    public GameObject CtrlBlock;
    public GameObject DirectionBtn;
    public SpeedControl speedCtrl;

    public override void StartCinema()
    {
        base.StartCinema();
        if (speedCtrl != null)
        {
            speedCtrl.SetTargetSpeed(0);
        }
        // With a time scale of 0, scaled-time updates stall until the button click or EndCinema
        // sets it back to 1.
        Time.timeScale = 0;
        RectTransform dirTrans = DirectionBtn.transform as RectTransform;
        Singleton<HighLightEffectWidget>.Instance.SetHighLight(dirTrans);

        if (FingerObj != null)
        {
            FingerObj.SetActive(true);
            RectTransform fingerTrans = FingerObj.transform as RectTransform;
            if (fingerTrans != null)
            {
                // The finger takes the button's world position, so it appears on top of the
                // highlighted button.
                fingerTrans.position = dirTrans.position;
            }
        }

        if (CtrlBlock != null)
        {
            CtrlBlock.SetActive(false);
        }
    }

    public override void EndCinema()
    {
        // Reset runs first so the finger, block and highlight are restored even when EndCinema is
        // called without a click.
        ResetCinema();
        Time.timeScale = 1;
        base.EndCinema();
    }

    public override void ResetCinema()
    {
        if (FingerObj != null)
        {
            FingerObj.SetActive(false);
        }
        if (CtrlBlock != null)
        {
            CtrlBlock.SetActive(true);
        }
        RectTransform dirTrans = DirectionBtn.transform as RectTransform;
        Singleton<HighLightEffectWidget>.Instance.CancelHighLight(dirTrans);
    }

    private void _onDirectionBtnDown(GameObject ob)
    {
        Time.timeScale = 1;
        if (FingerObj != null)
        {
            FingerObj.SetActive(false);
        }
        if (CtrlBlock != null)
        {
            CtrlBlock.SetActive(true);
        }
        RectTransform dirTrans = DirectionBtn.transform as RectTransform;
        Singleton<HighLightEffectWidget>.Instance.CancelHighLight(dirTrans);
        // Ends the step straight after the press. EndCinema repeats the same reset, which leaves
        // the same end state.
        EndCinema();
    }

    void OnDisable()
    {
        UGUIListener.Get(DirectionBtn).onClick -= _onDirectionBtnDown;
    }

    void OnEnable()
    {
        // Resetting before subscribing means the step always starts with the finger hidden,
        // CtrlBlock shown and no highlight.
        ResetCinema();
        UGUIListener.Get(DirectionBtn).onClick += _onDirectionBtnDown;
    }
}
