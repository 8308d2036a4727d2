/*
 * Wraps an external suite executable, found through the registry, as a module adapter. The static
 * constructor runs once per app domain and adds a resolver that maps requests for this assembly
 * and two library assemblies to the already loaded copies. Each instance constructor reads the
 * install path, checks the executable exists, then creates the wrapper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using ZALNERO.Common.DatabaseExtensions;
using ZALNERO.Common.MIA;
using ZALNERO.Common.MIA.Shell;
using ZALNERO.Common.OtoAccessModuleProxyNext;
using ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter;
using Microsoft.Win32;
using TitanSuiteOtoAccessProxy.Properties;

namespace TitanSuiteOtoAccessProxy
{
    public class ModuleLoaderBase : ModuleAdapter
    {
        private static readonly List<Assembly> KnownAssemblies;

        static ModuleLoaderBase()
        {
            KnownAssemblies = new List<Assembly>();
            KnownAssemblies.Add(typeof(ModuleLoader).Assembly);
            KnownAssemblies.Add(typeof(IDatabaseLock).Assembly);
            KnownAssemblies.Add(typeof(IMia).Assembly);
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Only an exact full-name match is returned; for any other request this handler
            // returns null.
            return KnownAssemblies.FirstOrDefault(assembly => assembly.FullName == args.Name);
        }

        public ModuleLoaderBase(string hardwareName, string moduleName, string instrumentName, string executableName, string registrySubKey, Bitmap icon)
        {
            // When the registry read fails, the path is just the executable name, so File.Exists
            // checks the current directory.
            string path = Path.Combine(ReadModulePath(registrySubKey), executableName);
            if (File.Exists(path))
            {
                mia2Module = new ModuleWrapper(hardwareName, moduleName, instrumentName, path, icon, registrySubKey);
            }
            else
                MessageBox.Show(String.Format(Resources.SuiteIsNotFoundX, path));
        }

        public static string ReadModulePath(string subKey)
        {
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(subKey);
                return key.GetValue("InstallPath").ToString();

            }
            catch
            {
                return String.Empty;
            }
        }
    }
}
