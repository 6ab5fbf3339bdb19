// What the player would see: the active objects, with the texts, inputs, toggles, sliders and fills they show, and the UI's turned parts.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;

public static class ScreenPrinter
{
    /// <summary>
    /// A preorder depth-first walk: roots are pushed reversed and children last-to-first, so pops
    /// come out in hierarchy order. An inactive object is skipped along with its whole subtree,
    /// because its children are never pushed.
    /// </summary>
    public static IEnumerable<GameObject> Active()
    {
        var stack = new Stack<Transform>(Player.Roots().Select(r => r.transform).Reverse());
        while (stack.Count > 0)
        {
            Transform t = stack.Pop();
            if (!t.gameObject.activeInHierarchy) continue;
            yield return t.gameObject;
            for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
        }
    }

    /// <summary>The active object at path ("/Root/Child", or its last names; "path#2": the second of those at path).</summary>
    public static GameObject Find(string path)
    {
        // "Ok#2" gives nth 2 and path "Ok"; with no '#', nth is 1. Text after '#' that is not a
        // number makes int.Parse throw FormatException.
        int nth = path.Contains('#') ? int.Parse(path.Substring(path.LastIndexOf('#') + 1)) : 1;
        if (path.Contains('#')) path = path.Substring(0, path.LastIndexOf('#'));
        // A match is the exact path or any path ending in "/" plus the given name, so "Ok" matches
        // "/UI/Panel/Ok" but not "/UI/NotOk". Matches are counted in walk order.
        GameObject go = Active().Where(g => PathOf(g) == path || PathOf(g).EndsWith("/" + path.TrimStart('/'))).Skip(nth - 1).FirstOrDefault();
        if (go == null) throw new System.ArgumentException("nothing active at " + path);
        return go;
    }

    public static string PathOf(GameObject go)
    {
        string path = "";
        // Walks up through parents, prepending each name, so a child Ok of root UI gives "/UI/Ok".
        for (Transform t = go.transform; t != null; t = t.parent) path = "/" + t.name + path;
        return path;
    }

    public static void Print(TextWriter o)
    {
        o.WriteLine("[scene " + Player.ActiveScene + "]");
        foreach (GameObject go in Active())
        {
            var shown = new List<string>();
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) shown.Add("\"" + text.text + "\"");
            InputField input = go.GetComponent<InputField>();
            if (input != null) shown.Add("[input \"" + input.text + "\"]");
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null) shown.Add(toggle.isOn ? "[x]" : "[ ]");
            Slider slider = go.GetComponent<Slider>();
            if (slider != null) shown.Add("[slider " + slider.value.ToString("0.##") + "]");
            Image image = go.GetComponent<Image>();
            // Only a fill below 1 is printed, so full images add nothing to the line.
            if (image != null && image.enabled && image.fillAmount < 1f) shown.Add("[fill " + image.fillAmount.ToString("0.##") + "]");
            Button button = go.GetComponent<Button>();
            if (button != null) shown.Add(button.interactable ? "[button]" : "[button, disabled]");
            // DeltaAngle brings the 0–360 euler z into -180..180, so 350° prints as -10°. Under
            // half a degree counts as not turned.
            float turned = Mathf.DeltaAngle(0f, go.transform.localEulerAngles.z);
            if (Mathf.Abs(turned) >= 0.5f && PathOf(go).StartsWith("/UI/")) shown.Add("[turned " + turned.ToString("0") + "°]");
            if (shown.Count > 0) o.WriteLine(PathOf(go) + "  " + string.Join(" ", shown));
        }
    }
}
