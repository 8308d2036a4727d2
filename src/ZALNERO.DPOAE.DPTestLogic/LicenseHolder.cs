/*
 * Keeps one shared set of feature flags that decide which DPOAE tests and options may be used.
 * When first created it grants every flag except research and external sync, marks itself ready
 * and raises the change event. InitLicenseManager then replaces the flags with answers from the
 * hardware's license interface, unless that interface is missing or the device is on a serial
 * port. The HasLicense overloads and HasLicenseToFrequency check a test's type, frequencies, point
 * count and pressure mode against the current flags.
 */
using ZALNERO.Common.License;
using ZALNERO.Common.License.Enumerators;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.TestData;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions;

namespace ZALNERO.DPOAE.DPTestLogic
{
    public class LicenseHolder
    {
        /// <summary>
        /// The shared instance is created lazily by Instance, so every caller reads and changes the
        /// same flags.
        /// </summary>
        private static LicenseHolder licenseHolder;
        /// <summary>
        /// Raised after either initialisation path sets the flags, and whenever
        /// InvokeLicenseChanged is called from outside, so listeners can re-read the properties.
        /// </summary>
        public event LicenseChangeDelegate LicenseChangeEvent;

        /// <summary>
        /// Sets the default state used before any hardware is read. HasLicenseToResearch and
        /// HasLicenseToExternalSync are not set here, so they stay false.
        /// </summary>
        private void InitLicenses()
        {
            HasLicenseToDpGramTest = true;
            HasLicenseToDpIoTest = true;
            HasLicenseToProbeCheck = true;
            HasLicenseToViewTemplateData = true;
            HasLicenseToEditTemplateData = true;
            HasLicenseToExportTemplateData = true;
            HasLicenseToImportTemplateData = true;
            HasLicenseToAddTestPoint = true;
            HasLicenseToViewProbeCheckData = true;
            HasLicenseToViewResponse = true;
            HasLicenseToEditPeakPressure = true;
            HasLicenseTo3DGraph = true;
            HasLicenseToMaxNumberOfTestPoints = true;
            HasLicenseToHighFrequencyRange = true;
            HasLicenseToPcControlled = true;
            IsReady = true;
            InvokeLicenseChanged();
        }

        public bool HasLicenseToPcControlled { get; private set; }

        public bool HasLicenseToViewTemplateData { get; private set; }

        public bool HasLicenseToEditTemplateData { get; private set; }

        public bool HasLicenseToImportTemplateData { get; private set; }

        public bool HasLicenseToExportTemplateData { get; private set; }

        public bool HasLicenseToViewProbeCheckData { get; private set; }

        public bool HasLicenseToViewResponse { get; private set; }

        public bool HasLicenseToEditPeakPressure { get; private set; }

        public bool HasLicenseToDpGramTest { get; private set; }

        public bool HasLicenseToDpIoTest { get; private set; }

        public bool HasLicenseToProbeCheck { get; private set; }

        public bool HasLicenseToAddTestPoint { get; private set; }

        public bool HasLicenseTo3DGraph { get; private set; }

        public bool HasLicenseToHighFrequencyRange { get; private set; }

        public bool HasLicenseToMaxNumberOfTestPoints { get; private set; }

        public bool HasLicenseToResearch { get; private set; }

        public bool HasLicenseToExternalSync { get; private set; }

        /// <summary>
        /// Both initialisation paths set this to true, and nothing here sets it back to false.
        /// </summary>
        public bool IsReady { get; private set; }

        private LicenseHolder()
        {
            InitLicenses();
        }

        public static LicenseHolder Instance()
        {
            // The first call builds the instance, which runs InitLicenses. Later calls return the
            // same object.
            return licenseHolder ?? (licenseHolder = new LicenseHolder());
        }

