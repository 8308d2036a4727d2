using System;
using System.Reflection;
using Xunit;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.License.Enumerators;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.Titan.Common.TitanHardware;

namespace Tests.Hardware
{
    /// <summary>
    /// The modules' licence holders ask the instrument, through the Titan driver's licence, for each
    /// feature of their own module: an instrument that holds every licence but one feature of the
    /// module refuses that feature alone.
    /// </summary>
    public class ModuleLicenseTests
    {
        private const ushort IsLicensed = 0x040E;

        private readonly IGeneralHardware hardware;
        private readonly ScriptedInstrument instrument = new ScriptedInstrument();

        public ModuleLicenseTests()
        {
            hardware = TitanHwCreator.CreateHardware();
            ((ICommunicationControl)hardware).Communication = instrument;
            // The driver's licence keeps the channel it was made on: it is made on the scripted one.
            Type license = typeof(TitanHwCreator).Assembly.GetType("ZALNERO.Titan.Common.TitanHardware.License");
            hardware.GetType().BaseType.GetField("license", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(hardware, Activator.CreateInstance(license, instrument));
        }

        [Fact]
        public void TheTeModuleIsRefusedTheFeatureItsLicenceLacksAndGrantedTheOthers()
        {
            HoldAllBut(Types.Teoae, Types.ExtendedDuration);

            WithNewInstance(typeof(LicenseManager), "instance", () =>
            {
                LicenseManager.Instance().ReadLicense(hardware);

                Assert.False(LicenseManager.Instance().ExtendedTestTime);
                Assert.True(LicenseManager.Instance().FFTView);
                Assert.True(LicenseManager.Instance().AdvancedDisplay);
                Assert.True(LicenseManager.Instance().HasLicense(LicenseType.MultiBand));
            });
        }

        [Fact]
        public void TheDpModuleIsRefusedTheFeatureItsLicenceLacksAndGrantedTheOthers()
        {
            HoldAllBut(Types.Dpoae, Types.DpIo);

            WithNewInstance(typeof(LicenseHolder), "licenseHolder", () =>
            {
                LicenseHolder.Instance().InitLicenseManager(hardware);

                Assert.False(LicenseHolder.Instance().HasLicenseToDpIoTest);
                Assert.True(LicenseHolder.Instance().HasLicenseToDpGramTest);
                Assert.True(LicenseHolder.Instance().HasLicenseToResearch);
            });
        }

        /// <summary>The instrument holds every module's every feature but the one given.</summary>
        private void HoldAllBut(Types module, Types feature)
        {
            instrument.Reply(IsLicensed, question =>
            {
                var askedModule = (Types)question.ReadUInt16();
                var askedFeature = (Types)question.ReadUInt16();
                return new short[] { (short)(askedModule == module && askedFeature == feature ? 0 : 1) };
            });
        }

        /// <summary>Runs the test on a new instance of the module's singleton and puts the old one back.</summary>
        private static void WithNewInstance(Type singleton, string field, Action test)
        {
            FieldInfo instance = singleton.GetField(field, BindingFlags.Static | BindingFlags.NonPublic);
            object found = instance.GetValue(null);
            instance.SetValue(null, null);
            try
            {
                test();
            }
            finally
            {
                instance.SetValue(null, found);
            }
        }
    }
}
