using Xunit;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using Side = ZALNERO.Common.GeneralHardware.DeviceSync.Side;

namespace Tests.Suite
{
    /// <summary>
    /// Several names stand for one value in these enums; sessions, settings and the command line store and
    /// compare the name, so each value must print as its main name under Mono.
    /// </summary>
    public class EnumNameTests
    {
        [Fact]
        public void ValuesWithSeveralNamesPrintTheirMainName()
        {
            Assert.Equal("Right Left Both", $"{EarSide.EarRight} {EarSide.LEFT} {EarSide.stereo}");
            Assert.Equal("Left Right Both", $"{Side.left} {Side.right} {Side.both}");
            Assert.Equal("IMP DPOAE TEOAE ABRIS", $"{ModuleId.Impedance} {ModuleId.Dp} {ModuleId.Te} {ModuleId.Abr}");
            Assert.Equal("StandAlone Noah4", $"{(DatabaseType)1} {(DatabaseType)3}");
        }
    }
}
