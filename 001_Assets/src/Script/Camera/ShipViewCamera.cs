/*
 * Drives a camera rig through a small state machine: a pivot parent (Anchor.parent) that turns in
 * yaw and slides along world z, the Anchor, and ViewCamera, whose local position and pitch are
 * computed in Anchor space. SetViewState sets the state and its timers. LateUpdate then either
 * eases the rig toward a stored pose over MaxMoveTime or, in ShipView, reads touch or mouse input
 * to zoom, pitch, and turn or slide the rig. ShipView re-centres itself after MaxIdleTime without
 * input. A separate timer started by ChangeShipZoom eases the zoom toward mid-range.
 */
using UnityEngine;

public class ShipViewCamera : MonoBehaviour {
    /// <summary>
    /// The timed transitions are the Going states, NormalViewChange and CoatingPanelToShipView.
    /// When _moveTimer runs out, GoingShipView and CoatingPanelToShipView end in ShipView, and
    /// GoingNormalView and NormalViewChange end in NormalView.
    /// </summary>
    public enum CameraViewState
    {
        NormalView,
        GoingShipView,
        ShipView,
        GoingNormalView,
        NormalViewChange,
        CoatingPanelToShipView,
    }
    /// <summary>
    /// Result of comparing two readings; None means the change stayed inside the dead zone, so no
    /// zoom happens.
    /// </summary>
    private enum _zoomResult
    {
        ZoomIn,
        ZoomOut,
        None,
    }

    public ShipViewPanel ShipViewUIComp;
    public Transform Anchor;
    public Transform ViewCamera;
	public GameObject[] OnEnterCoating;
    public float MoveSpeed = 3;
    public float RotateSpeed = 3;
    /// <summary>
    /// How far the rig slides along z per unit of horizontal input while its yaw sits at 90 or 270;
    /// RotateSpeed scales the yaw turn at other angles.
    /// </summary>
    public float StraightSpeedRate = 0.3f;
    public float SpeedScale = 0.3f;
    public float Y_Offset = 1.68f;
    /// <summary>
    /// Length of the slide track, which keeps the rig's z within Long / 2 of the z stored in init.
    /// SetShipViewRestart writes a ship's values into this field and CamHigh on the MainMenuPanel's
    /// ShipViewCamera.
    /// </summary>
    public float Long = 20;
    public float Radius = 20;
	public float CamHigh = 0.5f;
    /// <summary>
    /// Nearest and farthest camera spots behind the pivot along the view direction; _zoomCamera
    /// stops at them and _changeShipZoom aims at their midpoint.
    /// </summary>
    public float MinDis = 10;
    public float MaxDis = 35;
    /// <summary>
    /// Seconds without input in ShipView before the rig re-centres through CoatingPanelToShipView.
    /// </summary>
    public float MaxIdleTime = 10f;
    /// <summary>
    /// Duration in seconds of each timed transition and of a ChangeShipZoom ease.
    /// </summary>
    public float MaxMoveTime = 1;
	
