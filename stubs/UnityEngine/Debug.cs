// Stand-in for UnityEngine.Debug (Unity engine): the log goes to the console's error stream.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Where the log goes (the host may point it elsewhere).</summary>
        public static System.IO.TextWriter Out = Console.Error;

        static void Write(string level, object message) { lock (Out) Out.WriteLine(level + (message ?? "Null")); }
        public static void Log(object message) { Write("", message); }
        /// <summary>
        /// The context argument is ignored, where Unity uses it to highlight that object from the
        /// editor console.
        /// </summary>
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
        /// <summary>
        /// These draw nothing, where Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
    }
}
