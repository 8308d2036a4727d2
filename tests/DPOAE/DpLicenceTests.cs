using System;
using System.Linq;
using Xunit;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.License;
using ZALNERO.Common.License.Enumerators;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPTestLogic;

namespace Tests.DPOAE
{
    /// <summary>
    /// The licences the module reads from the instrument it is given.
    /// </summary>
    [Collection("DPOAE")]
    public class DpLicenceTests
    {
        [Fact]
        public void ATestAtPeakPressureNeedsThePeakPressureLicenceAndOneAtAmbientPressureDoesNot()
        {
            try
            {
                DpModule.Load("DP I/O 2 kHz", new FakeDpInstrument(f2 => 0), settings => settings.DpPressureType = EarPressureType.Peak);
                // as the screen reads them when it gets the instrument
                LicenseHolder.Instance().InitLicenseManager(new LicensedInstrument(GeneralTypes.EditPressure));
                Test test = DpModule.Logic.GetTestManager.First();

                Assert.False(LicenseHolder.Instance().HasLicense(test, true));
                test.TestSettings.CommonSettings.DpPressureType = EarPressureType.Ambient;
                Assert.True(LicenseHolder.Instance().HasLicense(test, true));
            }
            finally
            {
                // the licences the holder starts with
                LicenseHolder.Instance().InitLicenseManager(new LicensedInstrument(GeneralTypes.ExternalTrigger));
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

            public T GetInterface<T>() => this is T license ? license : default(T);

            public bool IsLicensed(Types module, Types features) => true;

            public bool IsLicensedGeneral(GeneralTypes module, GeneralTypes features) => features != missing;

            public string GetLicenseKey() => string.Empty;

            public bool SetLicenseKey(string licenseKey) => false;
        }
    }
}