    /// <summary>
    /// Finger positions from the last accepted pinch sample. They are updated only when a pinch
    /// registers, so small movements add up until they pass the 5-pixel threshold.
    /// </summary>
    private Vector2 _oldPos = new Vector2();
    private Vector2 _oldPos2 = new Vector2();
    /// <summary>
    /// Captured once in init; these are the targets the return transitions ease back to.
    /// </summary>
    private float _parentDefaultAngles;
    private Vector3 _anchorDefaultLocalPos;
    private Vector3 _acParentDefaultPos;
    private Vector3 _cameraDefaultLocalPos;
    private Vector3 _anchorShipViewPos;
    private float _cameraDefaultLocalAnglesX;
    private bool _shipViewEnable = true;
    private float _idletimer;
    private float _moveTimer;
    private float _changeShipMoveTimer;
    /// <summary>
    /// Kept across frames between the right button's down and up events. It is cleared in
    /// NormalView so that a press there does not carry into ShipView.
    /// </summary>
    private bool _isMouseRightDown = false;
    private CameraViewState _nowViewState = CameraViewState.NormalView;
    /// <summary>
    /// Field of view derived from the screen's aspect ratio in init.
    /// </summary>
    private float ScreenRateCamview;
    private Wars_ObjectData m_shipInfo;
    // Use this for initialization
    void Start()
    {
        init();
    }
    private void init()
    {
        // Screens wider than 1.6:1 get 50 degrees, and narrower ones gain 20 degrees per 0.6 of
        // aspect below 1.6. For 1920x1080, 1.6 - 1.78 < 0 gives 50. For 4:3 the difference is
        // 0.267, giving 50 + 0.267 / 0.6 * 20 ≈ 58.9.
        ScreenRateCamview = 1.6f - (float)Screen.width / (float)Screen.height;
        ScreenRateCamview = ScreenRateCamview < 0 ? 50 : 50f+ ScreenRateCamview / 0.6f * (70f-50f);
        Camera _camera = ViewCamera.GetComponent<Camera>();
		if (OnEnterCoating.Length > 0) {
			for (int i = 0; i < OnEnterCoating.Length; i++) {
				// Starting a drag on any of these objects calls OnDrog, which acts only in
				// NormalView.
				UGUIListener2.Get (OnEnterCoating [i]).onBeginDrag = new UGUIListener2.DelegatePointer (OnDrog);
			}
		}
    
        if (_camera != null)
        {
                
                _camera.fieldOfView = (ScreenRateCamview);
        }

        // Default pose for the return transitions. The parent's stored position keeps its x and z
        // but takes CamHigh as its height.
        _parentDefaultAngles = Anchor.parent.eulerAngles.y;
        _anchorDefaultLocalPos = Anchor.localPosition;
        _acParentDefaultPos = new Vector3(Anchor.parent.position.x, CamHigh, Anchor.parent.position.z);
        // Default camera spot: 13 units back along the camera's current view direction, expressed
        // in Anchor space and raised by Y_Offset.
        _cameraDefaultLocalPos = Anchor.InverseTransformVector(ViewCamera.forward) * -1f * 13 + new Vector3(0, Y_Offset, 0);
        _cameraDefaultLocalAnglesX = ViewCamera.eulerAngles.x;

        // Starts the rig at the +Long/2 end of the track, the same point that GoingShipView and
        // CoatingPanelToShipView head for.
        Anchor.parent.position = new Vector3(_acParentDefaultPos.x, CamHigh, _acParentDefaultPos.z + Long / 2);
    }
    void  OnDrog(GameObject obj,UnityEngine.EventSystems.PointerEventData eventData){
		if (_nowViewState == CameraViewState.NormalView) {
			// Only NormalView forwards the drag, as a SendOpenCoating event carrying the current
			// state; drags in other states are ignored.
			MesgerEvent.SendMessageEvt<CameraViewState> (MesgerEvent.EventEnum.SendOpenCoating, _nowViewState);
		}
	}
    public void SetShipViewEnable(bool enable)
    {
        _shipViewEnable = enable;
    }
    public void SetShipViewRestart(Wars_ObjectData shipInfo)
    {
        // With ship data, this copies the ship's length and camera height to the MainMenuPanel's
        // ShipViewCamera and starts NormalViewChange there. m_shipInfo also supplies m_CamLength
        // to the return transitions, and null just clears it.
        m_shipInfo = shipInfo;
        if (m_shipInfo != null)
        {
            UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShipViewCamera.Long = shipInfo.m_ShipLength;
            UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShipViewCamera.CamHigh = shipInfo.m_CamHeight;
            UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShipViewCamera.SetViewState(CameraViewState.NormalViewChange);
        }
        
    }

