/*
 * Keeps minimap icons in step with objects in the world on a repeating timer. Each object's world
 * x and z are scaled into the map image's local space, and its heading becomes the icon's
 * rotation. Init registers an alarm clock with TimeSystem. Each time the clock fires,
 * _updatePosCallback prunes null entries, moves and rotates the icons, and then registers the same
 * clock again, so updates repeat every UpdateInterval. SetMapSize has to run before the positions
 * mean anything, because _rate stays zero until then. OnDestroy removes a clock that is still
 * registered, and _removeClockCallBack clears the id when TimeSystem removes it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MiniMapPanel : BaseUIClass {

	#region private defines
	/// <summary>
	/// Pairs a tracked world object with the icon clone that stands for it on the map.
	/// </summary>
	private class MapObjectData
	{
		public GameObject		OnMapObject;
		public GameObject		IconObject;
	}
	#endregion private defines

	#region public variables
	/// <summary>
	/// Seconds between icon updates. It is copied into the alarm clock on every registration, so a
	/// change takes effect from the next registration.
	/// </summary>
	public float UpdateInterval = 1;
	#endregion public variables

	#region private variables
	/// <summary>
	/// -1 means no clock is registered; OnDestroy only asks TimeSystem to remove the clock when
	/// this is 0 or more.
	/// </summary>
	private int _clockID = -1;

	[SerializeField]
	private RawImage _mapImage;
	[SerializeField]
	private GameObject _playerIcon;
	[SerializeField]
	private GameObject _visibleAreaIcon;
	[SerializeField]
	private GameObject _friendIconProtoType;
	[SerializeField]
	private GameObject _enemyIconProtoType;

	/// <summary>
	/// One clock object is reused for every registration and passed to TimeSystem by ref.
	/// </summary>
	private TimeSystem.AlarmClock	_alarmClock = new TimeSystem.AlarmClock();

	private List< MapObjectData > _enemysList = new List<MapObjectData>();
	private List< MapObjectData > _friendsList = new List<MapObjectData>();
	private List< MapObjectData > _visibleAreaList = new List<MapObjectData>();

	private Vector2 _realMapSize;
	/// <summary>
	/// Map units per world unit, taken from widths only. For example, a 200-wide image over a
	/// 1000-wide map gives 0.2, so world x 500 lands at icon x 100. It is zero until SetMapSize is
	/// called.
	/// </summary>
	private float _rate;

	/// <summary>
	/// The player icon is moved and rotated only while this is non-null.
	/// </summary>
	private Wars_ShipLocalValue _playerShip;
	#endregion

	#region public functions
	public override void SetVisible(bool isVisible)
	{

	}

	public void Init()
	{
		// The callbacks are set before AddAlarmClock, so the very first firing already reaches
		// _updatePosCallback.
		_alarmClock.CountSeconds = UpdateInterval;
		_alarmClock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
		_alarmClock.TimeUpCallback = _updatePosCallback;
		_alarmClock.RemoveAlarmCallback = _removeClockCallBack;
		_clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock( ref _alarmClock );
	}

	public void SetMapSize( Vector2 size )
	{
		_realMapSize = size;
		// Only the x sizes are used, so the vertical axis of the map shares the horizontal scale.
		_rate = _mapImage.rectTransform.rect.size.x / _realMapSize.x ;

	}

	public void AddVisibleArea( ref GameObject obj )
	{
		MapObjectData md = new MapObjectData();
		md.OnMapObject = obj;

		// md was just created, so IconObject is null here and a fresh clone is always made.
		if( md.IconObject == null )
		{
			md.IconObject = GameObject.Instantiate( _visibleAreaIcon );
			md.IconObject.SetActive(true);
			// SetParent keeps the world transform by default, which can change the local scale, so
			// the prototype's local scale is copied back afterwards.
			md.IconObject.transform.SetParent( _visibleAreaIcon.transform.parent );
			md.IconObject.transform.localScale = _visibleAreaIcon.transform.localScale;
		}
		_visibleAreaList.Add( md );


	}

	public void AddShips( ref Wars_ShipLocalValue ship )
	{

	}
	#endregion

	#region private functions
	private void _setMap( string fileName )
	{
		// The map texture is loaded through the Ship icon type; if nothing loads, the current
		// texture stays.
		Texture t = GamePlayUtility.LoadIcon( GamePlayUtility.LoadIconType.Ship, fileName ) as Texture;
		if( t != null )
		{
			_mapImage.texture = t;
		}
	}

	private void _addDelegate()
	{

	}

	private void _removeDelegate()
	{

	}
	#endregion

	private void _updatePosCallback( double timeLeft, object extraArg )
	{
		// 清除已失效的对象
		for( int i = _friendsList.Count - 1; i >=0 ; i-- )
		{
			if( _friendsList[i] == null )
			{
				_friendsList.RemoveAt( i );
			}
		}

		for( int i = _enemysList.Count - 1; i >=0 ; i-- )
		{
			if( _enemysList[i] == null )
			{
				_enemysList.RemoveAt( i );
			}
		}

		for( int i = _visibleAreaList.Count - 1; i >=0 ; i-- )
		{
			if( _visibleAreaList[i] == null )
			{
				_visibleAreaList.RemoveAt( i );
			}
		}



		Vector3 t;
		if( _playerShip != null )
		{
			// Top-down projection: world x becomes icon x and world z becomes icon y. With rate
			// 0.2, a position of (50, 3, -20) gives (10, -4, 0) in the parent's local space.
			t = new Vector3( _playerShip.gameObject.transform.position.x, _playerShip.gameObject.transform.position.z );

			t *= _rate;
			_playerIcon.transform.localPosition = t;

			t.x = 0;
			t.y = 0;
			// Yaw grows clockwise when seen from above, while UI z rotation grows
			// counter-clockwise, so the yaw is negated. A heading of 90 becomes -90, which turns
			// the icon clockwise on screen.
			t.z = _playerShip.gameObject.transform.eulerAngles.y * -1.0f;
			_playerIcon.transform.eulerAngles = t;
		}


		for( int i = 0 ; i < _friendsList.Count ; i++ )
		{
			// Friend icons use the same projection and rotation as the player icon.
			t = new Vector3( _friendsList[i].OnMapObject.transform.position.x, _friendsList[i].OnMapObject.transform.position.z );
			t *= _rate;

			_friendsList[i].IconObject.transform.localPosition = t;
	
			t.x = 0;
			t.y = 0;
			t.z = _friendsList[i].OnMapObject.transform.eulerAngles.y * -1.0f;
			_friendsList[i].IconObject.transform.eulerAngles = t;

		}

		for( int i = 0 ; i < _enemysList.Count ; i++ )
		{
			t = new Vector3( _enemysList[i].OnMapObject.transform.position.x, _enemysList[i].OnMapObject.transform.position.z );
			t *= _rate;

			_enemysList[i].IconObject.transform.localPosition = t;

			t.x = 0;
			t.y = 0;
			t.z = _enemysList[i].OnMapObject.transform.eulerAngles.y * -1.0f;
			_enemysList[i].IconObject.transform.eulerAngles = t;
		}
		

		// Registers the clock again for the next interval and stores the new id in _clockID, which
		// keeps the update loop going.
		_alarmClock.CountSeconds = UpdateInterval;
		_alarmClock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
		_alarmClock.TimeUpCallback = _updatePosCallback;
		_alarmClock.RemoveAlarmCallback = _removeClockCallBack;
		_clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock( ref _alarmClock );
	}

	private void _removeClockCallBack( int id )
	{
		// TimeSystem calls this when the clock is removed. Clearing the id stops OnDestroy from
		// removing a clock that no longer exists.
		_clockID = -1;
	}

	private void OnDestroy()
	{
		// The Instance check skips removal when no TimeSystem is available at destroy time.
		if( _clockID >= 0 && MonoSingleton<TimeSystem>.Instance != null )
		{
			MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock( _clockID );
			_clockID = -1;
		}
	}

}
