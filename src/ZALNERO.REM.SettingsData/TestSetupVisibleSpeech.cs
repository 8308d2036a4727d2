/*
 * Holds the settings for a visible-speech test: display style and range, rolling average,
 * standard-speech and example display, sound playback and file, and UCL correction, plus base
 * fields such as colors and timing. LoadSettings and GetSettingsAsXml use the same
 * Settings/TypeSettings/<TestType> layout as the other test setups. Most elements are required.
 * Only the chart intensity limits and SoundFileName may be absent. RollingAverage is formatted and
 * parsed with a fixed en-us culture so the file does not depend on the machine's locale.
 */
using System;
using System.Xml;
using ZALNERO.REM.Core;
using ZALNERO.Common.XmlTools;
using System.Globalization;

namespace ZALNERO.REM.SettingsData
{
    public class TestSetupVisibleSpeech : TestSetup
    {

        private int uclCorrection;
        private bool playSound;
        private double rollingAverage = 0.5;
        private REMCommon.DisplayStyle displayStyle = REMCommon.DisplayStyle.Accumulation;
        private REMCommon.DisplayRange displayRange = REMCommon.DisplayRange.None;
        private bool standardSpeech = true;
        private bool showExsample = true;
        private string soundFileName = "";

        public TestSetupVisibleSpeech(REMCommon.REMTestType type)
            : base(type)
        {
            // Sets the base class's stimulus field, so a new visible-speech setup starts with All
            // rather than the base default.
            this.stimulusType = REMCommon.StimulusType.All;
        }

        #region Properties

        /// <summary>
        /// Overridden with a private backing field that starts as an empty string, so it is never
        /// null unless assigned null.
        /// </summary>
        public override string SoundFileName
        {
            get { return this.soundFileName; }
            set { this.soundFileName = value; }
        }

        public REMCommon.DisplayStyle DisplayStyle
        {
            get { return this.displayStyle; }
            set { this.displayStyle = value; }
        }

        public REMCommon.DisplayRange DisplayRange
        {
            get { return this.displayRange; }
            set { this.displayRange = value; }
        }

        public bool StandardSpeech
        {
            get { return this.standardSpeech; }
            set { this.standardSpeech = value; }
        }

        public bool ShowExsamples
        {
            get { return this.showExsample; }
            set { this.showExsample = value; }
        }

        public int UCLCorrection
        {
            get { return this.uclCorrection; }
            set { this.uclCorrection = value; }
        }

        public bool PlaySound
        {
            get { return this.playSound; }
            set { this.playSound = value; }
        }

        public double RollingAverage
        {
            get { return this.rollingAverage; }
            set { this.rollingAverage = value; }
        }

        #endregion

        public override bool AllowCombinedScreenMode
        {
            get { return false; }
        }

