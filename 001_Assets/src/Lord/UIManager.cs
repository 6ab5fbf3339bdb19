/*
 * Keeps a singleton that finds, creates and caches UI components by object name under this
 * transform, records the order in which panels were shown, and fades child canvas groups in.
 * GetCompByName looks in its cache, then the hierarchy, then loads a prefab or makes an empty
 * object. Start records the panels already open so that the main-menu branch of SetUIVisible can
 * tell them from panels opened later.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager ins = null;

    private const string UIPrefabPath = "Prefabs/UI/";
    private const float FadeInTime = 0.5f;

    public E_UI_TYPE m_curUIType = E_UI_TYPE.NONO;
    public bool isRunFadIn = false;

    private Dictionary<string, Component> m_CompDic = new Dictionary<string, Component>();
    private List<BaseUIClass> m_OpenAtStart = new List<BaseUIClass>();
    private List<BaseUIClass> m_Shown = new List<BaseUIClass>();    // shown through SetUIVisible since the main menu was, in order

    void Awake()
    {
        ins = this;
    }

    void Start()
    {
        m_OpenAtStart.AddRange(OpenPanels());
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// During a fade, each active UICanvasGroup below this object gains deltaTime/0.5 per frame,
    /// capped at 1: from 0 it reaches 0.5 after 0.25 s. The fade stops once all groups are at 1, or
    /// at once if there are none.
    /// </summary>
    void Update()
    {
        if (!isRunFadIn)
        {
            return;
        }
        bool isOver = true;
        foreach (UICanvasGroup uiGroup in GetComponentsInChildren<UICanvasGroup>())
        {
            uiGroup.alpha = Mathf.Min(1f, uiGroup.alpha + Time.deltaTime / FadeInTime);
            isOver = isOver && uiGroup.alpha >= 1f;
        }
        isRunFadIn = !isOver;
    }

    public T GetCompByName<T>(string name) where T : Component
    {
        Component comp;
        // The null test uses Unity's equality, so an entry whose object was destroyed is looked up
        // or created again; an entry of another type is replaced.
        if (m_CompDic.TryGetValue(name, out comp) && comp != null && comp is T)
        {
            return (T)comp;
        }
        Transform uiTrans = FindUI(transform, name);
        GameObject uiObj = uiTrans != null ? uiTrans.gameObject : CreateUI<T>(name);
        T t = uiObj.GetComponent<T>();
        if (t == null)
        {
            t = uiObj.AddComponent<T>();
        }
        m_CompDic[name] = t;
        return t;
    }

    public void SetUIVisible<T>(string name, bool isVisible) where T : BaseUIClass
    {
        // A hide request for a panel never cached or found does nothing, so hiding never creates a
        // panel.
        if (isVisible || m_CompDic.ContainsKey(name) || FindUI(transform, name) != null)
        {
            SetUIVisible(GetCompByName<T>(name), isVisible);
        }
    }

    // A panel shown again while it is open comes back: the panels shown after it close. The main menu is the home screen: shown while open,
    // it closes every panel opened since the scene started (also those a panel opened itself, as the ship unlock screen); shown, it starts anew.
    public void SetUIVisible(BaseUIClass ui, bool isVisible)
    {
        // Example: with m_Shown [A, B, C] and B open, showing B again gives over [C], leaves
        // m_Shown as [A, B] and hides C; hiding B instead leaves over empty and m_Shown as [A, C].
        bool home = ui is MainMenuPanel, back = isVisible && ui.gameObject.activeSelf && (home || m_Shown.Contains(ui));
        List<BaseUIClass> over = !back ? new List<BaseUIClass>() : home ? m_Shown.Concat(OpenPanels().Except(m_OpenAtStart)).ToList()
            : m_Shown.GetRange(m_Shown.IndexOf(ui) + 1, m_Shown.Count - m_Shown.IndexOf(ui) - 1);
        m_Shown.RemoveAll(p => home || p == ui || over.Contains(p));
        if (isVisible && !home)
        {
            m_Shown.Add(ui);
        }
        // Distinct keeps a panel that is both in m_Shown and newly open from being hidden twice.
        foreach (BaseUIClass p in over.Distinct().Where(p => p != null && p != ui && p.gameObject.activeSelf))
        {
            p.SetVisible(false);
        }
        ui.SetVisible(isVisible);
    }

    private IEnumerable<BaseUIClass> OpenPanels()
    {
        // Counts only direct, active children, and ToList fixes the result at the moment of the
        // call.
        return transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<BaseUIClass>()).Where(p => p != null).ToList();
    }

    public void ShowFinger(Vector3 pos)
    {
        TutorialFingerCtrl finger = GetCompByName<TutorialFingerCtrl>("Finger");
        finger.transform.position = pos;
        finger.gameObject.SetActive(true);
    }

    public void HideFinger()
    {
        GetCompByName<TutorialFingerCtrl>("Finger").gameObject.SetActive(false);
    }

    public void ShowOfficerPrompt(int dialogID, int clipIndex)
    {
        TutorialOffiecrCtrl officer = GetCompByName<TutorialOffiecrCtrl>("Officer");
        officer.gameObject.SetActive(true);
        officer.RegisterOffiecrEvent();
        TutorialSoundManager._instance.PlayOfficerClip(clipIndex);
        TutorialDialog dialog = GetCompByName<TutorialDialog>("Dialog");
        dialog.gameObject.SetActive(true);
        // A dialogID missing from OfficerDialogDic throws KeyNotFoundException after the officer
        // has been shown and its clip started.
        dialog.SetDialogTextContent(Wars_Values.OfficerDialogDic[dialogID].Motto);
    }

    private GameObject CreateUI<T>(string name) where T : Component
    {
        T prefab = Resources.Load<T>(UIPrefabPath + name);
        GameObject uiObj = prefab != null ? Instantiate(prefab.gameObject, transform, false) : new GameObject(name);
        uiObj.transform.SetParent(transform, false);
        // Instantiate adds a (Clone) suffix; restoring the plain name lets FindUI find the object
        // again.
        uiObj.name = name;
        return uiObj;
    }

    /// <summary>
    /// Depth-first search over all children, inactive ones included, returning the first match in
    /// child order, or null.
    /// </summary>
    private static Transform FindUI(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindUI(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
