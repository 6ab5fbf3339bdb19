/*
 * Stores one object of any type on a GameObject and reads it back typed. Attach adds the holder
 * when none exists and replaces any earlier value. Dettach clears the value but keeps the
 * component.
 */
using UnityEngine;

public class UIContext : MonoBehaviour
{
    private object m_Context;

    public static void Attach(GameObject go, object context)
    {
        UIContext uiContext = go.GetComponent<UIContext>();
        if (uiContext == null)
        {
            uiContext = go.AddComponent<UIContext>();
        }
        uiContext.m_Context = context;
    }

    public static void Dettach(GameObject go)
    {
        UIContext uiContext = go.GetComponent<UIContext>();
        if (uiContext != null)
        {
            uiContext.m_Context = null;
        }
    }

    public static T Get<T>(GameObject go)
    {
        bool isSuccess = true;
        return Get<T>(go, ref isSuccess);
    }

    public static T Get<T>(GameObject go, ref bool isSuccess)
    {
        UIContext uiContext = go.GetComponent<UIContext>();
        // A null context fails the is-check, so Get returns default(T) and false for it, the same
        // as when no holder exists.
        isSuccess = uiContext != null && uiContext.m_Context is T;
        return isSuccess ? (T)uiContext.m_Context : default(T);
    }
}