        /// <summary>
        /// A missing required element makes InnerText be read on null, which throws. Fields
        /// assigned before that point keep their new values.
        /// </summary>
        public override void LoadSettings(XmlElement parent, bool isImport)
        {
            XmlNode nameNode = parent.SelectSingleNode("../../../ns:TestName",
                    XmlHelper.NsManager);
            this.TestName = nameNode.InnerText;
            this.ColorLeft = int.Parse(XmlHelper.SelectSingleNode(parent, "ColorLeft").InnerText);
            this.ColorRight = int.Parse(XmlHelper.SelectSingleNode(parent, "ColorRight").InnerText);
            this.Continuous = bool.Parse(XmlHelper.SelectSingleNode(parent, "Continuos").InnerText);
            // Values above 60000 are capped: 90000 in the file loads as 60000. Negative values
            // pass through unchanged.
            this.Preconditioning = Math.Min(int.Parse(XmlHelper.SelectSingleNode(parent, "Preconditioning").InnerText), 60000);
            this.StimulusType = (REMCommon.StimulusType)Enum.Parse(typeof(REMCommon.StimulusType), XmlHelper.SelectSingleNode(parent, "StimulusType").InnerText);
            this.SweepDelay = int.Parse(XmlHelper.SelectSingleNode(parent, "SweepDelay").InnerText);
            this.SmoothingIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "SmoothingIndex").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity") != null)
                MinimumChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity") != null)
                MaximumChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity").InnerText);
            this.DisplayRange = (REMCommon.DisplayRange)Enum.Parse(typeof(REMCommon.DisplayRange), XmlHelper.SelectSingleNode(parent, "DisplayRange").InnerText);
            this.DisplayStyle = (REMCommon.DisplayStyle)Enum.Parse(typeof(REMCommon.DisplayStyle), XmlHelper.SelectSingleNode(parent, "DisplayStyle").InnerText);
            this.PlaySound = bool.Parse(XmlHelper.SelectSingleNode(parent, "PlaySound").InnerText);
            CultureInfo cInfo = new CultureInfo("en-us");
            // With en-us the decimal separator is '.', so "0.50" loads as 0.5 even when the system
            // culture uses a comma.
            this.RollingAverage = double.Parse(XmlHelper.SelectSingleNode(parent, "RollingAverage").InnerText, cInfo);
            this.ShowExsamples = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowExamples").InnerText);
            // This is the only setting read through ReadValue, with String.Empty passed alongside
            // the name, unlike the required elements around it.
            this.SoundFileName = XmlHelper.ReadValue<string>(parent, "SoundFileName", String.Empty);
            this.StandardSpeech = bool.Parse(XmlHelper.SelectSingleNode(parent, "StandardSpeech").InnerText);
            this.MeasurementTime = int.Parse(XmlHelper.SelectSingleNode(parent, "MeasurementTime").InnerText);
            this.UCLCorrection = int.Parse(XmlHelper.SelectSingleNode(parent, "UCLCorrection").InnerText);
        }

        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool isExport)
        {
            // Without the name tag, LoadSettings' lookup of ns:TestName three levels up relies on
            // the enclosing document to provide it.
            if (includeNameTag)
            {
                XmlHelper.AddElement(parent, "TestName", this.TestName);
            }
            XmlElement testsettingsNode;
            testsettingsNode = XmlHelper.AddElement(parent, "Settings");
            testsettingsNode = XmlHelper.AddElement(testsettingsNode, "TypeSettings");
            testsettingsNode = XmlHelper.AddElement(testsettingsNode, this.TestType.ToString());
            XmlHelper.AddElement(testsettingsNode, "ColorRight", this.ColorRight.ToString());
            XmlHelper.AddElement(testsettingsNode, "ColorLeft", this.ColorLeft.ToString());
            // The element name "Continuos" must stay identical to the one LoadSettings reads.
            XmlHelper.AddElement(testsettingsNode, "Continuos", this.Continuous.ToString().ToLower());
            XmlHelper.AddElement(testsettingsNode, "Preconditioning", this.Preconditioning.ToString());
            XmlHelper.AddElement(testsettingsNode, "StimulusType", this.StimulusType.ToString());
            XmlHelper.AddElement(testsettingsNode, "SweepDelay", this.SweepDelay.ToString()); 
            XmlHelper.AddElement(testsettingsNode, "SmoothingIndex", this.SmoothingIndex.ToString());
            XmlHelper.AddElement(testsettingsNode, "MinimumChartIntensity", MinimumChartIntensity.ToString());
            XmlHelper.AddElement(testsettingsNode, "MaximumChartIntensity", MaximumChartIntensity.ToString());
            XmlHelper.AddElement(testsettingsNode, "DisplayRange", this.DisplayRange.ToString());
            XmlHelper.AddElement(testsettingsNode, "DisplayStyle", this.DisplayStyle.ToString());
            XmlHelper.AddElement(testsettingsNode, "PlaySound", this.PlaySound.ToString().ToLower());
            CultureInfo cInfo = new CultureInfo("en-us");
            // The "N" format with en-us gives two decimals and group separators. For example,
            // 0.333 is written as "0.33" and 1234.5 as "1,234.50". Parsing with the same culture
            // reads both back, but only to two decimal places.
            XmlHelper.AddElement(testsettingsNode, "RollingAverage", this.RollingAverage.ToString("N", cInfo.NumberFormat));
            // The element is named "ShowExamples", while the property is ShowExsamples.
            // LoadSettings reads the same element name.
            XmlHelper.AddElement(testsettingsNode, "ShowExamples", this.ShowExsamples.ToString().ToLower());
            XmlHelper.AddElement(testsettingsNode, "SoundFileName", this.SoundFileName);
            XmlHelper.AddElement(testsettingsNode, "StandardSpeech", this.StandardSpeech.ToString().ToLower());
            XmlHelper.AddElement(testsettingsNode, "MeasurementTime", this.MeasurementTime.ToString());
            XmlHelper.AddElement(testsettingsNode, "UCLCorrection", this.UCLCorrection.ToString());
            return parent;
        }
    }
}
