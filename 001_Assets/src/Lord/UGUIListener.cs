/*
 * Turns EventSystem pointer and selection callbacks on a UI object into delegate fields that
 * callers assign, and adds long-press detection and a click sound. Get finds or adds the single
 * component on an object, so all callers share it, and assigning a delegate overwrites the
 * previous handler. OnPointerDown records the time, Update fires onLongPress after one second of
 * holding, and that long press suppresses the following click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UGUIListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler,
    IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IUpdateSelectedHandler
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

    /// <summary>
    /// Measured in real seconds, so long presses work the same when timeScale is changed.
    /// </summary>
    private const float LongPressTime = 1f;
    private const string ClickSound = "Click1";

    public VoidDelegate onClick;
    public VoidDelegate onClickNoSound;
    public VoidDelegate onDown;
    public VoidDelegate onUp;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onSelect;
    public VoidDelegate onUpdateSelect;
    public VoidDelegate onLongPress;
    public VoidDelegate onLongPressUp;
    public PointerDelegate onDownData;
    public PointerDelegate onUpData;
    public PointerDelegate onEnterData;
    public PointerDelegate onExitData;

    private bool m_IsDown;
    private bool m_IsLongPressed;
    private float m_DownTime;

    public static UGUIListener Get(GameObject go)
    {
        UGUIListener listener = go.GetComponent<UGUIListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UGUIListener>();
        }
        return listener;
    }

    private void Update()
    {
        // onLongPress fires once per press, because m_IsLongPressed stays set until the next
        // pointer down.
        if (m_IsDown && !m_IsLongPressed && Time.realtimeSinceStartup - m_DownTime >= LongPressTime)
        {
            m_IsLongPressed = true;
            if (onLongPress != null) onLongPress(gameObject);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click that ends a long press is ignored entirely, including onClickNoSound.
        if (m_IsLongPressed)
        {
            return;
        }
        if (onClick != null)
        {
            // The sound plays only when onClick is set and a sound manager exists. onClickNoSound
            // fires without sound, and both can fire on the same click.
            if (SourceManager2.ins != null) SourceManager2.ins.PlayAudioSound(ClickSound);
            onClick(gameObject);
        }
        if (onClickNoSound != null) onClickNoSound(gameObject);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        m_IsDown = true;
        m_IsLongPressed = false;
        m_DownTime = Time.realtimeSinceStartup;
        if (onDown != null) onDown(gameObject);
        if (onDownData != null) onDownData(gameObject, eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // The order is onUp, then onUpData, then onLongPressUp, which fires only if the hold
        // reached the long-press time.
        m_IsDown = false;
        if (onUp != null) onUp(gameObject);
        if (onUpData != null) onUpData(gameObject, eventData);
        if (m_IsLongPressed && onLongPressUp != null) onLongPressUp(gameObject);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter(gameObject);
        if (onEnterData != null) onEnterData(gameObject, eventData);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit(gameObject);
        if (onExitData != null) onExitData(gameObject, eventData);
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (onSelect != null) onSelect(gameObject);
    }

    public void OnUpdateSelected(BaseEventData eventData)
    {
        if (onUpdateSelect != null) onUpdateSelect(gameObject);
    }
}
