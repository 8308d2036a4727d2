/*
 * Hosts an external module program in the MIA2 shell as an IModule. Initialize comes first: it
 * stores the database, registers shell, database and DatabaseLock with Service's static tables,
 * and registers the module with the database. Activate then starts a server connection hosting
 * Service as a singleton, with IPC or TCP and the port read from registry values under
 * uniqueSuiteId, and launches the executable once. When that program exits, the worker's
 * completion calls Deactivate. Deactivate raises Deactivating so subscribers can veto; otherwise
 * it finalizes the session and stops the server.
 */
using System.Diagnostics;
using ZALNERO.Common.DatabaseExtensions;
using ZALNERO.Common.MIA2;
using ZALNERO.Common.MIA2.Shell;
using ZALNERO.Common.OtoAccessModuleProxyNext.Common;
using System.Drawing;
using ZALNERO.Common.OtoAccessModuleProxyNext.DatabaseAdapter;
using Microsoft.Win32;

namespace ZALNERO.Common.OtoAccessModuleProxyNext
{
    public class ModuleWrapper : IModule
    {
        /// <summary>
        /// Both events start with an empty handler, so raising them needs no null check.
        /// </summary>
        public event ActivateDelegate Activated = () => { };
        public event CurrentClientChangingDelegate Deactivating = delegate { };

        private readonly string hardwareName, executablePath, instrumentName, uniqueSuiteId;
        private readonly Bitmap icon;
        private BaseServerConnection connection;
        private readonly DatabaseLock databaseLock;
        private ExecutableHelper executableModule;
        /// <summary>
        /// True from launch until the worker completes; keeps Activate from starting a second copy
        /// of the program.
        /// </summary>
        private bool executableRunning;

        public ModuleWrapper(string hardwareName, string moduleName, string instrumentName, string executablePath, Bitmap icon, string uniqueSuiteId)
        {
            databaseLock = new DatabaseLock(this);
            ModuleEnabled = true;

            this.ModuleName = moduleName;
            this.hardwareName = hardwareName;
            this.instrumentName = instrumentName;
            this.executablePath = executablePath;
            this.icon = icon;
            this.uniqueSuiteId = uniqueSuiteId;
        }

        public void StartService()
        {
            // IPC is used only when the registry asks for it; every other case, including a
            // missing key, gets TCP.
            connection = UseIpc() ? (BaseServerConnection)IpcServerConnection.Instance : TcpServerConnection.Instance;
            connection.Start("App", "ClientLockService", ReadServerPort());
            connection.Host<Service>(BaseServerConnection.InstanceType.Singleton);
        }

        /// <summary>
        /// Returns OtoAccessServerPort from the suite key, or 56100 when the key or value is
        /// missing, not an integer, or 0.
        /// </summary>
        private int ReadServerPort()
        {
            var defaultPort = 56100;
            try
            {
                var port = int.Parse(Registry.LocalMachine.OpenSubKey(uniqueSuiteId).GetValue("OtoAccessServerPort").ToString());
                return port == 0 ? defaultPort : port;
            }
            catch
            {
                // ignored
            }
            return defaultPort;
        }

        /// <summary>
        /// True only when UseIpc parses to exactly 1; any read or parse failure gives false.
        /// </summary>
        private bool UseIpc()
        {
            var useIpc = false;
            try
            {
                useIpc = int.Parse(Registry.LocalMachine.OpenSubKey(uniqueSuiteId).GetValue("UseIpc").ToString()) == 1;
            }
            catch
            {
                // ignored
            }
            return useIpc;
        }

        private void StopService()
        {
            connection?.Stop();
        }

        public void Initialize(IShell shell, IMia database)
        {
            MiaDatabase = database;
            Service.AddService(typeof(IShell), shell);
            // Only the IMia registration carries uniqueSuiteId, so it goes into Service's
            // per-suite table instead of the by-type table.
            Service.AddService(typeof(IMia), database, uniqueSuiteId);
            Service.AddService(typeof(IDatabaseLock), databaseLock);

            MiaDatabase.RegisterModule(hardwareName, ModuleName, instrumentName, icon);
        }

        public void Activate()
        {
            // The service is started on every Activate, even while the program is already running.
            StartService();
            Trace.WriteLine("Start service");

            if (!executableRunning)
            {
                executableModule = new ExecutableHelper(executablePath);
                // Runs after the program exits; the flags are reset even if Deactivate was vetoed,
                // so the next Activate launches the program again.
                executableModule.RunWorkerCompleted += delegate
                {
                    Deactivate();
                    executableModule = null;
                    executableRunning = false;
                };
                executableRunning = true;
                executableModule.Launch();
            }

            Activated();
        }

        public void Deactivate()
        {
            // Close and StopService run only when no Deactivating handler set cancel.
            if (!ShouldCancelClose())
            {
                Close();
                StopService();
                Trace.WriteLine("Stop service");
            }
        }

        public void Finalizer()
        {
        }

        public string ModuleName { get; private set; }
        public bool ModuleEnabled { get; private set; }
        public IMia MiaDatabase { get; private set; }

        /// <summary>
        /// Needs MiaDatabase, so Initialize must have run first.
        /// </summary>
        private void Close()
        {
            MiaDatabase.SessionFinalized();
            executableModule = null;
        }

        private bool ShouldCancelClose()
        {
            bool cancel = false;
            // All handlers share the same ref flag, so any one of them can set it and later
            // handlers see the value already set.
            Deactivating(ref cancel);
            return cancel;
        }
    }
}
