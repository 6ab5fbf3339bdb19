/*
 * Makes a ship float and bob in place on the ocean surface. StartShipFloating sets up a Rigidbody
 * from the ship's data and six hull sample points. After that, each FixedUpdate pushes up at every
 * point according to how far it sits below OceanControlSystem's sea height, damps rotation and
 * vertical speed, and pins the ship to its starting x/z position with zero yaw. A static flag
 * shared by every instance, set through SetShipFloatingInMenuScene, instead freezes the body as
 * kinematic at its starting pose.
 */
using UnityEngine;

public class SelfFloatingShips : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances. While it is true, every FixedUpdate holds the ship at its starting
    /// pose and skips buoyancy.
    /// </summary>
    private static bool SHIP__NOT_FLOATING = false;

    private Wars_ShipLocalValue shipValue;
    private Wars_ObjectData shipData;

    private Vector3[] _floatPoints;

    private bool _init;

    private float _floatPower;

    private float _seaHeight;

    private Vector3 _worldPos;

    private Rigidbody _rigi;

    private Vector3 _originalPos;

    public SelfFloatingShips()
    {
    }


    /// <summary>
    /// Must be called before FixedUpdate does anything, because _init is only set at the end. Mass
    /// and _floatPower both get maxDisplace, so the total lift grows with the weight it has to hold
    /// up.
    /// </summary>
    public void StartShipFloating(Wars_ShipLocalValue ship)
    {
        shipValue = ship;
        shipData = ship.shipData;
        _originalPos = ship.transform.position;
        _rigi = ship.GetComponent<Rigidbody>();
        if (_rigi == null)
        {
            _rigi = ship.gameObject.AddComponent<Rigidbody>();
        }

        _rigi.centerOfMass = Vector3.zero;
        _rigi.drag = shipData.shipData[0].movingDrag;
        _rigi.angularDrag = shipData.shipData[0].turningDrag;
        _floatPower = (_rigi.mass = shipData.shipData[0].maxDisplace);
        SetFloatPoints();
        _init = true;
    }

    /// <summary>
    /// Fills six points in the root's local space: two on the centreline fore and aft, and four at
    /// plus or minus LeftX and LeftZ. For example, Front 10, LeftX 2 and LeftZ 5 give (0,0,10),
    /// (2,0,5), (2,0,-5), (0,0,-10), (-2,0,5) and (-2,0,-5). The array is reused when it already
    /// holds six entries.
    /// </summary>
    public void SetFloatPoints()
    {
        if (_floatPoints == null || _floatPoints.Length != 6)
        {
            _floatPoints = new Vector3[6];
        }

        _floatPoints[0] = new Vector3(0f, 0f, shipData.shipData[0].floatPointsFront);
        _floatPoints[1] = new Vector3(shipData.shipData[0].floatPointsLeftX, 0f, shipData.shipData[0].floatPointsLeftZ);
        _floatPoints[2] = new Vector3(shipData.shipData[0].floatPointsLeftX, 0f,
            shipData.shipData[0].floatPointsLeftZ * -1f);
        _floatPoints[3] =
            new Vector3(0f, 0f, shipData.shipData[0].floatPointsFront * -1f);
        _floatPoints[4] = new Vector3(shipData.shipData[0].floatPointsLeftX * -1f, 0f,
            shipData.shipData[0].floatPointsLeftZ);
        _floatPoints[5] = new Vector3(shipData.shipData[0].floatPointsLeftX * -1f, 0f,
            shipData.shipData[0].floatPointsLeftZ * -1f);
    }

    public void FixedUpdate()
    {
        if (!_init)
        {
            return;
        }

        if (SHIP__NOT_FLOATING)
        {
            if (!_rigi.isKinematic)
            {
                _rigi.isKinematic = true;
            }

            // A kinematic body ignores forces, so the starting position and a level rotation are
            // written directly on every step.
            this.transform.root.position = _originalPos;
            this.transform.eulerAngles = Vector3.zero;
            return;
        }
        else if(_rigi.isKinematic)
        {
            _rigi.isKinematic = false;
        }

        for (int i = 0; i < _floatPoints.Length; i++)
        {
            _worldPos = base.transform.root.TransformPoint(_floatPoints[i]);
            _seaHeight = OceanControlSystem.GetSeaHeight(_worldPos);
            float num = _seaHeight - _worldPos.y;
            num = Mathf.Max(_seaHeight - _worldPos.y, 0f);
            num = Mathf.Min(num, 1f);
            // Each point gets one sixth of _floatPower times the weight of gravity, scaled by a
            // depth factor clamped to 0..2. For mass 1000 and gravity -9.81, a point exactly at
            // sea height has factor 1 and gets about 1635 upward, so all six at sea level together
            // carry the full weight of 9810. A point a metre or more above the water gets nothing.
            _rigi.AddForceAtPosition(
                Vector3.up * _floatPower / 6f *
                Mathf.Min(Mathf.Max(_seaHeight + 1f - _worldPos.y, 0f), 2f) *
                Physics.gravity.y * -1f, _worldPos);
        }

        // Damping is done in local axes. Each axis keeps (50 - waterDrag)/50 of its spin per
        // physics step, so a waterDrag of 5 keeps 90 percent. Values above 50 would reverse the
        // spin.
        Vector3 vector3 = base.transform.InverseTransformDirection(_rigi.angularVelocity);
        vector3 = new Vector3(vector3.x * ((50f - shipData.shipData[0].waterDrag.x) / 50f),
            vector3.y * ((50f - shipData.shipData[0].waterDrag.y) / 50f),
            vector3.z * ((50f - shipData.shipData[0].waterDrag.z) / 50f));
        _rigi.angularVelocity = base.transform.TransformDirection(vector3);
        _rigi.velocity = new Vector3(_rigi.velocity.x,
            _rigi.velocity.y * ((50f - shipData.shipData[0].heightDrag) / 50f), _rigi.velocity.z);
        // Only vertical motion and roll/pitch are left free: x/z go back to the starting point and
        // yaw is forced to zero after the forces are applied.
        _rigi.position = new Vector3(_originalPos.x, _rigi.position.y, _originalPos.z);
        base.transform.eulerAngles = new Vector3(base.transform.eulerAngles.x, 0f, base.transform.eulerAngles.z);
    }

    public static void SetShipFloatingInMenuScene(bool isFloating)
    {
        SHIP__NOT_FLOATING = isFloating;
    }
}
