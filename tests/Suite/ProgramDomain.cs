using System;
using System.IO;
using System.Reflection;

namespace Tests.Suite
{
    /// <summary>
    /// Runs a test's body in an application domain of its own, as the program runs in a process of
    /// its own: the modules' managers and settings the program keeps in static members start fresh
    /// there and are gone with it, so neither this test nor the others see what the other made. The
    /// user settings the program saves there (kept per domain) are left as found.
    /// </summary>
    internal static class ProgramDomain
    {
        /// <summary>Runs the static method <paramref name="body"/> of the test class in a new domain.</summary>
        public static void Run(Type testClass, string body)
        {
            // the user settings (user.config) the program saves are kept per domain under the local application data folder
            string localData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var userSettings = new SettingsFolder(localData, "user.config");
            string name = testClass.Name + "." + body;
            // in a folder named after the domain: the program starts without those an earlier (broken off) run left there
            foreach (string left in Directory.Exists(localData) ? Directory.GetFiles(localData, "user.config", SearchOption.AllDirectories) : new string[0])
            {
                if (Path.GetFileName(Path.GetDirectoryName(left)).StartsWith(name + "_", StringComparison.Ordinal))
                {
                    File.Delete(left);
                }
            }

            AppDomain domain = AppDomain.CreateDomain(name, null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("body", testClass.GetMethod(body, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public));
                domain.DoCallBack(RunBody);
                if (domain.GetData("failure") is string failure)
                {
                    throw new Exception(failure);
                }
            }
            finally
            {
                AppDomain.Unload(domain);
                userSettings.Dispose();
            }
        }

        private static void RunBody()
        {
            try
            {
                ((MethodInfo)AppDomain.CurrentDomain.GetData("body")).Invoke(null, null);
            }
            catch (TargetInvocationException error)
            {
                AppDomain.CurrentDomain.SetData("failure", error.InnerException.ToString());
            }
        }
    }
}
