using System;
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
            var userSettings = new SettingsFolder(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "user.config");
            AppDomain domain = AppDomain.CreateDomain(testClass.Name + "." + body, null, AppDomain.CurrentDomain.SetupInformation);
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
