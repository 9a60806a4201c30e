// Stand-in for EventLogger (EventLogger.Logger): appends lines to a log file next to the program.
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace EventLogger
{
    /// <summary>Writes to Logs/NinjaPlayer.log under the application folder.</summary>
    public static class Logger
    {
        private static readonly object Sync = new object();

        /// <summary>Appends "time [caller] message"; never throws.</summary>
        public static void WriteCallerLine(string message, [CallerMemberName] string callerName = "")
        {
            try
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{callerName}] {message}{Environment.NewLine}";
                lock (Sync)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, "NinjaPlayer.log"), line);
                }
            }
            catch (Exception)
            {
                // Logging must never disturb the caller.
            }
        }
    }
}
