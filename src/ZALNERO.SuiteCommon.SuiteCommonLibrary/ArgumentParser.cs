using System;

using SELDAVEX.Common.DatabaseInterface;
using DatabaseType = SELDAVEX.Common.DatabaseInterface.DatabaseType;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary
{
    /// <summary>
    /// Provides Argument Parsing of the command-line arguments passed to the
    /// application, selecting the <see cref="DatabaseType"/> to use and
    /// detecting registration requests.
    /// </summary>
    ///
    public static class ArgumentParser
    {
        /// <summary>
        /// Only the first argument is ever inspected. With no arguments this returns "-noarg",
        /// which matches no mode flag, so Database falls back to Std.
        /// </summary>
        private static string ExtractArgument(string[] args)
        {
            if (args.Length == 0)
            {
                return "-noarg";
            }
            
            // Upper-cased here so the exact comparisons for registration match in any case.
            return args[0].ToUpper();
        }
        

        private static bool IsStandAloneRequested(string argument)
        {
            return argument.ToUpper().Contains("-STANDALONE");
        }


        private static bool IsATLASRequested(string argument)
        {
            return argument.ToUpper().Contains("-ATLAS");
        }

        private static bool IsMIARequested(string argument)
        {
            return argument.ToUpper().Contains("-MIA");
        }

        private static bool IsEchoRequested(string argument)
        {
            return argument.ToUpper().Contains("-ECHO");
        }

        /// <summary>
        /// Returns true if one of the Noah arguments is present in the argument.
        /// </summary>
        /// <param name="argument"></param>
        /// <returns></returns>
        private static bool IsNoah4Requested(string argument)
        {

            // Contains, not Equals, so the flag may appear anywhere inside the first argument.
            if (argument.ToUpper().Contains("-NOAH4"))
            {
                return true;
            }

            // Is newer argument passed to start Noah 4, now.
            if (argument.ToUpper().Contains("-NOAHMODULEAPIMODULE"))
            {
                return true;
            }

            if (argument.ToUpper().Contains("-NOAHMODULEAPIACTION"))
            {
                return true;
            }
            
            // "-NOAHIMC" counts as a Noah request, so it maps to ModuleApi.
            if (IsRunningNoahImc(argument))
            {
                return true;
            }

            return false;
        }

        public static bool IsNoahDeregistratinRequested(string[] arguments)
        {
            return ArgumentParser.ExtractArgument(arguments).ToUpper().Equals("-UNREGSERVER");
        }

        public static bool IsNoahRegistrationRequested(string[] arguments)
        {
            return ArgumentParser.ExtractArgument(arguments).ToUpper().Equals("-REGSERVER");
        }

        /// <summary>
        /// Enabled Enum based on the argument. Defaults to
        /// <see cref="DatabaseType.Std"/> if no Argument.
        /// </summary>
        /// <param name="arguments">Arguments passed to application</param>
        /// <returns>The database type requested by the first argument</returns>
        public static SELDAVEX.Common.DatabaseInterface.DatabaseType Database(string[] arguments)
        {
            string argument = ArgumentParser.ExtractArgument(arguments);
            // The first match wins in this order. For example, an argument containing both
            // "-ATLAS" and "-NOAH4" gives MsSql, and anything unrecognised gives Std.
            if (IsStandAloneRequested(argument))
            {
                return DatabaseType.Std;
            }

            if (IsATLASRequested(argument))
            {
                return DatabaseType.MsSql;
            }

            if (IsNoah4Requested(argument))
            {
                return DatabaseType.ModuleApi;
            }

            if (IsMIARequested(argument))
            {
                return DatabaseType.Mia;
            }

            if (IsEchoRequested(argument))
            {
                return DatabaseType.Echo;
            }

            return DatabaseType.Std;
        }

        /// <summary>
        /// Like the other checks, this looks at the first argument only.
        /// </summary>
        public static bool IsRunningNoahImc(string[] arguments)
        {
            return IsRunningNoahImc(ArgumentParser.ExtractArgument(arguments));
        }
        public static bool IsRunningNoahImc(string argument)
        {
            if (argument.ToUpper().Contains("-NOAHIMC"))
            {
                return true;
            }

            return false;
        }
    }
}
