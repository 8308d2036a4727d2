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
        private static LicenseHolder licenseHolder;

        private LicenseHolder()
        {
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
            HasClickLicense = IsLicensed(license, GeneralTypes.AbrisClick);
            HasChirpLicense = IsLicensed(license, GeneralTypes.AbrisChirp);
            HasHiLoChirpLicense = IsLicensed(license, GeneralTypes.AbrisHiLoChirp);
            HasIntensityLicense = IsLicensed(license, GeneralTypes.AbrisIntensity);
            HasResidualNoiseLicense = IsLicensed(license, GeneralTypes.AbrisResidualNoise);
            HasTimeLicense = IsLicensed(license, GeneralTypes.AbrisTimeLimit);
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

        /// <summary>
        /// A feature is asked for under the ABRIS module's licence; the instrument answers.
        /// </summary>
        private static bool IsLicensed(ILicense license, GeneralTypes feature)
        {
            return license != null && license.IsLicensedGeneral(GeneralTypes.Abris, feature);
        }
    }
}
