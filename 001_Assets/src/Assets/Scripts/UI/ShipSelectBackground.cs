/*
 * Slides a panel up and down between ClosePos and OpenPos by dragging or by clicking a trigger,
 * then eases it to the end it was heading for. During a drag the panel follows the vertical motion
 * once the accumulated movement passes MoveBuffer, clamped to that range, and the drag direction
 * picks the target. After the drag ends, Update moves toward the target by at most AutoMoveSpeed
 * per frame and on arrival swaps which of the open and close buttons is shown. Every move is
 * mirrored to the SMSPanelForMenu panel when it exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShipSelectBackground : MonoBehaviour {
	public GameObject TargetObject;
	public GameObject TriggerObject;
	public GameObject TriggerObject2;
	public GameObject TriggerObject3;
	public GameObject CloseBtn;
	public GameObject OpenBtn;
	public GameObject OpenFilterBtn;

	public Vector2 OpenPos = Vector2.zero;
	/// <summary>
	/// The y values bound the slide: ClosePos.y is the lower limit and OpenPos.y the upper one.
	/// </summary>
	public Vector2 ClosePos = new Vector2( 0.0f, -178.0f );
	public float DragSpeed = 1.5f;
	public float AutoMoveSpeed = 10.0f;
	/// <summary>
	/// Amount of scaled drag movement swallowed at the start of each drag, so small touches don't
	/// move the panel.
	/// </summary>
	public float MoveBuffer = 20.0f;

	private Vector2 _tmpVector2 = default(Vector2);
	private Vector2 _deltaPos = default(Vector2);
	/// <summary>
	/// Starts at zero, so until a drag or a click sets it, Update moves the panel toward the
	/// origin.
	/// </summary>
	private Vector2 _targetPos = Vector2.zero;
	/// <summary>
	/// Starts true, so Update settles the panel at _targetPos and sets the buttons without any
	/// input.
	/// </summary>
	private bool _isMoving = true;
	private float _totalMove;
	private bool _isStartDrag;

	void Start() {
	
		_addDelegate();
	}

	private void _addDelegate()
	{
		UGUIListener2.Get( TargetObject ).onBeginDrag = _beginDrag;
		UGUIListener2.Get( TargetObject ).onDrag = _draging;
		UGUIListener2.Get( TargetObject ).onEndDrag = _endDrag;

		if( TriggerObject != null )
		{
			UGUIListener2.Get( TriggerObject ).onBeginDrag = _beginDrag;
			UGUIListener2.Get( TriggerObject ).onDrag = _draging;
			UGUIListener2.Get( TriggerObject ).onEndDrag = _endDrag;
		}

		if( TriggerObject2 != null )
		{
			UGUIListener.Get( TriggerObject2 ).onClick = _onClickTrigger2;
		}

		if( TriggerObject3 != null )
		{
			UGUIListener.Get( TriggerObject3 ).onClick = _onClickTrigger2;
		}

		// OpenFilterBtn must be assigned, because this line does not check it for null.
		UGUIListener.Get( OpenFilterBtn ).onClick = _onClickFilter;

	}

	private void _removeDelegate()
	{
		if( TargetObject != null )
		{
			UGUIListener2.Get( TargetObject ).onBeginDrag = null;
			UGUIListener2.Get( TargetObject ).onDrag = null;
			UGUIListener2.Get( TargetObject ).onEndDrag = null;
		}

		if( TriggerObject != null )
		{
			UGUIListener2.Get( TriggerObject ).onBeginDrag = null;
			UGUIListener2.Get( TriggerObject ).onDrag = null;
			UGUIListener2.Get( TriggerObject ).onEndDrag = null;
		}

		if( TriggerObject2 != null )
		{
			UGUIListener.Get( TriggerObject2 ).onClick = null;
		}

		if( TriggerObject3 != null )
		{
			UGUIListener.Get( TriggerObject3 ).onClick = null;
		}

		if( OpenFilterBtn != null )
		{
			UGUIListener.Get( OpenFilterBtn ).onClick = null;
		}

	}

	private void _beginDrag( GameObject ob, PointerEventData eventData )
	{
		_totalMove = 0;
		_isStartDrag = true;
	}

	private void _draging( GameObject ob, PointerEventData eventData )
	{
		_dragUI( eventData.delta );
	}

	private void _endDrag( GameObject ob, PointerEventData eventData )
	{
		_isStartDrag = false;
		_isMoving = true;
	}
	
	private void _onClickTrigger2( GameObject ob  )
	{
		// Clicks are ignored during an automatic slide, so the target cannot flip mid-move.
		if( _isMoving == false )
		{
			RectTransform rect = TargetObject.transform as RectTransform;
			// Any position other than OpenPos, including ClosePos or a spot partway, sends the
			// panel to OpenPos. Unity's Vector2 == tolerates tiny float differences.
			if( rect.anchoredPosition == OpenPos )
			{
				_targetPos = ClosePos;
			}else
			{
				_targetPos = OpenPos;
			}
			_isMoving = true;
		}

	}

	private void _onClickFilter( GameObject ob )
	{
		// Flips the filter panel's visibility based on its current state.
		bool flag = UIManager.ins.GetCompByName<FilterMenu>("ShipFilterPanel").GetVisible();
		UIManager.ins.SetUIVisible<FilterMenu>( "ShipFilterPanel", !( flag ) );
	}

	private void _dragUI( Vector2 deltaPos )
	{
		_deltaPos = deltaPos;
		_deltaPos.x = 0;
		// Only vertical motion counts, scaled by DragSpeed, so a 10-pixel drag with 1.5 moves the
		// panel 15.
		_deltaPos.y = _deltaPos.y * DragSpeed;

		_moveBackgroundUI( _deltaPos.y );
	}

	private void _moveBackgroundUI( float moveValue )
	{
		// Auto-moves from Update also add to this total, which is reset only at drag start. Before
		// the first drag, the opening auto-move steps are swallowed too, until their sum passes
		// MoveBuffer.
		_totalMove += Mathf.Abs( moveValue );
		if( Mathf.Abs( _totalMove ) <= MoveBuffer )
		{
			return;
		}

		RectTransform rect = TargetObject.transform as RectTransform;
		// Moving up targets OpenPos and any overshoot is cut off. With OpenPos.y 0, a panel at -5
		// and a move of +15, the sum is 10, so moveValue becomes 5 and the panel lands on 0.
		if( moveValue > 0.0001f )
		{
			_targetPos = OpenPos;

			if( rect.anchoredPosition.y + moveValue > OpenPos.y )
			{
				moveValue += OpenPos.y - ( rect.anchoredPosition.y + moveValue );
			}
		}
		else if( moveValue < -0.0001f )
		{
			_targetPos  = ClosePos;

			if( rect.anchoredPosition.y + moveValue < ClosePos.y )
			{
				moveValue += ClosePos.y - ( rect.anchoredPosition.y + moveValue );
			}
		}

		_tmpVector2.x = rect.anchoredPosition.x;
		_tmpVector2.y = rect.anchoredPosition.y + moveValue;
		rect.anchoredPosition = _tmpVector2;

		// The clamped amount is passed on, so the SMS panel moves by exactly what this panel
		// moved.
		if( UIManager.ins.GetCompByName<SMSPanel>("SMSPanelForMenu") != null )
		{
			UIManager.ins.GetCompByName<SMSPanel>("SMSPanelForMenu").MoveSMSPanel( moveValue );
		}
	}

	void Update () {

		// Nothing moves while the target object is inactive.
		if( TargetObject.activeSelf == false ) return;
		
		if( _isStartDrag == false && _isMoving == true )
		{
			RectTransform rect = TargetObject.transform as RectTransform;

			// Arrival is judged on y alone. At ClosePos the open button shows, otherwise the close
			// button does.
			if( Mathf.Abs( rect.anchoredPosition.y - _targetPos.y ) <= 0.0001f )
			{
				if( _targetPos == ClosePos )
				{
					CloseBtn.SetActive( false );
					OpenBtn.SetActive( true );
				}else
				{
					CloseBtn.SetActive( true );
					OpenBtn.SetActive( false );
				}

				_isMoving = false;

				return;
			}

			_deltaPos.x = 0;
			// Each step is the smaller of the remaining distance and AutoMoveSpeed, counted per
			// frame rather than per second. From 60 away at speed 10 it takes 6 frames, and the
			// last step lands exactly.
			float val = Mathf.Min( Mathf.Abs( rect.anchoredPosition.y - _targetPos.y ), AutoMoveSpeed );
			if( _targetPos.y > rect.anchoredPosition.y )
			{
				_deltaPos.y = val;
			}else
			{
				_deltaPos.y = val * -1.0f;
			}

			_moveBackgroundUI( _deltaPos.y );

			// Clears the scratch delta after each step.
			_deltaPos = Vector2.zero;
		}
	}

	private void OnDestroy()	{
	
		_removeDelegate();
	}
}
