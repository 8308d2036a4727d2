/*
 * Holds the Etf1 sweep and round-trips it through XML: start and stop pressure, pump speed, two
 * instruction pauses with their show flags, and a box of pressure and volume limits. LoadFromXML
 * checks the outer Test element and its Settings/TypeSettings/Etf1 node, reads TestName, then
 * hands that node to LoadSettingsFromXML. SaveToXML builds the same path and calls
 * SaveSettingsToXML, so each load method mirrors a save method. The two PauseSettings objects
 * belong to this instance: the constructor creates them, loading fills them in place, and Clone
 * gives the copy its own clones. Several XML element names differ from the field names, so load
 * and save must be edited together.
 */
using System;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
	/// <summary>
	/// Settings for the ETF1 test: a pressure sweep with two optional instruction pauses and a
	/// normative box.
	/// </summary>
	public class ETF1Settings : TestSettings
	{
		#region members

		#region Old 
		/// <summary>
		/// Sweep end points as whole numbers. Neither the setters nor loading check which of the
		/// two is larger.
		/// </summary>
		int startPressure;
		int stopPressure;
		/// <summary>
		/// Saved by enum name and read back with Enum.Parse, which is case-sensitive here, so the
		/// text must match a PumpSpeed member such as Medium or loading throws.
		/// </summary>
		PumpSpeed pumpSpeed;

		/// <summary>
		/// These are show flags only. The matching pause settings are still loaded, saved, cloned
		/// and compared when a flag is false.
		/// </summary>
		bool displayFirstInstruction;
		bool displaySecondInstruction;


		/// <summary>
		/// Created by the constructor. Loading calls LoadFromXML on these same objects rather than
		/// replacing them, so a reference taken earlier sees the loaded values.
		/// </summary>
		PauseSettings pauseSettingsInstruction1;
		PauseSettings pauseSettingsInstruction2;


		/// <summary>
		/// Pressure limits are integers and volume limits are doubles written in invariant culture.
		/// Nothing checks that each minimum is below its maximum.
		/// </summary>
		int normativeBoxMaxPressure;
		int normativeBoxMinPRessure;
		double normativeBoxMaxVolume;
		double normativeBoxMinVolume;

		/// <summary>
		/// Not set by the constructor, so a new instance starts with false.
		/// </summary>
		bool normativeBoxVisable;
		#endregion

		#endregion

		#region Properties

		public int StartPressure
		{
			get { return startPressure; }
			set { startPressure = value; }
		}

		public int StopPressure
		{
			get { return stopPressure; }
			set { stopPressure = value; }
		}

		public PumpSpeed PumpSpeed
		{
			get { return pumpSpeed; }
			set { pumpSpeed = value; }
		}

		public bool DisplayFirstInstruction
		{
			get { return displayFirstInstruction; }
			set { displayFirstInstruction = value; }
		}

		public bool DisplaySecondInstruction
		{
			get { return displaySecondInstruction; }
			set { displaySecondInstruction = value; }
		}

		/// <summary>
		/// Clone, Equals and SaveSettingsToXML call into this object, so it must not be set to
		/// null.
		/// </summary>
		public PauseSettings PauseSettingsInstruction1
		{
			get { return pauseSettingsInstruction1; }
			set { pauseSettingsInstruction1 = value; }
		}

		public PauseSettings PauseSettingsInstruction2
		{
			get { return pauseSettingsInstruction2; }
			set { pauseSettingsInstruction2 = value; }
		}

		public int NormativeBoxMaxPressure
		{
			get { return normativeBoxMaxPressure; }
			set { normativeBoxMaxPressure = value; }
		}

		public int NormativeBoxMinPRessure
		{
			get { return normativeBoxMinPRessure; }
			set { normativeBoxMinPRessure = value; }
		}

		public double NormativeBoxMaxVolume
		{
			get { return normativeBoxMaxVolume; }
			set { normativeBoxMaxVolume = value; }
		}

		public double NormativeBoxMinVolume
		{
			get { return normativeBoxMinVolume; }
			set { normativeBoxMinVolume = value; }
		}

		public bool NormativeBoxVisable
		{
			get { return normativeBoxVisable; }
			set { normativeBoxVisable = value; }
		}
		
		#endregion

		#region Ctors

		/// <summary>
		/// Testtype must be Etf1 because SaveToXML names the type node after it and LoadFromXML
		/// accepts only an Etf1 node.
		/// </summary>
		public ETF1Settings()
			: base()
		{
			this.Testtype = TestType.Etf1;
			// Default sweep runs from +200 down to -400.
			this.startPressure = 200;
			this.stopPressure = -400;
			this.pumpSpeed = PumpSpeed.Medium;
			
			displayFirstInstruction = true;
			DisplaySecondInstruction = true;

			// Each pause gets a fixed TestName and a localized instruction text as its Comment.
			pauseSettingsInstruction1 = new PauseSettings();
			this.pauseSettingsInstruction1.TestName = "First Instruction";
			pauseSettingsInstruction1.Comment = Resources.Str_ETF1_instr1;
			pauseSettingsInstruction2 = new PauseSettings();
			pauseSettingsInstruction2.TestName = "Second Instruction";
			pauseSettingsInstruction2.Comment = Resources.Str_ETF1_instr2;

			// Default normative box spans -100 to 50 in pressure and 0.5 to 2 in volume.
			NormativeBoxMinPRessure = -100;
			NormativeBoxMaxPressure = 50;
			NormativeBoxMinVolume = 0.5;
			NormativeBoxMaxVolume = 2;
		}

		#endregion

		#region Methods

		public override void LoadFromXML(XmlElement element)
		{
			// A null element leaves every current value untouched.
			if (element == null)
				return;

			// The test type comes from the Etf1 element name; a missing node makes this fail
			// before the validity check.
			Testtype = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(element,
				"Settings/TypeSettings/Etf1").Name);

			// The element passed in must itself be named Test, not its parent.
			if (element.Name != "Test" || Testtype != TestType.Etf1)
				throw new Exception("Invalid input");

			// A missing TestName element makes InnerText throw on the null result.
			testName = XmlHelper.SelectSingleNode(element, "TestName").InnerText;
			XmlElement etfNode = XmlHelper.SelectSingleNode(element,
				"Settings/TypeSettings/Etf1");

			LoadSettingsFromXML(etfNode);
		}

		/// <summary>
		/// Every element read here is required; a missing one makes SelectSingleNode return null
		/// and the read throw.
		/// </summary>
		public override void LoadSettingsFromXML(XmlElement testTypeElement)
		{
			pumpSpeed = (PumpSpeed)Enum.Parse(typeof(PumpSpeed),
				XmlHelper.SelectSingleNode(testTypeElement, "PumpSpeed").InnerText);
			startPressure = XmlConvert.ToInt32(
				XmlHelper.SelectSingleNode(testTypeElement, "StartPressure").InnerText);
			stopPressure = XmlConvert.ToInt32(
				XmlHelper.SelectSingleNode(testTypeElement, "StopPressure").InnerText);

			normativeBoxVisable = XmlConvert.ToBoolean(
				XmlHelper.SelectSingleNode(testTypeElement, "NormativeBoxVisable").InnerText);
			// The XML element name is NormativeBoxMinPressure although the field is spelled
			// differently; keep the XML name when renaming.
			normativeBoxMinPRessure = XmlConvert.ToInt32(
				XmlHelper.SelectSingleNode(testTypeElement, "NormativeBoxMinPressure").InnerText);
			normativeBoxMaxPressure = XmlConvert.ToInt32(
				XmlHelper.SelectSingleNode(testTypeElement, "NormativeBoxMaxPressure").InnerText);
			normativeBoxMinVolume = XmlConvert.ToDouble(
				XmlHelper.SelectSingleNode(testTypeElement, "NormativeBoxMinVolume").InnerText);
			normativeBoxMaxVolume = XmlConvert.ToDouble(
				XmlHelper.SelectSingleNode(testTypeElement, "NormativeBoxMaxVolume").InnerText);

			// Stored as ShowFirstInstruction and ShowSecondInstruction in XML, not under the
			// property names.
			displayFirstInstruction = XmlConvert.ToBoolean(
				XmlHelper.SelectSingleNode(testTypeElement, "ShowFirstInstruction").InnerText);
			displaySecondInstruction = XmlConvert.ToBoolean(
				XmlHelper.SelectSingleNode(testTypeElement, "ShowSecondInstruction").InnerText);


			// Pause settings load only when exactly two nested Test elements exist; otherwise both
			// keep their constructor defaults.
			XmlNodeList instructionNodes = XmlHelper.SelectNodes(testTypeElement, "Test");
			if (instructionNodes.Count == 2)
			{
				pauseSettingsInstruction1.LoadFromXML((XmlElement)instructionNodes[0]);
				pauseSettingsInstruction2.LoadFromXML((XmlElement)instructionNodes[1]);
			}

			// The test view reads from its own TestView child, which SaveSettingsToXML writes
			// last.
			testView.LoadFromXML(XmlHelper.SelectSingleNode(testTypeElement, "TestView"));
		}

		public override void SaveToXML(XmlElement parent)
		{
			// Builds Test, TestName, Settings and TypeSettings around a node named after Testtype,
			// giving the exact path LoadFromXML expects.
			XmlElement testElem = XmlHelper.AddElement(parent, "Test");
			XmlHelper.AddElement(testElem, "TestName", testName);

			XmlElement settingsNode = XmlHelper.AddElement(testElem, "Settings");
			XmlElement typeSettingsNode = XmlHelper.AddElement(settingsNode, "TypeSettings");
			XmlElement etfNode = XmlHelper.AddElement(typeSettingsNode, Testtype.ToString());

			SaveSettingsToXML(etfNode);
		}

		public override void SaveSettingsToXML(XmlElement parent)
		{
			// Loading finds these elements by name, so their order here matters only for the two
			// nested Test elements.
			XmlHelper.AddElement(parent, "PumpSpeed", pumpSpeed.ToString());
			XmlHelper.AddElement(parent, "StartPressure", startPressure.ToString());
			XmlHelper.AddElement(parent, "StopPressure", stopPressure.ToString());

			// Booleans are lower-cased so XmlConvert.ToBoolean accepts them on reload.
			XmlHelper.AddElement(parent, "NormativeBoxVisable", normativeBoxVisable.ToString().ToLower());
			XmlHelper.AddElement(parent, "NormativeBoxMinPressure", normativeBoxMinPRessure.ToString());
			XmlHelper.AddElement(parent, "NormativeBoxMaxPressure", NormativeBoxMaxPressure.ToString());
			XmlHelper.AddElement(parent, "NormativeBoxMinVolume",
				normativeBoxMinVolume.ToString(System.Globalization.CultureInfo.InvariantCulture));
			XmlHelper.AddElement(parent, "NormativeBoxMaxVolume",
				normativeBoxMaxVolume.ToString(System.Globalization.CultureInfo.InvariantCulture));
            
            XmlHelper.AddElement(parent, "ShowFirstInstruction", displayFirstInstruction.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowSecondInstruction", displaySecondInstruction.ToString().ToLower());
            // Written in this order because loading maps the first nested Test element to
            // instruction 1 and the second to instruction 2.
            pauseSettingsInstruction1.SaveToXML(parent);
            pauseSettingsInstruction2.SaveToXML(parent);

			testView.SaveToXML(parent);
		}

		public override TestSettings Clone()
		{
			// The constructor creates fresh pause objects, which the clones below replace.
			ETF1Settings settings = new ETF1Settings();
			// Base fields are copied first; the ETF1 fields assigned afterwards overwrite anything
			// it touched.
			this.Clone(settings);

			settings.startPressure = this.startPressure;
			settings.stopPressure = this.stopPressure;
			settings.pumpSpeed = this.pumpSpeed;
			settings.displayFirstInstruction = this.displayFirstInstruction;
			settings.displaySecondInstruction = this.displaySecondInstruction;
			// The pause settings are cloned so the copy can be edited without changing this
			// instance.
			settings.pauseSettingsInstruction1 = (PauseSettings)this.pauseSettingsInstruction1.Clone();
			settings.pauseSettingsInstruction2 = (PauseSettings)this.pauseSettingsInstruction2.Clone();
			settings.normativeBoxVisable = this.normativeBoxVisable;
			settings.normativeBoxMinPRessure = this.normativeBoxMinPRessure;
			settings.normativeBoxMaxPressure = this.normativeBoxMaxPressure;
			settings.normativeBoxMinVolume = this.normativeBoxMinVolume;
			settings.normativeBoxMaxVolume = this.normativeBoxMaxVolume;

			return settings;
		}

		/// <summary>
		/// Throws if obj is null, since GetType is called on it.
		/// </summary>
		public override bool Equals(TestSettings obj)
		{
			// The types must match exactly, so an instance of a subclass is never equal to an
			// ETF1Settings.
			if (obj.GetType() != this.GetType())
				return false;
			ETF1Settings settings = (ETF1Settings)obj;
			if (testName != settings.testName) return false;
			if (Testtype != settings.Testtype) return false;
			if (autoRun != settings.autoRun) return false;

			if (startPressure != settings.startPressure) return false;
			if (stopPressure != settings.stopPressure) return false;
			if (pumpSpeed != settings.pumpSpeed) return false;
			if (displayFirstInstruction != settings.displayFirstInstruction) return false;
			if (displaySecondInstruction != settings.displaySecondInstruction) return false;
			// Pause settings are compared through PauseSettings.Equals rather than by reference.
			if (pauseSettingsInstruction1.Equals(settings.pauseSettingsInstruction1)== false) return false;
			if (pauseSettingsInstruction2.Equals(settings.pauseSettingsInstruction2)== false) return false;
			if (normativeBoxVisable != settings.NormativeBoxVisable) return false;
			if (normativeBoxMinPRessure != settings.NormativeBoxMinPRessure) return false;
			if (normativeBoxMaxPressure != settings.NormativeBoxMaxPressure) return false;
			// Volumes are compared exactly, with no tolerance. testView is not part of the
			// comparison.
			if (normativeBoxMinVolume != settings.NormativeBoxMinVolume) return false;
			if (normativeBoxMaxVolume != settings.NormativeBoxMaxVolume) return false;

			return true;
		}

		#endregion
	}
}
