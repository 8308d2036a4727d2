using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.License;
using ZALNERO.Common.License.Enumerators;

namespace ZALNERO.ABRIS.ABRISLogic
{
    /// <summary>
    /// The ABRIS features the connected instrument is licensed for. Nothing is licensed until the
    /// licence of an instrument has been read.
    /// </summary>
    public class LicenseHolder
    {
        /// <summary>
        /// The ABRIS module's number in the instrument's licence, the module's number in the
        /// session module ids (0x0A0000).
        /// </summary>
        private const Types AbrisModule = (Types)0x0A;

        private static LicenseHolder licenseHolder;

        private LicenseHolder()
        {
        }

        /// <summary>
        /// The ABRIS features, by their numbers in the instrument's licence.
        /// </summary>
        private enum Feature
        {
            Click = 1,
            Chirp = 2,
            HiLoChirp = 3,
            Intensity = 4,
            ResidualNoise = 5,
            TimeLimit = 6
        }

        public bool HasClickLicense { get; private set; }

        public bool HasChirpLicense { get; private set; }

        public bool HasHiLoChirpLicense { get; private set; }

        /// <summary>Intensities other than the default one.</summary>
        public bool HasIntensityLicense { get; private set; }

        public bool HasResidualNoiseLicense { get; private set; }

        /// <summary>Time limits other than the default one.</summary>
        public bool HasTimeLicense { get; private set; }

        public static LicenseHolder Instance()
        {
            return licenseHolder ?? (licenseHolder = new LicenseHolder());
        }

        /// <summary>
        /// Asks the instrument's licence for each feature; without an instrument or a licence
        /// every feature is unlicensed.
        /// </summary>
        public void ReadLicense(IGeneralHardware hardware)
        {
            ILicense license = hardware?.GetInterface<ILicense>();
            HasClickLicense = IsLicensed(license, Feature.Click);
            HasChirpLicense = IsLicensed(license, Feature.Chirp);
            HasHiLoChirpLicense = IsLicensed(license, Feature.HiLoChirp);
            HasIntensityLicense = IsLicensed(license, Feature.Intensity);
            HasResidualNoiseLicense = IsLicensed(license, Feature.ResidualNoise);
            HasTimeLicense = IsLicensed(license, Feature.TimeLimit);
        }

        /// <summary>
        /// Whether a test may run with the protocol: its stimulus is licensed, and an intensity,
        /// time limit or residual noise limit other than the defaults has its licence.
        /// </summary>
        public bool IsLicensed(IAbrisProtocolSettings protocol)
        {
            bool stimulus;
            switch (protocol.Stimulitype)
            {
                case StimuliType.CLICK:
                    stimulus = HasClickLicense;
                    break;
                case StimuliType.CHIRP:
                    stimulus = HasChirpLicense;
                    break;
                case StimuliType.HILOCHIRP:
                    stimulus = HasHiLoChirpLicense;
                    break;
                default:
                    stimulus = false;
                    break;
            }

            bool intensity = HasIntensityLicense
                || (protocol.Intensity1 == ABRISConstants.defaultStimulusIntensity && protocol.Intensity2 == ABRISConstants.defaultStimulusIntensity);
            bool time = HasTimeLicense || protocol.TimeOutSeconds == ABRISConstants.defaultTimeLimit;
            bool noise = HasResidualNoiseLicense || protocol.ResidualNoiseLimit == 0;
            return stimulus && intensity && time && noise;
        }

        private static bool IsLicensed(ILicense license, Feature feature)
        {
            return license != null && license.IsLicensed(AbrisModule, (Types)feature);
        }
    }
}
