// Stand-in for the two host programs' start of the suite. "HostStart.exe Noah": Noah (stubs/Noah)
// installed, with a client added and selected, starts the suite's Program.Main in its own process
// with Noah's module argument. "HostStart.exe OtoAccess": the OtoAccess shell (stubs/OtoAccess)
// with a client selected in its MIA database, the suite's install path where the suite's module
// loader reads it, and the suite's module assembly loaded into the shell.
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using NoahStandIn;
using OtoAccessStandIn;
using TitanSuiteOtoAccessProxy;

namespace HostStart
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string suite = typeof(ModuleLoader).Assembly.Location;
            if (args.Length > 0 && args[0] == "OtoAccess")
            {
                var database = new OtoAccessMiaDatabase();
                var client = database.GetClientObject;
                client.FirstName = "Ann";
                client.LastName = "Lee";
                client.SaveNew();
                database.CurrentClientId = client.Id;
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Evrovex\\Titan Suite\\"))
                {
                    key.SetValue("InstallPath", Path.GetDirectoryName(suite));
                }

                var host = new OtoAccessHost(database) { Text = "OtoAccess" };
                host.LoadModules(suite);
                host.InitializeModules();
                Application.Run(host);
            }
            else
            {
                NoahHost.Install("4.30");
                NoahHost.AddClient("Ann", "Lee", new DateTime(1970, 3, 4));
                typeof(ModuleLoader).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "-NoahModuleApiModule" } });
            }
        }
    }
}