    /// <summary>
    /// Sets the state and primes its timers. Entering GoingShipView or CoatingPanelToShipView
    /// restarts the idle timer and cancels any ChangeShipZoom ease. The UI panel is not notified
    /// for CoatingPanelToShipView or NormalViewChange.
    /// </summary>
    public void SetViewState(CameraViewState state)
    {
        _nowViewState = state;
        switch (state)
        {
            case CameraViewState.NormalView:
                ShipViewUIComp.NormalView();
                break;
            case CameraViewState.GoingShipView:
                ShipViewUIComp.GoingShipView();
                _moveTimer = MaxMoveTime;
                _idletimer = MaxIdleTime;
                _changeShipMoveTimer = 0f;
                break;
            case CameraViewState.CoatingPanelToShipView:
                _moveTimer = MaxMoveTime;
                _idletimer = MaxIdleTime;
                _changeShipMoveTimer = 0f;
                break;
            case CameraViewState.ShipView:
                ShipViewUIComp.ShipView();
                break;
            case CameraViewState.GoingNormalView:
                ShipViewUIComp.GoingNormalView();
                _moveTimer = MaxMoveTime;
                break;
            case CameraViewState.NormalViewChange:
                _moveTimer = MaxMoveTime;
                break;
        }
    }
    /// <summary>
    /// Requests an eased zoom toward mid-range and is ignored outside NormalView; the ease itself
    /// runs in _changeShipZoom on every LateUpdate.
    /// </summary>
    public void ChangeShipZoom()
    {
        if (_nowViewState == CameraViewState.NormalView)
        {
            _changeShipMoveTimer = MaxMoveTime;
        }
    }
    /// <summary>
    /// Each frame while the timer lasts, this moves the camera toward the midpoint between the
    /// MinDis and MaxDis spots, recomputed from the current view direction.
    /// </summary>
    private void _changeShipZoom()
    {
        if (_changeShipMoveTimer > 0.0001f)
        {
            float _rValue = 0f;
            Vector3 _forward = Anchor.InverseTransformVector(ViewCamera.forward);
            Vector3 _maxPos = _forward * -1f * MaxDis + new Vector3(0, Y_Offset, 0);
            Vector3 _minPos = _forward * -1f * MinDis + new Vector3(0, Y_Offset, 0);
            Vector3 _middlePos = (_minPos + _maxPos) / 2;
            float _distance = Vector3.Distance(ViewCamera.localPosition, _middlePos);
            // ZoomOut when the camera is nearer the MinDis spot and ZoomIn when it is nearer the
            // MaxDis spot; equal distances end the ease at once.
            _zoomResult _result = _checkZoomInOut(_maxPos, _minPos);
            if (_result == _zoomResult.None)
            {
                _changeShipMoveTimer = 0;
                return;
            }
            if (_result == _zoomResult.ZoomOut)
            {
                // The step is the distance left divided by the time left, times the frame time.
                // For example, 5 units off with 1 s left and a 0.02 s frame gives a step of 0.1. A
                // negative step moves the camera back along its view.
                _rValue = _distance / _changeShipMoveTimer * (-1) * Time.deltaTime;
            }
            else if (_result == _zoomResult.ZoomIn)
            {
                _rValue = _distance / _changeShipMoveTimer * (1) * Time.deltaTime;
            }
            _zoomCamera(_rValue);
            _changeShipMoveTimer -= Time.deltaTime;
        }
    }
    /// <summary>
    /// Compares finger spacing before and after; a change of 5 pixels or less is None. For example,
    /// spacing 200 then 210 gives ZoomIn, and 200 then 190 gives ZoomOut.
    /// </summary>
    private _zoomResult _checkZoomTouch(Vector2 oPos, Vector2 oPos2, Vector2 tPos, Vector2 tPos2)
    {
        float _oDistanceValue = Vector2.Distance(oPos, oPos2);
        float _tDistanceValue = Vector2.Distance(tPos, tPos2);
        if (Mathf.Abs(_oDistanceValue - _tDistanceValue) > 5)
        {
            if (_oDistanceValue > _tDistanceValue)
            {
                return _zoomResult.ZoomOut;
            }
            else
            {
                return _zoomResult.ZoomIn;
            }
        }
        else
        {
            return _zoomResult.None;
        }
    }
    /// <summary>
    /// Sign of a zoom amount with a small dead zone: positive means ZoomIn (toward the pivot) and
    /// negative means ZoomOut.
    /// </summary>
    private _zoomResult _checkZoomInOut(float zoomValue)
    {
        float _absZoomValue = Mathf.Abs(zoomValue);
        if (_absZoomValue > 0.0001f)
        {
            if (zoomValue > 0)
            {
                return _zoomResult.ZoomIn;
            }
            else
            {
                return _zoomResult.ZoomOut;
            }
        }
        return _zoomResult.None;
    }
    /// <summary>
    /// If the camera is farther from the max spot than from the min spot, it lies on the near side
    /// of the midpoint and must move out.
    /// </summary>
    private _zoomResult _checkZoomInOut(Vector3 maxPos, Vector3 minPos)
    {
        float _distance_max = Vector3.Distance(maxPos, ViewCamera.localPosition);
        float _distance_min = Vector3.Distance(minPos, ViewCamera.localPosition);
        if (Mathf.Abs(_distance_max - _distance_min) > 0.0001f)
        {
            if (_distance_max - _distance_min > 0)
            {
                return _zoomResult.ZoomOut;
            }
            else
            {
                return _zoomResult.ZoomIn;
            }
        }
        else
        {
            return _zoomResult.None;
        }
    }

