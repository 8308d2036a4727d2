/*
 * Holds the settings of an eSRT impedance test (probe tone frequency, threshold indication,
 * ambient-pressure flag, reflex polarity and smoothing index) and moves them to and from XML.
 * LoadFromXML checks a Test element, reads its name, then hands the Settings/TypeSettings/ESRT
 * node to LoadSettingsFromXML. SaveToXML builds the same Test/Settings/TypeSettings path and hands
 * the type node to SaveSettingsToXML, so a saved eSRT test can be loaded back. Both settings
 * methods also pass the node on to testView. Clone and Equals work field by field over the same
 * values.
 */
using System;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon.Properties;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
	public class ESRTSettings : TestSettings
	{
		#region members
		/// <summary>
		/// These initial values match the fallback values LoadSettingsFromXML passes to ReadValue,
		/// so a new object and one loaded from a node without these elements start from the same
		/// numbers.
		/// </summary>
		int probetoneFrequency = 226;
		double thresholdIndication = 0;

		bool measureAtAmbientpressure = true;
		bool displayReflexAsPositive = true;

		int smoothingIndex = 3;
		#endregion

		#region properties
		public int ProbetoneFrequency
		{
			get { return probetoneFrequency; }
			set { probetoneFrequency = value; }
		}

		public double ThresholdIndication
		{
			get { return thresholdIndication; }
			set { thresholdIndication = value; }
		}

		public bool MeasureAtAmbientpressure
		{
			get { return measureAtAmbientpressure; }
			set { measureAtAmbientpressure = value; }
		}

		public bool DisplayReflexAsPositive
		{
			get { return displayReflexAsPositive; }
			set { displayReflexAsPositive = value; }
		}

		public int SmoothingIndex
		{
			get { return smoothingIndex; }
			set { smoothingIndex = value; }
		}
		#endregion

		#region Ctor

		public ESRTSettings()
			: base()
		{
			// A new object is always an eSRT test named "eSRT"; LoadFromXML later replaces the
			// name with the one stored in the file.
			Testtype = TestType.ESRT;
			testName = "eSRT";
		}

		#endregion

		#region Methods

		public override void LoadFromXML(XmlElement element)
		{
			// A null element leaves every value unchanged instead of throwing.
			if (element == null)
				return;

			// Testtype is overwritten from the found node's name before validation, so it has
			// already changed when the Invalid input exception below is thrown.
			Testtype = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(element,
				"Settings/TypeSettings/ESRT").Name);

			if (element.Name != "Test" || Testtype != TestType.ESRT)
				throw new Exception("Invalid input");

			testName = XmlHelper.SelectSingleNode(element, "TestName").InnerText;
			XmlElement esrtNode = XmlHelper.SelectSingleNode(element,
				"Settings/TypeSettings/ESRT");

			LoadSettingsFromXML(esrtNode);
		}

        public override void LoadSettingsFromXML(XmlElement testTypeElement)
        {
            probetoneFrequency = XmlHelper.ReadValue(testTypeElement, "ProbetoneFrequency", 226);
            thresholdIndication = XmlHelper.ReadValue(testTypeElement, "ThresholdIndication", 0.0);
            measureAtAmbientpressure = XmlHelper.ReadValue(testTypeElement, "MeasureAtAmbientpressure", true);
            displayReflexAsPositive = XmlHelper.ReadValue(testTypeElement, "DisplayReflexAsPositive", true);
            smoothingIndex = XmlHelper.ReadValue(testTypeElement, "SmoothingIndex", 3);

            testView.LoadFromXML(XmlHelper.SelectSingleNode(testTypeElement, "TestView"));
        }

		public override void SaveToXML(XmlElement parent)
		{
			XmlElement testElem = XmlHelper.AddElement(parent, "Test");
			XmlHelper.AddElement(testElem, "TestName", testName);

			XmlElement settingsNode = XmlHelper.AddElement(testElem, "Settings");
			XmlElement typeSettingsNode = XmlHelper.AddElement(settingsNode, "TypeSettings");
			// For an ESRT Testtype the node is named "ESRT", which is the node LoadFromXML selects
			// when reading the file back.
			XmlElement esrtNode = XmlHelper.AddElement(typeSettingsNode, Testtype.ToString());


			SaveSettingsToXML(esrtNode);
		}

		public override void SaveSettingsToXML(XmlElement parent)
		{
			XmlHelper.AddElement(parent, "ProbetoneFrequency", probetoneFrequency.ToString());
			// Written with two decimals in invariant culture, so 1.234 is stored as "1.23" and a
			// comma is never used as the decimal separator.
			XmlHelper.AddElement(parent, "ThresholdIndication",
				thresholdIndication.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
			// Booleans are lowercased to "true" or "false", the XML boolean form.
			XmlHelper.AddElement(parent, "MeasureAtAmbientpressure",
				measureAtAmbientpressure.ToString().ToLower());
			XmlHelper.AddElement(parent, "DisplayReflexAsPositive",
				displayReflexAsPositive.ToString().ToLower());
			XmlHelper.AddElement(parent, "SmoothingIndex", smoothingIndex.ToString());
			testView.SaveToXML(parent);
		}

		public override TestSettings Clone()
		{
			ESRTSettings settings = new ESRTSettings();
			settings.probetoneFrequency = probetoneFrequency;
			// Fields are copied one by one, then the copy is passed to the Clone(TestSettings)
			// overload for whatever that overload copies.
			settings.ThresholdIndication = thresholdIndication;
			settings.DisplayReflexAsPositive = displayReflexAsPositive;
			settings.MeasureAtAmbientpressure = measureAtAmbientpressure;
			settings.smoothingIndex = smoothingIndex;

			this.Clone(settings);

			return settings;
		}

		/// <summary>
		/// Name, type, autoRun and the eSRT-specific fields are compared.
		/// </summary>
		public override bool Equals(TestSettings obj)
		{
			// A different runtime type, including another TestSettings subclass, counts as
			// unequal; thresholdIndication is compared exactly as a double.
			if (obj.GetType() != this.GetType())
				return false;
			ESRTSettings settings = (ESRTSettings)obj;
			if (testName != settings.testName) return false;
			if (Testtype != settings.Testtype) return false;
			if (autoRun != settings.autoRun) return false;
			if (probetoneFrequency != settings.probetoneFrequency) return false;
			if (thresholdIndication != settings.thresholdIndication) return false;
			if (measureAtAmbientpressure != settings.measureAtAmbientpressure) return false;
			if (displayReflexAsPositive != settings.displayReflexAsPositive) return false;
			if (smoothingIndex != settings.smoothingIndex) return false;

			return true;
		}
		#endregion

	}
}
