// Stand-in for UnityEngine.GUIElement and GUIText (Unity engine's old GUI): shows nothing.
namespace UnityEngine
{
    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement { }
}
