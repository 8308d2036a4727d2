/*
 * Holds an integer monitor level under a string id and converts both to and from XML, where Save
 * writes a wrapper element holding Id and MonitorLevel children, and Load expects that wrapper as
 * its root.
 */
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.SettingsData
{
	/// <summary>
	/// Represents the settings of a MonitorTTFControlForm.
	/// </summary>
	public class MonitorTTFControlSettings : ITesterSettings
	{
		public int MonitorLevel { get; set; }

		private string id;
		public const string xmlName = "MonitorTTFControlSettings";

		/// <summary>
		/// MonitorLevel stays 0 until it is set or loaded.
		/// </summary>
		public MonitorTTFControlSettings(string id)
		{
			this.id = id;
		}

		public MonitorTTFControlSettings(XmlElement element)
		{
			this.Load(element);
		}

		public string Id
		{
			get { return id; }
		}

		public void Load(XmlElement rootElement)
		{
			id = XmlHelper.SelectSingleNode(rootElement, "Id").InnerText;
			// XmlConvert.ToInt32 throws if the text is not a valid integer.
			MonitorLevel = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(rootElement, "MonitorLevel").InnerText);
		}

		public void Save(XmlElement parent)
		{
			XmlElement settingsEl = XmlHelper.AddElement(parent, xmlName);
			XmlHelper.AddElement(settingsEl, "Id", Id);
			XmlHelper.AddElement(settingsEl, "MonitorLevel", MonitorLevel.ToString());
		}
		
	}
}
