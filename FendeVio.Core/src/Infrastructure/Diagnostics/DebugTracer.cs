/*
 * Every member is an empty stub. Writes and enable/disable calls are discarded, IsEnabled always
 * returns false, and GetLogFilePath returns null.
 */
using System;

namespace FendeVio.Core.Infrastructure.Diagnostics
{
    /// <summary>
    /// No-op debug tracer for headless processing.
    /// </summary>
    public static class DebugTracer
    {
        public static void Write(DebugCategory category, string message) { }

        /// <summary>
        /// The factory is never invoked, so a caller building expensive messages pays nothing.
        /// </summary>
        public static void Write(DebugCategory category, Func<string> messageFactory) { }

        public static bool IsEnabled(DebugCategory category) => false;

        public static void SetEnabled(DebugCategory category, bool enabled) { }

        public static void EnableAll() { }

        public static void DisableAll() { }

        public static void SetWriteToFile(bool enabled) { }

        public static string? GetLogFilePath() => null;

        public static void Shutdown() { }
    }
}
