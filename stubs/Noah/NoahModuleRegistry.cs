// Stand-in for Noah's module registry, where a module registers itself so Noah lists and starts it:
// kept in the registry (HKLM\SOFTWARE\HIMSA\Noah\Modules\<manufacturer>-<module>), as registration
// runs in a process of its own.
using System.Globalization;
using Microsoft.Win32;

namespace NoahStandIn
{
    public static class NoahModuleRegistry
    {
        public const string ModulesKey = @"SOFTWARE\HIMSA\Noah\Modules";

        public static void Register(int manufacturerId, int manufacturerModuleId, string moduleName, string exePath, string buttonDllPath, string version)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyOf(manufacturerId, manufacturerModuleId)))
            {
                key.SetValue("ModuleName", moduleName ?? string.Empty);
                key.SetValue("ExePath", exePath ?? string.Empty);
                key.SetValue("ButtonDLLPath", buttonDllPath ?? string.Empty);
                key.SetValue("Version", version ?? string.Empty);
            }
        }

        /// <summary>
        /// False when the module was not registered.
        /// </summary>
        public static bool Unregister(int manufacturerId, int manufacturerModuleId)
        {
            if (!IsRegistered(manufacturerId, manufacturerModuleId))
            {
                return false;
            }

            Registry.LocalMachine.DeleteSubKeyTree(KeyOf(manufacturerId, manufacturerModuleId));
            return true;
        }

        public static bool IsRegistered(int manufacturerId, int manufacturerModuleId)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyOf(manufacturerId, manufacturerModuleId)))
            {
                return key != null;
            }
        }

        /// <summary>
        /// A registered module's value (ModuleName, ExePath, ButtonDLLPath, Version); null when missing.
        /// </summary>
        public static string Value(int manufacturerId, int manufacturerModuleId, string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyOf(manufacturerId, manufacturerModuleId)))
            {
                return key?.GetValue(name) as string;
            }
        }

        private static string KeyOf(int manufacturerId, int manufacturerModuleId)
        {
            return ModulesKey + "\\" + manufacturerId.ToString(CultureInfo.InvariantCulture) + "-" + manufacturerModuleId.ToString(CultureInfo.InvariantCulture);
        }
    }
}