        public void InitLicenseManager(IGeneralHardware hardware)
        {
            // This is cleared before the early return, so research access is off even when the
            // other defaults are kept.
            HasLicenseToResearch = false;
            var license = hardware?.GetInterface<ILicense>();
            // With no license interface or a serial-port connection, every other flag keeps its
            // previous value, and neither IsReady nor the event is touched.
            if (license == null || hardware.ConnectionType == ConnectionType.SerialPort)
            {
                return;
            }

            HasLicenseToDpGramTest = license.HasDpoaeLicense(GeneralTypes.Dpgram);
            HasLicenseToDpIoTest = license.HasDpoaeLicense(GeneralTypes.DpIo);
            HasLicenseToProbeCheck = license.HasDpoaeLicense(GeneralTypes.ProbeCheck);
            HasLicenseToViewTemplateData = license.HasDpoaeLicense(GeneralTypes.TemplateV);
            HasLicenseToEditTemplateData = license.HasDpoaeLicense(GeneralTypes.TemplateE);
            HasLicenseToExportTemplateData = license.HasDpoaeLicense(GeneralTypes.TemplateExport);
            HasLicenseToImportTemplateData = license.HasDpoaeLicense(GeneralTypes.TemplateImport);
            HasLicenseToAddTestPoint = license.HasDpoaeLicense(GeneralTypes.AddTestPoint);
            HasLicenseToViewProbeCheckData = license.HasDpoaeLicense(GeneralTypes.ViewProbe);
            HasLicenseToViewResponse = license.HasDpoaeLicense(GeneralTypes.ViewResponse);
            HasLicenseToEditPeakPressure = license.HasDpoaeLicense(GeneralTypes.EditPressure);
            HasLicenseTo3DGraph = license.HasDpoaeLicense(GeneralTypes.Graph3);
            HasLicenseToHighFrequencyRange = license.HasDpoaeLicense(GeneralTypes.HighFrequencyRange);
            HasLicenseToMaxNumberOfTestPoints = license.HasDpoaeLicense(GeneralTypes.MaxNumberOfTestPoints);
            HasLicenseToPcControlled = license.HasDpoaeLicense(GeneralTypes.PcControlledScreenEtc);
            HasLicenseToResearch = license.HasDpoaeLicense(GeneralTypes.Research);
            HasLicenseToExternalSync = license.HasDpoaeLicense(GeneralTypes.ExternalTrigger);

            // Readiness is set and listeners are notified only after all flags have been read from
            // the license.
            IsReady = true;
            InvokeLicenseChanged();
        }

        public void InvokeLicenseChanged()
        {
            LicenseChangeEvent?.Invoke();
        }

        /// <summary>
        /// Only three test types map to a flag. Any other type returns false.
        /// </summary>
        public bool HasLicense(TestType testType)
        {
            switch (testType)
            {
                case TestType.DpGram:
                    return HasLicenseToDpGramTest;
                case TestType.DpIo:
                    return HasLicenseToDpIoTest;
                case TestType.ProbeCheck:
                    return HasLicenseToProbeCheck;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns a bit mask of exceeded limits. Bit 1 means a frequency above 6000 is used
        /// without the high-frequency license. Bit 2 means more than six test points are used
        /// without the max-points license. For example, a DP-gram with 8 frequencies, one of them
        /// 8000, and neither license gives 1 + 2 = 3. Zero means no limit is exceeded, and other
        /// test types always give 0.
        /// </summary>
        public int HasLicenseToFrequency(Test test)
        {
            var r = 0;
            if (test.TestType == TestType.DpGram)
            {
                if (!HasLicenseToHighFrequencyRange)
                {
                    // Any single frequency above 6000 sets bit 1. A frequency of exactly 6000 does
                    // not.
                    var found = test.GetTestSettings().CommonSettings.Frequencies.Find(f =>
                        {
                            return f.Value > 6000;
                        });
                    if (found != null)
                    {
                        r += 1;
                    }
                }

                if (!HasLicenseToMaxNumberOfTestPoints)
                {
                    // Seven or more frequencies set bit 2. Six are still allowed.
                    if (test.GetTestSettings().CommonSettings.Frequencies.Count > 6)
                    {
                        r += 2;
                    }
                }
            }
            // A DP-I/O test has a single frequency and counts its levels as test points instead.
            if (test.TestType == TestType.DpIo)
            {
                if (!HasLicenseToHighFrequencyRange)
                {
                    if (test.GetTestSettings().CommonSettings.Frequency.Value > 6000)
                    {
                        r += 1;
                    }
                }

                if (!HasLicenseToMaxNumberOfTestPoints)
                {
                    if (test.GetTestSettings().CommonSettings.Levels.Count > 6)
                    {
                        r += 2;
                    }
                }
            }

            return r;
        }

        /// <summary>
        /// Runs the checks in order: the test type's own flag, then the frequency mask, then peak
        /// pressure if asked. The first failed check returns false. Test types other than DpGram
        /// and DpIo skip the first check.
        /// </summary>
        public bool HasLicense(Test test, bool includePressure)
        {
            if (test.TestType == TestType.DpIo)
            {
                if (!HasLicenseToDpIoTest)
                {
                    return false;
                }
            }

            if (test.TestType == TestType.DpGram)
            {
                if (!HasLicenseToDpGramTest)
                {
                    return false;
                }
            }

            // Any set bit in the mask fails the test, whichever limit caused it.
            if (HasLicenseToFrequency(test) > 0)
            {
                return false;
            }

            if (includePressure)
            {
                // Only the Advanced pressure type needs the edit-peak-pressure license. Every
                // other type passes this check.
                if (test.TestSettings.CommonSettings.DpPressureType == EarPressureType.Advanced)
                {
                    if (!HasLicenseToEditPeakPressure)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
