/*
 * Turns a RegionCode value into display text read from the localized resource strings, through a
 * single extension method with no state of its own.
 */
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions
{
    public static class RegionCodeExstensions
    {
        /// <summary>
        /// Maps each region to its localized resource text, and unlisted codes give an empty
        /// string. All returns the show/hide-protocols text, while Default returns the All text.
        /// </summary>
        public static string AsString(this RegionCode regionCode)
        {
            switch (regionCode)
            {
                case RegionCode.All:
                    return Resources.StringUserSettingsShowHideProtocols;
                case RegionCode.Default:
                    return Resources.All;
                // From here on, each case returns the resource property named exactly like its
                // enum member, so adding a region means adding both an enum member and a
                // same-named resource.
                case RegionCode.UK:
                    return Resources.UK;
                case RegionCode.US:
                    return Resources.US;
                case RegionCode.DK:
                    return Resources.DK;
                case RegionCode.France:
                    return Resources.France;
                case RegionCode.Germany:
                    return Resources.Germany;
                case RegionCode.Sweden:
                    return Resources.Sweden;
                case RegionCode.Spain:
                    return Resources.Spain;
                case RegionCode.AU:
                    return Resources.AU;
                case RegionCode.Europe:
                    return Resources.Europe;
                case RegionCode.NorthAmerica:
                    return Resources.NorthAmerica;
                case RegionCode.Japan:
                    return Resources.Japan;
                case RegionCode.Italy:
                    return Resources.Italy;
                case RegionCode.Netherlands:
                    return Resources.Netherlands;
                // GermanyLBS and US_Telemedicine have their own entries apart from Germany and US,
                // so each gets its own text.
                case RegionCode.GermanyLBS:
                    return Resources.GermanyLBS;
                case RegionCode.China:
                    return Resources.China;
                case RegionCode.US_Telemedicine:
                    return Resources.US_Telemedicine;
                // No exception is thrown here, so a RegionCode member added later without a case,
                // or an integer cast to RegionCode, is shown as blank text instead of causing a
                // failure.
                default:
                    return "";
            }
        }
    }
}
