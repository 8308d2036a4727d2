using System;
using System.Text;
using System.Xml;
using SoltaRia.Dto;

namespace SoltaRia.DependenciesCloned.CommonDbTools
{
    /// <summary>
    /// Keeps a session's metadata inside its protocol settings, so it travels with the settings
    /// through the session document.
    /// </summary>
    internal static class MetaDataExtensions
    {
        /// <summary>
        /// Name of the settings element that holds the metadata, Base64 encoded.
        /// </summary>
        internal const string MetaDataElementName = "MetaData";

        /// <summary>
        /// Writes the session's metadata into the root of its protocol settings, replacing any earlier
        /// copy; a session without metadata or settings is left as it is.
        /// </summary>
        public static void EmbedMetaDataInProtocolSettings(this SessionDTO session)
        {
            if (session?.MetaData == null || session.Protocol?.Settings == null || session.Protocol.Settings.Length == 0)
            {
                return;
            }

            var settings = new XmlDocument();
            settings.LoadXml(Encoding.UTF8.GetString(session.Protocol.Settings).TrimStart('\uFEFF'));
            XmlElement root = settings.DocumentElement;

            foreach (XmlNode old in root.SelectNodes("*[local-name()='" + MetaDataElementName + "']"))
            {
                root.RemoveChild(old);
            }

            XmlElement metaData = settings.CreateElement(MetaDataElementName, root.NamespaceURI);
            metaData.InnerText = Convert.ToBase64String(session.MetaData);
            root.AppendChild(metaData);

            session.Protocol.Settings = Encoding.UTF8.GetBytes(settings.OuterXml);
        }
    }
}
