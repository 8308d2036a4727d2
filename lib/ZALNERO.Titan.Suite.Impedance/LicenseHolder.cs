using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.License;
using ZALNERO.Common.License.Enumerators;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// The impedance features the connected instrument is licensed for, read from the instrument's
    /// licences (<see cref="ILicense"/>) each time an instrument is set. Until an instrument has
    /// been read every feature counts as licensed, as the module runs without an instrument only
    /// to show saved sessions; once read, a feature the instrument does not license is refused.
    /// </summary>
    public sealed class LicenseHolder
    {
        private static readonly LicenseHolder instance = new LicenseHolder();

        private LicenseHolder()
        {
            SetAll(true);
        }

        /// <summary>
        /// The licences were read again.
        /// </summary>
        public event LicenseChangeDelegate LicenseChangeEvent;

        /// <summary>
        /// The single licence holder of the module.
        /// </summary>
        public static LicenseHolder Instance()
        {
            return instance;
        }

        /// <summary>Tympanometry, the eustachian tube tests and the swept probe tone.</summary>
        public bool HasLicenseToTympanometry { get; private set; }

        /// <summary>The ipsilateral reflex tests.</summary>
        public bool HasLicenseToReflexIpsi { get; private set; }

        /// <summary>Reflexes with the contralateral output.</summary>
        public bool HasLicenseToReflexContra { get; private set; }

        /// <summary>Probe tones above 226 Hz.</summary>
        public bool HasLicenseToHighProbeTone { get; private set; }

        /// <summary>The wideband tests (tympanometry, absorbance, reflexes).</summary>
        public bool HasLicenseToWideBand { get; private set; }

        /// <summary>Choosing the frequency of a wideband tympanogram.</summary>
        public bool HasLicenseToSelectFrequency { get; private set; }

        /// <summary>The superior canal dehiscence view of the wideband absorbance.</summary>
        public bool HasLicenseToSCD { get; private set; }

        /// <summary>Tympanometry under manual control.</summary>
        public bool HasLicenseToManualTympanometry { get; private set; }

        /// <summary>The research data files.</summary>
        public bool HasLicenseToResearch { get; private set; }

        /// <summary>Running the instrument from the PC.</summary>
        public bool HasLicenseToPcControl { get; private set; }

        /// <summary>The external trigger (synchronisation with other equipment).</summary>
        public bool HasLicenseToExternalSync { get; private set; }

        /// <summary>
        /// Reads the licences of the instrument; without one, or without licences on it, the
        /// licences stay as they are.
        /// </summary>
        public void UpdateLicenseManager(IGeneralHardware hardware)
        {
            ILicense license = hardware?.GetInterface<ILicense>();
            if (license == null)
            {
                return;
            }
            HasLicenseToTympanometry = IsLicensed(license, GeneralTypes.TympIpsilateral);
            HasLicenseToReflexIpsi = IsLicensed(license, GeneralTypes.TympIpsilateral);
            HasLicenseToReflexContra = IsLicensed(license, GeneralTypes.TympContralateral);
            HasLicenseToHighProbeTone = IsLicensed(license, GeneralTypes.HighFrequencyRange);
            HasLicenseToWideBand = IsLicensed(license, GeneralTypes.Graph3);
            HasLicenseToSelectFrequency = HasLicenseToWideBand && IsLicensed(license, GeneralTypes.HighFrequencyRange);
            HasLicenseToSCD = HasLicenseToWideBand && IsLicensed(license, GeneralTypes.Research);
            HasLicenseToManualTympanometry = IsLicensed(license, GeneralTypes.TympIpsilateral) && IsLicensed(license, GeneralTypes.PcControlledScreenEtc);
            HasLicenseToResearch = IsLicensed(license, GeneralTypes.Research);
            HasLicenseToPcControl = IsLicensed(license, GeneralTypes.PcControlledScreenEtc);
            HasLicenseToExternalSync = IsLicensed(license, GeneralTypes.ExternalTrigger);
            LicenseChangeEvent?.Invoke();
        }

        private static bool IsLicensed(ILicense license, GeneralTypes feature)
        {
            return license.IsLicensedGeneral(GeneralTypes.TitanImpedance, feature);
        }

        private void SetAll(bool licensed)
        {
            HasLicenseToTympanometry = licensed;
            HasLicenseToReflexIpsi = licensed;
            HasLicenseToReflexContra = licensed;
            HasLicenseToHighProbeTone = licensed;
            HasLicenseToWideBand = licensed;
            HasLicenseToSelectFrequency = licensed;
            HasLicenseToSCD = licensed;
            HasLicenseToManualTympanometry = licensed;
            HasLicenseToResearch = licensed;
            HasLicenseToPcControl = licensed;
            HasLicenseToExternalSync = licensed;
        }

        /// <summary>
        /// Whether the test type (or the research data, for ResearchTool) is licensed.
        /// </summary>
        public bool HasLicense(TestType testType)
        {
            switch (testType)
            {
                case TestType.Tympanometry:
                case TestType.Etf1:
                case TestType.Etf2:
                case TestType.Etf3:
                case TestType.SweptProbeTone:
                    return HasLicenseToTympanometry;
                case TestType.ReflexFixedIntensity:
                case TestType.ReflexGrowth:
                case TestType.ReflexDecay:
                case TestType.ReflexLatency:
                case TestType.ESRT:
                    return HasLicenseToReflexIpsi;
                case TestType.WideBandTympanometry:
                case TestType.WideBandAbsorbance:
                case TestType.WideBandReflex:
                case TestType.ClassificationPredictor:
                case TestType.WideBand3DGraphControl:
                case TestType.WideBandTympTriple:
                    return HasLicenseToWideBand;
                case TestType.ResearchTool:
                    return HasLicenseToResearch;
                case TestType.Pause:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Whether each of the test types is licensed.
        /// </summary>
        public List<bool> GetLicenseList(List<TestType> testTypes)
        {
            var list = new List<bool>();
            foreach (TestType type in testTypes)
            {
                list.Add(HasLicense(type));
            }
            return list;
        }
    }
}
