// Stands in for Unity's UnityEngine.Debug: every log line goes to standard error, never stdout.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string kind, object message) => Console.Error.WriteLine(kind + (message ?? "Null"));
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
