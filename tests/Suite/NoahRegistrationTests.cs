/*
 * Checks the suite's Noah registration, made by NoahRegistrationTools, against the machine's Noah
 * module registry, which NoahModuleRegistry reads and restores. The first test registers, checks
 * the values the registry holds, unregisters and then restores whatever registration the machine
 * held before. The second test checks that a registration flag counts only as the first argument.
 */
using System.Linq;
using NoahStandIn;
using Xunit;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.Titan.Suite;

namespace Tests.Suite
{
    public class NoahRegistrationTests
    {
        private static readonly string[] Values = { "ModuleName", "ExePath", "ButtonDLLPath", "Version" };

        private readonly IConfiguration configuration = new TitanConfiguration.TitanConfiguration();

        [Fact]
        public void RegserverRegistersTheSuiteWithNoahAndUnregserverRemovesIt()
        {
            // NoahModuleId packs the manufacturer into its upper 16 bits and the module into its
            // lower 16, so an id of 0x00020010 gives manufacturer 2 and module 16.
            int manufacturer = configuration.NoahConfiguration.NoahModuleId >> 16;
            int module = configuration.NoahConfiguration.NoahModuleId & 0xFFFF;
            // the suite's registration as the machine holds it goes back at the end
            string[] held = Values.Select(name => NoahModuleRegistry.Value(manufacturer, module, name)).ToArray();
            try
            {
                // The flag is matched in any case: "-regserver" here and "-REGSERVER" below both
                // count.
                Assert.True(NoahRegistrationTools.IsRegistrationRequsted(new[] { "-regserver" }));

                Assert.True(NoahRegistrationTools.Register(new[] { "-REGSERVER" }, configuration));

                Assert.True(NoahModuleRegistry.IsRegistered(manufacturer, module));
                Assert.Equal("Titan Suite", NoahModuleRegistry.Value(manufacturer, module, "ModuleName"));
                Assert.Equal("3.7.2", NoahModuleRegistry.Value(manufacturer, module, "Version"));
                Assert.EndsWith("TitanModuleSuite.exe", NoahModuleRegistry.Value(manufacturer, module, "ExePath"));

                Assert.True(NoahRegistrationTools.Register(new[] { "-unregserver" }, configuration));
                Assert.False(NoahModuleRegistry.IsRegistered(manufacturer, module));
                // With nothing left registered, a second unregister is expected to report false.
                Assert.False(NoahRegistrationTools.Register(new[] { "-UNREGSERVER" }, configuration));
            }
            finally
            {
                // Removing the registration first means the restore starts from nothing.
                NoahModuleRegistry.Unregister(manufacturer, module);
                // held[0] is ModuleName; null means the machine held no registration, so none is
                // put back.
                if (held[0] != null)
                {
                    NoahModuleRegistry.Register(manufacturer, module, held[0], held[1], held[2], held[3]);
                }
            }
        }

        [Fact]
        public void OnlyTheFirstArgumentAsksForRegistration()
        {
            Assert.False(NoahRegistrationTools.IsRegistrationRequsted(new[] { "Noah", "-REGSERVER" }));
            Assert.False(NoahRegistrationTools.IsRegistrationRequsted(new string[0]));
            Assert.False(NoahRegistrationTools.Register(new[] { "Noah", "-REGSERVER" }, configuration));
        }
    }
}
