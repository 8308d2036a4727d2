/*
 * Starts the suite as a single instance. A second process forwards the Noah action id from its
 * command line as a window message and exits. The first process either performs Noah registration
 * and quits, or builds, initializes and runs the main form, then calls AutoDispose cleanup.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using SELDAVEX.Database.NoahDatabaseNext;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.SuiteCommon.SuiteLogic;
using TitanConfiguration;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.ModuleSelection;
using ZALNERO.Titan.Suite.UI;

namespace ZALNERO.Titan.Suite
{
    static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            TitanConfiguration.TitanConfiguration suiteConfiguration = new TitanConfiguration.TitanConfiguration();

            // The count includes this process, so a value above one means another process with the
            // same name is already running.
            if (Process.GetProcessesByName(suiteConfiguration.SuiteApplicationName).Length > 1)
            {
                int actionId = NoahHelpers.GetNoahActionIdFromCommandLineArguments(Environment.CommandLine);
                // Broadcast the action to the running instance
                NativeMethods.PostMessage((IntPtr)0xFFFF, NativeMethods.windowMessageTitan, IntPtr.Zero, (IntPtr)actionId);
                Application.Exit();
            }
            else
            {
                ZALNERO.SuiteCommon.SuiteCommonLibrary.Logging.PerformanceLogger.Start();

                Application.EnableVisualStyles();
                // This must run before any window is created, which is why it precedes both the
                // registration path and the main form.
                Application.SetCompatibleTextRenderingDefault(false);

                Thread.CurrentThread.Name = "Titan Main UI Thread";

                // Check for NOAH registration
                if (NoahRegistrationTools.IsRegistrationRequsted(args))
                {
                    NoahRegistrationTools.Register(args, suiteConfiguration);
                }
                else
                {
                    TitanMainForm form = new TitanMainForm(Tools.GetDatabaseType(args), args,
                        suiteConfiguration,
                        new ModuleCreator(), 
                        new ModuleUiCreator(),
                        new HardwareCreator(),
                        null,
                        new DefaultModuleSelector());

                    // The form may already report Closing once constructed. In that case
                    // Initialize and the message loop are skipped, but cleanup below still runs.
                    if (!form.Closing)
                    {
                        form.Initialize();

                        Application.Run(form);
                    }

                    AutoDispose.Cleanup(); 
                }
            }
        }
    }
}
