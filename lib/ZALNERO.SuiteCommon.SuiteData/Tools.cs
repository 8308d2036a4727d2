using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

namespace ZALNERO.SuiteCommon.SuiteData
{
    /// <summary>
    /// Texts for what the instrument reports.
    /// </summary>
    public static partial class Tools
    {
        /// <summary>The message shown for an error the instrument's signal processor reported, with its code.</summary>
        public static string GetErrorMessage(DspErrorInfo errorInfo)
        {
            return $"{Resources.AnErrorHasOccurred} ({(int)errorInfo}: {errorInfo})";
        }
    }
}
