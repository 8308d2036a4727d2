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
            return NoahRegistrationTools.IsNoahRegistrationRequested(args) || NoahRegistrationTools.IsNoahDeregistratinRequested(args);
        }

        /// <summary>
        /// Registration entry routine
        /// </summary>
        /// <param name="args">Arguments where "-REGSERVER" man registration shall commence</param>
        /// <param name="suiteConfiguration">Suite configuration</param>
        public static bool Register(string[] args, IConfiguration suiteConfiguration)
        {
            // Registration is tested before deregistration. Both look only at the first argument,
            // so at most one can match, and false is returned when neither does.
            if (IsNoahRegistrationRequested(args))
            {
                var noahVersionInformation = VersionInfoFactory.Create();
                Trace.WriteLine(noahVersionInformation.IsNoahEngine3 ? "Noah3 detected" : "Noah4 detected");

                // Noah 3 registers by running a separate server executable. Noah 4 registers
                // through the database library.
                return noahVersionInformation.IsNoahEngine3 ?
                    RegisterNoah3(suiteConfiguration) :
                    RegisterNoah4(suiteConfiguration);
            }

            if (IsNoahDeregistratinRequested(args))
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
            // Revision is left out. For example, version 2.1.305 in Beta gives "2.1.305 BETA", and
            // states other than Alpha, Beta and ReleaseCandidate add no suffix.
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
            bool ret = false;

            try
            {
                var reg = ModuleRegistrationFactory.Create();

                reg.ModuleData.ModuleName = suiteConfiguration.SuiteName;

                // NoahModuleId packs two 16-bit ids: the upper half is the manufacturer id and the
                // lower half the module id. For example, 0x00120034 gives ManufacturerId 0x12 and
                // ManufacturerModuleId 0x34.
                reg.ModuleData.ManufacturerId = (suiteConfiguration.NoahConfiguration.NoahModuleId >> 16) & 0xFFFF;
                reg.ModuleData.ManufacturerModuleId = suiteConfiguration.NoahConfiguration.NoahModuleId & 0x00FFFF;

                reg.ModuleData.ExePath = Path.Combine(Application.StartupPath, suiteConfiguration.NoahConfiguration.Executable);
                reg.ModuleData.ButtonDLLPath = Path.Combine(Application.StartupPath, suiteConfiguration.NoahConfiguration.Logofile);
                reg.ModuleData.Version = BuildSuiteVersion(suiteConfiguration);

                ret = reg.Register();
            }
            catch (Exception exp)
            {
                // Any exception from the factory or from Register is traced and reported as false.
                Trace.WriteLine("Registration failed sue to; " + exp.Message);
            }

            return ret;
        }

        /// <summary>
        /// Creates the supported Noah protocols
        /// </summary>
        private static List<IModuleRegistrationProtocol> CreateSupportedRemProtocols(IModuleRegistration reg)
        {
            var dataTypes = new List<IModuleRegistrationDataType>
            {
                reg.CreateDateType(100, 2),
                reg.CreateDateType(100, 3)
            };

            return new List<IModuleRegistrationProtocol> {reg.CreateProtocol(1, dataTypes)};
        }

        private static List<IModuleRegistrationDataType> CreateSupportedRemDataypes(IModuleRegistration reg)
        {
            return new List<IModuleRegistrationDataType> {
                    reg.CreateDateType(200, 1),
                    reg.CreateDateType(100, 3),
                    reg.CreateDateType(100, 4)};
        }

        /// <summary>
        /// Remove registration for Noah 3 module
        /// </summary>
        private static bool DeregisterNoah3(IConfiguration suiteConfiguration)
        {
            // Like RegisterNoah3, this returns true regardless of the server's outcome.
            string argument = "-unregserver";
            RunServer(suiteConfiguration.NoahConfiguration.ExecutableNoah3Server, argument);
            return true;
        }

        private static bool DeregisterNoah4(IConfiguration suiteConfiguration)
        {
            bool ret = false;

            try
            {
                var reg = ModuleRegistrationFactory.Create();

                // Split the same way as in RegisterNoah4, so this pair names the registration
                // being removed.
                reg.ModuleData.ManufacturerId = (suiteConfiguration.NoahConfiguration.NoahModuleId >> 16) & 0xFFFF;
                reg.ModuleData.ManufacturerModuleId = suiteConfiguration.NoahConfiguration.NoahModuleId & 0x00FFFF;


                ret = reg.Unregister();
            }
            catch (Exception exp)
            {
                Trace.WriteLine("Deregistration failed due to : " + exp.Message);
            }

            return ret;
        }

        /// <summary>
        /// Returns true whatever the server process does, because RunServer traces failures instead
        /// of throwing.
        /// </summary>
        private static bool RegisterNoah3(IConfiguration suiteConfiguration)
        {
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
                // Resolved against the running suite's directory, not the working directory.
                executable = Path.GetDirectoryName(Application.ExecutablePath) + @"\" + executable;

                System.Diagnostics.Process noahRegisterProcess = new System.Diagnostics.Process();

                noahRegisterProcess.StartInfo.FileName = executable;
                noahRegisterProcess.StartInfo.Arguments = argument;
                noahRegisterProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                // Existence is only traced. A missing file makes Start throw, which the catch
                // below traces.
                Trace.WriteLine(string.Format("Executable \"{0}\" exits : {1}", executable, File.Exists(executable)));
                noahRegisterProcess.Start();
                Trace.WriteLine("Process started: " + executable);
                // Blocks until the server exits, so the suite does not end before registration
                // finishes. The exit code is not read.
                noahRegisterProcess.WaitForExit();
                Trace.WriteLine("Process ended: " + executable);
            }
            catch (Exception exp)
            {
                Trace.WriteLine("Process failed: " + exp.Message);
            }
        }

        /// <summary>
        /// De-registration of Noah module is requested if first argument is "-UNREGSERVER"
        /// </summary>
        /// <param name="arguments">Arguments that have been passed to the suite</param>
        private static bool IsNoahDeregistratinRequested(string[] arguments)
        {
            // Case-insensitive match on the first argument only. An empty argument array compares
            // as an empty string and gives false.
            return (arguments.Length > 0 ? arguments[0].ToUpper() : "").Equals("-UNREGSERVER");
        }

        /// <summary>
        /// Registration of Noah module is requested if first argument is "-REGSERVER"
        /// </summary>
        /// <param name="arguments">Arguments that have been passed to the suite</param>
        private static bool IsNoahRegistrationRequested(string[] arguments)
        {
            return (arguments.Length > 0 ? arguments[0].ToUpper() : "").Equals("-REGSERVER");
        }
    }
}
