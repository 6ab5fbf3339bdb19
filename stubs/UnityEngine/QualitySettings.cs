// Stand-in for UnityEngine.QualitySettings (Unity engine): keeps the quality level (0 first).
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int s_Level;

        public static int GetQualityLevel() { return s_Level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { s_Level = index; }
    }
}