    private void _zoomCamera(float zoomValue)
    {
        _zoomCamera(zoomValue,1);
    }
    /// <summary>
    /// Moves the camera by zoomValue * rate along its view direction in Anchor space, with positive
    /// values moving toward the pivot. A step longer than the distance to the limit in that
    /// direction lands exactly on the limit, and at the limit nothing moves. For example, being 2
    /// units from the MinDis spot and zooming in by 3 snaps to it.
    /// </summary>
    private void _zoomCamera(float zoomValue,float rate)
    {
        if (Mathf.Abs(zoomValue) > 0.0001f)
        {
            Vector3 _forward = Anchor.InverseTransformVector(ViewCamera.forward);
            Vector3 _maxPos = _forward * -1f * MaxDis + new Vector3(0, Y_Offset, 0);
            Vector3 _minPos = _forward * -1f * MinDis + new Vector3(0, Y_Offset, 0);
            Vector3 _zoomPos = _forward * zoomValue * rate + ViewCamera.localPosition;
            float _distance_zoom = Vector3.Distance(ViewCamera.localPosition, _zoomPos);
            _zoomResult _result = _checkZoomInOut(zoomValue);
            if (_result == _zoomResult.None) { return; }
            if (_result == _zoomResult.ZoomOut)
            {
                float _distance_max = Vector3.Distance(ViewCamera.localPosition, _maxPos);
                if (_distance_max <= 0.0001f) { return; }
                if (_distance_zoom > _distance_max)
                {
                    _zoomPos = _maxPos;
                }
            }
            else if (_result == _zoomResult.ZoomIn)
            {
                float _distance_min = Vector3.Distance(ViewCamera.localPosition, _minPos);
                if (_distance_min <= 0.0001f) { return; }
                if (_distance_zoom > _distance_min)
                {
                    _zoomPos = _minPos;
                }
            }
            ViewCamera.localPosition = _zoomPos;
        }
    }
    private void _rotateCameraUpAndDown(float anchorRotateX)
    {
        _rotateCameraUpAndDown(anchorRotateX, 1);
    }
    /// <summary>
    /// Pitches the camera by the input with its sign flipped, so positive input tilts it up. It
    /// then puts the camera back at its old distance from the pivot along the new view direction,
    /// so it orbits the pivot instead of turning in place.
    /// </summary>
    private void _rotateCameraUpAndDown(float anchorRotateX,float rate)
    {
        Vector3 _anchorPos = Anchor.localPosition + new Vector3(0, Y_Offset, 0);
        float _distance = Vector3.Distance(ViewCamera.localPosition, _anchorPos);
        float _x = ViewCamera.eulerAngles.x + anchorRotateX * -1 * rate;
        // Unity reports pitch in the range 0 to 360, so looking down is 0 to 90 and looking up is
        // 270 to 360. Downward pitch is clamped to 0 to 86; for example, 80 with input -10 becomes
        // 90 and is clamped to 86. Upward pitch is reset to level.
        if ((ViewCamera.eulerAngles.x >= 0 && ViewCamera.eulerAngles.x < 90))
        {
            if (_x >= 86)
            {
                _x = 86;
            }
            if (_x < 0)
            {
                _x = 0;
            }
        }
        else if ((ViewCamera.eulerAngles.x < 360 && ViewCamera.eulerAngles.x > 270))
        {
            _x = 0;
        }
        else if (ViewCamera.eulerAngles.x < 0)
        {
            _x = 0;
        }
        ViewCamera.eulerAngles = new Vector3(_x, ViewCamera.eulerAngles.y, ViewCamera.eulerAngles.z);
        Vector3 _forward = Anchor.InverseTransformDirection(ViewCamera.forward);
        ViewCamera.localPosition = _forward * -1f * _distance + _anchorPos;
    }
    private void _rotateCapsule(float anchorRotateY)
    {
        _rotateCapsule(anchorRotateY,1);
    }
    /// <summary>
    /// Moves the rig on a capsule-like path. Away from 90 and 270 degrees, input turns the yaw. At
    /// exactly 90 or 270, input slides the rig along z within the track, and pushing past a track
    /// end turns the yaw off again.
    /// </summary>
    private void _rotateCapsule(float anchorRotateY,float rate)
    {
        if (Mathf.Abs(Anchor.parent.eulerAngles.y - 90) <= 0.0001f)
        {
            // At the +z end with input still pushing forward, the rig turns instead; the slide
            // below then stays clamped at that end.
            if (Mathf.Abs(Anchor.parent.position.z - (_acParentDefaultPos.z + Long / 2)) <= 0.0001f && anchorRotateY > 0)
            {
                Vector3 _anchorPoseAngles = Anchor.parent.eulerAngles;
                float _value = _anchorPoseAngles.y + anchorRotateY * RotateSpeed * rate;
                Anchor.parent.eulerAngles = new Vector3(_anchorPoseAngles.x, _value, _anchorPoseAngles.z);
            }
            if (Mathf.Abs(Anchor.parent.position.z - (_acParentDefaultPos.z - Long / 2)) <= 0.0001f && anchorRotateY < 0)
            {
                Vector3 _anchorPoseAngles = Anchor.parent.eulerAngles;
                float _value = _anchorPoseAngles.y + anchorRotateY * RotateSpeed * rate;
                Anchor.parent.eulerAngles = new Vector3(_anchorPoseAngles.x, _value, _anchorPoseAngles.z);
            }
            float _posValue = Anchor.parent.position.z + anchorRotateY * StraightSpeedRate * rate;
            if (_posValue > _acParentDefaultPos.z + Long / 2) { _posValue = _acParentDefaultPos.z + Long / 2; }
            if (_posValue < _acParentDefaultPos.z - Long / 2) { _posValue = _acParentDefaultPos.z - Long / 2; }
            Anchor.parent.position = new Vector3(Anchor.parent.position.x, CamHigh, _posValue);
        }
        else if (Mathf.Abs(Anchor.parent.eulerAngles.y - 270) <= 0.0001f)
        {
            if (Mathf.Abs(Anchor.parent.position.z - (_acParentDefaultPos.z + Long / 2)) <= 0.0001f && anchorRotateY < 0)
            {
                Vector3 _anchorPoseAngles = Anchor.parent.eulerAngles;
                float _value = _anchorPoseAngles.y + anchorRotateY * RotateSpeed * rate;
                Anchor.parent.eulerAngles = new Vector3(_anchorPoseAngles.x, _value, _anchorPoseAngles.z);
            }
            if (Mathf.Abs(Anchor.parent.position.z - (_acParentDefaultPos.z - Long / 2)) <= 0.0001f && anchorRotateY > 0)
            {
                Vector3 _anchorPoseAngles = Anchor.parent.eulerAngles;
                float _value = _anchorPoseAngles.y + anchorRotateY * RotateSpeed * rate;
                Anchor.parent.eulerAngles = new Vector3(_anchorPoseAngles.x, _value, _anchorPoseAngles.z);
            }
            // At 270 the rig faces the other way, so the input is negated and positive input moves
            // toward -z, matching the end checks just above.
            if (Mathf.Abs(Anchor.parent.eulerAngles.y - 270) <= 0.0001f)
            {
                anchorRotateY = anchorRotateY * -1;
            }
            float _posValue = Anchor.parent.position.z + anchorRotateY * StraightSpeedRate * rate;
            if (_posValue > _acParentDefaultPos.z + Long / 2) { _posValue = _acParentDefaultPos.z + Long / 2; }
            if (_posValue < _acParentDefaultPos.z - Long / 2) { _posValue = _acParentDefaultPos.z - Long / 2; }
            Anchor.parent.position = new Vector3(Anchor.parent.position.x, CamHigh, _posValue);
        }
        else
        {
            Vector3 _anchorPoseAngles = Anchor.parent.eulerAngles;
            float _value = _anchorPoseAngles.y + anchorRotateY * RotateSpeed * rate;
            // Snaps onto 90 or 270 if this step crosses them. For example, yaw 85 with input 10
            // and RotateSpeed 3 gives 115, which crosses 90 and becomes 90, so the next input
            // slides the rig.
            if ((_anchorPoseAngles.y < 90 && _value > 90) || (_anchorPoseAngles.y > 90 && _value < 90))
            {
                _value = 90;
            }
            if ((_anchorPoseAngles.y < 270 && _value > 270) || (_anchorPoseAngles.y > 270 && _value < 270))
            {
                _value = 270;
            }
            Anchor.parent.eulerAngles = new Vector3(_anchorPoseAngles.x, _value, _anchorPoseAngles.z);
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Runs before the enable and UI checks, so a ChangeShipZoom ease continues even while ship
        // view is disabled.
        _changeShipZoom();
        if (_shipViewEnable == false) { return; }
        // When ShipViewUIComp.CheckUIForShipView() is false and the state is NormalView, the frame
        // ends here; other states carry on.
        if (ShipViewUIComp.CheckUIForShipView() == false)
        {
            if (_nowViewState == CameraViewState.NormalView)
            {
                return;
            }
        }
        float _zoomValue = 0;
        float _anchorRotateValue = 0;
        if (_nowViewState == ShipViewCamera.CameraViewState.GoingShipView || 
            _nowViewState == ShipViewCamera.CameraViewState.GoingNormalView ||
            _nowViewState == ShipViewCamera.CameraViewState.NormalViewChange || 
            _nowViewState == ShipViewCamera.CameraViewState.CoatingPanelToShipView)
        {
            // Each eased step uses (distance / _moveTimer * deltaTime) / distance, which is
            // deltaTime / _moveTimer. For example, 0.5 s left and a 0.02 s frame move 4% of the
            // remaining way. Lerp clamps the rate at 1, so a frame longer than the time left lands
            // on the target.
            if (_moveTimer > 0)
            {
                Vector3 _goTargetPos = new Vector3();
                Vector3 _goParentTargetPos = new Vector3();
                float _distance = 0;
                float _v = 0;
                float _vt = 0;
                float _rate = 1;
                switch (_nowViewState)
                {
                    case ShipViewCamera.CameraViewState.GoingShipView:
                        _goParentTargetPos = new Vector3(_acParentDefaultPos.x, CamHigh, _acParentDefaultPos.z + Long / 2);
                        _distance = Vector3.Distance(Anchor.parent.position, _goParentTargetPos);
                        if (Mathf.Abs(_distance) > 0.0001f)
                        {
                            _v = _distance / _moveTimer;
                            _vt = _v * Time.deltaTime;
                            // This rate is doubled, so the parent covers twice the usual share of
                            // the remaining distance each frame.
                            _rate = _vt * 2 / _distance;
                            Anchor.parent.position = Vector3.Lerp(Anchor.parent.position, _goParentTargetPos, _rate);
                        }
                        // The Anchor's target is the parent's position expressed in the Anchor's
                        // local space; it is applied after the switch.
                        _goTargetPos = Anchor.InverseTransformPoint(Anchor.parent.position);
                        break;
                    case ShipViewCamera.CameraViewState.GoingNormalView:
                    case ShipViewCamera.CameraViewState.NormalViewChange:
                    case ShipViewCamera.CameraViewState.CoatingPanelToShipView:
                        if (_nowViewState != CameraViewState.CoatingPanelToShipView)
                        {
                            _goTargetPos = _anchorDefaultLocalPos;
                        }
                        else
                        {
                            _goTargetPos = Anchor.InverseTransformPoint(new Vector3(_acParentDefaultPos.x, CamHigh, _acParentDefaultPos.z + Long / 2));
                        }
                        // The sign of the angle difference cancels in _vt / _distance, so the rate
                        // stays positive for turns in either direction.
                        _distance = _parentDefaultAngles - Anchor.parent.eulerAngles.y;
                        if (Mathf.Abs(_distance) > 0.0001f)
                        {
                            _v = _distance / _moveTimer;
                            _vt = _v * Time.deltaTime;
                            _rate = _vt / _distance;
                            Anchor.parent.eulerAngles = new Vector3(Anchor.parent.eulerAngles.x,
                                Mathf.Lerp(Anchor.parent.eulerAngles.y, _parentDefaultAngles, _rate),
                                Anchor.parent.eulerAngles.z);
                        }
                        float m_CamLength = 0;
                        // With ship data, the return point sits (Long - m_CamLength) / 2 ahead of
                        // the stored z. For example, Long 20 and m_CamLength 4 give +8; without
                        // data the offset is +10.
                        if (m_shipInfo != null)
                        {
                            m_CamLength = m_shipInfo.m_CamLength;
                        }
                        if (_nowViewState != CameraViewState.CoatingPanelToShipView)
                        {
                            _goParentTargetPos = new Vector3(_acParentDefaultPos.x, CamHigh,
                                _acParentDefaultPos.z + (Long - m_CamLength) / 2);
                        }
                        else
                        {
                            _goParentTargetPos = new Vector3(_acParentDefaultPos.x, CamHigh, _acParentDefaultPos.z + Long / 2);
                        }
                        _distance = Vector3.Distance(Anchor.parent.position, _goParentTargetPos);
                        if (Mathf.Abs(_distance) > 0.0001f)
                        {
                            _v = _distance / _moveTimer;
                            _vt = _v * Time.deltaTime;
                            _rate = _vt / _distance;
                            Anchor.parent.position = Vector3.Lerp(Anchor.parent.position, _goParentTargetPos, _rate);
                        }
                        // The variable is reused for the camera's default local position; the
                        // camera then eases back to it and to its default pitch.
                        _goParentTargetPos = _cameraDefaultLocalPos;
                        _distance = Vector3.Distance(ViewCamera.localPosition, _goParentTargetPos);
                        if (Mathf.Abs(_distance) > 0.0001f)
                        {
                            _v = _distance / _moveTimer;
                            _vt = _v * Time.deltaTime;
                            _rate = _vt / _distance;
                            ViewCamera.localPosition = Vector3.Lerp(ViewCamera.localPosition, _goParentTargetPos, _rate);
                        }
                        _distance = _cameraDefaultLocalAnglesX - ViewCamera.eulerAngles.x;
                        if (Mathf.Abs(_distance) > 0.0001f)
                        {
                            _v = _distance / _moveTimer;
                            _vt = _v * Time.deltaTime;
                            _rate = _vt / _distance;
                            ViewCamera.eulerAngles = new Vector3(Mathf.Lerp(ViewCamera.eulerAngles.x, _cameraDefaultLocalAnglesX, _rate),
                                ViewCamera.eulerAngles.y, ViewCamera.eulerAngles.z);
                        }
                        break;
                    default:
                        break;
                }
                _distance = Vector3.Distance(Anchor.localPosition, _goTargetPos);
                if (Mathf.Abs(_distance) > 0.0001f)
                {
                    _v = _distance / _moveTimer;
                    _vt = _v * Time.deltaTime;
                    _rate = _vt / _distance;
                    Anchor.localPosition = Vector3.Lerp(Anchor.localPosition, _goTargetPos, _rate);
                }
                // Once the timer reaches zero, the next frame takes the else branch below and
                // switches state.
                _moveTimer -= Time.deltaTime;
            }
            else
            {
                switch (_nowViewState)
                {
                    case ShipViewCamera.CameraViewState.GoingShipView:
                        SetViewState(ShipViewCamera.CameraViewState.ShipView);
                        break;
                    case ShipViewCamera.CameraViewState.CoatingPanelToShipView:
                        // The state is set directly instead of through SetViewState, so
                        // ShipViewUIComp.ShipView() is not called. The idle timer keeps the value
                        // it was given on entering CoatingPanelToShipView.
                        _nowViewState = CameraViewState.ShipView;
                        break;
                    case ShipViewCamera.CameraViewState.GoingNormalView:
                    case ShipViewCamera.CameraViewState.NormalViewChange:
                        SetViewState(ShipViewCamera.CameraViewState.NormalView);
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            if (_nowViewState == ShipViewCamera.CameraViewState.ShipView)
            {
                // Idle countdown in ShipView. Any touch, zoom axis input or held right button
                // below resets it, and when it runs out the rig eases back to the track end.
                if (_idletimer > 0)
                {
                    _idletimer -= Time.deltaTime;
                }
                if (_idletimer <= 0)
                {
                    SetViewState(CameraViewState.CoatingPanelToShipView);
                    return;
                }
            }
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // With no touches there is nothing to do this frame.
                if (Input.touchCount > 0)
                {
                    if (_nowViewState == ShipViewCamera.CameraViewState.ShipView)
                    {
                        _idletimer = MaxIdleTime;
                    }
                }
                else
                {
                    return;
                }

                if (Input.touchCount == 2)
                {
                    // A finger's position is recorded when it lands, giving the baseline for the
                    // first pinch comparison.
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        _oldPos = Input.GetTouch(0).position;
                    }

                    if (Input.GetTouch(1).phase == TouchPhase.Began)
                    {
                        _oldPos2 = Input.GetTouch(1).position;
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                    {

                        Vector2 tempPos = Input.GetTouch(0).position;
                        Vector2 tempPos2 = Input.GetTouch(1).position;
                        _zoomResult _result = _checkZoomTouch(_oldPos, _oldPos2, tempPos, tempPos2);
                        // NormalView ignores pinches: a real pinch returns here, and a None result
                        // returns below.
                        if (_nowViewState == ShipViewCamera.CameraViewState.NormalView)
                        {
                            if (_result != _zoomResult.None)
                            {
                                return;
                            }
                        }
                        if (_result == _zoomResult.ZoomIn)
                        {
                            // The += and -= inside the Lerp argument are what set _zoomValue, from
                            // 0 to +1 or -1; the zoom step is that value times SpeedScale.
                            float lerpValue = Mathf.Lerp(0, _zoomValue += 1, 0.5f * Time.deltaTime);
                        }
                        else if (_result == _zoomResult.ZoomOut)
                        {
                            float lerpValue = Mathf.Lerp(0, _zoomValue -= 1, 0.5f * Time.deltaTime);
                        }
                        else
                        {
                            return;
                        }
                        _oldPos = tempPos;
                        _oldPos2 = tempPos2;

                        _zoomCamera(_zoomValue, SpeedScale);
                    }
                }
                else if (Input.touchCount == 1)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        if (_nowViewState == ShipViewCamera.CameraViewState.NormalView)
                        {
                            return;
                        }
                        // Horizontal drag turns or slides the rig and vertical drag pitches the
                        // camera, both scaled by SpeedScale.
                        Vector2 touchDeltaPosition = new Vector2(Input.GetTouch(0).deltaPosition.x, Input.GetTouch(0).deltaPosition.y);
                        float touchX = touchDeltaPosition.x;
                        float touchY = touchDeltaPosition.y;
                        _rotateCapsule(touchX, SpeedScale);
                        _rotateCameraUpAndDown(touchY, SpeedScale);
                    }
                }
            }
            else
            {
                // On desktop the zoom axis times MoveSpeed gives the step, and in NormalView any
                // zoom input ends the frame. With no axis input, _zoomValue stays 0 and
                // _zoomCamera does nothing.
                if (Input.GetAxisRaw("Zoom Control") != 0)
                {
                    _zoomValue = Input.GetAxisRaw("Zoom Control") * MoveSpeed;
                    if (_nowViewState == ShipViewCamera.CameraViewState.NormalView)
                    {
                        return;
                    }
                    if (_nowViewState == ShipViewCamera.CameraViewState.ShipView)
                    {
                        _idletimer = MaxIdleTime;
                    }
                }
                _zoomCamera(_zoomValue);

                if (Input.GetKeyDown(KeyCode.Mouse1))
                {
                    _isMouseRightDown = true;
                }
                if (Input.GetKeyUp(KeyCode.Mouse1))
                {
                    _isMouseRightDown = false;
                }

                
                // While the right button is held, the idle timer restarts each frame. In ShipView,
                // Mouse X turns or slides the rig and Mouse Y pitches the camera, both at rate 1.
                if (_isMouseRightDown == true)
                {
                    _idletimer = MaxIdleTime;
                    switch (_nowViewState)
                    {
                        case ShipViewCamera.CameraViewState.NormalView:
                            _isMouseRightDown = false;
                            break;
                        case ShipViewCamera.CameraViewState.ShipView:
                            if (Input.GetAxisRaw("Mouse X") != 0)
                            {
                                _anchorRotateValue = Input.GetAxisRaw("Mouse X");
                                _rotateCapsule(_anchorRotateValue);
                            }
                            if (Input.GetAxisRaw("Mouse Y") != 0)
                            {
                                float _mouseVValue = Input.GetAxisRaw("Mouse Y");
                                _rotateCameraUpAndDown(_mouseVValue);
                            }
                            break;
                    }
                }
            }
        }
    }
}
