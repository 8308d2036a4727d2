/*
 * Provides the XmlInterface load and save members for the reflex latency test; both throw an
 * exception whenever they are called.
 */
using System;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
	public partial class ReflexLatencyTest : XmlInterface
	{
		#region XmlInterface Members

		public void LoadFromXML(System.Xml.XmlElement element)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void SaveToXML(System.Xml.XmlElement parent)
		{
			throw new Exception("The method or operation is not implemented.");
		} 
		#endregion
	}
}
