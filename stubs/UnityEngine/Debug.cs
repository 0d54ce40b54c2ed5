// Stand-in for UnityEngine.Debug: each log call prints a line; errors are also kept in EngineLoop.Errors.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// The context argument is ignored in this stub, whereas Unity uses it to point the console
        /// entry at that object.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }

        public static void LogError(object message)
        {
            EngineLoop.Errors.Add(message?.ToString());
            Console.WriteLine("Error: " + message);
        }

        public static void LogError(object message, Object context) { LogError(message); }

        public static void LogException(Exception exception)
        {
            EngineLoop.Errors.Add(exception.ToString());
            Console.WriteLine("Exception: " + exception);
        }

        public static void DebugBreak() { }
    }
}
