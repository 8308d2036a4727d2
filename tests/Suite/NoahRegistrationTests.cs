using System;
using NoahStandIn;
using Xunit;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.Titan.Suite;

namespace Tests.Suite
{
    public class NoahRegistrationTests
    {
        private const int ManufacturerId = 0x7E51;

        private readonly int moduleId = new Random().Next(1, 0xFFFF);

        private SuiteConfiguration Configuration()
        {
            return new SuiteConfiguration
            {
                SuiteName = "Test Suite",
                SuiteVersion = new Version(2, 1, 305, 9),
                DevelopmentState = DevelopmentState.Beta,
                NoahConfiguration = new SuiteNoahConfiguration { NoahModuleId = (ManufacturerId << 16) | moduleId, Executable = "TitanModuleSuite.exe", Logofile = "Logo.dll" }
            };
        }

        [Fact]
        public void RegserverRegistersTheSuiteWithNoahAndUnregserverRemovesIt()
        {
            Assert.True(NoahRegistrationTools.IsRegistrationRequsted(new[] { "-regserver" }));

            Assert.True(NoahRegistrationTools.Register(new[] { "-REGSERVER" }, Configuration()));

            Assert.True(NoahModuleRegistry.IsRegistered(ManufacturerId, moduleId));
            Assert.Equal("Test Suite", NoahModuleRegistry.Value(ManufacturerId, moduleId, "ModuleName"));
            Assert.Equal("2.1.305 BETA", NoahModuleRegistry.Value(ManufacturerId, moduleId, "Version"));
            Assert.EndsWith("TitanModuleSuite.exe", NoahModuleRegistry.Value(ManufacturerId, moduleId, "ExePath"));

            Assert.True(NoahRegistrationTools.Register(new[] { "-unregserver" }, Configuration()));
            Assert.False(NoahModuleRegistry.IsRegistered(ManufacturerId, moduleId));
            Assert.False(NoahRegistrationTools.Register(new[] { "-UNREGSERVER" }, Configuration()));
        }

        [Fact]
        public void OnlyTheFirstArgumentAsksForRegistration()
        {
            Assert.False(NoahRegistrationTools.IsRegistrationRequsted(new[] { "Noah", "-REGSERVER" }));
            Assert.False(NoahRegistrationTools.IsRegistrationRequsted(new string[0]));
            Assert.False(NoahRegistrationTools.Register(new[] { "Noah", "-REGSERVER" }, Configuration()));
        }
    }
}
