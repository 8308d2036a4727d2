/*
 * Checks that the DP module's licence check on a test depends on the test's ear pressure type. The
 * test runs through DpSimulatedInstrumentTests.Run, shows the module on the suite, selects a
 * protocol, then reinitialises LicenseHolder with an instrument double lacking only the
 * EditPressure feature and switches the first test between peak and ambient pressure.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.License;
using ZALNERO.Common.License.Enumerators;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.DPOAE.DPTestLogic;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace Tests.DPOAE
{
    /// <summary>
    /// The licences the module reads from the instrument the suite gives it.
    /// </summary>
    public class DpLicenceTests
    {
        [Fact]
        public void ATestAtPeakPressureNeedsThePeakPressureLicenceAndOneAtAmbientPressureDoesNot()
        {
            DpSimulatedInstrumentTests.Run(GetType(), nameof(PeakPressure));
        }

        private static void PeakPressure()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<DPMainUI>(ModuleId.Dp);
                SuiteOnScreen.Field<ComboBox>(module, "comboBoxProtocols").SelectedItem = DpSimulatedInstrumentTests.Protocol("DP I/O 2 kHz");
                // The first test of the selected protocol is changed in place, so each licence
                // check sees the pressure type set just before it.
                Test test = TestManager.Instance().First();
                test.TestSettings.CommonSettings.DpPressureType = EarPressureType.Peak;
                // as the screen reads them when it gets an instrument
                LicenseHolder.Instance().InitLicenseManager(new LicensedInstrument(GeneralTypes.EditPressure));

                // The double refuses only EditPressure, so the check failing at peak pressure and
                // passing at ambient ties that feature to peak pressure.
                Assert.False(LicenseHolder.Instance().HasLicense(test, true));
                test.TestSettings.CommonSettings.DpPressureType = EarPressureType.Ambient;
                Assert.True(LicenseHolder.Instance().HasLicense(test, true));
            }
        }

        /// <summary>
        /// Test double of a connected instrument whose licence holds every feature but one.
        /// </summary>
        private class LicensedInstrument : IGeneralHardware, ILicense
        {
            private readonly GeneralTypes missing;

            public LicensedInstrument(GeneralTypes missing)
            {
                this.missing = missing;
            }

            public bool Connected => true;

            public long Serial => 1;

            public ConnectionType ConnectionType => ConnectionType.USB;

            public string ProductName => "Licensed";

            public int ProductId => 1;

            public IMeasurement RunningMeasurement => null;

            public event ConnectionLostDelegate ConnectionLost { add { } remove { } }

            public bool Connect(long serialNumber) => true;

            public void Disconnect()
            {
            }

            public T CreateMeasurement<T>() => default(T);

            /// <summary>
            /// Returns the double itself for any interface it implements, such as ILicense, and
            /// default otherwise, so a request for the licence yields this object.
            /// </summary>
            public T GetInterface<T>() => this is T license ? license : default(T);

            public bool IsLicensed(Types module, Types features) => true;

            /// <summary>
            /// Every general feature is licensed except the one given to the constructor; module
            /// licences under Types are all granted.
            /// </summary>
            public bool IsLicensedGeneral(GeneralTypes module, GeneralTypes features) => features != missing;

            public string GetLicenseKey() => string.Empty;

            public bool SetLicenseKey(string licenseKey) => false;
        }
    }
}
