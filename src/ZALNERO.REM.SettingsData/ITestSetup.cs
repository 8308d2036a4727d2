/*
 * Internal contract for per-side colors, read-only and temporary flags, and saving and loading
 * settings as XML.
 */
using System.Xml;

namespace ZALNERO.REM.SettingsData
{
	internal interface ITestSetup
	{
		int ColorLeft { get; set; }
		int ColorRight { get; set; }

		XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool generalSettings);

		void LoadSettings(XmlElement parent);

		bool Readonly { get; set; }
		bool TemporaryMode { get; set; }
	}
}
