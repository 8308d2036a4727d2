/*
 * Adds a Suite child element under the given parent, built from the configuration's SuiteName, and
 * gives it a Version attribute set to BuildVersion.ToString().
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions
{
    using System.Xml;

    using ZALNERO.Common.XmlTools;
    using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

    public static class ConfigurationExtensions
    {
        public static void AddGeneralSuiteXML(this IConfiguration config, XmlElement parent)
        {
            var suite = XmlHelper.AddElement(parent, "Suite", config.SuiteName);
            XmlHelper.AddAttribute(suite, "Version", config.BuildVersion.ToString());
        }
    }
}
