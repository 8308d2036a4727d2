/*
 * Starts the Windows Forms app with visual styles, runs MainForm until it closes, then calls
 * AutoDispose.Cleanup, because Application.Run blocks until then.
 */
using ZALNERO.Common.Logic.Tools;
using System;
using System.Windows.Forms;

namespace ZALNERO.Rabbit.Hardware.FirmwareUpdateTitan
{
    static class Program
    {
        /// <summary>
        /// Main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
            AutoDispose.Cleanup();
        }

    }
}
