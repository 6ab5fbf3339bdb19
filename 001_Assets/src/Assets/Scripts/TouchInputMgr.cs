/// <summary>
/// Wraps TouchInputSystem's OnTouchDown event with add and remove methods for touch-down callbacks.
/// </summary>
public class TouchInputMgr : TouchInputSystem
{
    public void AddTouchDownListener(TouchDownReponse callback)
    {
        OnTouchDown += callback;
    }

    public void RemoveTouchDownListener(TouchDownReponse callback)
    {
        OnTouchDown -= callback;
    }
}
