/*
 * Runs the tutorial's chase camera. The main camera hangs under a pivot (camTrans) that carries
 * the yaw c_rotY, and the camera itself carries the pitch c_vertical and a local offset. Step
 * methods play a scripted iTween fly-over and attach or detach the touch handlers that turn a
 * one-finger drag into yaw and pitch. Each LateUpdate reads the player ship from NFLSceneManager
 * and places the pivot and camera from zoomValue in one of three bands. It then writes the ship's
 * faceAngle, shootAngle and aimingPivot, using either the point targeted in ControlStatus or the
 * current pitch.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutorialCamera : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static TutorialCamera _instance;

    private TutorialManager m_tutorialManager;


    public GameObject CamMask;

    public Transform camTrans;
    public Transform camMain;
    public Camera cam;
    public CanvasGroup ZoomGroup;
    public RectTransform[] Zoomers;
    public RawImage targetedArea;
    public RulerControl ruler;


    public float c_moveSpeed = 100f;

    public float c_rotSpeed = 1f;

    /// <summary>
    /// Pitch in degrees, applied each LateUpdate as the camera's local X angle. Drag input clamps
    /// it to c_MinVertical..c_MaxVertical, while ruler and target modes steer it toward
    /// ruler_Vertical.
    /// </summary>
    public float c_vertical = -5f;

    public float c_MaxVertical = 20f;

    public float c_MinVertical = -30f;

    /// <summary>
    /// Horizontal distance read by GetDistanceCameraAnlge. DistanceToCameraAngle sets it within
    /// 0..2500, and target mode copies the measured target distance into it.
    /// </summary>
    public float targetDis = 1000f;


    /// <summary>
    /// Kept in 0..1 by TouchCheckZoomValue and read in thirds: below 1/3 is the close-follow band,
    /// below 2/3 the transition band, and the rest the zoomed band.
    /// </summary>
    public float zoomValue;

    /// <summary>
    /// In the first band this is 1-|sin| of the relative angle (0..1). In the second band it is
    /// -cos of that angle, so -1 when the camera looks along the ship's heading and 1 when it looks
    /// the opposite way.
    /// </summary>
    public float circleValue;

    public float normalFOV = 35f;

    public float maxFieldOfView = 35f;

    public float minFieldOfView = 20f;

    /// <summary>
    /// Set by DistanceToCameraAngle and cleared by any one-finger drag. While it is set and no area
    /// is targeted, pitch eases toward ruler_Vertical.
    /// </summary>
    public bool rulerMode;

    public float ruler_Vertical;

    public Vector3 testPos;

    /// <summary>
    /// zoomValue rescaled to 0..1 inside its current band; e.g. zoomValue 0.5 gives (0.5-1/3)/(1/3)
    /// = 0.5.
    /// </summary>
    public float cw_ZoomValue;

    public float minDis;

    public float maxDis;

    public float camOffset;

    /// <summary>
    /// Last screen position of each finger, indexed directly by fingerId.
    /// </summary>
    private Vector3[] lastTouch = new Vector3[10];

    /// <summary>
    /// Finger ids in the first and second touch slots; a freed slot holds -1.
    /// </summary>
    private int[] touchesID = new int[2];

    private bool _hideMouse = true;

    public float SensitiveX = 5f;

    public float SensitiveY = 5f;

    public float SensitiveZoom = 5f;

    private Vector2 oldPos = Vector2.zero;

    private Vector2 oldPos2 = Vector2.zero;

    private Vector2 nowPos = Vector2.zero;

    private Vector2 lastPos = Vector2.zero;

    [HideInInspector] public Wars_ShipLocalValue lockedTarget;

    public ControlStatus m_ControlStatus;

    /// <summary>
    /// Last TargetedPos seen; a different value restarts snapTimer at 1.
    /// </summary>
    private Vector3 _lastTargeted = Vector3.zero;

    private Vector3 _TargetShift = Vector3.zero;

    /// <summary>
    /// Blend weight for snapping onto a target. It falls from 1 to 0 at 0.25 per second, so a full
    /// swing onto a new target takes four seconds.
    /// </summary>
    public float snapTimer = 1f;

    /// <summary>
    /// Compared with the current player each frame, so that a ship change re-seeds c_rotY.
    /// </summary>
    private Wars_ShipLocalValue lastPlayerShip;

    public MouseDownReponse OnMouseDown;

    /// <summary>
    /// Number of tracked touches, 0 to 2; any further fingers are ignored.
    /// </summary>
    private int touched;

    /// <summary>
    /// Horizontal pixel gap between the two tracked fingers at the last sample.
    /// </summary>
    private float dis;

    public int c_state = 0;

    public float c_rotY;

    public float test1;
    public float test2;

    /// <summary>
    /// Player yaw minus camera yaw in degrees: 0 when the camera looks along the ship's heading,
    /// 180 when it looks the opposite way.
    /// </summary>
    private float localAnlge;

    void Awake()
    {
        _instance = this;

        // A pivot is built only when the main camera has no parent. The camera then sits 3 up and
        // 30 back with a -5 degree pitch, and the pivot is yawed 225 degrees.
        if (Camera.main.transform.parent == null)
        {
            camTrans = new GameObject("CamTrans").transform;
            camTrans.localRotation = Quaternion.Euler(new Vector3(0, 225, 0));

            camMain = Camera.main.transform;


            Camera.main.transform.parent = camTrans;
            Camera.main.transform.localPosition = new Vector3(0, 3f, -30f);
            Camera.main.transform.localEulerAngles = new Vector3(-5f, 0f, 0f);
        }

        cam = camMain.GetComponent<Camera>();
        // Adds the input and status components when they are missing, since RegistTouchInput and
        // LateUpdate look them up on this object.
        if (gameObject.GetComponent<TouchInputSystem>() == null)
        {
            gameObject.AddComponent<TouchInputSystem>();
        }

        if (gameObject.GetComponent<ControlStatus>() == null)
        {
            gameObject.AddComponent<ControlStatus>();
        }

        m_ControlStatus = gameObject.GetComponent<ControlStatus>();


        CheckHideMouse();
    }

    private void Start()
    {
        // The cast gives null when the scene manager is not a TutorialManager; LateUpdate and the
        // step-1 chain dereference this field.
        m_tutorialManager = NFLSceneManager._instance as TutorialManager;
    }

    private void OnDestroy()
    {
        // Clears the touch delegates so the input system stops calling into this destroyed
        // component.
        UnRegistTouchInput();
    }

    public void SetTransitionAni(float waitTime, float alpha, float time)
    {
        StartCoroutine(StartTransAni(waitTime, alpha, time));
    }

    /// <summary>
    /// Waits waitTime seconds, then fades CamMask to alpha over time seconds.
    /// </summary>
    private IEnumerator StartTransAni(float waitTime, float alpha, float time)
    {
        yield return new WaitForSeconds(waitTime);
        UITween.ins.NowToAlpha(CamMask, alpha, time);
    }


    #region 设置步骤1局内特定的摄影机运动

    /// <summary>
    /// Pivot jumps 10 units above the first ship at yaw 175, then the chain glides it ship to ship:
    /// 0-5 s to the second ship, 6-14 s to the third and 15-20 s to the fourth.
    /// </summary>
    public void SetStep1CameraMovement(TutorialManager tutorialManager)
    {
        //设置开始状态下的摄像机位置和旋转情况


        //第一次摄像机移动的目标位置点信息
        Wars_ShipLocalValue WoErKeShip = tutorialManager.GetShip("WoErKe(USA)(Clone)");
        Vector3 CameraPos1 = new Vector3(WoErKeShip.transform.localPosition.x,
            WoErKeShip.transform.localPosition.y + 10, WoErKeShip.transform.localPosition.z);

        camTrans.localPosition = CameraPos1;
        camTrans.localRotation = Quaternion.Euler(new Vector3(0, 175, 0));

        Wars_ShipLocalValue BenHaMuShip = tutorialManager.GetShip("BenHaMu(USA)(Clone)");
        Vector3 CameraPos2 = new Vector3(BenHaMuShip.transform.localPosition.x,
            BenHaMuShip.transform.localPosition.y + 10, BenHaMuShip.transform.localPosition.z);
        iTween.MoveTo(camTrans.gameObject, CameraPos2, 5);

        StartCoroutine(SetStep1CameraMoveToPos2(tutorialManager));
    }

    //第1次摄像机移动
    private IEnumerator SetStep1CameraMoveToPos2(TutorialManager tutorialManager)
    {
        // Waiting 6 s lets the 5 s glide finish before the next MoveTo starts on the same object.
        yield return new WaitForSeconds(6f);
        //第二次摄像机移动的目标位置信息点
        Wars_ShipLocalValue NanDeShip = tutorialManager.GetShip("NanDe(USA)(Clone)");
        Vector3 CameraPos3 = new Vector3(NanDeShip.transform.localPosition.x,
            NanDeShip.transform.localPosition.y + 10, NanDeShip.transform.localPosition.z);
        iTween.MoveTo(camTrans.gameObject, CameraPos3, 8);
        StartCoroutine(SetStep1CameraMoveToPos3(tutorialManager));
    }

    //第2次摄像机移动
    private IEnumerator SetStep1CameraMoveToPos3(TutorialManager tutorialManager)
    {
        // 9 s covers the 8 s glide plus a one-second pause.
        yield return new WaitForSeconds(9f);
        //第三次摄像机移动的目标位置信息点
        Wars_ShipLocalValue HuaShengDunShip = tutorialManager.GetShip("HuaShengDun(USA)(Clone)");
        Vector3 CameraPos4 = new Vector3(HuaShengDunShip.transform.localPosition.x,
            HuaShengDunShip.transform.localPosition.y + 10, HuaShengDunShip.transform.localPosition.z);
        iTween.MoveTo(camTrans.gameObject, CameraPos4, 5);

        //摄像机动作完成后，
        //1、关闭掉所有敌舰上的标志
        //2、设置镜头转换的效果
        //3、然后进入第2个步骤
        m_tutorialManager.DisplyAllShipMakers(false);
        // Both waits count from this moment. After the 5 s glide ends, the mask fades in from 5.5
        // s to 7 s and back out from 7 s to 8.5 s.
        SetTransitionAni(5.5f, 1, 1.5f);
        SetTransitionAni(7, 0, 1.5f);
        m_tutorialManager.SetCurrentStep(7, Step.Step2);
    }

    #endregion


    #region 为各阶段激活或者取消掉摄像机的触摸操作

    /// <summary>
    /// Every Set/Reset pair here registers or clears the same three handlers; only the log text
    /// differs.
    /// </summary>
    public void SetStep2CameraTouchInput()
    {
        RegistTouchInput();
        Debug.Log("阶段2中移动端触摸操作事件注册");
    }

    public void ResetStep2CameraTouchInput()
    {
        UnRegistTouchInput();
        Debug.Log("阶段2中移动端触摸操作事件注销");
    }

    public void SetStep5CameraTouchInput()
    {
        RegistTouchInput();
        Debug.Log("阶段5中移动端触摸操作事件注册");
    }

    public void ResetStep5CameraTouchInput()
    {
        UnRegistTouchInput();
        Debug.Log("阶段5中移动端触摸操作事件注销");
    }

    public void SetStep11CameraTouchInput()
    {
        RegistTouchInput();
        Debug.Log("阶段11中移动端触摸操作事件注册");
    }

    public void ResetStep11CameraTouchInput()
    {
        UnRegistTouchInput();
        Debug.Log("阶段11中移动端触摸操作事件注销");
    }

    public void SetStep14CameraTouchInput()
    {
        RegistTouchInput();
        Debug.Log("阶段14中移动端触摸操作事件注册");
    }

    public void ResetStep14CameraTouchInput()
    {
        UnRegistTouchInput();
        Debug.Log("阶段14中移动端触摸操作事件注销");
    }

    #endregion

    #region 摄像机移动端触摸操作注册和注销操作

    /// <summary>
    /// Assigns the delegates rather than adding to them, so a repeated call is harmless and any
    /// handlers set by other code are replaced.
    /// </summary>
    private void RegistTouchInput()
    {
        if (gameObject == null || gameObject.GetComponent<TouchInputSystem>() == null)
        {
            return;
        }

        gameObject.GetComponent<TouchInputSystem>().OnTouchMove=_receiveMouseMoving;
        gameObject.GetComponent<TouchInputSystem>().OnTouchUp=_receiveMouseUp;
        gameObject.GetComponent<TouchInputSystem>().OnTouchDown=_receiveMouseDown;
    }

    /// <summary>
    /// Setting null also removes any handlers that other code set on the same input system.
    /// </summary>
    private void UnRegistTouchInput()
    {
        if (gameObject == null)
        {
            return;
        }

        if (gameObject.GetComponent<TouchInputSystem>() == null)
        {
            return;
        }

        gameObject.GetComponent<TouchInputSystem>().OnTouchMove=null;
        gameObject.GetComponent<TouchInputSystem>().OnTouchUp=null;
        gameObject.GetComponent<TouchInputSystem>().OnTouchDown=null;
    }

    #endregion

    /// <summary>
    /// Order matters here. Pivot yaw and camera pitch are applied first, then the band placement
    /// reads the resulting pivot orientation. The aiming block at the end rewrites c_rotY and
    /// c_vertical, which take effect the next frame.
    /// </summary>
    private void LateUpdate()
    {
        //1、还没有船，就不进行操作
        if (NFLSceneManager.player == null)
        {
            return;
        }

        //2、如果船发生了改变，则重新赋值
        if (lastPlayerShip != NFLSceneManager.player)
        {
            // A new ship resets the yaw to its heading so the camera starts aligned with it.
            lastPlayerShip = NFLSceneManager.player;
            if (lastPlayerShip != null)
            {
                c_rotY = lastPlayerShip.transform.eulerAngles.y;
            }
        }

        //3、根据不同的阶段取摄像机的运动赋值      
	    //阶段中的特殊镜头动作，比如阶段2中教官点击一个目标时镜头移动，目标错误时直接返回原来每帧的镜头动作情况，目标正确时则进入到下一个阶段的指定镜头
        if (m_tutorialManager.CurrentStep == Step.Step2 || m_tutorialManager.CurrentStep == Step.Step5 ||
            m_tutorialManager.CurrentStep == Step.Step9
            || m_tutorialManager.CurrentStep == Step.Step11 || m_tutorialManager.CurrentStep == Step.Step14)
        {
            if (TutorialOffiecrCtrl.OfficerClicked)
            {
            }
        }

        if (camMain == null)
        {
            camMain = Camera.main.transform;
        }

        // Pitch lives on the camera and yaw on the pivot, so a change of yaw orbits the camera
        // around the pivot.
        camMain.localEulerAngles = new Vector3(c_vertical, 0, 0);

        camTrans.localEulerAngles = new Vector3(0, c_rotY, 0);


        if (NFLSceneManager.player != null)
        {
            // e.g. ship yaw 120 and camera yaw 90 give 30.
            localAnlge = (NFLSceneManager.player.transform.eulerAngles.y - camTrans.localEulerAngles.y);
            if (zoomValue < 1f / 3f)
            {
                isZoom = false;
                // Sets circleValue to 1-|sin|: 1 when aligned with the ship's axis, 0 on the beam;
                // e.g. 30 degrees gives 0.5.
                MovePathValue();
                cw_ZoomValue = zoomValue / (1f / 3f);

                // Pivot leads the ship by cw_forwardShift scaled by (1-circleValue) and
                // cw_ZoomValue. It slides sideways by sin(2a) signed by cos(a): 0 at a = 0 or 90,
                // and the full cw_leftShift times cw_ZoomValue at 45. At cw_ZoomValue 0 the pivot
                // sits on the ship.
                camTrans.position = NFLSceneManager.player.transform.position +
                                    NFLSceneManager.player.transform.forward * (1 - circleValue) * cw_ZoomValue *
                                    NFLSceneManager.player.shipData.cw_forwardShift
                                    + cw_ZoomValue * Mathf.Sin(localAnlge * 2 * Mathf.Deg2Rad) *
                                    Mathf.Sign(Mathf.Cos(localAnlge * Mathf.Deg2Rad)) * camTrans.right *
                                    NFLSceneManager.player.shipData.cw_leftShift;

                // Lerps from cw_minDis at the band start to cw_minDisZoom at its end. The second
                // band starts from cw_minDisZoom, so the distance is continuous at zoomValue 1/3;
                // maxDis works the same way.
                minDis = (NFLSceneManager.player.shipData.cw_minDis - NFLSceneManager.player.shipData.cw_minDisZoom) *
                         (1f - cw_ZoomValue) +
                         NFLSceneManager.player.shipData.cw_minDisZoom;

                maxDis = (NFLSceneManager.player.shipData.cw_maxDis - NFLSceneManager.player.shipData.cw_maxDisZoom) *
                         (1 - cw_ZoomValue) +
                         NFLSceneManager.player.shipData.cw_maxDisZoom;

                // Lerps cw_Height toward cw_HeightZoom and adds cw_HeightAngleShift per degree of
                // pitch.
                var height = (NFLSceneManager.player.shipData.cw_Height - NFLSceneManager.player.shipData.cw_HeightZoom) *
                             (1 - cw_ZoomValue) +
                             NFLSceneManager.player.shipData.cw_HeightZoom + NFLSceneManager.player.shipData.cw_HeightAngleShift *
                             (c_vertical);

                // Height never drops below 3, because Clamp returns the minimum when height is
                // under it. Back distance runs from maxDis when aligned with the ship's axis to
                // minDis on the beam.
                camMain.localPosition = new Vector3(
                    0, Mathf.Clamp(height, 3, height),
                    -1 * (minDis + circleValue * (maxDis - minDis)));

                // Writes the field of view only when it differs, which restores it after leaving
                // the zoomed band.
                if (cam.fieldOfView != normalFOV)
                {
                    cam.fieldOfView = normalFOV;
                }
            }
            else if (zoomValue < 2f / 3f)
            {
                isZoom = false;
                //根据摄像机相对船转动的角度判定下个属性值是走船的前方还是后方
                circleValue = Mathf.Cos(localAnlge * Mathf.Deg2Rad) * -1;

                var movePathValue = GetMovePathValue();


                cw_ZoomValue = (zoomValue - 1f / 3f) / (1f / 3f);

                //在后方取正，在前方取负值
                var value = Mathf.Sign(Mathf.Cos(localAnlge * Mathf.Deg2Rad));

                // cos(2a) is positive within 45 degrees of the ship's axis. Together with value >=
                // 0, it limits the extra forward and downward moves to a camera within 45 degrees
                // of looking along the heading.
                var cosValue = Mathf.Cos(2 * localAnlge * Mathf.Deg2Rad);


                // Continues from the first band's end values (cw_*Zoom) toward the cb_* values at
                // cw_ZoomValue 1.
                minDis = (NFLSceneManager.player.shipData.cw_minDisZoom - NFLSceneManager.player.shipData.cb_minDis) *
                         (1f - cw_ZoomValue) +
                         NFLSceneManager.player.shipData.cb_minDis;

                maxDis = (NFLSceneManager.player.shipData.cw_maxDisZoom - NFLSceneManager.player.shipData.cb_maxDis) *
                         (1 - cw_ZoomValue) +
                         NFLSceneManager.player.shipData.cb_maxDis;


                // Forward lead lerps cw_forwardShift to cb_forwardShift, scaled by |sin a| (1 -
                // CalPathValue), so it vanishes when aligned. E.g. at a = 0 and cw_ZoomValue 1,
                // only the cb_forwardMove push and the cb_UpMove drop along the ship's up axis
                // remain, and the side term is 0.
                camTrans.position = NFLSceneManager.player.transform.position
                                    + NFLSceneManager.player.transform.forward * (((NFLSceneManager.player.shipData.cw_forwardShift - NFLSceneManager.player.shipData.cb_forwardShift) * (1 - cw_ZoomValue) + NFLSceneManager.player.shipData.cb_forwardShift) * (1 - CalPathValue()) +
                                    (value >= 0 && cosValue >= 0?  cosValue * cw_ZoomValue * NFLSceneManager.player.shipData.cb_forwardMove : 0f))
                                    + Mathf.Sin(localAnlge * 2 * Mathf.Deg2Rad) *
                                    Mathf.Sign(Mathf.Cos(localAnlge * Mathf.Deg2Rad)) * camTrans.right *
                                    ((NFLSceneManager.player.shipData.cw_leftShift - NFLSceneManager.player.shipData.cb_leftShift) *
                                     (1f - cw_ZoomValue) + NFLSceneManager.player.shipData.cb_leftShift)
                                    + (value >= 0 && cosValue >= 0?  cosValue * cw_ZoomValue  * NFLSceneManager.player.transform.up * NFLSceneManager.player.shipData.cb_UpMove * -1 : Vector3.zero)
                    ;

                // When circleValue is negative, distance is minDis*(circleValue+1): 0 when looking
                // straight along the heading, half of minDis at a = 60. Otherwise it grows from
                // minDis to maxDis as movePathValue rises.
                camMain.localPosition = new Vector3(
                    0, (NFLSceneManager.player.shipData.cw_HeightZoom - NFLSceneManager.player.shipData.cb_HeightShift) *
                       (1f - cw_ZoomValue) + NFLSceneManager.player.shipData.cb_HeightShift,
                    -1 * (circleValue >= 0 ? (minDis + movePathValue * (maxDis - minDis)) : minDis*(circleValue + 1)));

                if (cam.fieldOfView != normalFOV)
                {
                    cam.fieldOfView = normalFOV;
                }
            }
            else
            {
                isZoom = true;
                cw_ZoomValue = (zoomValue - 2f / 3f) / (1f / 3f);

                // Pivot sits on the ship; unlike the other bands, the camera's local Z is not
                // negated here.
                camTrans.position = NFLSceneManager.player.transform.position;

                camMain.localPosition = new Vector3(0,
                    (NFLSceneManager.player.shipData.zoom_MaxHeight - NFLSceneManager.player.shipData.zoom_MinHeight) *
                    cw_ZoomValue + NFLSceneManager.player.shipData.zoom_MinHeight,
                    (NFLSceneManager.player.shipData.zoom_MaxRadius - NFLSceneManager.player.shipData.zoom_MinRadius) *
                    cw_ZoomValue + NFLSceneManager.player.shipData.zoom_MinRadius);

                // Narrows from maxFieldOfView at the band start to minFieldOfView at full zoom;
                // with 35 and 20, cw_ZoomValue 0.5 gives 27.5.
                cam.fieldOfView = (maxFieldOfView - minFieldOfView) * (1f - cw_ZoomValue) +
                                  minFieldOfView;

                ZoomerEffect(cw_ZoomValue);
            }
        }


        if (m_ControlStatus.IsTargetedArea)
        {
            // A new target restarts the four-second swing.
            if (_lastTargeted != m_ControlStatus.TargetedPos)
            {
                snapTimer = 1f;
                _lastTargeted = m_ControlStatus.TargetedPos;
            }

            if (snapTimer > 0)
                snapTimer -= 0.25f * Time.deltaTime;

            if (snapTimer < 0)
                snapTimer = 0;


            // Direction runs from the pivot, not from the camera, to the targeted point.
            Vector3 tempDir = (m_ControlStatus.TargetedPos - camTrans.position).normalized;

            float targetHori = Mathf.Acos(tempDir.z) * Mathf.Rad2Deg * (tempDir.x >= 0 ? 1 : -1);

            Debug.DrawRay(m_ControlStatus.TargetedPos, Vector3.up * 5f);

            // Heading in degrees measured from +Z and signed by X: (1,0,0) gives 90, (0,0,-1)
            // gives 180, (-1,0,0) gives -90.
            NFLSceneManager.player.faceAngle = Mathf.Acos(tempDir.z) * Mathf.Rad2Deg
                                               * (tempDir.x >= 0 ? 1 : -1);


            targetedArea.rectTransform.position = cam.WorldToScreenPoint(m_ControlStatus.TargetedPos);

            // At snapTimer 1 the yaw stays where it is, and at 0 it equals faceAngle. E.g.
            // faceAngle 90, c_rotY 30, snapTimer 0.5: DeltaAngle gives -60, so c_rotY becomes 60.
            c_rotY = NFLSceneManager.player.faceAngle + Mathf.DeltaAngle(NFLSceneManager.player.faceAngle, c_rotY) *
                     snapTimer;

            // Stores the horizontal distance from camera to target, ignoring height, in
            // shootAngle.
            NFLSceneManager.player.shootAngle =
                Vector3.Distance(m_ControlStatus.TargetedPos,
                    new Vector3(cam.transform.position.x, m_ControlStatus.TargetedPos.y, cam.transform.position.z));
        }
        else
        {
            // Parks the marker off screen at (-100,-100); the check avoids rewriting it every
            // frame.
            if (targetedArea.rectTransform.position.x > 0 || targetedArea.rectTransform.position.y > 0)
            {
                targetedArea.rectTransform.position = new Vector3(-100, -100, 0);
            }

            // Without a target, the ship faces wherever the camera's yaw points.
            NFLSceneManager.player.faceAngle = c_rotY;
        }


        // Fades the zoom overlay out at 3.5 per second (under 0.3 s from 1) and deactivates it at
        // 0.
        if (!isZoom && ZoomGroup.alpha > 0)
        {
            ZoomGroup.alpha -= Time.deltaTime * 3.5f;

            if (ZoomGroup.alpha <= 0)
            {
                ZoomGroup.alpha = 0;
                ZoomGroup.gameObject.SetActive(false);
            }
        }

        if (!m_ControlStatus.IsTargetedArea)
        {
            if (rulerMode)
            {
                GetDistanceCameraAnlge();
                // Turns pitch toward the ruler angle at 50 degrees per second.
                c_vertical =
                    Mathf.MoveTowardsAngle(c_vertical, ruler_Vertical, 50 * Time.deltaTime);
                NFLSceneManager.player.shootAngle = targetDis;
            }
            else
            {
                // Distance at which the view ray meets wave height: height above the waves divided
                // by tan(|pitch|), clamped to 50..2500. E.g. 20 above at pitch 5 gives about 229;
                // pitch 0 gives an infinite quotient that clamps to 2500.
                var shootWuLiDis = Mathf.Clamp(
                    (cam.transform.position.y - OceanControlSystem.waveHeight) /
                    Mathf.Tan(Mathf.Abs(c_vertical * Mathf.Deg2Rad)), 50, 2500);

                NFLSceneManager.player.shootAngle = shootWuLiDis;

                if (ruler != null)
                {
                    // Ruler shows the distance as a fraction of the same 2500 ceiling.
                    ruler.SetRulerValue((shootWuLiDis / 2500f));
                }
            }
        }
        else
        {
            // Uses the distance just written into shootAngle. Pitch then blends from its current
            // value (snapTimer 1) to the target's ruler angle (snapTimer 0).
            targetDis = NFLSceneManager.player.shootAngle;
            GetDistanceCameraAnlge();
            c_vertical =
                Mathf.Lerp(ruler_Vertical, c_vertical, (snapTimer));
        }

        // Aim pivot is the camera position flattened to y = 0.
        NFLSceneManager.player.aimingPivot =
            new Vector3(cam.transform.position.x, 0, cam.transform.position.z);
    }

    /// <summary>
    /// Shows the overlay and fades it in at 3.5 per second, up to 1. It scales every zoomer from 1
    /// at zoomerValue 0 to 1.75 at 1; e.g. 0.5 gives 1.375.
    /// </summary>
    public void ZoomerEffect(float zoomerValue)
    {
        if (!ZoomGroup.gameObject.activeSelf)
        {
            ZoomGroup.gameObject.SetActive(true);
        }

        if (ZoomGroup.alpha < 1)
        {
            ZoomGroup.alpha += Time.deltaTime * 3.5f;
            if (ZoomGroup.alpha > 1)
            {
                ZoomGroup.alpha = 1;
            }
        }

        zoomerValue = 0.75f * zoomerValue + 1;
        for (var i = 0; i < Zoomers.Length; i++)
        {
            Zoomers[i].localScale = new Vector3(zoomerValue, zoomerValue, zoomerValue);
        }
    }

    /// <summary>
    /// Clamps a 0..1 fraction and maps it onto 0..2500, so 0.2 gives 500. It then enters ruler mode
    /// and drops any targeted area, so LateUpdate steers pitch to the matching angle.
    /// </summary>
    public void DistanceToCameraAngle(float dis)
    {
        dis = Mathf.Clamp01(dis);
        targetDis = dis * 2500;
        rulerMode = true;
        m_ControlStatus.IsTargetedArea = false;
        GetDistanceCameraAnlge();
    }

    private void GetDistanceCameraAnlge()
    {
        // Pitch whose ray from the camera's height meets wave level at targetDis. E.g. 20 above
        // and 500 away gives about 2.3 degrees; targetDis 0 gives 90.
        ruler_Vertical =
            Mathf.Atan((cam.transform.position.y - OceanControlSystem.waveHeight) / targetDis) * Mathf.Rad2Deg;
    }

    #region Mouse and moving...

    void CheckHideMouse()
    {
        // _hideMouse starts true, so Awake hides and locks the cursor.
        if (_hideMouse)
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
        else
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }

    #region Mouse

    public delegate void MouseDownReponse(int id, int fingerId, Vector3 position, bool isOverUI);


    void _receiveMouseDown(int id, int fingerId, Vector3 position, bool isOverUI)
    {
        // Touches that start over UI are never tracked.
        if (isOverUI)
            return;
        // The first finger goes to slot 0. The second goes to slot 1 and its starting gap is
        // recorded for pinch zoom; a third finger and any later ones are ignored.
        if (touched < 1)
        {
            touchesID[touched] = fingerId;
            lastTouch[fingerId] = position;
            touched++;
        }
        else if (touched == 1)
        {
            touchesID[touched] = fingerId;
            lastTouch[fingerId] = position;
            dis = Mathf.Abs(lastTouch[touchesID[0]].x - lastTouch[touchesID[1]].x);
            touched++;
        }
    }

    //计算视角大小
    void _receiveMouseMoving(int id, int fingerId, Vector3 position, Vector3 deltaPos, bool isOverUI)
    {
        if (touched > 0)
        {
            if (touchesID[0] == fingerId)
            {
                if (touched == 1)
                {
                    Vector2 Move;
                    // Speed factor is 1.2 outside the zoomed band and drops toward 0.3 at full
                    // zoom. E.g. zoomValue 5/6 gives (1-0.5)*0.75+0.25 = 0.625, times 1.2 = 0.75.
                    Move.x = (position.x - lastTouch[fingerId].x) * SensitiveX * Time.deltaTime * ((1 - Mathf.Clamp01((zoomValue - (2f/3f)) / (1f/3f))) * 0.75f + 0.25f) * 1.2f;
                    Move.y = (position.y - lastTouch[fingerId].y) * SensitiveY * Time.deltaTime * ((1 - Mathf.Clamp01((zoomValue - (2f/3f)) / (1f/3f))) * 0.75f + 0.25f) * 1.2f;

                    c_rotY += Move.x;

                    camOffset += Move.x;


                    c_vertical -= Move.y;


                    // Any drag leaves ruler and target modes, handing pitch and yaw back to the
                    // finger.
                    rulerMode = false;

                    m_ControlStatus.IsTargetedArea = false;

                    if (c_vertical < c_MinVertical)
                    {
                        c_vertical = c_MinVertical;
                    }
                    else if (c_vertical > c_MaxVertical)
                    {
                        c_vertical = c_MaxVertical;
                    }
                }

                // Updated even during a two-finger touch, so the delta does not jump when the
                // second finger lifts.
                lastTouch[fingerId] = position;
            }
            else if (touchesID[1] == fingerId)
            {
                lastTouch[fingerId] = position;
            }
        }
    }

    /// <summary>
    /// Adds the change in finger gap since the last call, scaled by 0.035*SensitiveZoom*deltaTime.
    /// E.g. 100 px wider, SensitiveZoom 5 and deltaTime 0.02 give +0.35. Storing the new gap makes
    /// the next call count only fresh movement.
    /// </summary>
    void TouchCheckZoomValue()
    {
        if (touched == 2)
        {   
            //修改后的放大缩小参数
            zoomValue = zoomValue + (Mathf.Abs(lastTouch[touchesID[0]].x - lastTouch[touchesID[1]].x) - dis) * 0.035f * SensitiveZoom * Time.deltaTime;
            dis = Mathf.Abs(lastTouch[touchesID[0]].x - lastTouch[touchesID[1]].x);
            zoomValue = Mathf.Clamp01(zoomValue);
        }
    }



    /// <summary>
    /// Lifting the slot-0 finger while the other stays down moves slot 1 into slot 0, so the
    /// remaining finger keeps turning the camera.
    /// </summary>
    void _receiveMouseUp(int id, int fingerId, Vector3 position, bool isOverUI)
    {
        if (touched > 0)
        {
            if (touchesID[0] == fingerId)
            {
                touched--;
                touchesID[0] = -1;
                lastTouch[fingerId] = position;
                if (touched == 1)
                {
                    touchesID[0] = touchesID[1];
                    lastTouch[fingerId] = lastTouch[touchesID[1]];
                    touchesID[1] = -1;
                }
            }
            else if (touchesID[1] == fingerId)
            {
                touchesID[1] = -1;
                touched--;
                lastTouch[fingerId] = position;
            }
        }
    }

    #endregion

    #endregion

    #region 计算相机运动路径信息

    /// <summary>
    /// All three path helpers compute 1-|sin| of localAnlge: 1 at 0 or 180 degrees, 0 at ±90. This
    /// one stores the result in circleValue.
    /// </summary>
    public void MovePathValue()
    {
        circleValue = 1 - Mathf.Abs(Mathf.Sin(localAnlge * Mathf.Deg2Rad));
    }

    public float CalPathValue()
    {
        return 1f - Mathf.Abs(Mathf.Sin(localAnlge * Mathf.Deg2Rad));
    }

    public float GetMovePathValue()
    {
        return 1 - Mathf.Abs(Mathf.Sin(localAnlge * Mathf.Deg2Rad));
    }

    #region 夹紧角度在± 180°

    /// <summary>
    /// Wraps by one turn only: 270 gives -90, but 600 gives 240.
    /// </summary>
    public float BoundAnlge180(float angle)
    {
        if (angle > 180)
        {
            angle -= 360;
        }
        else if (angle < -180)
        {
            angle += 360;
        }

        return angle;
    }

    #endregion

    #endregion








    /// <summary>
    /// True only in the zoomed band; it gates the overlay fade-out in LateUpdate.
    /// </summary>
    private bool isZoom;
}
