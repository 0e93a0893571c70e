using System;
using System.Diagnostics;

namespace com.dranelio.logging
{
    /// <summary>
    /// Logging of every part: each message is written through System.Diagnostics.Trace,
    /// whose listeners (a console listener in a program's App.config) show it.
    /// A message is formatted only when arguments are given, as many messages hold braces.
    /// </summary>
    public static class Log
    {
        public static void Debug(string format, params object[] args)
        {
            Write("DEBUG", format, null, args);
        }

        public static void Info(string format, params object[] args)
        {
            Write("INFO", format, null, args);
        }

        public static void Warn(string format, params object[] args)
        {
            Write("WARN", format, null, args);
        }

        public static void Warn(string message, Exception e, params object[] args)
        {
            Write("WARN", message, e, args);
        }

        public static void Error(string format, params object[] args)
        {
            Write("ERROR", format, null, args);
        }

        public static void Error(string message, Exception e, params object[] args)
        {
            Write("ERROR", message, e, args);
        }

        public static void Error(Exception e)
        {
            Write("ERROR", e == null ? null : e.Message, e, null);
        }

        private static void Write(string level, string format, Exception e, object[] args)
        {
            string message = args != null && args.Length > 0 ? string.Format(format, args) : format;
            if (e != null)
            {
                message += Environment.NewLine + e;
            }
            Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}", DateTime.Now, level, message));
        }
    }
}
