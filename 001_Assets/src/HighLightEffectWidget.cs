/*
 * Highlights one UI element at a time by moving it under a Background overlay. It remembers the
 * element's parent and sibling index so CancelHighLight can put it back. While the element is
 * lifted, an optional clone holds its place in the original layout, and an optional finger pointer
 * is moved onto a button to press. Starting a new highlight first cancels the current one.
 */
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 需要高亮的物体请求高亮，一次只能高亮一个物体
/// </summary>
public class HighLightEffectWidget : Singleton<HighLightEffectWidget>
{
    public GameObject Background = null;

    /// <summary>
    /// 按下的手指
    /// </summary>
    public RectTransform PressFinger = null;

    //~一次只能高亮一个物体
    private RectTransform _nowTargetUI;
    private Transform _oldParent;
    private int _oldSibling;

    /// <summary>
    /// Placeholder left in the original layout while the target is lifted. It is destroyed on
    /// cancel.
    /// </summary>
    private GameObject _cloneObj;

    private Vector2 _tmpVec2;

    private Transform _fingerOldParent;

    /// <summary>
    /// 高亮一个UI物体(不自动复制)
    /// </summary>
    /// <param name="targetUI"></param>
    public void SetHighLight(RectTransform targetUI)
    {
        SetHighLight(false, targetUI);
    }

    /// <summary>
    /// 高亮一个UI物体(可选是否复制)
    /// </summary>
    /// <param name="needClone">是否需要复制</param>
    /// <param name="targetUI"></param>
    public void SetHighLight(bool needClone, RectTransform targetUI)
    {
        SetHighLight(needClone, targetUI, null);
    }

    public void SetHighLight(bool needClone, RectTransform targetUI, RectTransform buttonToPress)
    {
        if (null != Background && null != targetUI)
        {
            // Puts back any element that is still lifted before the fields below are overwritten.
            CancelHighLight(_nowTargetUI);

            Background.SetActive(true);

            _nowTargetUI = targetUI;
            _oldSibling = targetUI.GetSiblingIndex();
            _oldParent = targetUI.parent;

            if (needClone)
            {
                _cloneObj = GameObject.Instantiate(targetUI.gameObject);
                _cloneObj.transform.SetParent(_oldParent);
                _cloneObj.transform.SetSiblingIndex(_oldSibling);
                _cloneObj.transform.localScale = targetUI.gameObject.transform.localScale;
            }

            // With no worldPositionStays argument, the element keeps its position on screen as it
            // moves under the overlay.
            targetUI.SetParent(Background.transform);
        }

        // This runs even when no element was highlighted. The finger returns to its stored parent
        // only through a later matching CancelHighLight.
        if (null != PressFinger && null != buttonToPress)
        {
            _fingerOldParent = PressFinger.parent;
            PressFinger.SetParent(buttonToPress.transform,false);
            PressFinger.gameObject.SetActive(true);
        }
    }

    public void CancelHighLight(RectTransform targetUI)
    {
        // Calls for any element other than the current target do nothing.
        if (null != _nowTargetUI && targetUI == _nowTargetUI)
        {
            if (null != _cloneObj)
            {
                GameObject.Destroy(_cloneObj);
            }

            targetUI.SetParent(_oldParent);
            targetUI.SetSiblingIndex(_oldSibling);

            _nowTargetUI = null;
            _oldParent = null;
            _oldSibling = 0;

            Background.SetActive(false);

            if (null != PressFinger)
            {
                PressFinger.SetParent(_fingerOldParent,false);
                PressFinger.gameObject.SetActive(false);
            }
        }
    }
}
