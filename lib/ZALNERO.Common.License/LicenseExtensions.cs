using ZALNERO.Common.License.Enumerators;

namespace ZALNERO.Common.License
{
    /// <summary>
    /// Licence questions the modules ask in their own terms.
    /// </summary>
    public static class LicenseExtensions
    {
        /// <summary>
        /// Gets whether a DPOAE feature is licensed on the instrument: the feature is asked for
        /// under the DPOAE module, <see cref="GeneralTypes.Dpoae"/>; the instrument answers.
        /// </summary>
        public static bool HasDpoaeLicense(this ILicense license, GeneralTypes feature)
        {
            return license != null && license.IsLicensedGeneral(GeneralTypes.Dpoae, feature);
        }
    }
}
