/*
 * Touch callbacks receive an id, a finger id, a position and an over-UI flag; move callbacks also
 * receive the delta.
 */
using UnityEngine;
	public delegate void TouchDownReponse(int id, int fingerId, Vector3 position, bool isOverUI);
	public delegate void TouchMoveReponse(int id, int fingerId, Vector3 position, Vector3 deltaPos, bool isOverUI);
	public delegate void TouchUpReponse(int id, int fingerId, Vector3 position, bool isOverUI);
