using System.Globalization;
using System.Resources;

namespace ZALNERO.AUD.AUDCommon.Properties
{
    /// <summary>
    /// The audiometry module's texts (masking advice, hearing loss classification areas, the
    /// current session's name, the AMTAS instruction names).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("ZALNERO.AUD.AUDCommon.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string TextTooLittleMasking
        {
            get { return ResourceManager.GetString("TextTooLittleMasking", Culture); }
        }

        internal static string TextTooMuchMasking
        {
            get { return ResourceManager.GetString("TextTooMuchMasking", Culture); }
        }

        internal static string TextMaskingNotPossible
        {
            get { return ResourceManager.GetString("TextMaskingNotPossible", Culture); }
        }

        internal static string ClassificationArea1Normal
        {
            get { return ResourceManager.GetString("ClassificationArea1Normal", Culture); }
        }

        internal static string ClassificationArea2Slight
        {
            get { return ResourceManager.GetString("ClassificationArea2Slight", Culture); }
        }

        internal static string ClassificationArea3Mild
        {
            get { return ResourceManager.GetString("ClassificationArea3Mild", Culture); }
        }

        internal static string ClassificationArea4Moderate
        {
            get { return ResourceManager.GetString("ClassificationArea4Moderate", Culture); }
        }

        internal static string ClassificationArea5ModeratelySevere
        {
            get { return ResourceManager.GetString("ClassificationArea5ModeratelySevere", Culture); }
        }

        internal static string ClassificationArea6Severe
        {
            get { return ResourceManager.GetString("ClassificationArea6Severe", Culture); }
        }

        internal static string ClassificationArea7Profound
        {
            get { return ResourceManager.GetString("ClassificationArea7Profound", Culture); }
        }

        internal static string textCurrentSession
        {
            get { return ResourceManager.GetString("textCurrentSession", Culture); }
        }
    }
}
