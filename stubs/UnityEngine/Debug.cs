// Stand-in for UnityEngine.Debug: writes to the console only when UNITY_LOG=1 (Unity isn't available here).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly bool on = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";
        static void Write(string level, object message) { if (on) Console.WriteLine(level + (message ?? "Null")); }
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception e) => Write("Exception: ", e);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        // Scene-view gizmo line: there is no scene view here, so it is only logged.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) => Write("DrawLine ", start + " -> " + end);
    }
}
