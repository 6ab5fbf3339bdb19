/*
 * Runs the battle minimap panel. Opening it refreshes the ship list, rebuilds the ship icons, lays
 * out capture point markers and switches between normal and deploy mode. While the panel exists,
 * Update rebuilds the ship icons once per second. Friendly ships are shown while afloat; enemy
 * ships are shown only if they are in effective range and not blocked by terrain. Command markers
 * come in pairs: a world marker and a map marker that know each other. They are created from local
 * clicks, which are also sent to the server, and from server messages. Auto-navigation places a
 * world target from a map click, draws a path on the map or in the scene, and steers the player
 * ship each LateUpdate until it is stopped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 小地图面板
/// </summary>
public class MinimapPanel : BaseUIClass
{
    /// <summary>
    /// 船的图标预制体
    /// </summary>
    public GameObject ShipTagPrefab;

    /// <summary>
    /// 船图标的父级
    /// </summary>
    public Transform ShipTagParent;

    /// <summary>
    /// 地图标记的父级
    /// </summary>
    public Transform MapPromptParent;

    /// <summary>
    /// 沙盘标记的父级
    /// </summary>
    public Transform ScenePromptParent;

    /// <summary>
    /// 线
    /// </summary>
    public Image Line;

    /// <summary>
    /// 目标点
    /// </summary>
    public Image Target;

    /// <summary>
    /// 目标历史点到自己的距离
    /// </summary>
    private float _dis;

    /// <summary>
    /// 目标历史点
    /// </summary>
    private Vector2 _preA;

    /// <summary>
    /// 玩家历史点
    /// </summary>
    private Vector2 _preL;

    /// <summary>
    /// 偏转角度
    /// </summary>
    private Vector3 _normal;

    /// <summary>
    /// 偏转角度
    /// </summary>
    private float _angle;

    [HideInInspector] public Vector3 targetScreenPos;
    /// <summary>
    /// 是否启动自动导航 默认是false
    /// </summary>
    [HideInInspector] public bool isAllow;

    /// <summary>
    /// 目标点标记
    /// </summary>
    public GameObject targetPointer;

    /// <summary>
    /// 线段
    /// </summary>
    public GameObject sceneLine;

    public MinimapCommandPanel commandPanel;

    public Transform MapCapturePointParent;

    public GameObject mapCapturePointPrefab;
    private List<WarsCapturePointInfo> pointInfoList;

    /// <summary>
    /// 所有船信息列表
    /// </summary>
    private List<Wars_ShipLocalValue> AllShipInfoList = new List<Wars_ShipLocalValue>();
    private List<Wars_ShipLocalValue> TargetShipInfoList = new List<Wars_ShipLocalValue>();

    /// <summary>
    /// 地图mark预制体
    /// </summary>
    public List<GameObject> MapPrmoptPrefabList = new List<GameObject>();

    public List<GameObject> ScenePromptPrefabList = new List<GameObject>();

    [HideInInspector] public float commandSendTime = 8;
    [HideInInspector] public float commandPromptLifeTime = 8f;

    /// <summary>
    /// Counts down in Update and is reset to 1 after each rebuild of the ship icons.
    /// </summary>
    [HideInInspector] public float timer = 1f;

    [HideInInspector] public double LeftRespawnTime = 0;

    /// <summary>
    /// Keyed by capture point PointID. It is filled on the first SetAllMapCapturePoints call, and
    /// later calls reuse these markers.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, GameObject> pointObjDic = new System.Collections.Generic.Dictionary<int, GameObject>();
    List<GameObject> pointObjList = new List<GameObject>();

    public int curChoicedPointID = -1;

    public MinimapBotDeployContentCtrl deployContentCtrl;

    /// <summary>
    /// True while the deploy content is shown. It is passed to the capture point markers to turn
    /// their UI events on.
    /// </summary>
    public bool isBan=false;

    public int curMainGunUseType = 0;

    public int targetMainGunUseType = 0;

    /// <summary>
    /// Set to true when the panel opens in deploy mode after the server time has passed
    /// ReBornTimeStamp.
    /// </summary>
    public bool isAllowDeploy = false;

    public double ReBornTimeStamp;

    public double RemainTime;

    public override void SetVisible(bool isVisible)
    {
        // The minimap camera is switched on in both cases; the closing branch switches it off
        // again at its end.
        MinimapCameraManager.ins.SetVisible(true, BattleMapType.Ship);
        MapPromptParent.gameObject.SetActive(isVisible);
        ShipTagParent.gameObject.SetActive(isVisible);
        MapCapturePointParent.gameObject.SetActive(isVisible);
        if (isVisible)
        {
            lastCapPointObjClicked = null;

            // 获取船组信息
            if (Wars_SceneManage._ins != null)
            {
                // Without a scene manager, the previously stored ship list is kept.
                AllShipInfoList = Wars_SceneManage._ins.GetAllShipsList();
            }
            // Rebuilds the icons at once rather than waiting up to a second for the Update timer.
            SetTargetShipIcons();

            if (NFLSceneManager.player != null && NFLSceneManager.player.gameObject.activeSelf
                && !NFLSceneManager.player.sunk)
            {
                // A living, active player ship means no deploy is needed, so the flag is cleared
                // before the checks below.
                Wars_Values.CombatData.IsNeedDisploy = 0;
            }

            //调整位置打开时就设置一个点，不然会对不上
            SetAllMapCapturePoints();
            // Only the values 1 and 0 are handled; any other value leaves the deploy content and
            // marker events as they were.
            if (Wars_Values.CombatData.IsNeedDisploy == 1)
            {
                if (BattleCamera._ins != null)
                {
                    BattleCamera._ins.HideCutShipPanel();
                }
                deployContentCtrl.ShowBotDeployContent();
                isBan = true;
                EnableAllMapCapturePointsEvent(isBan);
                double time = MonoSingleton<TimeSystem>.Instance.GetServerTime();
                // Deploying is allowed only once the server time is past the rebirth timestamp.
                if (time > ReBornTimeStamp)
                {
                    isAllowDeploy = true;
                }
            }
            else if(Wars_Values.CombatData.IsNeedDisploy == 0)
            {
                isBan = false;
                deployContentCtrl.HideBotDeployContent();
                EnableAllMapCapturePointsEvent(isBan);
            }
        }
        else
        {
            commandPanel.CommandBtnParent.SetActive(false);
            deployContentCtrl.HideBotDeployContent();
            MinimapCameraManager.ins.SetVisible(false, BattleMapType.Ship);
        }
    }

    /// <summary>
    /// 地图是否打开
    /// </summary>
    public bool GetMapOpenState()
    {
        bool isOpen = false;
        // The map counts as open exactly when the minimap camera object is active.
        if (MinimapCameraManager.ins.minimapCamera.gameObject.activeSelf)
        {
            isOpen = true;
        }
        else
        {
            isOpen = false;
        }
        return isOpen;
    }

    private void EnableAllMapCapturePointsEvent(bool isAllow)
    {
        foreach (var obj in pointObjDic.Values)
        {
            obj.GetComponent<MinmapCapturePointSelfCtrl>().EnableUIEvent(isAllow);
        }
    }


    private void SetAllMapCapturePoints()
    {

        // The capture point list is taken from the scene manager once and cached for later calls.
        if (pointInfoList == null)
        {
            pointInfoList = Wars_SceneManage._ins.capturePointInfoList;
        }

        if (pointObjDic.Count == 0)
        {
            for (int i = 0; i < pointInfoList.Count; i++)
            {
                GameObject go = Instantiate(mapCapturePointPrefab);
                go.SetActive(true);
                go.transform.SetParent(MapCapturePointParent);
                go.transform.localScale = Vector3.one;
                WarsCapturePointInfo info = pointInfoList[i];
                go.GetComponent<MinmapCapturePointSelfCtrl>().InitMapCapturePoint(ref info, MinimapCameraManager.ins.minimapCamera);
                // With a duplicate PointID, the extra marker is still created and initialised but
                // is not stored. Later refreshes and event toggles therefore skip it.
                if (pointObjDic.ContainsKey(info.capturePointCfg.PointID))
                {
                    continue;
                }
                pointObjDic.Add(info.capturePointCfg.PointID, go);
            }
        }
        else
        {
            // Later calls only reactivate and re-initialise stored markers; points not in the
            // dictionary get no marker here.
            for (int i = 0; i < pointInfoList.Count; i++)
            {
                WarsCapturePointInfo info = pointInfoList[i];
                if (pointObjDic.ContainsKey(info.capturePointCfg.PointID))
                {
                    var obj = pointObjDic[info.capturePointCfg.PointID];
                    if (!obj.activeSelf)
                    {
                        obj.SetActive(true);
                    }
                    obj.GetComponent<MinmapCapturePointSelfCtrl>().InitMapCapturePoint(ref info, MinimapCameraManager.ins.minimapCamera);
                }
            }
        }
    }

    public void ShowAvailableCapPointList(bool isShow)
    {
        foreach (var pair in pointObjDic.Values)
        {
            MinmapCapturePointSelfCtrl cap = pair.GetComponent<MinmapCapturePointSelfCtrl>();
            // Highlights only points whose status is OURS, that belong to our teamID and that are
            // marked deployable.
            if (cap.capturePointInfo.Status == (int)CapturePointState.OURS
                && cap.capturePointInfo.capturePointCfg.TeamID == Wars_Values.CombatData.teamID
                && cap.capturePointInfo.capturePointCfg.Deployable == 1)
            {
                cap.PromptTX.SetActive(isShow);
            }
        }
    }
    public void UpdateCaptureFlagPosEvent()
    {
        if (pointObjDic == null) return;
        foreach (var id in pointObjDic.Keys)
        {
            if (pointObjDic[id] != null)
            {
                // Recomputes each marker's range display; destroyed entries are skipped.
                pointObjDic[id].GetComponent<MinmapCapturePointSelfCtrl>().InitPointRange();
            }
        }
    }




    void Awake()
    {
        // Prevents LateUpdate from steering until CreateVirtualTargetPointer sets a target.
        isAllow = false;
        MapPromptParent.gameObject.SetActive(false);
        EventClass.AddListener(SToCEventCode.ReceiveMinimapCommandInfo, ReceiveMinimapCommandInfo);
    }

    private void OnDestroy()
    {
        EventClass.RemoveListener(SToCEventCode.ReceiveMinimapCommandInfo, ReceiveMinimapCommandInfo);
    }

    /// <summary>
    /// 接收打点信息
    /// </summary>
    /// <param name="sd"></param>
    private void ReceiveMinimapCommandInfo(SessionData sd)
    {
        MsgClass.Req_MiniMapSignal req = sd.getData<MsgClass.Req_MiniMapSignal>();

        // The signal type is used directly as an index into both prompt prefab lists, so it must
        // be in range for each.
        int typeIndex = req.signalType;
        Vector3 adPos = new Vector3(req.positionInfo.posX, req.positionInfo.posY, req.positionInfo.posZ);
        SetCommandPrompt(typeIndex, adPos);
    }

    private void SetAllShipIcons()
    {
        foreach (Transform child in ShipTagParent)
        {
            if (child != null)
            {
                Destroy(child.gameObject);
            }
        }

        for (int i = 0; i < AllShipInfoList.Count; i++)
        {
            GameObject temp = Instantiate(ShipTagPrefab);
            temp.transform.SetParent(ShipTagParent);
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<MinimapShipTag>().SetShipTag(AllShipInfoList[i], MinimapCameraManager.ins.minimapCamera);
        }
    }
    void Update()
    {
        // Counts down in real frame time; with timer at 1, the icons are rebuilt about once per
        // second whether the map is open or not.
        timer -= Time.deltaTime;
        if (timer <= 0.0f)
        {
            SetTargetShipIcons();
            timer = 1.0f;
        }
        if (GetMapOpenState() && BattleCamera._ins != null)
        {
            // Keeps the ship-switch panel hidden on every frame while the map is open.
            BattleCamera._ins.HideCutShipPanel();
        }
    }

    private void SetTargetShipIcons()
    {
        TargetShipInfoList = GetTargetShipInfoList();

        // Unity's Destroy takes effect at the end of the frame, so old and new icons exist
        // together until then.
        foreach (Transform child in ShipTagParent)
        {
            if (child != null)
            {
                Destroy(child.gameObject);
            }
        }
        // A null list means there is no player; the parent is then left empty.
        if (TargetShipInfoList != null)
            for (int i = 0; i < TargetShipInfoList.Count; i++)
            {
                GameObject temp = Instantiate(ShipTagPrefab);
                temp.transform.SetParent(ShipTagParent);
                temp.transform.localScale = Vector3.one;
                temp.GetComponent<MinimapShipTag>().SetShipTag(TargetShipInfoList[i], MinimapCameraManager.ins.minimapCamera);
            }
    }

    private List<Wars_ShipLocalValue> GetTargetShipInfoList()
    {
        if (NFLSceneManager.player == null)
        {
            return null;
        }
        List<Wars_ShipLocalValue> tempList = new List<Wars_ShipLocalValue>();
        for (int i = 0; i < AllShipInfoList.Count; i++)
        {
            // Ships on the player's side are listed whenever they are afloat, with no range check.
            if (NFLSceneManager.player.playerTeam == AllShipInfoList[i].playerTeam)
            {
                if (!AllShipInfoList[i].sunk)
                {
                    tempList.Add(AllShipInfoList[i]);
                }
            }
            else
            {
                Vector2 camVec2 = new Vector2();
                camVec2.x = BattleCamera.CameraFocusPoint.x;
                camVec2.y = BattleCamera.CameraFocusPoint.z;

                Vector2 shipVec2 = new Vector2();
                shipVec2.x = AllShipInfoList[i].ShipPosition.x;
                shipVec2.y = AllShipInfoList[i].ShipPosition.z;
                // The distance is measured on the XZ plane from the camera focus point and is
                // written before the range check is called. With focus (0, 0), ship (300, 400) and
                // a DistanceRate of 10, it stores 500 / 10 = 50.
                AllShipInfoList[i].CameraDistance = Vector2.Distance(camVec2, shipVec2) / Wars_Values.DistanceRate;
                if (TargetingSystem.CheckInsideEffectiveRange(AllShipInfoList[i])
                    && !TargetingSystem.CheckShipIsBlockByMountin(AllShipInfoList[i])
                    && !AllShipInfoList[i].sunk)
                {
                    tempList.Add(AllShipInfoList[i]);
                }
            }
        }
        return tempList;
    }

    /// <summary>
    /// 在地图和沙盘对应的打点
    /// </summary>
    /// <param name="index"> 类型 </param>
    /// <param name="adPos"> 位置信息 </param>
    public void SetCommandPrompt(int index, Vector3 adPos)
    {
        // The world marker is placed directly at the given world position.
        GameObject scenePom = ScenePromptPrefabList[index];
        GameObject obj1 = Instantiate(scenePom);
        obj1.SetActive(true);
        obj1.transform.parent = ScenePromptParent;
        obj1.transform.localScale = Vector3.one;
        obj1.transform.position = adPos;
        obj1.transform.localScale = Vector3.one;

        GameObject mapProm = MapPrmoptPrefabList[index];
        GameObject obj2 = Instantiate(mapProm);
        obj2.SetActive(true);
        obj2.transform.parent = MapPromptParent;
        obj2.transform.localScale = Vector3.one;
        // Each marker is handed its partner, linking the scene marker and the map marker.
        obj1.transform.GetComponent<ScenePromptSelfCtrl>().SetScenePrompt(obj2);
        obj2.transform.GetComponent<MiniPromptSelfCtrl>().SetMapPrompt(obj1, MinimapCameraManager.ins.minimapCamera);
    }

    /// <summary>
    /// 玩家发送的打点
    /// </summary>
    /// <param name="index"> 类型 </param>
    /// <param name="mousePos"> 位置信息 </param>
    public void SendCommandPrompt(int index, Vector3 mousePos)
    {
        GameObject scenePom = ScenePromptPrefabList[index];
        GameObject obj1 = Instantiate(scenePom);
        obj1.SetActive(true);
        obj1.transform.parent = ScenePromptParent;
        obj1.transform.localScale = Vector3.one;
        // The mouse position gets the depth of the new marker's current position, so
        // ScreenToWorldPoint lands on that plane.
        mousePos.z = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(obj1.transform.position).z;
        Vector3 targetPos = MinimapCameraManager.ins.minimapCamera.ScreenToWorldPoint(mousePos);
        // Height is fixed at 4, matching the target pointer's height.
        obj1.transform.position = new Vector3(targetPos.x, 4, targetPos.z);
        obj1.transform.localScale = Vector3.one;

        GameObject mapProm = MapPrmoptPrefabList[index];
        GameObject obj2 = Instantiate(mapProm);
        obj2.SetActive(true);
        obj2.transform.parent = MapPromptParent;
        obj2.transform.localScale = Vector3.one;

        if (obj2 != null && obj1 != null)
        {
            obj1.transform.GetComponent<ScenePromptSelfCtrl>().SetScenePrompt(obj2);
            obj2.transform.GetComponent<MiniPromptSelfCtrl>().SetMapPrompt(obj1, MinimapCameraManager.ins.minimapCamera);

            //发送信号给服务器，将对应类目的所有信息
            if (Singleton<ServerEventMgr>.Instance != null)
            {
                // Sends the type index and the final world position, which receivers feed back
                // through SetCommandPrompt.
                Singleton<ServerEventMgr>.Instance.RequestMinimapCommandInfo(index, obj1.transform.position);
            }
        }
    }

    void LateUpdate()
    {
        if (isAllow)
        {
            // ShipTagParent is active exactly while the panel is open, so the path is drawn on the
            // map then and in the scene otherwise.
            if (ShipTagParent.gameObject.activeSelf)
            {
                DrawMapPath();
                if (targetPointer.activeSelf)
                {
                    targetPointer.SetActive(false);
                }
                if (sceneLine.activeSelf)
                {
                    sceneLine.SetActive(false);
                }
            }
            else
            {
                if (!NFLSceneManager.player.sunk)
                {
                    DrawScenePath();
                }
                else
                {
                    // A sunk player ship ends navigation instead of drawing a scene path.
                    StopAutoNavigation();
                }
                if (Line.gameObject.activeSelf)
                {
                    Line.gameObject.SetActive(false);
                }
                if (Target.gameObject.activeSelf)
                {
                    Target.gameObject.SetActive(false);
                }
            }
            // Steering runs every frame while navigation is on, whichever view draws the path.
            UpdatePlayerDir();
        }
    }
    /// <summary>
    /// 停止自动寻路
    /// </summary>
    public void StopAutoNavigation()
    {
        // Hides all four path visuals; calling this when navigation is already off just hides
        // anything still shown.
        if (isAllow)
        {
            isAllow = false;
        }
        if (Line.gameObject.activeSelf)
        {
            Line.gameObject.SetActive(false);
        }
        if (Target.gameObject.activeSelf)
        {
            Target.gameObject.SetActive(false);
        }
        if (targetPointer.activeSelf)
        {
            targetPointer.SetActive(false);
        }
        if (sceneLine.activeSelf)
        {
            sceneLine.SetActive(false);
        }
    }
    /// <summary>
    /// 驶向目标点
    /// </summary>
    private void UpdatePlayerDir()
    {
        Vector3 running = NFLSceneManager.player.transform.forward;
        Vector3 normal = NFLSceneManager.player.transform.right;
        // The direction is normalised before y is zeroed, so the check below sees the horizontal
        // length of a unit vector.
        Vector3 targetNormal = (targetPointer.transform.position - NFLSceneManager.player.transform.position).normalized;

        running.y = 0;
        normal.y = 0;
        targetNormal.y = 0;

        // Returns when the target is practically on top of the ship, where the direction has no
        // usable heading.
        if (Mathf.Pow(targetNormal.x, 2) + Mathf.Pow(targetNormal.z, 2) <= Mathf.Pow(0.0001f, 2))
        {
            return;
        }

        float fordot = Vector3.Dot(running, targetNormal);
        float norDot = Vector3.Dot(normal, targetNormal);
        // The angle between heading and target runs from 0 to 180 degrees and is turned into a
        // turn strength by dividing by 90.
        float angle = Mathf.Acos(Vector3.Dot(running, targetNormal)) * Mathf.Rad2Deg;

        // An exact match with the target leaves turnAngle as it was; an exact opposite gives 180 /
        // 90, clamped to 1.
        if (NFLSceneManager.player.transform.forward == targetNormal)
        {
        }
        else if (NFLSceneManager.player.transform.forward == targetNormal * (-1))
        {
            NFLSceneManager.player.turnAngle = Mathf.Clamp(angle / 90f, -1f, 1);
        }
        else
        {
            // The sign comes from norDot: a target on the right steers positive, on the left
            // negative. A target 45 degrees right gives 0.5; one 135 degrees left gives -1.5,
            // clamped to -1.
            if (fordot > 0)
            {
                if (norDot > 0)
                {
                    NFLSceneManager.player.turnAngle = Mathf.Clamp(angle / 90f, -1f, 1);
                }
                else
                {
                    NFLSceneManager.player.turnAngle = Mathf.Clamp(-angle / 90f, -1f, 1);
                }
            }
            else
            {
                if (norDot > 0)
                {
                    NFLSceneManager.player.turnAngle = Mathf.Clamp(angle / 90f, -1f, 1);
                }
                else
                {
                    NFLSceneManager.player.turnAngle = Mathf.Clamp(-angle / 90f, -1f, 1);
                }
            }
        }

    }

    /// <summary>
    /// 创建目标锁定点
    /// </summary>
    /// <param name="mousePos"></param>
    public void CreateVirtualTargetPointer(Vector3 mousePos)
    {
        isAllow = true;

        if (!targetPointer.activeSelf)
        {
            targetPointer.SetActive(true);
        }

        // A nearly stopped ship is given a target speed of 20 so it actually moves toward the new
        // point.
        if (NFLSceneManager.player.objectSpeed <= 0.0001f && UIManager.ins != null)
        {
            UIManager.ins.GetCompByName<SpeedControl>("SpeedControl").SetTargetSpeed(20f);
        }

        // Projects the map click onto the plane at the pointer's current depth, then fixes the
        // height at 4.
        mousePos.z = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(targetPointer.transform.position).z;
        Vector3 targetPos = MinimapCameraManager.ins.minimapCamera.ScreenToWorldPoint(mousePos);
        targetPointer.transform.position = new Vector3(targetPos.x, 4, targetPos.z);
    }

    /// <summary>
    /// 沙盘罗盘追踪目标点
    /// </summary>
    private void DrawScenePath()
    {
        if (!targetPointer.activeSelf)
        {
            targetPointer.SetActive(true);
        }
        if (!sceneLine.activeSelf)
        {
            sceneLine.SetActive(true);
        }

        // The pointer and the player are both flattened to y 0 so the line length is horizontal.
        // This writes the player's transform height as well.
        targetPointer.transform.position = new Vector3(targetPointer.transform.position.x, 0, targetPointer.transform.position.z);

        NFLSceneManager.player.transform.position = new Vector3(NFLSceneManager.player.transform.position.x, 0, NFLSceneManager.player.transform.position.z);
        float dis = Vector3.Distance(targetPointer.transform.position, NFLSceneManager.player.transform.position);// 两点之间的距离

        sceneLine.GetComponent<SpriteRenderer>().size = new Vector2(dis, sceneLine.GetComponent<SpriteRenderer>().size.y);
        // The sprite is centred between the two points at height 1. With player (0, 0, 0) and
        // target (10, 0, 0), the line is 10 long and centred at (5, 1, 0).
        sceneLine.transform.position = (targetPointer.transform.position + NFLSceneManager.player.transform.position) / 2.0f;// 线段的中点
        sceneLine.transform.position = new Vector3(sceneLine.transform.position.x, 1f, sceneLine.transform.position.z);

        Vector3 vecSub = targetPointer.transform.position - NFLSceneManager.player.transform.position;
        Quaternion qut = sceneLine.transform.rotation;
        // Turns the sprite's x axis toward the target, so its width runs along the path.
        qut.SetFromToRotation(new Vector3(1, 0, 0), vecSub);
        sceneLine.transform.rotation = qut;
        // Restores the pointer to height 4 after the flattened measurement.
        targetPointer.transform.position = new Vector3(targetPointer.transform.position.x, 4, targetPointer.transform.position.z);
    }

    /// <summary>
    /// 地图追踪目标点
    /// </summary>
    private void DrawMapPath()
    {
        if (!Target.gameObject.activeSelf)
        {
            Target.gameObject.SetActive(true);
        }
        if (!Line.gameObject.activeSelf)
        {
            Line.gameObject.SetActive(true);
        }

        Target.rectTransform.position = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(targetPointer.transform.position);
        // Screen positions are flattened to z 0 before local positions are read, so both points
        // share one plane.
        Target.rectTransform.position = new Vector3(Target.rectTransform.position.x, Target.rectTransform.position.y, 0);
        _preA.x = Target.rectTransform.localPosition.x;
        _preA.y = Target.rectTransform.localPosition.y;

        Vector3 playerPos = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(NFLSceneManager.player.transform.position);
        Line.rectTransform.position = new Vector3(playerPos.x, playerPos.y, 0);
        _preL.x = Line.rectTransform.localPosition.x;
        _preL.y = Line.rectTransform.localPosition.y;

        _dis = Vector2.Distance(_preL, _preA); // 两点之间的距离
        _normal = (Target.rectTransform.localPosition - Line.rectTransform.localPosition).normalized;// 单位向量
        // The angle comes from the y component and is negated when x is zero or positive. Straight
        // up, (0, 1), gives 0; straight right, (1, 0), gives -90.
        _angle = Mathf.Acos(_normal.y) * Mathf.Rad2Deg * (_normal.x >= 0 ? -1 : 1);// 偏转角度
        _normal = Vector3.zero;
        // Subtracting 90 turns the line's x axis toward the target: straight up gives z -90,
        // straight right gives z -180.
        _normal.z = _angle - 90f;
        // The line's width becomes the screen-space distance, and its height is kept.
        _preL.x = _dis; // x distance
        _preL.y = Line.rectTransform.sizeDelta.y;
        Line.rectTransform.eulerAngles = _normal; // Roatat
        Line.rectTransform.sizeDelta = _preL;
    }

    /// <summary>
    /// Cleared each time the panel is opened.
    /// </summary>
    public MinmapCapturePointSelfCtrl lastCapPointObjClicked = null;
}
