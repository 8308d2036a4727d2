/*
 * Starts an executable with the -MIA argument on a BackgroundWorker thread and waits there until
 * it exits, so RunWorkerCompleted is raised only after the process has ended.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace ZALNERO.Common.OtoAccessModuleProxyNext
{
    public class ExecutableHelper : BackgroundWorker
    {
        private readonly string fileAndPath;
        private ProcessStartInfo startInfo;

        public ExecutableHelper(string fileAndPath)
        {
            this.fileAndPath = fileAndPath;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);

            // startInfo is set on the first run only, so a second run of the same helper starts
            // nothing and completes at once.
            if (startInfo == null)
            {
                startInfo = new ProcessStartInfo();
                startInfo.FileName = fileAndPath;
                startInfo.Arguments = "-MIA";

                Process process = Process.Start(startInfo);
                process.WaitForExit();
            }
        }

        public void Launch()
        {
            RunWorkerAsync();
        }
    }
}
