using System;
using System.Text;
using System.Xml;
using SoltaRia.DependenciesCloned.CommonDbTools;
using SoltaRia.Dto;

namespace SoltaRia.DependenciesCloned.CommonTools.XmlToISession
{
    /// <summary>
    /// Reads back what the session writer embedded in the protocol settings.
    /// </summary>
    internal static class ClonedDependencyExtensions
    {
        /// <summary>
        /// Takes the Base64 metadata element out of the session's protocol settings into its MetaData;
        /// settings without one leave MetaData unchanged.
        /// </summary>
        public static void ExtractMetaDataFromProtocolSettings(SessionDTO session)
        {
            if (session?.Protocol?.Settings == null || session.Protocol.Settings.Length == 0)
            {
                return;
            }

            var settings = new XmlDocument();
            settings.LoadXml(Encoding.UTF8.GetString(session.Protocol.Settings).TrimStart('\uFEFF'));
            XmlNode metaData = settings.DocumentElement.SelectSingleNode("*[local-name()='" + MetaDataExtensions.MetaDataElementName + "']");
            if (metaData == null)
            {
                return;
            }

            session.MetaData = Convert.FromBase64String(metaData.InnerText);
            settings.DocumentElement.RemoveChild(metaData);
            session.Protocol.Settings = Encoding.UTF8.GetBytes(settings.OuterXml);
        }
    }
}
