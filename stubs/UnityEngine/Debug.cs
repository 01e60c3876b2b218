// Stand-in for Unity's Debug: the console log, printed through Host.Print.
namespace UnityEngine
{
    /// <summary>The console log.</summary>
    public static class Debug
    {
        /// <summary>Prints the message.</summary>
        public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
        /// <summary>Prints "warning: " and the message.</summary>
        public static void LogWarning(object message) { Host.Print("warning: " + message); }
        /// <summary>Prints "error: " and the message.</summary>
        public static void LogError(object message) { Host.Print("error: " + message); }
    }
}
