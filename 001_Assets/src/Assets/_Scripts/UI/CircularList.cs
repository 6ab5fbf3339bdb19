/*
 * Lays out a set of UI RectTransforms in a row or column that scrolls without end: an option
 * pushed past one end comes back in at the other, so the set loops like a wheel. Start hooks up
 * drag, click and arrow events, then InitialPosition places the options on evenly spaced slots and
 * records the slot positions and the head and tail wrap bounds. Drags and per-frame Update motion
 * all go through _updateAllOption. That method moves every option, wraps any that crossed a bound,
 * then sets scale, perpendicular offset and sibling order by interpolating between the slots
 * around each option. Update can also ease a target option onto the middle slot and select it;
 * CenterStop drags, the arrows and the page methods choose that target.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.Events;

public class CircularList : MonoBehaviour
{
	/// <summary>
	/// Options in list order. After InitialPosition, neighbours in this list sit one step apart,
	/// and a click on any of them is reported with its index here.
	/// </summary>
	public List<RectTransform> OptionList = new List<RectTransform>();
	/// <summary>
	/// Read only by FromLowerPos ordering, where a larger value places fewer options below
	/// StartAnchorPosition.
	/// </summary>
	public int DisplayNumber;
	public Vector2 StartAnchorPosition;
	/// <summary>
	/// Spacing between adjacent slots along the slide axis. The slot lookup treats slot 0 as the
	/// lowest, so the layout assumes slots ascend from index 0.
	/// </summary>
	public float EachOpptionOffset;
	public bool NeedOffset;
	public bool NeedScale;
	public bool NeedDepth;
	/// <summary>
	/// This list, ScaleList and DepthList are indexed by slot number, so each needs at least
	/// OptionList.Count entries when its Need flag is on.
	/// </summary>
	public List<float> PerpendicularOffsetList;
	public List<float> ScaleList;
	public List<int> DepthList;
	public CircularType SlideType;
	public PositionOrderType PosOrderType;
	public DragMoveType MovingType = DragMoveType.Inertia;

	/// <summary>
	/// Each inertia frame divides the carried delta by this. At 1.05, a delta of 20 takes about 250
	/// frames to fall under 0.0001.
	/// </summary>
	public float InertiaDecelerate = 1.05f;
	public float DragSpeed = 1.5f;
	/// <summary>
	/// Upper limit on the per-frame step while easing the target option onto the centre slot.
	/// </summary>
	public float MoveCenterSpeed = 10.0f;

	public GameObject LowerPosArrow;
	public GameObject HigherPosArrow;

	/// <summary>
	/// Slot positions, lowest first, one per option. The middle entry, (Count-1)/2, is the centre
	/// slot that centring and paging measure against.
	/// </summary>
	List<Vector2> _optionPositionList = new List<Vector2>();
	/// <summary>
	/// Last per-frame movement. It is kept after a drag so Update can carry it on as inertia, and
	/// it is reused as the centring step.
	/// </summary>
	Vector2 _deltaPos = new Vector2();
	/// <summary>
	/// _headPos is one step below the lowest slot and _tailPos is the highest slot. They are
	/// OptionList.Count steps apart, so wrapping by the overshoot keeps the spacing between
	/// options.
	/// </summary>
	Vector2 _headPos;
	Vector2 _tailPos;
	/// <summary>
	/// Scratch vectors shared by several methods. Each use writes every part it reads, so no value
	/// carries over between calls.
	/// </summary>
	Vector2 _tmpVector2 = new Vector2();
	Vector3 _tmpVector3 = new Vector3();
	bool _isStartDrag;
	bool _keepSliding;
	/// <summary>
	/// Set only by _pressButton in CenterStop mode.
	/// </summary>
	int _selectedIndex;
	/// <summary>
	/// Option that Update eases onto the centre slot while this is non-null. It is cleared once the
	/// option arrives and is selected.
	/// </summary>
	RectTransform _nearestObj;
	BeginDragDel _beginDragHandler;
	DragingDel _dragingHandler;
	EndDragDel _endDragHandler;
	ChoseButtonDel _choseButtonHandler;

	public enum CircularType
	{
		Horizontal,
		Vertical,
	}

	public enum PositionOrderType
	{
		FromLowerPos,
		FromCenter,
	}

	public enum DragMoveType
	{
		Normal,
		Inertia,
		CenterStop,
	}

	public delegate void BeginDragDel();
	public delegate void DragingDel();
	public delegate void EndDragDel();
	public delegate void ChoseButtonDel(int index, GameObject ob);

	/// <summary>
	/// Example with 5 options, FromCenter and step s: anchorIndex is 2, options 3 and 4 go to -2s
	/// and -s, and options 0, 1 and 2 go to 0, s and 2s. Head is -3s, tail is 2s, and the slot list
	/// is [-2s,-s,0,s,2s], with option 0 on the centre slot.
	/// </summary>
	public void InitialPosition(){
		switch (SlideType) {
		case CircularType.Horizontal:
			_tmpVector2.x = EachOpptionOffset;
			_tmpVector2.y = 0;
			break;
		case CircularType.Vertical:
			_tmpVector2.x = 0;
			_tmpVector2.y = EachOpptionOffset;
			break;
		}

		// FromLowerPos example: 7 options with DisplayNumber 3 give anchorIndex 2.
		int anchorIndex = 0;
		int nonDisplayCount = 0;
		switch (PosOrderType) {
		case PositionOrderType.FromCenter:
			nonDisplayCount = OptionList.Count - 1;
			anchorIndex = nonDisplayCount / 2;
			break;
		case PositionOrderType.FromLowerPos:
			nonDisplayCount = OptionList.Count - DisplayNumber;
			anchorIndex = nonDisplayCount / 2;
			break;
		}

		_optionPositionList.Clear ();
		// Head value used when anchorIndex is 0 and the loop below does not run.
		_headPos = StartAnchorPosition - (anchorIndex + 1) * _tmpVector2;
		// Counting i down adds slots in ascending order, so the slot list stays sorted lowest
		// first.
		for (int i = anchorIndex; i > 0; i--) {
			OptionList [OptionList.Count - i].anchoredPosition = StartAnchorPosition - i * _tmpVector2;
			if (i == anchorIndex) {
				_headPos = OptionList [OptionList.Count - i].anchoredPosition - _tmpVector2;
			}
			_optionPositionList.Add (OptionList [OptionList.Count - i].anchoredPosition);
		}

		for (int i = 0; i < OptionList.Count - anchorIndex; i++) {
			OptionList [i].anchoredPosition = StartAnchorPosition + i * _tmpVector2;
			if (i == OptionList.Count - anchorIndex - 1) {
				_tailPos = OptionList [i].anchoredPosition;
			}
			_optionPositionList.Add (OptionList [i].anchoredPosition);
		}

		// With a zero delta nothing moves or wraps. Each pass only applies scale, offset and
		// sibling order to the options just placed.
		for (int i = 0; i < OptionList.Count; i++) {
			_updateAllOption (Vector2.zero);
		}

		// Reports option 0 through the chose callback, and in CenterStop also makes it the
		// selected index. Clearing the target afterwards keeps Update from easing anything.
		_pressButton (OptionList [0].gameObject);
		_nearestObj = null;
	}

	/// <summary>
	/// Each Regist method replaces the single stored handler. Passing null turns that callback off,
	/// because every caller checks for null.
	/// </summary>
	public void RegistBeginDragCallback(BeginDragDel func){
		_beginDragHandler = func;
	}

	public void RegistDragingCallback(DragingDel func){
		_dragingHandler = func;
	}

	public void RegistEndDragCallback(EndDragDel func){
		_endDragHandler = func;
	}

	public void RegistChoseButtonCallback(ChoseButtonDel func){
		_choseButtonHandler = func;
	}
		
	public int GetSelectedIndex(){
		return _selectedIndex;
	}

	/// <summary>
	/// Finds the option closest to the centre slot along the axis, with ties keeping the lower
	/// index. It then targets the option before it in list order, wrapping 0 to the last; Update
	/// eases that option to the centre in any MovingType.
	/// </summary>
	public void PreviousPage(){
		int index = -1;
		for (int i = 0; i < OptionList.Count; i++) {
			if (index < 0) {
				index = i;
				continue;
			}

			switch (SlideType) {
			case CircularType.Horizontal:
				index = (Mathf.Abs (_optionPositionList [(_optionPositionList.Count - 1) / 2].x - OptionList [i].anchoredPosition.x)
				< Mathf.Abs (_optionPositionList [(_optionPositionList.Count - 1) / 2].x - OptionList [index].anchoredPosition.x))
					? i : index;
				break;
			case CircularType.Vertical:
				index = (Mathf.Abs (_optionPositionList [(_optionPositionList.Count - 1) / 2].y - OptionList [i].anchoredPosition.y)
				< Mathf.Abs (_optionPositionList [(_optionPositionList.Count - 1) / 2].y - OptionList [index].anchoredPosition.y))
					? i : index;
				break;
			}
		}

		_nearestObj = OptionList [(index - 1 + OptionList.Count) % OptionList.Count];
	}

	/// <summary>
	/// Same search as PreviousPage, but it targets the next option in list order and wraps the last
	/// one to 0.
	/// </summary>
	public void NextPage(){
		int index = -1;
		for (int i = 0; i < OptionList.Count; i++) {
			if (index < 0) {
				index = i;
				continue;
			}

			switch (SlideType) {
			case CircularType.Horizontal:
				index = (Mathf.Abs (_optionPositionList[(_optionPositionList.Count - 1) / 2].x - OptionList[i].anchoredPosition.x) 
					< Mathf.Abs (_optionPositionList[(_optionPositionList.Count - 1) / 2].x - OptionList[index].anchoredPosition.x))
					? i : index;
				break;
			case CircularType.Vertical:
				index = (Mathf.Abs (_optionPositionList[(_optionPositionList.Count - 1) / 2].y - OptionList[i].anchoredPosition.y) 
					< Mathf.Abs (_optionPositionList[(_optionPositionList.Count - 1) / 2].y - OptionList[index].anchoredPosition.y))
					? i : index;
				break;
			}
        }

		_nearestObj = OptionList [(index + 1) % OptionList.Count];
    }

	/// <summary>
	/// Drag events come from this object and clicks from each option and arrow. Each assignment
	/// replaces any handler already set on that listener.
	/// </summary>
	void _addDelegate(){
		UGUIListener2.Get (gameObject).onBeginDrag = _beginDrag;
		UGUIListener2.Get (gameObject).onDrag = _draging;
		UGUIListener2.Get (gameObject).onEndDrag = _endDrag;

		for (int i = 0; i < OptionList.Count; i++) {
			UGUIListener.Get (OptionList [i].gameObject).onClick = _pressButton;
		}

		if (LowerPosArrow != null) {
			UGUIListener.Get (LowerPosArrow).onClick = _pressArrow;
		}

		if (HigherPosArrow != null) {
			UGUIListener.Get (HigherPosArrow).onClick = _pressArrow;
		}
	}

	/// <summary>
	/// Clears every handler that _addDelegate set.
	/// </summary>
	void _removeDelegate(){
		if (gameObject == null) {
			return;
		}

		if (UGUIListener2.Get (gameObject) != null) {
			UGUIListener2.Get (gameObject).onBeginDrag = null;
			UGUIListener2.Get (gameObject).onDrag = null;
			UGUIListener2.Get (gameObject).onEndDrag = null;
		}

		for (int i = 0; i < OptionList.Count; i++) {
			if (UGUIListener.Get (OptionList [i].gameObject) != null) {
				UGUIListener.Get (OptionList [i].gameObject).onClick = null;
			}
		}
		if (LowerPosArrow != null) {
			UGUIListener.Get (LowerPosArrow).onClick = null;
		}

		if (HigherPosArrow != null) {
			UGUIListener.Get (HigherPosArrow).onClick = null;
		}
	}

	void _beginDrag(GameObject ob, PointerEventData eventData){
		_isStartDrag = true;

		if (_beginDragHandler != null) {
			_beginDragHandler ();
		}
	}

	void _draging(GameObject ob, PointerEventData eventData){
		_dragUI (eventData.delta);

		if (_dragingHandler != null) {
			_dragingHandler ();
		}
	}

	/// <summary>
	/// In CenterStop the option nearest the centre slot becomes the target. An existing target,
	/// such as one set by an arrow, seeds the comparison, so it stays unless another option is
	/// strictly closer.
	/// </summary>
	void _endDrag(GameObject ob, PointerEventData eventData){
		_isStartDrag = false;

		switch (MovingType) {
		case DragMoveType.CenterStop:
			for (int i = 0; i < OptionList.Count; i++) {
				if (_nearestObj == null) {
					_nearestObj = OptionList [i];
					continue;
				}

				switch (SlideType) {
				case CircularType.Horizontal:
					_nearestObj = (Mathf.Abs (_optionPositionList [(_optionPositionList.Count - 1) / 2].x - OptionList [i].anchoredPosition.x)
						< Mathf.Abs (_optionPositionList [(_optionPositionList.Count - 1) / 2].x - _nearestObj.anchoredPosition.x))
						? OptionList [i] : _nearestObj;
					break;
				case CircularType.Vertical:
					_nearestObj = (Mathf.Abs (_optionPositionList [(_optionPositionList.Count - 1) / 2].y - OptionList [i].anchoredPosition.y) 
						< Mathf.Abs (_optionPositionList [(_optionPositionList.Count - 1) / 2].y - _nearestObj.anchoredPosition.y))
						? OptionList [i] : _nearestObj;
					break;
				}
			}
			break;
		}

		if (_endDragHandler != null) {
			_endDragHandler ();
		}
	}

	/// <summary>
	/// Scales the pointer delta along the slide axis and drops the other component. In Inertia mode
	/// this stored delta is what Update keeps applying after release.
	/// </summary>
	void _dragUI(Vector2 deltaPos){
		_deltaPos = deltaPos;

		switch (SlideType) {
		case CircularType.Horizontal:
			_deltaPos.x = _deltaPos.x * DragSpeed;
			_deltaPos.y = 0;
			break;
		case CircularType.Vertical:
			_deltaPos.x = 0;
			_deltaPos.y = _deltaPos.y * DragSpeed;
			break;
		}

		_updateAllOption (_deltaPos);

		switch (MovingType) {
		case DragMoveType.Inertia:
			_keepSliding = true;
			break;
		}
	}

	/// <summary>
	/// Normal and Inertia only report the click, while CenterStop also records it as the selected
	/// index. Objects that are not in OptionList are ignored.
	/// </summary>
	void _pressButton(GameObject ob){
		switch (MovingType) {
		case DragMoveType.Normal:
		case DragMoveType.Inertia:
			for (int i = 0; i < OptionList.Count; i++) {
				if (ob == OptionList [i].gameObject) {
					if (_choseButtonHandler != null) {
						_choseButtonHandler (i, ob);
					}
					return;
				}
			}
			break;
		case DragMoveType.CenterStop:
			for (int i = 0; i < OptionList.Count; i++) {
				if (ob == OptionList [i].gameObject) {
					_selectedIndex = i;
					if (_choseButtonHandler != null) {
						_choseButtonHandler (i, ob);
					}
					break;
				}
			}
			break;
		}
	}

	/// <summary>
	/// The higher arrow targets the next option and the lower arrow the previous one.
	/// </summary>
	void _pressArrow(GameObject ob){
		if (ob == HigherPosArrow) {
			NextPage ();
		} else if (ob == LowerPosArrow) {
			PreviousPage ();
		}
	}

	// Use this for initialization
	void Start () {
		// InitialPosition fills the slot list and wrap bounds that every later move reads.
		_addDelegate ();
		InitialPosition ();
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing here runs during a drag, because the drag moves the options directly.
		if (_isStartDrag == false) {
			if (_keepSliding) {
				switch (SlideType) {
				case CircularType.Horizontal:
					// Inertia ends once the carried delta is 0.0001 or less. Returning here skips
					// centring for that frame.
					if (Math.Abs (_deltaPos.x) <= 0.0001f) {
						_keepSliding = false;
						return;
					}
					break;
				case CircularType.Vertical:
					if (Math.Abs (_deltaPos.y) <= 0.0001f) {
						_keepSliding = false;
						return;
					}
					break;
				}

				_updateAllOption (_deltaPos);
				_deltaPos = _deltaPos / InertiaDecelerate;
			}

			// Any target is eased toward the centre slot, even in the same frame as an inertia
			// step.
			if (_nearestObj != null) {
				switch (SlideType) {
				case CircularType.Horizontal:
					if (Math.Abs (_optionPositionList [(_optionPositionList.Count - 1) / 2].x - _nearestObj.anchoredPosition.x) <= 0.0001f) {
						_pressButton (_nearestObj.gameObject);
						_nearestObj = null;
						return;
                    }
                    break;
                case CircularType.Vertical:
					if (Math.Abs (_optionPositionList [(_optionPositionList.Count - 1) / 2].y - _nearestObj.anchoredPosition.y) <= 0.0001f) {
						_pressButton (_nearestObj.gameObject);
						_nearestObj = null;
						return;
                    }
                    break;
				}

				// Example: 25 units from the centre with MoveCenterSpeed 10 gives steps of 10, 10
				// and 5. On the next frame the option sits on the slot and is selected.
				float speed = 0;
				switch (SlideType) {
				case CircularType.Horizontal:
					speed = Mathf.Min (Mathf.Abs (_nearestObj.anchoredPosition.x - _optionPositionList [(_optionPositionList.Count - 1) / 2].x), MoveCenterSpeed);
					if (_optionPositionList [(_optionPositionList.Count - 1) / 2].x > _nearestObj.anchoredPosition.x) {
						_deltaPos.x = speed;
					} else {
						_deltaPos.x = speed * -1.0f;
					}
					_deltaPos.y = 0;
					break;
				case CircularType.Vertical:
					// In vertical mode a new step is computed only when no y delta is left.
					// Otherwise the leftover delta is applied this frame.
					if (Math.Abs (_deltaPos.y) <= 0.0001f) {
						_deltaPos.x = 0.0f;
						speed = Mathf.Min (Mathf.Abs (_nearestObj.anchoredPosition.y - _optionPositionList [(_optionPositionList.Count - 1) / 2].y), MoveCenterSpeed);
						if (_optionPositionList [(_optionPositionList.Count - 1) / 2].y > _nearestObj.anchoredPosition.y) {
							_deltaPos.y = speed;
						} else {
							_deltaPos.y = speed * -1.0f;
						}
					}
					break;
				}
				_updateAllOption (_deltaPos);
				// Zeroing also ends inertia, since the next frame's inertia check finds no delta.
				_deltaPos = Vector2.zero;
			}
		}
	}

	/// <summary>
	/// Three passes in this order: wrapping sees every option's new position, and scale, offset and
	/// depth are computed after wrapping, so a wrapped option takes its new place's look.
	/// </summary>
	void _updateAllOption(Vector2 deltaPosition){
		for (int i = 0; i < OptionList.Count; i++) {
			
			// Update movement
			_updateMovePosition (i, deltaPosition);
		}

		// Change options's place if it is necessary. The order of places starts from the lowest to the highest.
		for (int i = 0; i < OptionList.Count; i++) {
			_changeOptionOrder (i, deltaPosition);
		}

		for (int i = 0; i < OptionList.Count; i++) {
			// Update scale
			_updateScalePerpendicularAndDepth (i);
		}
    }

	void _updateMovePosition(int index, Vector2 deltaPosition){
		OptionList [index].anchoredPosition = OptionList [index].anchoredPosition + deltaPosition;
    }

	/// <summary>
	/// Only the edge the motion heads toward is checked, and a zero delta never wraps. Example with
	/// head -3s and tail 2s: an option at 2s+4 moving up goes to -3s+4.
	/// </summary>
	void _changeOptionOrder(int optionIndex, Vector2 deltaPos){
		switch (SlideType) {
		case CircularType.Horizontal:
			if (deltaPos.x > 0) {
				if (OptionList [optionIndex].anchoredPosition.x > _tailPos.x) {
					_tmpVector2.x = _headPos.x + (OptionList [optionIndex].anchoredPosition.x - _tailPos.x);
					_tmpVector2.y = _headPos.y;
					OptionList [optionIndex].anchoredPosition = _tmpVector2;
				}
			} else if (deltaPos.x < 0) {
				if (OptionList [optionIndex].anchoredPosition.x < _headPos.x) {
					_tmpVector2.x = _tailPos.x + (OptionList [optionIndex].anchoredPosition.x - _headPos.x);
					_tmpVector2.y = _tailPos.y;
					OptionList [optionIndex].anchoredPosition = _tmpVector2;
				}
			}
			break;
		case CircularType.Vertical:
			if (deltaPos.y > 0) {
				if (OptionList [optionIndex].anchoredPosition.y > _tailPos.y) {
					_tmpVector2.x = _headPos.x;
					_tmpVector2.y = _headPos.y + (OptionList [optionIndex].anchoredPosition.y - _tailPos.y);
					OptionList [optionIndex].anchoredPosition = _tmpVector2;
				}
			} else if (deltaPos.y < 0) {
				if (OptionList [optionIndex].anchoredPosition.y < _headPos.y) {
					_tmpVector2.x = _tailPos.x;
					_tmpVector2.y = _tailPos.y + (OptionList [optionIndex].anchoredPosition.y - _headPos.y);
					OptionList [optionIndex].anchoredPosition = _tmpVector2;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Finds the pair of slots around the option along the axis and interpolates between them.
	/// Outside the slot range it clamps to the end slot.
	/// </summary>
	void _updateScalePerpendicularAndDepth(int index){
		if (NeedScale == false && NeedOffset == false && NeedDepth == false) {
			return;
		}

		int positionLower = -1;
		int positionUpper = -1;
		switch (SlideType) {
		case CircularType.Horizontal:
			if (OptionList [index].anchoredPosition.x < _optionPositionList [0].x || OptionList [index].anchoredPosition.x > _optionPositionList [_optionPositionList.Count - 1].x) {
				if (OptionList [index].anchoredPosition.x < _optionPositionList [0].x) {
					positionLower = positionUpper = 0;
				} else {
					positionLower = positionUpper = _optionPositionList.Count - 1;
				}
			} else {
				// There is no break, so on an exact slot the later pair wins. A position equal to
				// slot 2 ends with the pair 2 and 3.
				for (int i = 0; i < _optionPositionList.Count - 1; i++) {
					if (OptionList [index].anchoredPosition.x >= _optionPositionList [i].x) {
						if (OptionList [index].anchoredPosition.x <= _optionPositionList [i + 1].x) {
							positionLower = i;
							positionUpper = i + 1;
						}
					}
				}
			}

			if (positionLower < 0 || positionUpper < 0) {
				return;
			}

			// Clamped case: the option takes the end slot's scale and the slot's own perpendicular
			// coordinate, with no PerpendicularOffsetList entry. It is also moved to sibling index
			// 0, which draws it behind its siblings.
			if (positionLower == positionUpper) {
				if (NeedScale) {
					_tmpVector3.x = ScaleList [positionLower];
					_tmpVector3.y = _tmpVector3.x;
					_tmpVector3.z = 1.0f;
					OptionList [index].localScale = _tmpVector3;
				}

				if (NeedOffset) {
					_tmpVector2.x = OptionList [index].anchoredPosition.x;
					_tmpVector2.y = _optionPositionList [positionLower].y;
					OptionList [index].anchoredPosition = _tmpVector2;
				}

				if (NeedDepth) {
					OptionList [index].transform.SetSiblingIndex (0);
				}
			} else {
				// Count the scale and add to positionLower of _optionPositionList.
				if (NeedScale) {
					// Linear interpolation example: slots at x 0 and 100 with scales 1.0 and 0.6,
					// and an option at 25, give a fraction of 0.25, so the scale is 1.0 - 0.1 =
					// 0.9.
					_tmpVector3.x = (OptionList [index].anchoredPosition.x - _optionPositionList [positionLower].x)
					/ (_optionPositionList [positionUpper].x - _optionPositionList [positionLower].x)
					* (ScaleList [positionUpper] - ScaleList [positionLower])
					+ ScaleList [positionLower];
					_tmpVector3.y = _tmpVector3.x;
					_tmpVector3.z = 1.0f;
					OptionList [index].transform.localScale = _tmpVector3;
				}

				if (NeedOffset) {
					_tmpVector2.x = OptionList [index].anchoredPosition.x;
					// The perpendicular coordinate is the lower slot's coordinate plus an offset
					// interpolated between the two slots' PerpendicularOffsetList entries.
					_tmpVector2.y = (OptionList [index].anchoredPosition.x - _optionPositionList [positionLower].x)
					/ (_optionPositionList [positionUpper].x - _optionPositionList [positionLower].x)
					* (PerpendicularOffsetList [positionUpper] - PerpendicularOffsetList [positionLower])
					+ (_optionPositionList [positionLower].y + PerpendicularOffsetList [positionLower]);
					OptionList [index].anchoredPosition = _tmpVector2;
				}

				if (NeedDepth) {
					// Uses the depth of the closer slot, with ties going to the upper slot. Values
					// of Count-1 or more become Count.
					int depth = (OptionList [index].anchoredPosition.x - _optionPositionList [positionLower].x) < (_optionPositionList [positionUpper].x - OptionList [index].anchoredPosition.x)
						? DepthList [positionLower] : DepthList [positionUpper];
					depth = (depth < OptionList.Count - 1) ? depth : OptionList.Count;

					// Calls SetSiblingIndex only when the index differs.
					if (OptionList [index].transform.GetSiblingIndex () != depth) {
						OptionList [index].transform.SetSiblingIndex (depth);
					}
				}
			}
			break;
		// Mirrors the horizontal case with x and y swapped.
		case CircularType.Vertical:
			if (OptionList [index].anchoredPosition.y < _optionPositionList [0].y || OptionList [index].anchoredPosition.y > _optionPositionList [_optionPositionList.Count - 1].y) {
				if (OptionList [index].anchoredPosition.y < _optionPositionList [0].y) {
					positionLower = positionUpper = 0;
				} else {
					positionLower = positionUpper = _optionPositionList.Count - 1;
				}
					
			} else {
				for (int i = 0; i < _optionPositionList.Count - 1; i++) {
					if (OptionList [index].anchoredPosition.y >= _optionPositionList [i].y) {
						if (OptionList [index].anchoredPosition.y <= _optionPositionList [i + 1].y) {
							positionLower = i;
							positionUpper = i + 1;
						}
					}
				}
			}

			if (positionLower < 0 || positionUpper < 0) {
				return;
			}

			if (positionLower == positionUpper) {
				if (NeedScale) {
					_tmpVector3.x = ScaleList [positionLower];
					_tmpVector3.y = _tmpVector3.x;
					_tmpVector3.z = 1.0f;
					OptionList [index].transform.localScale = _tmpVector3;
				}

				if (NeedOffset) {
					_tmpVector2.x = _optionPositionList [positionLower].x;
					_tmpVector2.y = OptionList [index].anchoredPosition.y;
					OptionList [index].anchoredPosition = _tmpVector2;
				}

				if (NeedDepth) {
					OptionList [index].transform.SetSiblingIndex (0);
				}
			} else {
				// Count the scale and add to positionLower of _optionPositionList.
				if (NeedScale) {
					_tmpVector3.x = (OptionList [index].anchoredPosition.y - _optionPositionList [positionLower].y)
					/ (_optionPositionList [positionUpper].y - _optionPositionList [positionLower].y)
					* (ScaleList [positionUpper] - ScaleList [positionLower])
					+ ScaleList [positionLower];
					_tmpVector3.y = _tmpVector3.x;
					_tmpVector3.z = 1.0f;
					OptionList [index].transform.localScale = _tmpVector3;
				}

				if (NeedOffset) {
					_tmpVector2.x = (OptionList [index].anchoredPosition.y - _optionPositionList [positionLower].y)
					/ (_optionPositionList [positionUpper].y - _optionPositionList [positionLower].y)
					* (PerpendicularOffsetList [positionUpper] - PerpendicularOffsetList [positionLower])
					+ (_optionPositionList [positionLower].x + PerpendicularOffsetList [positionLower]);
					_tmpVector2.y = OptionList [index].anchoredPosition.y;
					OptionList [index].anchoredPosition = _tmpVector2;
				}

				if (NeedDepth) {
					int depth = (OptionList [index].anchoredPosition.y - _optionPositionList [positionLower].y) < (_optionPositionList [positionUpper].y - OptionList [index].anchoredPosition.y)
						? DepthList [positionLower] : DepthList [positionUpper];
					depth = (depth < OptionList.Count - 1) ? depth : OptionList.Count;

					if (OptionList [index].transform.GetSiblingIndex () != depth) {
						OptionList [index].transform.SetSiblingIndex (depth);
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Unhooks the listeners when this component is destroyed.
	/// </summary>
	void OnDestroy(){
		// remove event handler
		_removeDelegate();
	}
}
