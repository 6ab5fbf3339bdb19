/*
 * First panel of a chain of tutorial officer dialogs: while the cinema runs it shows the officer
 * panel with fixed SetOfficer arguments, and a click on the panel starts the camera rotation,
 * enables Step4Officer2 and disables this object. Each enable resets the tutorial UI to its
 * starting state, and the click handler is attached on enable and removed on disable. At start it
 * also gives the CL1 ship fresh health.
 */
using UnityEngine;

public class Step4_Officer : CinemaPlayer {
    public GameObject TutorialOfficer;

    OfficerPanelCtrl officerPanelCtrl;

    public GameObject Step4Officer2;

    public GameObject Step4Officer3;

    public GameObject zoomChecker;//观察瞄准镜检查按钮

    public GameObject marker;//选中区

    public GameObject Finger;//左侧准备按钮的手指

    public GameObject Prompt;//高亮框

    public GameObject FireButtonMask;//左侧准备按钮遮罩

    public GameObject Direction;//出航和返航按钮的箭头

    public GameObject RulerMask;//瞄准镜西侧操作条

    public GameObject FireButCheck;//射击按键的检查用对象

    public GameObject LockTarget;//选中区碰撞体，锁定用


    public SpeedControl speedCtrl;
    //手指动画
    public GameObject finger;

    public ShipPlayer CL1Ship;

    //射击武器控制
    public WeaponControl weaponCtrl;

    public void Awake()
    {
        officerPanelCtrl = TutorialOfficer.GetComponent<OfficerPanelCtrl>();
    }


    void OnDestroy()
    {
    }

    void OnOfficerClick(GameObject ob)
    {
        BattleCamera._ins.StartCameraRotate();
        Step4_Officer2 tempScript = Step4Officer2.GetComponent<Step4_Officer2>();
        Step4Officer2.SetActive(true);
        gameObject.SetActive(false);
    }
    void OnEnable()
    {
        // Paired with the removal in OnDisable; since the click handler deactivates this object,
        // the handler is detached right after it runs.
        UGUIListener.Get(TutorialOfficer).onClick += OnOfficerClick;
        ResetCinema();
    }
    /// <summary>
    /// Hides the later dialogs, zoom checker, finger hints, direction arrows, lock collider and
    /// ruler mask, shows the marker and fire button mask, zeroes the target speed and disables
    /// weapon control; the activeSelf checks call SetActive only when the state actually changes.
    /// </summary>
    public override void ResetCinema()
    {
        if (TutorialOfficer.activeSelf)
        {
            TutorialOfficer.SetActive(false);
        }
        if (Step4Officer2.activeSelf)
        {
            Step4Officer2.SetActive(false);
        }
        if (Step4Officer3.activeSelf)
        {
            Step4Officer3.SetActive(false);
        }
        if(zoomChecker.activeSelf)
        {
            zoomChecker.SetActive(false);
        }
        if(!marker.activeSelf)
        {
            marker.SetActive(true);
        }
        if(Finger.activeSelf)
        {
            Finger.SetActive(false);
        }
        if(!FireButtonMask.activeSelf)
        {
            FireButtonMask.SetActive(true);
        }

        if (Direction.activeSelf)
        {
            Direction.SetActive(false);
        }
        if (LockTarget.activeSelf)
        {
            LockTarget.SetActive(false);
        }
        if(RulerMask.activeSelf)
        {
            RulerMask.SetActive(false);
        }
        if(FireButCheck.activeSelf)
        {
            FireButCheck.SetActive(false);
        }
        if (speedCtrl != null)
        {
            speedCtrl.SetTargetSpeed(0);
        }

        if (finger.activeSelf)
        {
            finger.SetActive(false);
        }

        if (weaponCtrl.enabled)
        {
            weaponCtrl.enabled = false;
        }
    }
    /// <summary>
    /// CheckPlay is polled on the fixed physics step here rather than every frame.
    /// </summary>
    void FixedUpdate()
    {
        CheckPlay();
    }

    void OnDisable()
    {
        UGUIListener.Get(TutorialOfficer).onClick -= OnOfficerClick;
    }
    public override void EndCinema()
    {
        base.EndCinema();

    }
    public override void StartCinema()
    {
        base.StartCinema();
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4005, 4505);
            TutorialOfficer.SetActive(true);
        }

        if (!FireButtonMask.activeSelf)
        {
            FireButtonMask.SetActive(true);
        }


        if (CL1Ship.GetShipComp() != null)
        {
            // 0.75f * 37507 is 28130.25, truncated by the int cast to 28130; MaxHP is set to the
            // same value so the ship starts at full health, and sunk is cleared.
            CL1Ship.GetShipComp().hp = (int)(0.75f * 37507);
            CL1Ship.GetShipComp().MaxHP = CL1Ship.GetShipComp().hp;
            CL1Ship.GetShipComp().sunk = false;
        }

    }
    public override void ProcessCinema()
    {
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4005, 4505);
            TutorialOfficer.SetActive(true);
        }

    }


}
