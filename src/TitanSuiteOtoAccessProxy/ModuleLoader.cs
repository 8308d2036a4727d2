/*
 * Defines the concrete Titan Suite module loader. It only passes fixed arguments to
 * ModuleLoaderBase: hardware and instrument names, executable file name, the HKLM registry subkey
 * holding the install path, and an icon. Its attributes carry module metadata and demand FullTrust
 * from callers.
 */
using System;
using System.Drawing;
using System.Security.Permissions;
using ZALNERO.Common.DatabaseExtensions;
using ZALNERO.Common.MIA;
using ZALNERO.Common.MIA.Shell;
using ZALNERO.Common.OtoAccessModuleProxyNext;
using ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter;
using Microsoft.Win32;
using TitanSuiteOtoAccessProxy.Properties;

namespace TitanSuiteOtoAccessProxy
{
    [ModuleType(Product = "Titan Suite", Manufacturer = "IA", FrameworkVersion = "2.0", Priority = 2, Version = "1.0.0.0")]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public sealed class ModuleLoader : ModuleLoaderBase
    {
        internal const string ActualModuleName = "Titan Suite";

        /// <summary>
        /// ActualModuleName is passed as the moduleName argument.
        /// </summary>
        public ModuleLoader()
            : base("Titan", ActualModuleName, "Titan", "TitanModuleSuite.exe",
                   "SOFTWARE\\Evrovex\\Titan Suite\\", Resources.Icon)
        {
        }
    }
}
