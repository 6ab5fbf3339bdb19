/*
 * Plays a sequence of narrator dialog entries for one tutorial step. StartCinema loads the
 * GuideDialogCfg entries for Stepid and sets Stepnum to 0. ProcessCinema shows Dialoglist[Stepnum]
 * on the officer panel, but only when Stepnum differs from Curentstep, so each entry is set once.
 * Each click on the officer advances Stepnum. Past the last entry, or with an empty list, the
 * officer is hidden and the step ends. When NeedPauseGame is set, time is frozen while an entry is
 * shown, and EndCinema restores a time scale of 1.
 */
using UnityEngine;
using NorneDor;
using System.Collections.Generic;

public class Step1_Officer : CinemaPlayer {
    /// <summary>
    /// 教學旁白的物件
    /// </summary>
    public GameObject TutorialOfficer;
    /// <summary>
    /// 教學旁白的頭貼
    /// </summary>
    public int PostIndex;
    /// <summary>
    /// 教學旁白主要對話
    /// </summary>
    public int DialogMsg;
    /// <summary>
    /// 教學旁白要顯示的提示文字
    /// </summary>
    public int TipMsg;
    /// <summary>
    /// 是否需要暫停遊戲？
    /// </summary>
    public bool NeedPauseGame;

    /// <summary>
    /// Starts at -1 so the first ProcessCinema always differs from Stepnum 0 and shows the first
    /// entry.
    /// </summary>
    private int Curentstep = -1;
    /// <summary>
    /// 負責控制教學旁白物件的顯示、隱藏及講話內容
    /// </summary>
    private OfficerPanelCtrl officerPanelCtrl;

    public int Stepid;
    public int Stepnum;
    public List<GuideDialogCfg> Dialoglist = new List<GuideDialogCfg>();

    
    public void Awake()
    {
        UGUIListener.Get(TutorialOfficer).onClick = OnOfficerClick;
    }

    private void OnOfficerClick(GameObject ob)
    {
        // With three entries, clicks move Stepnum to 1 and then 2. The third click makes it 3,
        // which is not below Count, so the step ends.
        Stepnum++;
        if (Dialoglist != null && Dialoglist.Count > 0 && Stepnum < Dialoglist.Count)
        {
            
            ProcessCinema();
        }
        else
        {
            TutorialOfficer.SetActive(false);
            EndCinema();
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        CheckPlay();
    }
    /// <summary>
    /// 步驟結束時回復遊戲到正常狀態
    /// </summary>
    public override void EndCinema()
    {
        if (NeedPauseGame) Time.timeScale = 1;
        base.EndCinema();
    }

    /// <summary>
    /// 在教學旁白這個步驟要進行的行為
    /// </summary>
    public override void ProcessCinema()
    {
        //更新遊戲暫停狀態
        if (NeedPauseGame && Curentstep != Stepnum) Time.timeScale = 0;

        //取得教學旁白的官士物件參考
        if (officerPanelCtrl == null)
        {
            // The panel controller is looked up lazily on first use and cached.
            officerPanelCtrl = TutorialOfficer.GetComponent<OfficerPanelCtrl>();
        }

        if(Dialoglist != null && Dialoglist.Count > 0)
        {
            
            // Curentstep records the entry already shown, so later calls at the same Stepnum do
            // not push it to the panel again.
            if (Curentstep != Stepnum)
            {
                Curentstep = Stepnum;
                officerPanelCtrl.SetOfficer(Dialoglist[Stepnum]);
                TutorialOfficer.SetActive(true);
            }
        }
        else 
        {
            TutorialOfficer.SetActive(false);
            EndCinema();
        }
        
    }

    public override void StartCinema()
    {
        base.StartCinema();

        Dialoglist = NorneDor.CfgMgr.Instance.GetFromMultipleDic<GuideDialogCfg>(CfgType.GuideDialogCfg, Stepid);
        Stepnum=0;
    }

    void OnDestroy()
    {
        if (TutorialOfficer != null)
        {
            // Clears the click handler that Awake set on the officer object.
            UGUIListener.Get(TutorialOfficer).onClick = null;
        }
    }
}
