// Stand-in for UnityEngine.Debug: prints to the console (warnings and errors to stderr).
using System;
using System.Text;

namespace UnityEngine
{
    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        static readonly Logger s_Logger = new Logger();

        public static Logger unityLogger
        {
            get { return s_Logger; }
        }

        public static Logger logger
        {
            get { return s_Logger; }
        }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message)
        {
            if (s_Logger.logEnabled) Console.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            if (s_Logger.logEnabled) Console.Error.WriteLine(Text(message));
        }

        /// <summary>
        /// Errors and exceptions print even when logEnabled is false, unlike Unity, where a
        /// disabled logger drops every message.
        /// </summary>
        public static void LogError(object message)
        {
            Console.Error.WriteLine(Text(message));
        }

        public static void LogException(Exception exception)
        {
            StringBuilder sb = new StringBuilder(exception.GetType().Name + ": " + exception.Message);
            foreach (string line in (exception.StackTrace ?? "").Split('\n'))
            {
                if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("at System.Reflection.")) sb.Append(Environment.NewLine).Append(line.TrimEnd('\r'));
            }
            Console.Error.WriteLine(sb.ToString());
        }
    }
}
