/*
 * A cinema step that shows the skip button while it plays. A click asks for confirmation;
 * confirming ends the tutorial and loads the Menu scene. The click handler is added in Awake and
 * removed in OnDestroy, so the listener does not outlive the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

public class SkipButCtrl : CinemaPlayer{

	public GameObject SkipBut;

    public const int RemindTutorialMsg = 2178;

	public void Awake()
	{
        if (SkipBut != null)
        {
            UGUIListener.Get(SkipBut).onClick += OnSkipButClick;
        }
	}

    private void OnDestroy()
    {
        if (SkipBut != null)
        {
            UGUIListener.Get(SkipBut).onClick -= OnSkipButClick;
        }
    }

    private void OnSkipButClick(GameObject ob)
    {
        // Moving the button to first sibling draws it beneath its other UI siblings.
        SkipBut.GetComponent<RectTransform>().SetAsFirstSibling();
        MessageBox.Show(new MessageBoxInfo()
        {
            contentStrId = RemindTutorialMsg,
            okDelegate = OnSkipConfirm,
            isShowCancel = true
        });

    }

    private bool OnSkipConfirm()
    {
        // Time scale is restored before leaving, so the menu does not run paused or slowed.
        Time.timeScale = 1f;
        if (EventClass.OnTutorialFinished != null)
            EventClass.OnTutorialFinished();

        // Analytics events are sent only for players whose progress is still 0.
        if (Wars_Values.p_data.progress == 0)
        {
            GameAnalysticsHandler._ins.SetEventGameProgress(GameAnalysticsHandler.GameProgressEnum.NewPlayerSkipTutorial);
            GameAnalysticsHandler._ins.SetEventGameProgress(GameAnalysticsHandler.GameProgressEnum.GotoMenuScene);

        }

        ChangeScenePanel.GoTo("Menu");
        // Returning true reports the confirm as handled.
        return true;
    }

    void Update () {
		
		CheckPlay ();
	}
	public override void ProcessCinema ()
	{
		base.ProcessCinema();
		// Runs on every frame the cinema is processed, keeping the button visible.
		SkipBut.SetActive(true);
	}
	
	public override void EndCinema ()
	{
		base.EndCinema ();
	}
	
	public override void StartCinema ()
	{
		base.StartCinema ();
	}
}
