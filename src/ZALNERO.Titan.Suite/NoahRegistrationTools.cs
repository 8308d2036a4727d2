/*
 * Handles the suite's command-line registration mode, chosen when the first argument is -REGSERVER
 * or -UNREGSERVER in any casing. Register asks VersionInfoFactory which Noah engine is present.
 * For Noah 4 it fills and submits a module registration from ModuleRegistrationFactory. For Noah 3
 * it runs a separate server executable with a register or unregister switch. Noah 4 failures are
 * traced and returned as false, while the Noah 3 paths report true whatever the external process
 * does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using SELDAVEX.Database.NoahDatabaseNext;
using SELDAVEX.Database.NoahDatabaseNext.Interfaces;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.Titan.Suite
{
    public static class NoahRegistrationTools
    {
        /// <summary>
        /// Determins if Noah registratoin is requested
        /// </summary>
        /// <param name="args">Arguments that was passed tho the Notah view suite</param>
        /// <returns></returns>
        public static bool IsRegistrationRequsted(string[] args)
        {
            // True when the first argument asks for registration or deregistration. args must not
            // be null, and an empty array gives false.
            return NoahRegistrationTools.IsNoahRegistrationRequested(args) || NoahRegistrationTools.IsNoahDeregistrationRequested(args);
        }

        /// <summary>
        /// Registration entry routine
        /// </summary>
        /// <param name="args">Arguments where "-REGSERVER" man registration shall commence</param>
        /// <param name="suiteConfiguration">Suite configuration</param>
        public static bool Register(string[] args, IConfiguration suiteConfiguration)
        {
            // Only one of the two tests can match, since both look at the same first argument.
            // When neither matches, the method returns false.
            if (IsNoahRegistrationRequested(args))
            {
                var noahVersionInformation = VersionInfoFactory.Create();
                Trace.WriteLine(noahVersionInformation.IsNoahEngine3 ? "Noah3 detected" : "Noah4 detected");

                return noahVersionInformation.IsNoahEngine3 ?
                    RegisterNoah3(suiteConfiguration) :
                    RegisterNoah4(suiteConfiguration);
            }

            if (IsNoahDeregistrationRequested(args))
            {
                var noahVersionInfo = VersionInfoFactory.Create();

                return noahVersionInfo.IsNoahEngine3 ?
                    DeregisterNoah3(suiteConfiguration) :
                    DeregisterNoah4(suiteConfiguration);
            }

            return false;
        }

        /// <summary>
        /// Builds suite version string
        /// </summary>
        /// <param name="suiteConfiguration">Suite configuration</param>
        /// <returns>A suite version that conforms to Noah</returns>
        private static string BuildSuiteVersion(IConfiguration suiteConfiguration)
        {
            // Builds Major.Minor.Build with no revision, then adds a suffix for three development
            // states. For example, 2.5.130 in Beta gives "2.5.130 BETA", and any other state
            // leaves the plain number.
            string suiteVersion = suiteConfiguration.SuiteVersion.Major.ToString() + "." + suiteConfiguration.SuiteVersion.Minor.ToString() + "." + suiteConfiguration.SuiteVersion.Build.ToString();

            if (suiteConfiguration.DevelopmentState == SuiteCommon.SuiteCommonLibrary.Enums.DevelopmentState.Alpha)
                suiteVersion += " ALPHA";
            if (suiteConfiguration.DevelopmentState == SuiteCommon.SuiteCommonLibrary.Enums.DevelopmentState.Beta)
                suiteVersion += " BETA";
            if (suiteConfiguration.DevelopmentState == SuiteCommon.SuiteCommonLibrary.Enums.DevelopmentState.ReleaseCandidate)
                suiteVersion += " RC";

            return suiteVersion;
        }

        /// <summary>
        /// Noah 4 registration
        /// </summary>
        private static bool RegisterNoah4(IConfiguration suiteConfiguration)
        {
            bool registered = false;

            try
            {
                var registration = ModuleRegistrationFactory.Create();

                registration.ModuleData.ModuleName = suiteConfiguration.SuiteName;

                // NoahModuleId packs two 16-bit values: the high half becomes the manufacturer id
                // and the low half the module id. For example, 0x00120034 gives ManufacturerId
                // 0x12 and ManufacturerModuleId 0x34.
                registration.ModuleData.ManufacturerId = (suiteConfiguration.NoahConfiguration.NoahModuleId >> 16) & 0xFFFF;
                registration.ModuleData.ManufacturerModuleId = suiteConfiguration.NoahConfiguration.NoahModuleId & 0x00FFFF;

                // Both configured names are taken as relative to the application's startup folder.
                registration.ModuleData.ExePath = Path.Combine(Application.StartupPath, suiteConfiguration.NoahConfiguration.Executable);
                registration.ModuleData.ButtonDLLPath = Path.Combine(Application.StartupPath, suiteConfiguration.NoahConfiguration.Logofile);
                registration.ModuleData.Version = BuildSuiteVersion(suiteConfiguration);

                // Any exception from the factory, the settings or Register leaves registered false
                // and is only traced.
                registered = registration.Register();
            }
            catch (Exception exception)
            {
                Trace.WriteLine("Registration failed sue to; " + exception.Message);
            }

            return registered;
        }

        /// <summary>
        /// Creates the supported Noah protocols
        /// </summary>
        private static List<IModuleRegistrationProtocol> CreateSupportedRemProtocols(IModuleRegistration registration)
        {
            // Builds one protocol, with id 1, that carries two data types made from the number
            // pairs shown. Each call returns new lists.
            var dataTypes = new List<IModuleRegistrationDataType>
            {
                registration.CreateDateType(100, 2),
                registration.CreateDateType(100, 3)
            };

            return new List<IModuleRegistrationProtocol> {registration.CreateProtocol(1, dataTypes)};
        }

        private static List<IModuleRegistrationDataType> CreateSupportedRemDataTypes(IModuleRegistration registration)
        {
            // Returns a new list of three data types made from the number pairs shown.
            return new List<IModuleRegistrationDataType> {
                    registration.CreateDateType(200, 1),
                    registration.CreateDateType(100, 3),
                    registration.CreateDateType(100, 4)};
        }

        /// <summary>
        /// Remove registration for Noah 3 module
        /// </summary>
        private static bool DeregisterNoah3(IConfiguration suiteConfiguration)
        {
            // Returns true in every case, because RunServer catches its own exceptions and the
            // exit code is not read.
            string argument = "-unregserver";
            RunServer(suiteConfiguration.NoahConfiguration.ExecutableNoah3Server, argument);
            return true;
        }

        private static bool DeregisterNoah4(IConfiguration suiteConfiguration)
        {
            bool unregistered = false;

            try
            {
                var registration = ModuleRegistrationFactory.Create();

                // Only the two ids are set, split from NoahModuleId as in RegisterNoah4. The name,
                // paths and version stay unfilled.
                registration.ModuleData.ManufacturerId = (suiteConfiguration.NoahConfiguration.NoahModuleId >> 16) & 0xFFFF;
                registration.ModuleData.ManufacturerModuleId = suiteConfiguration.NoahConfiguration.NoahModuleId & 0x00FFFF;


                unregistered = registration.Unregister();
            }
            catch (Exception exception)
            {
                Trace.WriteLine("Deregistration failed due to : " + exception.Message);
            }

            return unregistered;
        }

        private static bool RegisterNoah3(IConfiguration suiteConfiguration)
        {
            // Follows the same pattern as DeregisterNoah3 with the register switch, and also
            // returns true even if the server could not be started.
            string argument = "-regserver Titan";
            RunServer(suiteConfiguration.NoahConfiguration.ExecutableNoah3Server, argument);
            return true;
        }

        /// <summary>
        /// Common executable starter
        /// </summary>
        /// <param name="executable">Executable</param>
        /// <param name="argument">Arguments that should be passed to the executable</param>
        private static void RunServer(string executable, string argument)
        {
            try
            {
                // Joins the running executable's directory and the given name with a backslash, so
                // executable must be a relative name.
                executable = Path.GetDirectoryName(Application.ExecutablePath) + @"\" + executable;

                System.Diagnostics.Process noahRegisterProcess = new System.Diagnostics.Process();

                noahRegisterProcess.StartInfo.FileName = executable;
                noahRegisterProcess.StartInfo.Arguments = argument;
                noahRegisterProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                // Logs whether the file exists but starts it either way. A missing file surfaces
                // as an exception from Start, which the catch below traces.
                Trace.WriteLine(string.Format("Executable \"{0}\" exits : {1}", executable, File.Exists(executable)));
                noahRegisterProcess.Start();
                Trace.WriteLine("Process started: " + executable);
                // Blocks the caller until the server exits, so the work is done before Register
                // returns. The exit code is not inspected.
                noahRegisterProcess.WaitForExit();
                Trace.WriteLine("Process ended: " + executable);
            }
            catch (Exception exception)
            {
                Trace.WriteLine("Process failed: " + exception.Message);
            }
        }

        /// <summary>
        /// De-registration of Noah module is requested if first argument is "-UNREGSERVER"
        /// </summary>
        /// <param name="arguments">Arguments that have been passed to the suite</param>
        private static bool IsNoahDeregistrationRequested(string[] arguments)
        {
            // Only the first argument counts. ToUpper makes the test case-insensitive. An empty
            // array compares an empty string and gives false, and a null first element would
            // throw.
            return (arguments.Length > 0 ? arguments[0].ToUpper() : "").Equals("-UNREGSERVER");
        }

        /// <summary>
        /// Registration of Noah module is requested if first argument is "-REGSERVER"
        /// </summary>
        /// <param name="arguments">Arguments that have been passed to the suite</param>
        private static bool IsNoahRegistrationRequested(string[] arguments)
        {
            // Mirrors the deregistration test, using "-REGSERVER".
            return (arguments.Length > 0 ? arguments[0].ToUpper() : "").Equals("-REGSERVER");
        }
    }
}
