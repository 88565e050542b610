/*
 * Appends timestamped lines to log files, and every Log overload ends in LogCustomInFile writing
 * to WebData.log.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace QuabeLor.Applications
{
    /// <summary>
    /// Logging: each call appends one line to a text file in the log folder (MIO_LOG_DIR, or the
    /// system's temporary folder).
    /// </summary>
    public class MioApplicationBase
    {
        private static readonly object _Lock = new object();

        public static string LogFolder
        {
            // Read on each write, so a change to MIO_LOG_DIR applies from the next line.
            get { return Environment.GetEnvironmentVariable("MIO_LOG_DIR") ?? Path.GetTempPath(); }
        }

        public static void Log(string message)
        {
            Log(message, EventLogEntryType.Information);
        }

        public static void Log(Exception ex)
        {
            Log(ex.ToString(), EventLogEntryType.Error);
        }

        public static void Log(string message, EventLogEntryType tipo)
        {
            // A line holds the entry type name, a semicolon and the message, such as "Error; "
            // followed by the exception text.
            LogCustomInFile("WebData", tipo + "; " + message);
        }

        public static void LogCustomInFile(string ficheiro, string linha)
        {
            // Serializes appends among threads of this process only.
            lock (_Lock)
            {
                File.AppendAllText(Path.Combine(LogFolder, ficheiro + ".log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + linha + Environment.NewLine);
            }
        }
    }
}
