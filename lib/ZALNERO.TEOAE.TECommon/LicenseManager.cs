using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.License;
using ZALNERO.Common.License.Enumerators;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// What the connected instrument's licence allows the TE module. Nothing is licensed until a
    /// licence has been read from an instrument; each TE feature, and the frequencies above 5 kHz
    /// (high frequency range), is asked of the instrument's TE module licence, testing under
    /// pressure follows its impedance licence and the combined runs its sync licence.
    /// </summary>
    public class LicenseManager
    {
        private static LicenseManager instance;

        /// <summary>
        /// The TE features, each by the name it is asked for of the instrument's TE module licence.
        /// </summary>
        private static readonly Dictionary<LicenseType, GeneralTypes> Features = new Dictionary<LicenseType, GeneralTypes>
        {
            { LicenseType.AabrOaeTymp, GeneralTypes.AabrOaeTymp },
            { LicenseType.TEOAE_EXTENDED, GeneralTypes.TeoaeExtended },
            { LicenseType.MultiBand, GeneralTypes.MultiBand },
            { LicenseType.AdvancedDisplay, GeneralTypes.AdvancedDisplay },
            { LicenseType.Fft, GeneralTypes.Fft },
            { LicenseType.NormData, GeneralTypes.NormData },
            { LicenseType.ExtendedDuration, GeneralTypes.ExtendedDuration },
            { LicenseType.Max, GeneralTypes.Max }
        };

        private bool moduleLicensed;

        private HashSet<LicenseType> features = new HashSet<LicenseType>();

        private bool highFrequencyRange;

        private bool pressure;

        private bool externalSync;

        private LicenseManager()
        {
        }

        public static LicenseManager Instance()
        {
            return instance ?? (instance = new LicenseManager());
        }

        /// <summary>
        /// Reads the licence of the instrument; without an instrument or licence nothing is licensed.
        /// </summary>
        public void ReadLicense(IGeneralHardware hardware)
        {
            ILicense license = hardware?.GetInterface<ILicense>();
            moduleLicensed = license != null && license.IsLicensedGeneral(GeneralTypes.Teoae, GeneralTypes.None);
            highFrequencyRange = moduleLicensed && license.IsLicensedGeneral(GeneralTypes.Teoae, GeneralTypes.HighFrequencyRange);
            pressure = moduleLicensed && license.IsLicensedGeneral(GeneralTypes.TitanImpedance, GeneralTypes.None);
            externalSync = moduleLicensed && license.IsLicensedGeneral(GeneralTypes.MainUi, GeneralTypes.Sync);
            var licensed = new HashSet<LicenseType>();
            foreach (KeyValuePair<LicenseType, GeneralTypes> feature in Features)
            {
                if (moduleLicensed && license.IsLicensedGeneral(GeneralTypes.Teoae, feature.Value))
                {
                    licensed.Add(feature.Key);
                }
            }

            features = licensed;
        }

        public bool HasLicense(LicenseType licenseType)
        {
            switch (licenseType)
            {
                case LicenseType.Pressure:
                    return pressure;
                default:
                    return features.Contains(licenseType);
            }
        }

        public bool HasLicenseToExternalSync
        {
            get { return externalSync; }
        }

        public bool AdvancedDisplay
        {
            get { return HasLicense(LicenseType.AdvancedDisplay); }
        }

        public bool FFTView
        {
            get { return HasLicense(LicenseType.Fft); }
        }

        public bool ExtendTesting
        {
            get { return HasLicense(LicenseType.ExtendedDuration); }
        }

        public bool ExtendedTestTime
        {
            get { return HasLicense(LicenseType.ExtendedDuration); }
        }

        /// <summary>
        /// Whether bands other than the centre frequency bands may be set.
        /// </summary>
        public bool BandConfiguration
        {
            get { return HasLicense(LicenseType.MultiBand); }
        }

        public bool LinearClick
        {
            get { return HasLicense(LicenseType.TEOAE_EXTENDED); }
        }

        /// <summary>
        /// Whether tests may run at a pressure other than the ambient one.
        /// </summary>
        public bool Pressurized
        {
            get { return HasLicense(LicenseType.Pressure); }
        }

        /// <summary>
        /// The most bands a test may evaluate; none without a licence.
        /// </summary>
        public int MaxBandCount
        {
            get { return moduleLicensed ? TEConstants.MaxBandCount : 0; }
        }

        /// <summary>
        /// The lowest band edge (Hz) a test may use.
        /// </summary>
        public int MinFrequency
        {
            get { return 500; }
        }

        /// <summary>
        /// The highest band edge (Hz) a test may use; the high frequency range reaches the 5.6 kHz band.
        /// </summary>
        public int MaxFrequency
        {
            get { return highFrequencyRange ? 8000 : 5000; }
        }

        /// <summary>
        /// The lowest stimulus level (dB peSPL) a test may use.
        /// </summary>
        public int MinIntensity
        {
            get { return 30; }
        }

        /// <summary>
        /// The highest stimulus level (dB peSPL) a test may use.
        /// </summary>
        public int MaxIntensity
        {
            get { return 90; }
        }
    }
}
