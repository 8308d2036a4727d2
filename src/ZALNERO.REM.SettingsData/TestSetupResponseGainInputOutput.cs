/*
 * A combined test that owns three sub-setups: response (REAR), gain, and input/output. Continuous,
 * RecordingMethod, StimulusType and SoundFileName are routed to the input/output setup when
 * ActiveTestType is InputOutput, and to the response setup otherwise. Color changes are pushed to
 * all three sub-setups. GetSettingsAsXml writes fixed values, the chart limits and the curve
 * state, then nests one Test element each for the response and input/output setups. LoadSettings
 * reads those back and hands each nested element to the matching sub-setup. The gain setup is
 * neither serialized nor deep-cloned.
 */
using System;
using ZALNERO.REM.Core;
using ZALNERO.Common.XmlTools;
using System.Xml;

namespace ZALNERO.REM.SettingsData
{
    public class TestSetupResponseGainInputOutput : TestSetup
    {
        private TestSetupCommon testsetupGain;
        private TestSetupInputOutput testsetupInputoutput;
        private TestSetupCommon testsetupResponse;
        /// <summary>
        /// Any value other than InputOutput, including Gain, routes the shared properties to the
        /// response setup. For example, with ActiveTestType set to Gain, Continuous reads
        /// testsetupResponse.Continuous.
        /// </summary>
        private REMCommon.REMTestType activeTestType = REMCommon.REMTestType.REAR;

        public TestSetupResponseGainInputOutput()
            : base(REMCommon.REMTestType.ResponseGainInputOutput)
        {
            this.testsetupResponse = new TestSetupCommon(REMCommon.REMTestType.REAR);
            this.testsetupGain = new TestSetupCommon(REMCommon.REMTestType.Gain);
            this.testsetupInputoutput = new TestSetupInputOutput(REMCommon.REMTestType.InputOutput);
        }

        /// <summary>
        /// Saved to XML as its integer value and cast back to the enum on load.
        /// </summary>
        private REMCommon.ResponseGainInputOutputCurveState curveState = REMCommon.ResponseGainInputOutputCurveState.Response;

        public REMCommon.ResponseGainInputOutputCurveState CurvePrintState
        {
            get { return this.curveState; }
            set { this.curveState = value; }
        }

        public REMCommon.REMTestType ActiveTestType
        {
            get { return this.activeTestType; }
            set { this.activeTestType = value; }
        }

        #region TestSetup Members

        /// <summary>
        /// Reads and writes go to the same sub-setup, chosen each time from the current
        /// activeTestType. Changing ActiveTestType between a set and a get therefore reads a
        /// different setup.
        /// </summary>
        public override bool Continuous
        {
            get
            {
                if (activeTestType == REMCommon.REMTestType.InputOutput)
                {
                    return this.testsetupInputoutput.Continuous;
                }
                return this.testsetupResponse.Continuous;
            }
            set
            {
                if (activeTestType == REMCommon.REMTestType.InputOutput)
                {
                    this.testsetupInputoutput.Continuous = value;
                }
                else
                {
                    testsetupResponse.Continuous = value;
                }
            }
        }

        public override REMCommon.RecordingMethod RecordingMethod
        {
            get
            {
                if (activeTestType == REMCommon.REMTestType.InputOutput)
                {
                    return this.testsetupInputoutput.RecordingMethod;
                }
                return this.testsetupResponse.RecordingMethod;
            }
            set
            {
                if (activeTestType == REMCommon.REMTestType.InputOutput)
                {
                    this.testsetupInputoutput.RecordingMethod = value;
                }
                else
                {
                    testsetupResponse.RecordingMethod = value;
                }
            }
        }

        public override REMCommon.StimulusType StimulusType
        {
            get
            {
                if (activeTestType == REMCommon.REMTestType.InputOutput)
                {
                    return this.testsetupInputoutput.StimulusType;
                }
                return this.testsetupResponse.StimulusType;
            }
            set
            {
                if (activeTestType == REMCommon.REMTestType.InputOutput)
                {
                    this.testsetupInputoutput.StimulusType = value;
                }
                else
                {
                    testsetupResponse.StimulusType = value;
                }
            }
        }

        public override string SoundFileName
        {
            get
            {
                if (activeTestType == REMCommon.REMTestType.InputOutput)
                {
                    return this.testsetupInputoutput.SoundFileName;
                }
                return this.testsetupResponse.SoundFileName;
            }
            set
            {
                if (activeTestType == REMCommon.REMTestType.InputOutput)
                {
                    this.testsetupInputoutput.SoundFileName = value;
                }
                else
                {
                    testsetupResponse.SoundFileName = value;
                }
            }
        }

        /// <summary>
        /// The getter returns the value stored here. The setter also copies it into all three
        /// sub-setups.
        /// </summary>
        public override int ColorLeft
        {
            get { return this.colorLeft; }
            set
            {
                this.colorLeft = value;
                testsetupInputoutput.ColorLeft = value;
                testsetupGain.ColorLeft = value;
                testsetupResponse.ColorLeft = value;
            }
        }

        public override int ColorRight
        {
            get { return this.colorRight; }
            set
            {
                this.colorRight = value;
                testsetupInputoutput.ColorRight = value;
                testsetupGain.ColorRight = value;
                testsetupResponse.ColorRight = value;
            }
        }

        #endregion

