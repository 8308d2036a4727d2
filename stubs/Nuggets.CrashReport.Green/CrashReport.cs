// Stand-in for the Nuggets crash report library, which no package registry here serves: a crash is written to a local report file instead of being sent.
using System;
using System.IO;

namespace Nuggets.CrashReport.Green
{
    /// <summary>
    /// Watches the application for an unhandled exception and writes a report of it (application
    /// name, time, exception) to a file in the temporary folder.
    /// </summary>
    public class CrashReport
    {
        private readonly string applicationName;

        public CrashReport(string applicationName)
        {
            this.applicationName = applicationName;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                string name = string.Concat((applicationName ?? "Application").Split(Path.GetInvalidFileNameChars()));
                string file = Path.Combine(Path.GetTempPath(), $"{name} crash {DateTime.Now:yyyyMMdd-HHmmss-fff}.txt");
                File.WriteAllText(file, $"{applicationName}{Environment.NewLine}{DateTime.Now:o}{Environment.NewLine}terminating: {e.IsTerminating}{Environment.NewLine}{e.ExceptionObject}{Environment.NewLine}");
            }
            catch (IOException)
            {
                // The report is lost when the temporary folder cannot be written; the crash goes on as it would.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
