/*
 * Tutorial step that shows a teaching panel and waits for a click on it. Awake fills four Text
 * fields from Wars_Values.stringsDic by id and leaves a field unchanged when its id is absent.
 * StartCinema shows the panel and, when NeedPauseGame is set, freezes time. The click hides the
 * panel and ends the step, which restores time scale 1 under the same flag.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowTeachingUI : CinemaPlayer 
{
    public GameObject UIObj;
    public Text RotateText;  // 2224
    public Text ReloadText;  // 2225
    public Text ReadyText;   // 2226
    public Text ClickContinueText;   // 4902
    public bool NeedPauseGame;
    private const int RotateMsg = 2224;
    private const int ReloadMsg = 2225;
    private const int ReadyMsg = 2226;
    private const int ClickContinueMsg = 4902;
    private void Awake()
    {
        string str;
        // TryGetValue reuses str for each lookup; a missing key only skips that field's
        // assignment.
        if (Wars_Values.stringsDic.TryGetValue(RotateMsg, out str))
        {
            RotateText.text = str;
        }
        if (Wars_Values.stringsDic.TryGetValue(ReloadMsg, out str))
        {
            ReloadText.text = str;
        }
        if (Wars_Values.stringsDic.TryGetValue(ReadyMsg, out str))
        {
            ReadyText.text = str;
        }
        if (Wars_Values.stringsDic.TryGetValue(ClickContinueMsg, out str))
        {
            ClickContinueText.text = str;
        }
        // Assigning with = replaces any other click handler on UIObj, and OnDestroy clears it the
        // same way.
        UGUIListener.Get(UIObj).onClick = OnUIClick;
    }
    void OnUIClick(GameObject ob)
    {
        UIObj.SetActive(false);
        EndCinema();
    }
    void OnEnable()
    {
        ResetCinema();
    }
    public override void ResetCinema()
    {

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
        if (NeedPauseGame)
        {
            Time.timeScale = 1.0f;
        }
        base.EndCinema();
    }
    public override void StartCinema()
    {
        base.StartCinema();
        if (NeedPauseGame)
        {
            // A time scale of 0 stops scaled time until EndCinema sets it back to 1.
            Time.timeScale = 0;
        }
        UIObj.SetActive(true);
    }
    public override void ProcessCinema()
    {
    }
   
    void OnDestroy()
    {
        if(UIObj != null)
        {
            UGUIListener.Get(UIObj).onClick = null;
        }
    }
}
