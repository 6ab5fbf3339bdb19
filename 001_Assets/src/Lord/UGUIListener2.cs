/*
 * Forwards uGUI pointer-down, pointer-up and drag events on this GameObject to delegates that
 * other code assigns. Get reuses a listener already on the object before adding one, so repeated
 * calls share the same delegates. Down and up pass only the object. The three drag callbacks also
 * pass the event data, and an unset delegate is skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UGUIListener2 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void DelegatePointer(GameObject go, PointerEventData eventData);

    public UGUIListener.VoidDelegate onDown;
    public UGUIListener.VoidDelegate onUp;
    public DelegatePointer onBeginDrag;
    public DelegatePointer onDrag;
    public DelegatePointer onEndDrag;

    public static UGUIListener2 Get(GameObject go)
    {
        UGUIListener2 listener = go.GetComponent<UGUIListener2>();
        if (listener == null)
        {
            listener = go.AddComponent<UGUIListener2>();
        }
        return listener;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown(gameObject);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null) onBeginDrag(gameObject, eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null) onDrag(gameObject, eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null) onEndDrag(gameObject, eventData);
    }
}
