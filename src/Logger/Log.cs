/*
 * Writes messages to the console with their level as a prefix, dropping any whose level is below
 * the settable Level threshold.
 */
using System;

namespace Sellerix.Logger
{
    public enum LogLevel
    {
        Debug,
        Warning
    }

    public static class Log
    {
        /// <summary>
        /// Messages below this level are not written.
        /// </summary>
        public static LogLevel Level { get; set; } = LogLevel.Warning;

        public static bool ShouldLog(LogLevel level)
        {
            // Enum order decides: with the default Warning, Debug (0) is below Warning (1) and is
            // dropped.
            return level >= Level;
        }

        public static void Debug(string message)
        {
            Write(LogLevel.Debug, message);
        }

        public static void Warn(string message)
        {
            Write(LogLevel.Warning, message);
        }

        private static void Write(LogLevel level, string message)
        {
            if (ShouldLog(level))
                Console.WriteLine($"[{level}] {message}");
        }
    }
}
