using ZALNERO.Common.License.Enumerators;

namespace ZALNERO.Common.License
{
    /// <summary>
    /// Licence questions the modules ask in their own terms.
    /// </summary>
    public static class LicenseExtensions
    {
        /// <summary>
        /// Gets whether a DPOAE feature is licensed on the instrument. The DPOAE module runs on
        /// the instrument's base licence, so the feature is asked for under <see cref="GeneralTypes.Titan"/>;
        /// the instrument answers (a feature it does not know is not licensed).
        /// </summary>
        public static bool HasDpoaeLicense(this ILicense license, GeneralTypes feature)
        {
            return license != null && license.IsLicensedGeneral(GeneralTypes.Titan, feature);
        }
    }
}
