using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Logging
{
    /// <summary>
    /// A named logger. Messages go to the trace output, to the application's log file once
    /// <see cref="Start"/> has opened it, and to the console while <see cref="LogToConsole"/> is set.
    /// </summary>
    public class Logger
    {
        private static readonly object Sync = new object();

        private static StreamWriter logFile;

        private readonly string name;

        public Logger(string name)
        {
            this.name = name;
        }

        /// <summary>Whether messages are written to the console as well.</summary>
        public static bool LogToConsole { get; set; }

        /// <summary>The log file opened by <see cref="Start"/>; null before.</summary>
        public static string LogFileName { get; private set; }

        /// <summary>
        /// Opens a new log file for the application under the local application data folder
        /// (&lt;applicationName&gt;/Logs), keeping the newest <paramref name="logFilesKept"/> files of
        /// earlier runs and deleting older ones. A second call in the same process changes nothing.
        /// </summary>
        public static void Start(string applicationName, int logFilesKept)
        {
            lock (Sync)
            {
                if (logFile != null)
                {
                    return;
                }

                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), applicationName, "Logs");
                Directory.CreateDirectory(folder);
                foreach (string old in Directory.GetFiles(folder, applicationName + "_*.log").OrderByDescending(file => file).Skip(Math.Max(logFilesKept, 0)))
                {
                    File.Delete(old);
                }

                LogFileName = Path.Combine(folder, applicationName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture) + ".log");
                logFile = new StreamWriter(LogFileName, true) { AutoFlush = true };
            }
        }

        public void Info(string message)
        {
            Write("INFO", message);
        }

        public void Warn(string message)
        {
            Write("WARN", message);
        }

        public void Error(string message, Exception exception)
        {
            Write("ERROR", message + (exception == null ? string.Empty : Environment.NewLine + exception));
        }

        private void Write(string level, string message)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + level + " " + name + ": " + message;
            Trace.WriteLine(line);
            lock (Sync)
            {
                logFile?.WriteLine(line);
                if (LogToConsole)
                {
                    Console.WriteLine(line);
                }
            }
        }
    }
}
