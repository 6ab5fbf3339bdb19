/*
 * Drives a ship through a cinema sequence: at start it moves the ship to a chosen position and
 * heading, reactivates it and sets its speed, and at end it can hide it. The ship comes from the
 * serialized field or from SetShipComp, which also starts the cinema at once if this object is
 * already active. An assigned SpeedControl gets the same speed at start and on each ProcessCinema
 * call.
 */
using UnityEngine;
public class ShipPlayer : CinemaPlayer
{
    public bool UseThisPos = false;
    public Vector3 StartPos;

    public bool UseThisDirection = false;
    public float RotY;

    public bool UseSpeed;
    public float speed;

    public bool DisableShipAtFilmEnd;

    public SpeedControl speedCtrl;//为了模拟出个船加速的感觉

    [SerializeField]
    private Wars_ShipLocalValue _ship;

    public void SetShipComp(Wars_ShipLocalValue ship)
    {
        // Only the first ship is accepted; a ship already set, including one assigned in the
        // inspector, is kept.
        if (_ship == null)
        {

            //船不是prefab，而是一个场景中已经存在的对象。
            _ship = ship;

            //如果猎取ship对象的时候，本脚本所依附的GAMEOBJECT已经验证出来处于激活状态，可直接调用动画轨迹的开始
            if (gameObject.activeInHierarchy)
            {
                StartCinema();
            }
        }
    }
    public Wars_ShipLocalValue GetShipComp()
    {
        return _ship;
    }

	void Start () {
	}

    void OnEnable()
    {
        ResetCinema();
    }

    // Update is called once per frame
    void Update()
    {
        CheckPlay();
    }

    public override void StartCinema()
    {
        base.StartCinema();
        if (_ship == null)
        {
            return;
        }

        //如果不是自己添加，而是选择附着在一个场景对象上，这里需要特别处理
        if (_ship.gameObject.activeSelf)
        {
            _ship.gameObject.SetActive(false);

        }

        if (UseThisPos)
        {
            // Replaces the inspector StartPos with this object's current position.
            StartPos = transform.position;
        }
        if (UseThisDirection)
        {
            RotY = transform.eulerAngles.y;
        }

        _ship.shipManager.ChangeShipPosition(StartPos, RotY);
        if (!_ship.gameObject.activeSelf)
        {
            _ship.gameObject.SetActive(true);
        }

        //score 需要player == true和owner == true
        if( _ship.gameObject.name == "DD1")
        {
            _ship.isPlayer = true;
            _ship.isOwner = true;
        }


        if (UseSpeed)
        {
            _ship.shipManager.ChangeShipSpeed(speed);
        }
        if (speedCtrl != null)
        {
            speedCtrl.SetTargetSpeed(speed);
        }
    }







    public override void EndCinema()
    {
        if (DisableShipAtFilmEnd)
        { 
            _ship.gameObject.SetActive(false);
        }
        base.EndCinema();
    }

    public override void ProcessCinema()
    {
        // Resent on every call, not only at start.
        if (speedCtrl != null)
        {
            speedCtrl.SetTargetSpeed(speed);
        }
    }

}
