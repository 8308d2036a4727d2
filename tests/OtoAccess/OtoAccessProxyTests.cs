using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using OtoAccessStandIn;
using TitanSuiteOtoAccessProxy;
using Xunit;
using ZALNERO.Common.DatabaseExtensions;

namespace Tests.OtoAccess
{
    /// <summary>
    /// The Titan module loaded by the stand-in OtoAccess host, opened for a client, and reached by
    /// the suite program over the proxy's TCP service.
    /// </summary>
    [Collection("Remoting")]
    public class OtoAccessProxyTests
    {
        /// <summary>
        /// Path under HKEY_LOCAL_MACHINE. The trailing separator adds no empty part, because
        /// FirstMissingKey splits with RemoveEmptyEntries. The same string is also the name passed
        /// to GetInstance on the remoting service.
        /// </summary>
        private const string SuiteKey = "SOFTWARE\\Evrovex\\Titan Suite\\";

        [Fact]
        public void TheHostLoadsTheModuleAndTheSuiteProgramSavesThroughTheProxy()
        {
            // A fresh folder per run, so a leftover folder from an earlier run cannot collide; the
            // "N" format writes the Guid as 32 hex digits with no hyphens.
            string folder = Path.Combine(Path.GetTempPath(), "otoaccess-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string running = Path.Combine(folder, "running");
            // The flag file's content does not matter: the script tests only whether the file
            // exists.
            File.WriteAllText(running, "");
            // The suite program the module starts: it stays up while the flag file exists.
            string program = Path.Combine(folder, "TitanModuleSuite.exe");
            // The script checks for the flag every 0.1 s and exits as soon as it is gone. The path
            // is single-quoted in case it contains spaces.
            File.WriteAllText(program, "#!/bin/sh\nwhile [ -e '" + running + "' ]; do sleep 0.1; done\n");
            // The script can only be started as a program once it is executable. Syscall waits for
            // chmod to finish before going on.
            Syscall("chmod", "+x " + program);
            int port = FreePort();
            // what the registry held before: the first key of the suite's path that is missing, else the values
            string missingKey = FirstMissingKey(SuiteKey);
            object installPath, serverPort;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SuiteKey))
            {
                // The null-conditional covers a missing key; a value that is absent also reads as
                // null, and Restore deletes on null.
                installPath = key?.GetValue("InstallPath");
                serverPort = key?.GetValue("OtoAccessServerPort");
            }

            // CreateSubKey creates every missing key along the path and opens the last one
            // writable.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SuiteKey))
            {
                key.SetValue("InstallPath", folder);
                key.SetValue("OtoAccessServerPort", port.ToString());
            }

            try
            {
                RunTheModule(running, port);
            }
            finally
            {
                // the flag gone, the suite program the module started ends
                Directory.Delete(folder, true);
                if (missingKey != null)
                {
                    // Deleting the first key that was missing removes everything the test created
                    // beneath it. The false argument means no exception if that key is already
                    // gone.
                    Registry.LocalMachine.DeleteSubKeyTree(missingKey, false);
                }
                else
                {
                    // Opened writable (true) because Restore sets or deletes values.
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SuiteKey, true))
                    {
                        Restore(key, "InstallPath", installPath);
                        Restore(key, "OtoAccessServerPort", serverPort);
                    }
                }
            }
        }

        private static void RunTheModule(string running, int port)
        {
            var database = new OtoAccessMiaDatabase();
            var host = new OtoAccessHost(database);
            // The proxy's assembly must yield exactly one module.
            var module = Assert.Single(host.LoadModules(typeof(ModuleLoader).Assembly));
            Assert.Equal("Titan Suite", module.ModuleName);
            Assert.True(module.ModuleEnabled);

            var client = database.GetClientObject;
            client.FirstName = "Ann";
            client.SaveNew();
            var examiner = database.GetExaminerObject;
            examiner.FirstName = "Eve";
            examiner.LastName = "Lund";
            examiner.SaveNew();
            database.CurrentExaminerId = examiner.Id;

            host.InitializeModules();
            var group = database.GetHardwareGroupObject;
            group.GroupName = "Titan Suite";
            group.Load();
            // A nonzero id means a hardware group of that name exists after InitializeModules.
            Assert.NotEqual(0, group.Id);

            // With no client chosen the module does not open: it hands the session straight back.
            host.OpenModule(module);
            // Without a current client the session is finalized at once, so the count becomes 1
            // and no suite program is started.
            Assert.Equal(1, database.FinalizedSessionCount);

            database.CurrentClientId = client.Id;
            host.OpenModule(module);
            // The URL uses the port written to the registry, so the module's service must have
            // read it from there.
            var service = (IGenericService)Activator.GetObject(typeof(IGenericService), "tcp://localhost:" + port + "/ClientLockService");
            Assert.True(service.GetInterface<IDatabaseLock>().IsClientLocked);

            var mia = service.GetInstance<ZALNERO.Common.MIA2.IMia>(SuiteKey);
            var session = mia.GetSessionObject;
            session.SessionName = "Tympanometry";
            session.SaveNew(client.Id);
            var test = mia.GetTestObject;
            test.SessionId = session.Id;
            test.TestName = "Tymp 226 Hz";
            test.TestData = new byte[] { 1, 2, 3 };
            test.SaveNew();
            // RecordingSoftware is filled in by the save, not by the test.
            Assert.Equal("Titan Suite", session.RecordingSoftware);

            var saved = database.GetSessionObject;
            saved.Id = session.Id;
            saved.Load();
            Assert.Equal("Tympanometry", saved.SessionName);
            Assert.Equal(examiner.Id, saved.ExaminerId);
            DataRow testRow = saved.GetTestList().Tables[0].Rows.Cast<DataRow>().Single();
            // The bytes saved through the proxy come back unchanged in the host's fld_testdata
            // column.
            Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])testRow["fld_testdata"]);
            var owner = database.GetClientObject;
            owner.Id = client.Id;
            Assert.Equal(1, owner.GetSessionCount());

            // The suite program ends: the module closes and hands the session back to the host (the
            // news comes through the host window's message loop).
            File.Delete(running);
            // SpinUntil polls for up to 10000 ms. DoEvents pumps the window messages that carry
            // the module's close notice, moving the count from 1 to 2.
            Assert.True(SpinWait.SpinUntil(() => { Application.DoEvents(); return database.FinalizedSessionCount == 2; }, 10000));
        }

        /// <summary>
        /// Walks the path's prefixes from the top, for example "SOFTWARE", then "SOFTWARE\\A", and
        /// so on. It returns the first prefix that cannot be opened, or null if every one exists.
        /// </summary>
        private static string FirstMissingKey(string path)
        {
            string name = string.Empty;
            foreach (string part in path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                name = name.Length == 0 ? part : name + "\\" + part;
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(name))
                {
                    if (key == null)
                    {
                        return name;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A null value means it was absent before, so it is deleted. The false argument suppresses
        /// the exception if it is already missing.
        /// </summary>
        private static void Restore(RegistryKey key, string name, object value)
        {
            if (value == null)
            {
                key.DeleteValue(name, false);
            }
            else
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// Port 0 asks the system for a free ephemeral port. The listener is stopped at once so the
        /// module can bind that port.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// UseShellExecute = false starts the file directly. The call blocks until the process
        /// exits.
        /// </summary>
        private static void Syscall(string file, string arguments)
        {
            using (var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(file, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
            }
        }
    }
}
