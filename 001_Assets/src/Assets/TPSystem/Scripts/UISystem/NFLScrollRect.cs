/*
 * A ScrollRect that passes begin-drag, drag and end-drag events to registered callbacks before its
 * normal scrolling, so other code can react to the same drag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// UGUI用系统的ScrollRect,应付不了滑动列表中还有按钮要点击的需求,因为会拦截按钮点击事件
/// 但是Button好像必须实现他的方法才能响应按钮点击事件,所以这里重写方法并抛出事件
/// </summary>
public class NFLScrollRect : ScrollRect {
    public delegate void DragDelegate(PointerEventData eventData);

    /// <summary>
    /// Multicast delegates: a callback added twice runs twice until it is removed twice.
    /// </summary>
    DragDelegate _onBegingDragHandler;
    DragDelegate _onDragHandler;
    DragDelegate _onEndDragHandler;

    public void AddBegingDragCallback(DragDelegate func)
    {
        _onBegingDragHandler += func;
    }

    public void RemoveBegingDragCallback(DragDelegate func)
    {
        _onBegingDragHandler -= func;
    }

    public void AddDragCallback(DragDelegate func)
    {
        _onDragHandler += func;
    }

    public void RemoveDragCallback(DragDelegate func)
    {
        _onDragHandler -= func;
    }

    public void AddEndDragCallback(DragDelegate func)
    {
        _onEndDragHandler += func;
    }

    public void RemoveEndDragCallback(DragDelegate func)
    {
        _onEndDragHandler -= func;
    }

    /// <summary>
    /// The callbacks run before the base handler in each override, so they see the event before the
    /// scroll view acts on it.
    /// </summary>
    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (_onBegingDragHandler != null)
        {
            _onBegingDragHandler(eventData);
        }
        base.OnBeginDrag(eventData);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (_onDragHandler != null)
        {
            _onDragHandler(eventData);
        }
        base.OnDrag(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (_onEndDragHandler != null)
        {
            _onEndDragHandler(eventData);
        }
        base.OnEndDrag(eventData);
    }
}
