/*
 * Runs a scripted tutorial scene. Each frame, Update compares CurrentStep with the step objects in
 * StepList and swaps which one is visible. SetCurrentStep changes CurrentStep after a delay. Other
 * methods spawn the friendly ships and three enemy batches at fixed offsets and set their speed
 * after a short wait. Every spawned ship is keyed by its GameObject name in ShipsDic and gets a UI
 * marker, keyed by the ship, in MakerDic. The Destroy methods use those names to tear down both
 * marker and ship, so they need ships created by the matching Init method.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Because Awake and OnDestroy are declared with new, Unity calls these versions, and the base ones
/// run only through the explicit base calls.
/// </summary>
public class TutorialManager : NFLSceneManager {

    /// <summary>
    /// Every child of this transform is deactivated at start-up, before StepList[0] is turned on.
    /// </summary>
    public Transform StepParent;

    /// <summary>
    /// Update reads this each frame. Outside code should change it through SetCurrentStep, so that
    /// a delay can come first.
    /// </summary>
    public Step CurrentStep;

    /// <summary>
    /// Index 0 is the prefab for the first friendly ship only; every other friendly and enemy ship
    /// is cloned from index 1, so the list needs at least two entries.
    /// </summary>
    public List<GameObject> TutorialShipsPrefab;

    public Transform ShipsParent;

    /// <summary>
    /// World position of the first friendly ship. The other friendly ships are placed at offsets
    /// from it.
    /// </summary>
    public Vector3 WoErKe_Pos;

    /// <summary>
    /// Euler angles shared by all six friendly ships.
    /// </summary>
    public Vector3 WoErKe_Rot;

    /// <summary>
    /// Indexed by step number: StepN shows StepList[N]. Update uses indices up to 17, so the list
    /// needs at least 18 entries.
    /// </summary>
    public List<GameObject> StepList;

    public Transform MarkerParent;

    /// <summary>
    /// Template cloned once for each registered ship, under MarkerParent.
    /// </summary>
    public TutorialMaker markerObject;

    /// <summary>
    /// Maps each registered ship to its marker. RegistLockableTargetToSystem adds entries and
    /// RemoveShipMaker removes them.
    /// </summary>
    public Dictionary<Wars_ShipLocalValue, TutorialMaker> MakerDic;

    /// <summary>
    /// Keys are the exact names assigned at spawn. Dictionary.Add throws on a duplicate key, so an
    /// Init method can't run again for ships that are still registered.
    /// </summary>
    public Dictionary<string, Wars_ShipLocalValue> ShipsDic = new Dictionary<string, Wars_ShipLocalValue>();

    new void Awake()
    {
        // The step reset runs after ShipsDic is created but before MakerDic exists, so nothing in
        // the step setup may touch markers.
        base.Awake();
        ShipsDic = new Dictionary<string, Wars_ShipLocalValue>();
        InitStepStateToStep0();
        MakerDic = new Dictionary<Wars_ShipLocalValue, TutorialMaker>();
    }

    new void OnDestroy()
    {
        base.OnDestroy();
        // Only the dictionary is cleared. Marker and ship objects are left to Unity's own scene
        // teardown.
        MakerDic.Clear();
    }

    void Update () {
        // Step0 does nothing, and each other case maps StepN to the pair (N-1, N). The swap only
        // happens when the previous step object is still active. If CurrentStep jumps ahead by
        // more than one, for example from Step2 to Step5, StepList[4] is inactive, so nothing
        // changes on screen.
        switch (CurrentStep)
        {
            case Step.Step0:                
                break;

            case Step.Step1:
                SetStepState(0, 1);
                break;

            case Step.Step2:
                SetStepState(1, 2);
                break;

            case Step.Step3:
                SetStepState(2, 3);
                break;

            case Step.Step4:
                SetStepState(3, 4);
                break;

            case Step.Step5:
                SetStepState(4, 5);
                break;

            case Step.Step6:
                SetStepState(5, 6);
                break;

            case Step.Step7:
                SetStepState(6, 7);
                break;

            case Step.Step8:
                SetStepState(7, 8);
                break;

            case Step.Step9:
                SetStepState(8, 9);
                break;

            case Step.Step10:
                SetStepState(9, 10);
                break;

            case Step.Step11:
                SetStepState(10, 11);
                break;

            case Step.Step12:
                SetStepState(11, 12);
                break;

            case Step.Step13:
                SetStepState(12, 13);
                break;

            case Step.Step14:
                SetStepState(13, 14);
                break;

            case Step.Step15:
                SetStepState(14, 15);
                break;

            case Step.Step16:
                SetStepState(15, 16);
                break;

            case Step.Step17:
                SetStepState(16, 17);
                break;
        }
    }

    /// <summary>
    /// Hides StepList[lastStepIndex] and shows StepList[currentStepIndex], but only while the first
    /// is active and the second is not. After one swap the condition is false, so calling this
    /// every frame acts just once per transition. The log line is written only on that frame.
    /// </summary>
    void SetStepState(int lastStepIndex, int currentStepIndex)
    {
        if (StepList[lastStepIndex].activeSelf && !StepList[currentStepIndex].activeSelf)
        {
            StepList[lastStepIndex].SetActive(false);
            StepList[currentStepIndex].SetActive(true);
            Debug.Log("当前教学所处阶段==========" + CurrentStep);
        }
    }

    /// <summary>
    /// Called from Awake. It deactivates everything under StepParent, then activates StepList[0],
    /// so the scene always starts with only the Step0 object visible.
    /// </summary>
    void InitStepStateToStep0()
    {
        foreach (Transform childStep in StepParent)
        {
            childStep.gameObject.SetActive(false);
        }
        CurrentStep = Step.Step0;
        StepList[0].SetActive(true);
        Debug.Log("当前教学所处阶段==========" + CurrentStep);
    }

    /// <summary>
    /// Returns at once. The new step takes effect after time seconds, and Update performs the
    /// object swap on the next frame that follows. Overlapping calls each run their own coroutine,
    /// so the one that finishes last sets the step.
    /// </summary>
    public void SetCurrentStep(float time, Step currentStep)
    {
        StartCoroutine(SetStep(time, currentStep));
    }

    IEnumerator SetStep(float time, Step currentStep)
    {
        // With time 0 or less, the step is still set only when the coroutine resumes after the
        // yield, not during the call.
        yield return new WaitForSeconds(time);

        CurrentStep = currentStep;
    }

    /// <summary>
    /// 初始化友舰
    /// </summary>
    /// <param name="speed">初始速度 节/小时</param>
    public void InitFriendShips(float speed)
    {
        //wen er ke
        GameObject wenERkeGo = Instantiate(TutorialShipsPrefab[0], Vector3.zero, Quaternion.identity);
        // This exact name is the ShipsDic key, and GetShip and DestroyFriendShips look the ship up
        // by it.
        wenERkeGo.gameObject.name = "WoErKe(USA)(Clone)";
        ShipsDic.Add(wenERkeGo.gameObject.name, wenERkeGo.GetComponent<Wars_ShipLocalValue>());
        // The clone has no parent, so its local position is also its world position.
        wenERkeGo.transform.localPosition = WoErKe_Pos;
        wenERkeGo.transform.localRotation = Quaternion.Euler(WoErKe_Rot);
        wenERkeGo.transform.localScale = Vector3.one;
        wenERkeGo.SetActive(true);
        // The speed is applied 1.5 seconds later by SetShipSpeed. The ship keeps its prefab speed
        // until then.
        StartCoroutine(SetShipSpeed(wenERkeGo.GetComponent<Wars_ShipLocalValue>(), speed));
        wenERkeGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 0;
        RegistLockableTargetToSystem(wenERkeGo.GetComponent<Wars_ShipLocalValue>());
        // Each later friendly ship is placed relative to this position. For example, if WoErKe_Pos
        // is (0,0,0), the next ships land at (100,0,100), (-100,0,100), (0,0,200), (0,0,500) and
        // (0,0,600).
        Vector3 wenERke_Pos = wenERkeGo.transform.localPosition;

        //ge wen
        GameObject geWenGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        geWenGo.gameObject.name = "GeWen(USA)(Clone)";
        ShipsDic.Add(geWenGo.gameObject.name, geWenGo.GetComponent<Wars_ShipLocalValue>());
        geWenGo.transform.localPosition = new Vector3(wenERke_Pos.x + 100, wenERke_Pos.y, wenERke_Pos.z + 100);
        geWenGo.transform.localRotation = Quaternion.Euler(WoErKe_Rot);
        geWenGo.transform.localScale = Vector3.one;
        geWenGo.SetActive(true);
        StartCoroutine(SetShipSpeed(geWenGo.GetComponent<Wars_ShipLocalValue>(), speed));
        geWenGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 0;
        RegistLockableTargetToSystem(geWenGo.GetComponent<Wars_ShipLocalValue>());

        //pu lei si dun
        GameObject puLeiSiDunGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        puLeiSiDunGo.gameObject.name = "PuLeiSiDun(USA)(Clone)";
        ShipsDic.Add(puLeiSiDunGo.gameObject.name, puLeiSiDunGo.GetComponent<Wars_ShipLocalValue>());
        puLeiSiDunGo.transform.localPosition = new Vector3(wenERke_Pos.x - 100, wenERke_Pos.y, wenERke_Pos.z + 100);
        puLeiSiDunGo.transform.localRotation = Quaternion.Euler(WoErKe_Rot);
        puLeiSiDunGo.transform.localScale = Vector3.one;
        puLeiSiDunGo.SetActive(true);
        StartCoroutine(SetShipSpeed(puLeiSiDunGo.GetComponent<Wars_ShipLocalValue>(), speed));
        puLeiSiDunGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 0;
        RegistLockableTargetToSystem(puLeiSiDunGo.GetComponent<Wars_ShipLocalValue>());

        //ben ha mu
        GameObject benHaMuGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        benHaMuGo.gameObject.name = "BenHaMu(USA)(Clone)";
        ShipsDic.Add(benHaMuGo.gameObject.name, benHaMuGo.GetComponent<Wars_ShipLocalValue>());
        benHaMuGo.transform.localPosition = new Vector3(wenERke_Pos.x, wenERke_Pos.y, wenERke_Pos.z + 200);
        benHaMuGo.transform.localRotation = Quaternion.Euler(WoErKe_Rot);
        benHaMuGo.transform.localScale = Vector3.one;
        benHaMuGo.SetActive(true);
        StartCoroutine(SetShipSpeed(benHaMuGo.GetComponent<Wars_ShipLocalValue>(), speed));
        benHaMuGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 0;
        RegistLockableTargetToSystem(benHaMuGo.GetComponent<Wars_ShipLocalValue>());

        //hua sheng dun
        GameObject huaShengDunGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        huaShengDunGo.gameObject.name = "HuaShengDun(USA)(Clone)";
        ShipsDic.Add(huaShengDunGo.gameObject.name, huaShengDunGo.GetComponent<Wars_ShipLocalValue>());
        huaShengDunGo.transform.localPosition = new Vector3(wenERke_Pos.x, wenERke_Pos.y, wenERke_Pos.z + 500);
        huaShengDunGo.transform.localRotation = Quaternion.Euler(WoErKe_Rot);
        huaShengDunGo.transform.localScale = Vector3.one;
        huaShengDunGo.SetActive(true);
        StartCoroutine(SetShipSpeed(huaShengDunGo.GetComponent<Wars_ShipLocalValue>(), speed));
        huaShengDunGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 0;
        RegistLockableTargetToSystem(huaShengDunGo.GetComponent<Wars_ShipLocalValue>());

        //nan de
        GameObject nanDeGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        nanDeGo.gameObject.name = "NanDe(USA)(Clone)";
        ShipsDic.Add(nanDeGo.gameObject.name, nanDeGo.GetComponent<Wars_ShipLocalValue>());
        nanDeGo.transform.localPosition = new Vector3(wenERke_Pos.x, wenERke_Pos.y, wenERke_Pos.z + 600);
        nanDeGo.transform.localRotation = Quaternion.Euler(WoErKe_Rot);
        nanDeGo.transform.localScale = Vector3.one;
        nanDeGo.SetActive(true);
        StartCoroutine(SetShipSpeed(nanDeGo.GetComponent<Wars_ShipLocalValue>(), speed));
        nanDeGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 0;
        RegistLockableTargetToSystem(nanDeGo.GetComponent<Wars_ShipLocalValue>());
    }

    /// <summary>
    /// 初始化第一批敌舰
    /// </summary>
    public void InitEnemyShipsFirst(Wars_ShipLocalValue referenceShip, float speed)
    {
        // referenceShip gives both the anchor position and the heading for the batch. It must be a
        // live ship with a transform.
        Debug.Log("实例化第1批敌舰！");
        Vector3 flagShipPos = referenceShip.transform.localPosition;

        //nei chuan
        GameObject neiChuanGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        neiChuanGo.gameObject.name = "NeiChuan(JAPAN)(Clone)";
        ShipsDic.Add(neiChuanGo.gameObject.name, neiChuanGo.GetComponent<Wars_ShipLocalValue>());
        // The lead ship sits 200 units toward negative x from the reference ship. The other two in
        // this batch trail it at +60 and +120 on z.
        neiChuanGo.transform.localPosition = new Vector3(flagShipPos.x - 200, flagShipPos.y, flagShipPos.z);
        neiChuanGo.transform.localRotation = referenceShip.transform.localRotation;
        neiChuanGo.transform.localScale = Vector3.one;
        // Only the lead ship of this batch, and of the second batch, has this component turned
        // off, if the prefab has one, and this happens before it is activated. The other ships
        // keep the prefab's setting.
        TutorialEnemyCheckBullets neiChuanBullets = neiChuanGo.GetComponent<TutorialEnemyCheckBullets>();
        if (neiChuanBullets != null)
        {
            neiChuanBullets.enabled = false;
        }
        neiChuanGo.SetActive(true);
        StartCoroutine(SetShipSpeed(neiChuanGo.GetComponent<Wars_ShipLocalValue>(), speed));
        // Team 1 marks the enemy side, against team 0 for the friendly ships set in
        // InitFriendShips.
        neiChuanGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 1;
        RegistLockableTargetToSystem(neiChuanGo.GetComponent<Wars_ShipLocalValue>());
        Vector3 neiChuanPos = neiChuanGo.transform.localPosition;

        //chui xue
        GameObject chuiXueGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        chuiXueGo.gameObject.name = "ChuiXue(JAPAN)(Clone)";
        ShipsDic.Add(chuiXueGo.gameObject.name, chuiXueGo.GetComponent<Wars_ShipLocalValue>());
        chuiXueGo.transform.localPosition = new Vector3(neiChuanPos.x, neiChuanPos.y, neiChuanPos.z + 60);
        chuiXueGo.transform.localRotation = referenceShip.transform.localRotation;
        chuiXueGo.transform.localScale = Vector3.one;
        chuiXueGo.SetActive(true);
        StartCoroutine(SetShipSpeed(chuiXueGo.GetComponent<Wars_ShipLocalValue>(), speed));
        chuiXueGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 1;
        RegistLockableTargetToSystem(chuiXueGo.GetComponent<Wars_ShipLocalValue>());

        //fu bo
        GameObject fuBoGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        fuBoGo.gameObject.name = "FuBo(JAPAN)(Clone)";
        ShipsDic.Add(fuBoGo.gameObject.name, fuBoGo.GetComponent<Wars_ShipLocalValue>());
        fuBoGo.transform.localPosition = new Vector3(neiChuanPos.x, neiChuanPos.y, neiChuanPos.z + 120);
        fuBoGo.transform.localRotation = referenceShip.transform.localRotation;
        fuBoGo.transform.localScale = Vector3.one;
        fuBoGo.SetActive(true);
        StartCoroutine(SetShipSpeed(fuBoGo.GetComponent<Wars_ShipLocalValue>(), speed));
        fuBoGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 1;
        RegistLockableTargetToSystem(fuBoGo.GetComponent<Wars_ShipLocalValue>());
    }

    /// <summary>
    /// 初始化第三批敌舰
    /// </summary>
    public void InitEnemyShipsThird(Wars_ShipLocalValue referenceShip, float speed)
    {
        Debug.Log("实例化第3批敌舰！");
        Vector3 flagShipPos = referenceShip.transform.localPosition;

        //wu dao
        GameObject wuDaoGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        wuDaoGo.gameObject.name = "WuDao(JAPAN)(Clone)";
        ShipsDic.Add(wuDaoGo.gameObject.name, wuDaoGo.GetComponent<Wars_ShipLocalValue>());
        // Same layout as the first batch: a lead ship 200 units toward negative x, then two ships
        // at +60 and +120 on z. This batch does not disable TutorialEnemyCheckBullets on any ship.
        wuDaoGo.transform.localPosition = new Vector3(flagShipPos.x - 200, flagShipPos.y, flagShipPos.z);
        wuDaoGo.transform.localRotation = referenceShip.transform.localRotation;
        wuDaoGo.transform.localScale = Vector3.one;
        wuDaoGo.SetActive(true);
        StartCoroutine(SetShipSpeed(wuDaoGo.GetComponent<Wars_ShipLocalValue>(), speed));
        wuDaoGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 1;
        RegistLockableTargetToSystem(wuDaoGo.GetComponent<Wars_ShipLocalValue>());
        Vector3 wuDaoPos = wuDaoGo.transform.localPosition;


        //gao xiong
        GameObject gaoXiongGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        gaoXiongGo.gameObject.name = "GaoXiong(JAPAN)(Clone)";
        ShipsDic.Add(gaoXiongGo.gameObject.name, gaoXiongGo.GetComponent<Wars_ShipLocalValue>());
        gaoXiongGo.transform.localPosition = new Vector3(wuDaoPos.x, wuDaoPos.y, wuDaoPos.z + 60);
        gaoXiongGo.transform.localRotation = referenceShip.transform.localRotation;
        gaoXiongGo.transform.localScale = Vector3.one;
        gaoXiongGo.SetActive(true);
        StartCoroutine(SetShipSpeed(gaoXiongGo.GetComponent<Wars_ShipLocalValue>(), speed));
        gaoXiongGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 1;
        RegistLockableTargetToSystem(gaoXiongGo.GetComponent<Wars_ShipLocalValue>());

        //ai dan
        GameObject aiDanGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        aiDanGo.gameObject.name = "AiDan(JAPAN)(Clone)";
        ShipsDic.Add(aiDanGo.gameObject.name, aiDanGo.GetComponent<Wars_ShipLocalValue>());
        aiDanGo.transform.localPosition = new Vector3(wuDaoPos.x, wuDaoPos.y, wuDaoPos.z + 120);
        aiDanGo.transform.localRotation = referenceShip.transform.localRotation;
        aiDanGo.transform.localScale = Vector3.one;
        aiDanGo.SetActive(true);
        StartCoroutine(SetShipSpeed(aiDanGo.GetComponent<Wars_ShipLocalValue>(), speed));
        aiDanGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 1;
        RegistLockableTargetToSystem(aiDanGo.GetComponent<Wars_ShipLocalValue>());
    }

    /// <summary>
    /// 初始化第二批敌舰
    /// </summary>
    public void InitEnemyShipsSecond(Wars_ShipLocalValue referenceShip, float speed)
    {
        Debug.Log("实例化第2批敌舰！");
        Vector3 flagShipPos = referenceShip.transform.localPosition;

        //chang liang
        GameObject changLiangGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        changLiangGo.gameObject.name = "ChangLiang(JAPAN)(Clone)";
        ShipsDic.Add(changLiangGo.gameObject.name, changLiangGo.GetComponent<Wars_ShipLocalValue>());
        // Four ships: a lead at x-200 from the reference ship, then followers at +60, +120 and
        // +180 on z.
        changLiangGo.transform.localPosition = new Vector3(flagShipPos.x - 200, flagShipPos.y, flagShipPos.z);
        changLiangGo.transform.localRotation = referenceShip.transform.localRotation;
        changLiangGo.transform.localScale = Vector3.one;
        TutorialEnemyCheckBullets changLiangBullets = changLiangGo.GetComponent<TutorialEnemyCheckBullets>();
        if (changLiangBullets != null)
        {
            changLiangBullets.enabled = false;
        }
        changLiangGo.SetActive(true);
        StartCoroutine(SetShipSpeed(changLiangGo.GetComponent<Wars_ShipLocalValue>(), speed));
        changLiangGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 1;
        RegistLockableTargetToSystem(changLiangGo.GetComponent<Wars_ShipLocalValue>());
        Vector3 changLiangPos = changLiangGo.transform.localPosition;

        //dian chui xue
        GameObject dianChuiXueGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        dianChuiXueGo.gameObject.name = "DianChuiXue(JAPAN)(Clone)";
        ShipsDic.Add(dianChuiXueGo.gameObject.name, dianChuiXueGo.GetComponent<Wars_ShipLocalValue>());
        dianChuiXueGo.transform.localPosition = new Vector3(changLiangPos.x, changLiangPos.y, changLiangPos.z + 60);
        dianChuiXueGo.transform.localRotation = referenceShip.transform.localRotation;
        dianChuiXueGo.transform.localScale = Vector3.one;
        dianChuiXueGo.SetActive(true);
        StartCoroutine(SetShipSpeed(dianChuiXueGo.GetComponent<Wars_ShipLocalValue>(), speed));
        dianChuiXueGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 1;
        RegistLockableTargetToSystem(dianChuiXueGo.GetComponent<Wars_ShipLocalValue>());

        //bai lu
        GameObject bailuGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        bailuGo.gameObject.name = "BaiLu(JAPAN)(Clone)";
        ShipsDic.Add(bailuGo.gameObject.name, bailuGo.GetComponent<Wars_ShipLocalValue>());
        bailuGo.transform.localPosition = new Vector3(changLiangPos.x, changLiangPos.y, changLiangPos.z + 120);
        bailuGo.transform.localRotation = referenceShip.transform.localRotation;
        bailuGo.transform.localScale = Vector3.one;
        bailuGo.SetActive(true);
        StartCoroutine(SetShipSpeed(bailuGo.GetComponent<Wars_ShipLocalValue>(), speed));
        bailuGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 1;
        RegistLockableTargetToSystem(bailuGo.GetComponent<Wars_ShipLocalValue>());

        //lin bo
        GameObject linBoGo = Instantiate(TutorialShipsPrefab[1], Vector3.zero, Quaternion.identity);
        linBoGo.gameObject.name = "LinBo(JAPAN)(Clone)";
        ShipsDic.Add(linBoGo.gameObject.name, linBoGo.GetComponent<Wars_ShipLocalValue>());
        linBoGo.transform.localPosition = new Vector3(changLiangPos.x, changLiangPos.y, changLiangPos.z + 180);
        linBoGo.transform.localRotation = referenceShip.transform.localRotation;
        linBoGo.transform.localScale = Vector3.one;
        linBoGo.SetActive(true);
        StartCoroutine(SetShipSpeed(linBoGo.GetComponent<Wars_ShipLocalValue>(), speed));
        linBoGo.GetComponent<Wars_ShipLocalValue>().playerTeam = 1;
        RegistLockableTargetToSystem(linBoGo.GetComponent<Wars_ShipLocalValue>());
    }

    /// <summary>
    /// 销毁场景中第一批敌舰及其标识
    /// </summary>
    public void DestroyEnemyShipsFirst()
    {
        Debug.Log("删除场景中的第1批敌舰！");
        // For each ship, the lookups must come before RemoveShip, because after the name is
        // removed GetShip returns null. The marker's key is removed while the ship reference is
        // still valid. Unity's Destroy is deferred to the end of the frame, so both objects are
        // still reachable here.
        Destroy(GetShipMaker(GetShip("NeiChuan(JAPAN)(Clone)")).gameObject);
        RemoveShipMaker(GetShip("NeiChuan(JAPAN)(Clone)"));
        Destroy(GetShip("NeiChuan(JAPAN)(Clone)").gameObject);
        RemoveShip("NeiChuan(JAPAN)(Clone)");

        Destroy(GetShipMaker(GetShip("ChuiXue(JAPAN)(Clone)")).gameObject);
        RemoveShipMaker(GetShip("ChuiXue(JAPAN)(Clone)"));
        Destroy(GetShip("ChuiXue(JAPAN)(Clone)").gameObject);
        RemoveShip("ChuiXue(JAPAN)(Clone)");

        Destroy(GetShipMaker(GetShip("FuBo(JAPAN)(Clone)")).gameObject);
        RemoveShipMaker(GetShip("FuBo(JAPAN)(Clone)"));
        Destroy(GetShip("FuBo(JAPAN)(Clone)").gameObject);
        RemoveShip("FuBo(JAPAN)(Clone)");
    }

    /// <summary>
    /// 销毁场景中第二批敌舰及其标识
    /// </summary>
    public void DestroyEnemyShipsSecond()
    {
        Debug.Log("删除场景中的第2批敌舰！");
        // Follows the same four-step order as DestroyEnemyShipsFirst for each of the four ships
        // spawned by InitEnemyShipsSecond.
        Destroy(GetShipMaker(GetShip("ChangLiang(JAPAN)(Clone)")).gameObject);
        RemoveShipMaker(GetShip("ChangLiang(JAPAN)(Clone)"));
        Destroy(GetShip("ChangLiang(JAPAN)(Clone)").gameObject);
        RemoveShip("ChangLiang(JAPAN)(Clone)");

        Destroy(GetShipMaker(GetShip("DianChuiXue(JAPAN)(Clone)")).gameObject);
        RemoveShipMaker(GetShip("DianChuiXue(JAPAN)(Clone)"));
        Destroy(GetShip("DianChuiXue(JAPAN)(Clone)").gameObject);
        RemoveShip("DianChuiXue(JAPAN)(Clone)");

        Destroy(GetShipMaker(GetShip("BaiLu(JAPAN)(Clone)")).gameObject);
        RemoveShipMaker(GetShip("BaiLu(JAPAN)(Clone)"));
        Destroy(GetShip("BaiLu(JAPAN)(Clone)").gameObject);
        RemoveShip("BaiLu(JAPAN)(Clone)");

        Destroy(GetShipMaker(GetShip("LinBo(JAPAN)(Clone)")).gameObject);
        RemoveShipMaker(GetShip("LinBo(JAPAN)(Clone)"));
        Destroy(GetShip("LinBo(JAPAN)(Clone)").gameObject);
        RemoveShip("LinBo(JAPAN)(Clone)");
    }

    /// <summary>
    /// 销毁场景中的友舰及其标识
    /// </summary>
    public void DestroyFriendShips()
    {
        Debug.Log("删除场景中的友舰（包括本身）！");

        // Tears down all six ships made by InitFriendShips. After this, InitFriendShips can run
        // again without duplicate-key errors.
        Destroy(GetShipMaker(GetShip("WoErKe(USA)(Clone)")).gameObject);
        RemoveShipMaker(GetShip("WoErKe(USA)(Clone)"));
        Destroy(GetShip("WoErKe(USA)(Clone)").gameObject);
        RemoveShip("WoErKe(USA)(Clone)");
    
        Destroy(GetShipMaker(GetShip("GeWen(USA)(Clone)")).gameObject);
        RemoveShipMaker(GetShip("GeWen(USA)(Clone)"));
        Destroy(GetShip("GeWen(USA)(Clone)").gameObject);
        RemoveShip("GeWen(USA)(Clone)");

        Destroy(GetShipMaker(GetShip("PuLeiSiDun(USA)(Clone)")).gameObject);
        RemoveShipMaker(GetShip("PuLeiSiDun(USA)(Clone)"));
        Destroy(GetShip("PuLeiSiDun(USA)(Clone)").gameObject);
        RemoveShip("PuLeiSiDun(USA)(Clone)");

        Destroy(GetShipMaker(GetShip("BenHaMu(USA)(Clone)")).gameObject);
        RemoveShipMaker(GetShip("BenHaMu(USA)(Clone)"));
        Destroy(GetShip("BenHaMu(USA)(Clone)").gameObject);
        RemoveShip("BenHaMu(USA)(Clone)");

        Destroy(GetShipMaker(GetShip("HuaShengDun(USA)(Clone)")).gameObject);
        RemoveShipMaker(GetShip("HuaShengDun(USA)(Clone)"));
        Destroy(GetShip("HuaShengDun(USA)(Clone)").gameObject);
        RemoveShip("HuaShengDun(USA)(Clone)");

        Destroy(GetShipMaker(GetShip("NanDe(USA)(Clone)")).gameObject);
        RemoveShipMaker(GetShip("NanDe(USA)(Clone)"));
        Destroy(GetShip("NanDe(USA)(Clone)").gameObject);
        RemoveShip("NanDe(USA)(Clone)");
    }

    /// <summary>
    /// The fixed 1.5-second wait applies to every spawned ship. The speed change goes through the
    /// Wars_ShipManager on the same GameObject.
    /// </summary>
    IEnumerator SetShipSpeed(Wars_ShipLocalValue ship, float shipSpeed)
    {
        yield return new WaitForSeconds(1.5f);
        ship.GetComponent<Wars_ShipManager>().ChangeShipSpeed(shipSpeed);
    }


    /// <summary>
    /// 根据船的name字符串值提取对应的船
    /// </summary>
    /// <param name="shipName"></param>
    /// <returns></returns>
    public Wars_ShipLocalValue GetShip(string shipName)
    {
        // A missing name logs a message and returns null; it does not throw. Callers that
        // dereference the result must make sure the ship was spawned and not yet removed.
        Wars_ShipLocalValue shipObject = null;
        if (ShipsDic.TryGetValue(shipName, out shipObject)) 
        {
            return shipObject;
        }
        Debug.Log("字典集中不存在该船只！");
        return null;
    }

    /// <summary>
    /// Only forgets the name. The ship GameObject is untouched, so callers destroy it themselves.
    /// </summary>
    public void RemoveShip(string shipName)
    {
        if (ShipsDic.ContainsKey(shipName))
        {
            ShipsDic.Remove(shipName);
        }
        else
        {
            Debug.Log("字典中不存在该船只，无法删除！");
        }
    }

    /// <summary>
    /// A ship that is already registered is ignored, so each ship has at most one marker.
    /// </summary>
    public void RegistLockableTargetToSystem(Wars_ShipLocalValue target)
    {
        if (MakerDic.ContainsKey(target))
        {
            return;
        }

        // Without a parent there is no place for the marker UI, so registration stops and the ship
        // gets no MakerDic entry.
        if (MarkerParent == null)
        {
            Debug.LogError("TutorialTargetingSystem Error : MarkerParent is not set (Null)");
            return;
        }

        TutorialMaker marker = null;

        if (markerObject != null)
        {
            // The cast is needed because this Instantiate overload returns an Object. The clone is
            // active at once because of the SetActive call below, whatever the template's active
            // state.
            marker = ((GameObject)GameObject.Instantiate(markerObject.gameObject)).GetComponent<TutorialMaker>();
        }

        marker.gameObject.SetActive(true);
        // SetParent keeps the world position by default, and the scale is then forced to one so
        // that the parent's scale does not carry over.
        marker.GetComponent<RectTransform>().SetParent(MarkerParent);
        marker.GetComponent<RectTransform>().localScale = Vector3.one;
        marker.SetTargetMarker(target);
        MakerDic.Add(target, marker);
    }

    /// <summary>
    /// Does nothing for null or for a ship with no marker. ResetLockedTarget below is the matching
    /// call that hides the details again.
    /// </summary>
    public void SetLockedTarget(Wars_ShipLocalValue t)
    {
        if (t != null && MakerDic.ContainsKey(t))
        {
            MakerDic[t].ShowTargetDetails(true);
        }
    }

    public void ResetLockedTarget(Wars_ShipLocalValue t)
    {
        if (t != null && MakerDic.ContainsKey(t))
        {
            MakerDic[t].ShowTargetDetails(false);
        }
    }

    /// <summary>
    /// Returns null, with a log message, when the ship has no marker.
    /// </summary>
    public TutorialMaker GetShipMaker(Wars_ShipLocalValue ship)
    {
        TutorialMaker value = null;
        if (MakerDic.TryGetValue(ship, out value))
        {
            return value;
        }
        else
        {
            Debug.Log("字典中不存在该标记！");
        }
        return value;
    }

    /// <summary>
    /// Only removes the dictionary entry. The marker GameObject has to be destroyed separately, as
    /// the Destroy methods do.
    /// </summary>
    public void RemoveShipMaker(Wars_ShipLocalValue ship)
    {
        if (MakerDic.ContainsKey(ship))
        {
            MakerDic.Remove(ship);
        }
        else
        {
            Debug.Log("标记字典中不存在该标记，因此不能执行移除操作！");
        }
    }

    /// <summary>
    /// Showing is delayed by one second. Hiding finishes before this call returns, because that
    /// branch never yields. A hide issued within a second of a show is undone when the pending show
    /// runs.
    /// </summary>
    public void DisplyAllShipMakers(bool isShow)
    {
        StartCoroutine(DelayShowShipMakers(isShow));
    }

    IEnumerator DelayShowShipMakers(bool isShow)
    {
        if (isShow)
        {
            yield return new WaitForSeconds(1f);

            // This acts on every child of MarkerParent, not only on markers listed in MakerDic.
            foreach (Transform ship in MarkerParent)
            {
                if (ship != null)
                {
                    ship.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            foreach (Transform ship in MarkerParent)
            {
                if (ship != null)
                {
                    ship.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Chooses the control scheme from the name of the clicked rudder button. The choice is saved
    /// to PlayerPrefs as 0 or 1 under NFLShipOperateType. Any other name shows no control, but the
    /// speed and turn indicators still appear.
    /// </summary>
    public void ShowSpeedUI()
    {
        GameObject tempGo = TutorialRudderChoicePanel.clickedObj;
        switch(tempGo.name)
        {
            case "Rudder1":
                ShipSpeedControl2 shipSpeedControl2 = UIManager.ins.GetCompByName<ShipSpeedControl2>("ShipSpeedControl2");
                PlayerPrefs.SetInt("NFLShipOperateType", 0);
                PlayerPrefs.Save();
                shipSpeedControl2.gameObject.SetActive(true);
                break;
            case "Rudder2":
                DragUI joyStickControl = UIManager.ins.GetCompByName<DragUI>("JoyControl");
                PlayerPrefs.SetInt("NFLShipOperateType", 1);
                PlayerPrefs.Save();
                // The object two levels above the joystick is the one activated, so the joystick's
                // whole container becomes visible.
                joyStickControl.transform.parent.parent.gameObject.SetActive(true);
                break;
        }
        // Runs whichever case matched, so the speed slider and turning indicator always follow the
        // scheme choice.
        ShowSpeedAndTurnIndicator();
    }

    void ShowSpeedAndTurnIndicator()
    {
        //显示航速控制UI
        SpeedControl speedControl = UIManager.ins.GetCompByName<SpeedControl>("SpeedControl");
        // Both the GameObject and the component are turned on, since either one being off would
        // keep the speed control from running.
        speedControl.gameObject.SetActive(true);
        speedControl.enabled = true;

        //显示转舵操控指示器UI
        TutorialTurningIndicator turningIndicator = UIManager.ins.GetCompByName<TutorialTurningIndicator>("TurningIndicator");
        turningIndicator.gameObject.SetActive(true);
    }

    public void SceneToEnd()
    {
        // Started by its name as a string, so StopCoroutine with the same name can cancel it
        // during the 30-second wait.
        StartCoroutine("FinishTutorialScene");
    }

    private IEnumerator FinishTutorialScene()
    {
        //调用副官发音提示
        yield return new WaitForSeconds(30);
        TutorialOffiecrCtrl tutorialOfficerCtrl = UIManager.ins.GetCompByName<TutorialOffiecrCtrl>("Officer");
        // Activated only if hidden, so an officer panel that is already showing is left as it is.
        if (!tutorialOfficerCtrl.gameObject.activeSelf)
        {
            tutorialOfficerCtrl.gameObject.SetActive(true);
        }
        TutorialSoundManager._instance.PlayOfficerClip(12);
        Debug.Log("阶段16播放副官音效：虽然击退了敌舰，但我方也损失惨重，只有熟练军舰操作技巧才能取得更大胜利，现在就前往海军最前线磨练自己吧！");

        //对话框提示副官发音
        string dialogContent13 = Wars_Values.OfficerDialogDic[13].Motto;
        TutorialDialog dialog = UIManager.ins.GetCompByName<TutorialDialog>("Dialog");
        dialog.gameObject.SetActive(true);
        dialog.SetDialogTextContent(dialogContent13);

        //显示教程结束场景菜单
        TutorialSceneEndMenu EndMenu = UIManager.ins.GetCompByName<TutorialSceneEndMenu>("SceneEndMenu");
        // The end menu is shown last, after the officer audio and dialog text are in place.
        EndMenu.gameObject.SetActive(true);
    }
}