        /// <summary>
        /// A replacement sub-setup keeps its own colors until ColorLeft or ColorRight is set on
        /// this object again.
        /// </summary>
        public TestSetupCommon ResponseSetup
        {
            get
            {
                return testsetupResponse;
            }
            set
            {
                this.testsetupResponse = value;
            }
        }

        public TestSetupCommon GainSetup
        {
            get
            {
                return testsetupGain;
            }
            set
            {
                this.testsetupGain = value;
            }
        }

        public TestSetupInputOutput InputOutputSetup
        {
            get
            {
                return testsetupInputoutput;
            }
            set
            {
                this.testsetupInputoutput = value;
            }
        }

        public override bool AllowCombinedScreenMode
        {
            get { return false; }
        }

        #region TestSetup Member

        /// <summary>
        /// Any exception is swallowed, and reading stops at the first failure. For example, if
        /// MaximumChartIntensity holds non-numeric text, MinimumChartIntensity is already updated
        /// while ViewAsGain, the curve state and both sub-setups keep their earlier values.
        /// </summary>
        public override void LoadSettings(XmlElement parent, bool isImport)
        {
            try
            {
                // Uses the same three-levels-up lookup of ns:TestName as the other test setups.
                XmlNode nameNode = parent.SelectSingleNode("../../../ns:TestName",
                    XmlHelper.NsManager);
                this.TestName = nameNode.InnerText;
                if (XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity") != null)
                    MinimumChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity").InnerText);
                if (XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity") != null)
                    MaximumChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity").InnerText);
                if (XmlHelper.SelectSingleNode(parent, "ViewAsGain") != null)
                    this.viewAsGain = bool.Parse(XmlHelper.SelectSingleNode(parent, "ViewAsGain").InnerText);
                if (XmlHelper.SelectSingleNode(parent, "ResponseGainInputOutputCurveState") != null)
                    this.curveState = (REMCommon.ResponseGainInputOutputCurveState)int.Parse(XmlHelper.SelectSingleNode(parent, "ResponseGainInputOutputCurveState").InnerText);
                // The two nested Test siblings written by GetSettingsAsXml are told apart by the
                // name of their innermost type element, REAR or InputOutput.
                XmlElement responseNode = XmlHelper.SelectSingleNode(parent, "Test/Settings/TypeSettings/REAR");
                testsetupResponse.LoadSettings(responseNode, isImport);
                XmlElement ioNode = XmlHelper.SelectSingleNode(parent, "Test/Settings/TypeSettings/InputOutput");
                testsetupInputoutput.LoadSettings(ioNode, isImport);   
            }
            catch
            {
            }
        }

        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool isExport)
        {
            // TestName is always written here, whatever includeNameTag says.
            XmlHelper.AddElement(parent, "TestName", this.TestName);
            XmlElement testsettingsNode;
            testsettingsNode = XmlHelper.AddElement(parent, "Settings");
            testsettingsNode = XmlHelper.AddElement(testsettingsNode, "TypeSettings");
            testsettingsNode = XmlHelper.AddElement(testsettingsNode, this.TestType.ToString());
            // These values are written as constants, whatever the current state. LoadSettings does
            // not read them back. "Continuos" is spelled the way the other setups read it.
            XmlHelper.AddElement(testsettingsNode, "ColorRight", "0");
            XmlHelper.AddElement(testsettingsNode, "ColorLeft", "0");
            XmlHelper.AddElement(testsettingsNode, "Continuos", "false");
            XmlHelper.AddElement(testsettingsNode, "Preconditioning", "0");
            XmlHelper.AddElement(testsettingsNode, "StimulusType", "Chirp");
            XmlHelper.AddElement(testsettingsNode, "SweepDelay", "0");
            XmlHelper.AddElement(testsettingsNode, "SmoothingIndex", "0");
            XmlHelper.AddElement(testsettingsNode, "MinimumChartIntensity", MinimumChartIntensity.ToString());
            XmlHelper.AddElement(testsettingsNode, "MaximumChartIntensity", MaximumChartIntensity.ToString());
            XmlHelper.AddElement(testsettingsNode, "ResponseGainInputOutputCurveState", ((int)this.curveState).ToString());
            XmlHelper.AddElement(testsettingsNode, "ViewAsGain", this.viewAsGain.ToString().ToLower());
            
            XmlElement testNode = XmlHelper.AddElement(testsettingsNode, "Test");
            // Passing true makes the sub-setup write its own TestName inside its Test element.
            testNode = testsetupResponse.GetSettingsAsXml(testNode, true, isExport);

            testNode = XmlHelper.AddElement(testsettingsNode, "Test");
            testNode = testsetupInputoutput.GetSettingsAsXml(testNode, true, isExport);

            return parent;
        }
        #endregion

        #region ICloneable Members

        override public object Clone()
        {
            // MemberwiseClone copies the field references. The input/output and response setups
            // are then replaced with clones, but the gain setup stays shared between the original
            // and the copy.
            TestSetupResponseGainInputOutput setup = this.MemberwiseClone() as TestSetupResponseGainInputOutput;
            setup.InputOutputSetup = (TestSetupInputOutput)this.InputOutputSetup.Clone();
            setup.ResponseSetup  = (TestSetupCommon)this.ResponseSetup.Clone();
            return setup;
        }
        #endregion

        public int SingleFrequencyStartLevel
        {
            // This is a constant, independent of any stored setting.
            get { return 70; }
        }
    }
}
