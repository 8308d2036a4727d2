/*
 * Checks how command-line arguments choose the database type and whether Noah registration is
 * asked for. Two parsers are tested: ArgumentParser.Database and the GetDatabaseType extension on
 * the argument array. They recognize different options, and both fall back to StandAlone when
 * there are no arguments or an unknown first one. The registration checks look only at the first
 * argument.
 */
using SELDAVEX.Common.DatabaseInterface;
using Xunit;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteLogic;

namespace Tests.Suite
{
    public class ArgumentParserTests
    {
        [Theory]
        [InlineData(new string[0], DatabaseType.StandAlone)]
        [InlineData(new[] { "-standalone" }, DatabaseType.StandAlone)]
        [InlineData(new[] { "-Atlas" }, DatabaseType.Atlas)]
        [InlineData(new[] { "-noah4" }, DatabaseType.Noah4)]
        [InlineData(new[] { "-NoahModuleApiAction:17" }, DatabaseType.Noah4)]
        [InlineData(new[] { "-noahimc" }, DatabaseType.Noah4)]
        [InlineData(new[] { "-mia" }, DatabaseType.Mia)]
        [InlineData(new[] { "-echo" }, DatabaseType.EchoOtoAccess)]
        [InlineData(new[] { "-unknown" }, DatabaseType.StandAlone)]
        public void TheFirstArgumentChoosesTheDatabase(string[] arguments, DatabaseType expected)
        {
            // Several spellings map to Noah4 here, including one with a suffix after a colon.
            Assert.Equal(expected, ArgumentParser.Database(arguments));
        }

        [Theory]
        [InlineData(new string[0], DatabaseType.StandAlone)]
        [InlineData(new[] { "--MSSQL" }, DatabaseType.MSSQL)]
        [InlineData(new[] { "-noah4" }, DatabaseType.Noah4)]
        [InlineData(new[] { "-NoahModuleApiModule" }, DatabaseType.NoahModule)]
        [InlineData(new[] { "-network" }, DatabaseType.Network)]
        [InlineData(new[] { "-something" }, DatabaseType.StandAlone)]
        public void TheSuiteToolsChooseTheDatabaseFromTheFirstArgument(string[] arguments, DatabaseType expected)
        {
            // This parser recognizes options the first does not, such as "--MSSQL", "-network" and
            // "-NoahModuleApiModule", which gives NoahModule rather than Noah4.
            Assert.Equal(expected, arguments.GetDatabaseType());
        }

        [Theory]
        [InlineData(new[] { "-regserver" }, true, false)]
        [InlineData(new[] { "-unregserver" }, false, true)]
        [InlineData(new[] { "x", "-regserver" }, false, false)]
        [InlineData(new string[0], false, false)]
        public void RegistrationIsAskedForByTheFirstArgumentOnly(string[] arguments, bool register, bool deregister)
        {
            // The case with "x" first shows that "-regserver" in second place is ignored.
            Assert.Equal(register, ArgumentParser.IsNoahRegistrationRequested(arguments));
            Assert.Equal(deregister, ArgumentParser.IsNoahDeregistratinRequested(arguments));
        }
    }
}
