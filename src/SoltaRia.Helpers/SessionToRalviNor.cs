/*
 * Builds a RalviNor XML document from a SessionDTO and returns its UTF-8 bytes. The root is
 * SaData, with a schema and version chosen by the session's module. The Session element gets an
 * empty platform and firmware, the protocol name and the protocol settings, then one Test per test
 * that carries data. Each Test is given TestName and ITestItems/Settings, filled from the DTO. Any
 * exception is logged and becomes null, which Convert passes on.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using SoltaRia.Dto;
using SoltaRia.Enums;
using SoltaRia.DependenciesCloned.CommonDbTools;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Helpers {
	internal static class SessionToRalviNor {

		/// <summary>
		/// Method converts a SessionDTO to an XmlDocument and return its Byte representation
		/// </summary>
		/// <param name="session"></param>
		/// <returns>Valid XmlDocument byte representation or NULL</returns>
		internal static byte[] Convert(SessionDTO session) {
			XmlDocument ralviNor2 = CreateRalviNor2FromISession(session);
			return ralviNor2 == null ? null : Encoding.UTF8.GetBytes(ralviNor2.InnerXml);
		}

		private static string XmlVersion(ModuleId moduleId) {
			switch (moduleId) {
				case ModuleId.Undefined: return "";
				case ModuleId.AUD:
				case ModuleId.IMP:
				case ModuleId.REM: return "2";
				case ModuleId.HIT: return "3";
				default: return "1";
			}
		}

		private static XmlDocument CreateRalviNor2FromISession(SessionDTO session) {
			string version = XmlVersion(session.ModuleId);
			const string platform = "";
			const string firmware = "";
			string protocolName = session.Name;
			XmlDocument ralviNor2 = new XmlDocument();
			try {
				// The schema name is the module name plus "Data.xsd", for example REMData.xsd with
				// version "2" for ModuleId.REM.
				ralviNor2 = XmlHelper.CreateDocument("SaData", session.ModuleId + "Data.xsd", version);
				XmlElement sessionE = XmlHelper.AddElement(ralviNor2.DocumentElement, "Session");

				XmlElement platformE = XmlHelper.AddElement(sessionE, "Platform");
				platformE.InnerText = platform;
				platformE.SetAttribute("FirmwareVersion", firmware);

				XmlHelper.AddElement(sessionE, "ProtocolName", protocolName);

				// This runs before Settings is read, so anything it changes in the settings is
				// included below.
				session.EmbedMetaDataInProtocolSettings();
				// Null or empty settings produce no Settings element. Otherwise only the children
				// of the settings root are copied, not the root itself.
				if (session.Protocol.Settings != null && session.Protocol.Settings.Length != 0) {
					XmlDocument settingsXmlDoc = new XmlDocument();

					// StreamReader picks the encoding from a byte order mark and otherwise reads
					// UTF-8.
					StreamReader settingsReader = new StreamReader(new MemoryStream(session.Protocol.Settings));
					settingsXmlDoc.LoadXml(settingsReader.ReadToEnd());
					XmlHelper.AddElement(sessionE, "Settings").InnerXml = settingsXmlDoc.DocumentElement.InnerXml;
				}


				foreach (TestDTO currentTest in session.Tests) {
					// Tests without data are skipped, so their names and settings do not appear in
					// the output.
					if (currentTest.Data != null) {
						XmlDocument dataXmlDoc = new XmlDocument();

						StreamReader dataReader = new StreamReader(new MemoryStream(currentTest.Data));
						dataXmlDoc.LoadXml(dataReader.ReadToEnd());

						// XML
						XmlElement dataE = XmlHelper.AddElement(sessionE, "Test");
						// Only the inner content of the data root is copied into the new Test
						// element.
						dataE.InnerXml = dataXmlDoc.DocumentElement.InnerXml;

						// Handle Testname and 
						XmlElement testnameE = XmlHelper.SelectSingleNode(dataE, "TestName");
						// TestName is prepended when absent and in both cases overwritten with the
						// test's name.
						if (testnameE == null) {
							testnameE = ralviNor2.CreateElement("", "TestName", "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab");
							dataE.PrependChild(testnameE);
						}
						testnameE.InnerText = currentTest.Name;

						XmlElement iTestItemsSettingsE = XmlHelper.SelectSingleNode(dataE, "ITestItems");
						// ITestItems is also prepended, so when both elements are created it ends
						// up before TestName.
						if (iTestItemsSettingsE == null) {
							iTestItemsSettingsE = ralviNor2.CreateElement("", "ITestItems", "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab");
							dataE.PrependChild(iTestItemsSettingsE);
						}
						XmlElement settingsE = XmlHelper.SelectSingleNode(iTestItemsSettingsE, "Settings");
						if (settingsE == null) {
							settingsE = ralviNor2.CreateElement("", "Settings", "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab");
							iTestItemsSettingsE.AppendChild(settingsE);
						}
						// Setting InnerText replaces any existing content of Settings, child
						// elements included, with the test's settings text.
						settingsE.InnerText = currentTest.Settings;
					}
				}

				return ralviNor2;

			} catch (Exception ex) {
				// The caller sees only null; the exception goes to the sink directly, bypassing
				// Logger's lock.
				Logger.Log?.Error("CreateRalviNor2FromISession() failed.", ex);
				return null;
			}
		}
	}
}
