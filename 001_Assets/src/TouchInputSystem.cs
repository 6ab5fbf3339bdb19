/*
 * Each LateUpdate, reads all current touches and forwards each one to one of three delegate fields
 * chosen by its phase. Each call gets the touch index, its finger id, the screen position with z
 * set to 0, and whether that finger is over a UI object. Listeners subscribe by assigning or
 * adding to the public delegate fields.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class TouchInputSystem : MonoBehaviour {

    #region define delegate
    public delegate void TouchDownReponse(int id, int fingerId, Vector3 position, bool isOverUI);
    public delegate void TouchMoveReponse(int id, int fingerId, Vector3 position, Vector3 deltaPos, bool isOverUI);
    public delegate void TouchUpReponse(int id, int fingerId, Vector3 position, bool isOverUI);
    #endregion

    #region event variable
    public TouchDownReponse OnTouchDown;
    public TouchUpReponse OnTouchUp;
    public TouchMoveReponse OnTouchMove;
    #endregion

    void Awake()
    {
    }

    void LateUpdate()
    {
        TouchInput();
    }

    public void TouchInput()
    {
        if (Input.touchCount < 1)
            return;

        // The index i is only this frame's slot in the touch list; fingerId is what stays the same
        // for a finger across frames.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                // The over-UI flag reads EventSystem.current, so an active EventSystem must exist
                // in the scene while touches arrive.
                if (OnTouchDown != null)
                    OnTouchDown(i, Input.GetTouch(i).fingerId, new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0.0f), EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId));


            }
            else if (Input.GetTouch(i).phase == TouchPhase.Canceled || Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                if (OnTouchUp != null)
                    OnTouchUp(i, Input.GetTouch(i).fingerId, new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0.0f), EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId));
            }
            else
            {
                // Any phase other than began, ended or canceled lands here, so stationary touches
                // also fire the move delegate, with a zero delta.
                if (OnTouchMove != null)
                    OnTouchMove(i, Input.GetTouch(i).fingerId, new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0.0f),
                        new Vector3(Input.GetTouch(i).deltaPosition.x, Input.GetTouch(i).deltaPosition.y, 0.0f), EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId));
            }
        }
    }
}
