/*
 * Toggles a panel between an open and a closed anchored position on each click. Update slides
 * MoveObject there at a constant speed, the click can swap a sprite and scale, and the state can
 * be saved in PlayerPrefs under the player id plus SaveString. Awake works out the slide velocity
 * and loads any saved state. OnEnable snaps straight to the position for the current state without
 * animating.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectClicker : MonoBehaviour {

	public Image SelfPic;
	public GameObject Clicker;
	public RectTransform MoveObject;
	public ClickerStatus NowStatus;
	public float MoveTime = 1.0f;
	public Vector2 OpenPos;
	public Vector2 ClosePos;

	public bool NeedSave = false;
	public string SaveString = "";

	public bool NeedChangePic = false;
	public Sprite OpenSprite;
	public Vector3 OpenSpriteScale;
	public Sprite CloseSprite;
	public Vector3 CloseSpriteScale;

	private Vector2 _toOpenMoveDelta;
	/// <summary>
	/// While true, Update steps MoveObject toward the position for NowStatus.
	/// </summary>
	private bool _moving = false;

	private void AddDelegate()
	{
		UGUIListener.Get( gameObject ).onClick = _onSwitch;
	}

	private void RemoveDelegate()
	{
		UGUIListener.Get( gameObject ).onClick = null;
	}

	private void _onSwitch( GameObject ob )
	{
		if( NowStatus == ClickerStatus.Open )
		{
			NowStatus = ClickerStatus.Close;
			
		}else
		{
			NowStatus = ClickerStatus.Open;
		}

		// The slide starts from wherever MoveObject currently is, so clicking during a slide
		// reverses it from that point.
		_moving = true;

		if( NeedChangePic == true )
		{
			RectTransform rect = SelfPic.transform as RectTransform;
			if( NowStatus == ClickerStatus.Open )
			{
				SelfPic.sprite = OpenSprite;
				rect.localScale = OpenSpriteScale;
			}
			else if( NowStatus == ClickerStatus.Close )
			{
				SelfPic.sprite = CloseSprite;
				rect.localScale = CloseSpriteScale;
			}
		}
		
		if( NeedSave == true )
		{
			// The state is stored as an int, with 0 for Open and 1 for Close.
			PlayerPrefs.SetInt( Wars_Values.p_data.id + SaveString, (int)NowStatus );
		}

	}

	void Awake()
	{
		AddDelegate();
		// Velocity per second from the closed to the open position, which closing uses negated.
		// For example, Open (0,100), Close (0,-100) and MoveTime 0.5 give (0,400) per second.
		_toOpenMoveDelta = ( OpenPos - ClosePos ) / MoveTime;

		if( NeedSave == true )
		{
			// GetInt returns 0 when the key is missing, and 0 is Open.
			NowStatus = (ClickerStatus)PlayerPrefs.GetInt( Wars_Values.p_data.id + SaveString );
		}
	}



	void OnEnable()
	{
		// Enabling cancels any slide in progress and places the panel at the resting position for
		// its state.
		_moving = false;

		if( NowStatus == ClickerStatus.Open )
		{
			MoveObject.anchoredPosition = OpenPos;
		}
		else if( NowStatus == ClickerStatus.Close )
		{
			MoveObject.anchoredPosition = ClosePos;
		}

		if( NeedChangePic == true )
		{
			RectTransform rect = SelfPic.transform as RectTransform;
			if( NowStatus == ClickerStatus.Open )
			{
				SelfPic.sprite = OpenSprite;
				rect.localScale = OpenSpriteScale;
			}
			else if( NowStatus == ClickerStatus.Close )
			{
				SelfPic.sprite = CloseSprite;
				rect.localScale = CloseSpriteScale;
			}
		}
	}

	void Update()
	{
		if( _moving == true )
		{
			if( NowStatus == ClickerStatus.Open )
			{
				// Keeps stepping while the squared remaining distance minus deltaTime times the
				// squared speed is above 0.01; otherwise it snaps and stops. With 10 units left,
				// speed 400 and deltaTime 0.02, that is 100 - 3200, so it snaps.
				if( Vector2.SqrMagnitude( OpenPos - MoveObject.anchoredPosition ) - Time.deltaTime * Vector2.SqrMagnitude( _toOpenMoveDelta ) > Mathf.Sqrt( 0.0001f ) )
				{
					MoveObject.anchoredPosition += Time.deltaTime * _toOpenMoveDelta;
				}else
				{
					MoveObject.anchoredPosition = OpenPos;
					_moving = false;
				}
			}
			else if( NowStatus == ClickerStatus.Close )
			{
				if( Vector2.SqrMagnitude( ClosePos - MoveObject.anchoredPosition ) - Time.deltaTime * Vector2.SqrMagnitude( _toOpenMoveDelta ) > Mathf.Sqrt( 0.0001f ) )
				{
					MoveObject.anchoredPosition += Time.deltaTime * _toOpenMoveDelta * -1.0f;
				}else
				{
					MoveObject.anchoredPosition = ClosePos;
					_moving = false;

				}

			}
			
		}
		

	}

	private void OnDestroy()
	{

		RemoveDelegate();
	}

	public enum ClickerStatus
	{
		/// <summary>
		/// Open is pinned to 0, which makes it the state loaded when nothing has been saved.
		/// </summary>
		Open=0,
		Close,
	}

}
