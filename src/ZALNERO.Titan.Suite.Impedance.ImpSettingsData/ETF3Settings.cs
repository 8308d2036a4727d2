/*
 * Holds the Etf3 test's duration and one instruction pause with its show flag, and round-trips
 * them through XML. LoadFromXML and SaveToXML share the Test/Settings/TypeSettings/Etf3 path, and
 * each load method mirrors a save method. The PauseSettings object belongs to this instance: the
 * constructor creates it, loading fills it in place, and Clone copies it.
 */
using System;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
	/// <summary>
	/// Settings for the ETF3 test: a timed test with one optional instruction pause.
	/// </summary>
	public class ETF3Settings : TestSettings
	{
		#region members

		/// <summary>
		/// No range check is applied on set or on load.
		/// </summary>
		private int testDuration;
		private bool displayInstruction;
		/// <summary>
		/// Must stay non-null, because SaveSettingsToXML, Clone and Equals all call into it.
		/// </summary>
		private PauseSettings pauseSettings;
		#endregion

		#region properties
		public int TestDuration
		{
			get { return testDuration; }
			set { testDuration = value; }
		}

		public bool DisplayInstruction
		{
			get { return displayInstruction; }
			set { displayInstruction = value; }
		}

		public PauseSettings PauseSettings
		{
			get { return pauseSettings; }
			set { pauseSettings = value; }
		}

		#endregion

		#region Ctors

		public ETF3Settings()
			: base()
		{
			// Testtype must be Etf3 because SaveToXML names the type node after it and LoadFromXML
			// accepts only an Etf3 node.
			Testtype = TestType.Etf3;
			// Default duration is 10.
			testDuration = 10;
			displayInstruction = true;
			pauseSettings = new PauseSettings();
			pauseSettings.TestName = "Instructions";
			pauseSettings.Comment = Resources.Str_ETF3_instr;
		}

		#endregion

		#region Methods

		public override void LoadFromXML(XmlElement element)
		{
			// A null element leaves the current settings as they are.
			if(element == null)
				return;

			// A missing Etf3 node makes .Name throw before the validity check runs.
			Testtype = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(element,
                "Settings/TypeSettings/Etf3").Name);
			
			if (element.Name != "Test" || Testtype != TestType.Etf3)
                throw new Exception("Invalid input");

			testName = XmlHelper.SelectSingleNode(element, "TestName").InnerText;
			XmlElement etfNode = XmlHelper.SelectSingleNode(element,
                "Settings/TypeSettings/Etf3");

			LoadSettingsFromXML(etfNode);
		}

		public override void LoadSettingsFromXML(XmlElement testTypeElement)
		{
			// Stored under Duration in XML, not TestDuration.
			testDuration = XmlConvert.ToInt32(
				XmlHelper.SelectSingleNode(testTypeElement, "Duration").InnerText);

			// Read from ShowInstruction. XmlConvert.ToBoolean accepts true, false, 1 and 0, which
			// covers the lower-case text SaveSettingsToXML writes.
			displayInstruction  = XmlConvert.ToBoolean(
					XmlHelper.SelectSingleNode(testTypeElement, "ShowInstruction").InnerText);

			// Takes the first nested Test element as the instruction pause.
			pauseSettings.LoadFromXML(
					XmlHelper.SelectSingleNode(testTypeElement, "Test"));

			testView.LoadFromXML(XmlHelper.SelectSingleNode(testTypeElement, "TestView"));
		}

		public override void SaveToXML(XmlElement parent)
		{
			XmlElement testElem = XmlHelper.AddElement(parent, "Test");
			XmlHelper.AddElement(testElem, "TestName", testName);

			XmlElement settingsNode = XmlHelper.AddElement(testElem, "Settings");
			XmlElement typeSettingsNode = XmlHelper.AddElement(settingsNode, "TypeSettings");
			XmlElement etfNode = XmlHelper.AddElement(typeSettingsNode, Testtype.ToString());

			SaveSettingsToXML(etfNode);
		}

		/// <summary>
		/// Loading finds Duration and ShowInstruction by name, so it needs the nested Test element
		/// to be present but does not depend on element order.
		/// </summary>
		public override void SaveSettingsToXML(XmlElement parent)
		{
			XmlHelper.AddElement(parent, "Duration", testDuration.ToString());
			XmlHelper.AddElement(parent, "ShowInstruction", displayInstruction.ToString().ToLower());
			// Written before TestView so the nested Test element precedes it in the saved layout.
			pauseSettings.SaveToXML(parent);

			testView.SaveToXML(parent);
		}

		public override TestSettings Clone()
		{
			// The constructor's fresh pause object is replaced below by a clone of this instance's
			// pause.
			ETF3Settings settings = new ETF3Settings();
			this.Clone(settings);

			settings.testDuration = this.testDuration;
			settings.displayInstruction = this.displayInstruction;
			// The pause settings are cloned so edits to the copy do not leak back.
			settings.pauseSettings = (PauseSettings)this.pauseSettings.Clone();

			return settings;
		}

		/// <summary>
		/// Throws if obj is null.
		/// </summary>
		public override bool Equals(TestSettings obj)
		{
			// The types must match exactly, so an instance of a subclass is never equal.
			if (obj.GetType() != this.GetType())
				return false;

			ETF3Settings settings = (ETF3Settings)obj;

			if (testName != settings.testName) return false;
			if (Testtype != settings.Testtype) return false;
			if (autoRun != settings.autoRun) return false;

			if (testDuration != settings.testDuration) return false;
			if (displayInstruction != settings.displayInstruction) return false;

			// Delegates to PauseSettings.Equals. testView is not compared.
			if (pauseSettings.Equals(settings.pauseSettings) == false) return false;

			return true;
		}

		#endregion
	}
}
