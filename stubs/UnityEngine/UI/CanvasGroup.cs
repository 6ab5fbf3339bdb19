// Stand-in for UnityEngine.CanvasGroup (Unity engine, UI module): alpha is kept; interactable and blocksRaycasts govern the Selectables and the pointer below it.
using System;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        [field: SerializeField] public float alpha { get; set; } = 1f;
        [field: SerializeField] public bool interactable { get; set; } = true;
        [field: SerializeField] public bool blocksRaycasts { get; set; } = true;

        internal static bool Allows(Transform t, Func<CanvasGroup, bool> allows)
        {
            for (; t != null; t = t.parent)
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !allows(g)) return false;
            return true;
        }
    }
}
