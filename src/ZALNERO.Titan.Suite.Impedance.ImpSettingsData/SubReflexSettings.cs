/*
 * Describes one sub reflex of a reflex test: whether it runs automatically, its output, its
 * stimulus, and its start and stop levels. Whether the levels are used is fixed by the constructor
 * argument. Without levels, StopLevel reports the maximum for the current output and stimulus, and
 * neither level is read from or written to XML. The text helpers and GetMaxLevel look up their
 * values in StimulusDictionary and OutputDictionary by the current stimulus and output.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using System.Xml;
using ZALNERO.Common.XmlTools;
using System;



namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class SubReflexSettings
    {
        public bool AutoRun { get; set; }
        public Output Output { get; set; }
        public Stimulus Stimulus { get; set; }
        public int StartLevel { get; set; }
        private int stopLevel;
        public int StopLevel
        {
            // Example: built with hasStartStop false and Output Ipsi, this returns
            // StimulusDictionary.GetMaxIpsiLevel(Stimulus), whatever value was last set; the set
            // value is still kept in stopLevel.
            get { return hasStartStopLevel == false ? GetMaxLevel() : stopLevel; }
            set { stopLevel = value; }
        }

        /// <summary>
        /// Set only by the constructor and by Clone, so an instance never switches between the two
        /// modes.
        /// </summary>
        private bool hasStartStopLevel;




        public SubReflexSettings(bool hasStartStop)
        {
            hasStartStopLevel = hasStartStop;
            AutoRun = true;
            Output = Output.Ipsi;
            Stimulus = Stimulus.Click;
            StartLevel = 60;
            stopLevel = 100;
        }

        public void LoadFromXML(XmlElement element)
        {
            if (element.Name != "SubReflex")
                throw new Exception("Invalid input");

            // Each read is given a third argument of false, Ipsi, Click, 80 or 100. For AutoRun
            // and StartLevel these differ from the constructor's true and 60.
            AutoRun = XmlHelper.ReadValue<bool>(element, "AutoRun", false);
            Output = XmlHelper.ReadValue<Output>(element, "Output", Output.Ipsi);
            Stimulus = XmlHelper.ReadValue<Stimulus>(element, "Stimulus", Stimulus.Click);

            // Without start and stop levels, the constructor values of 60 and 100 stay in place.
            if (hasStartStopLevel)
            {
                StartLevel = XmlHelper.ReadValue<int>(element, "StartLevel", 80);
                stopLevel = XmlHelper.ReadValue<int>(element, "StopLevel", 100);
            }

        }

        public void SaveToXML(XmlElement parent)
        {
            XmlElement subTestElement = XmlHelper.AddElement(parent, "SubReflex");

            XmlHelper.AddElement(subTestElement, "AutoRun", AutoRun.ToString().ToLower());
            XmlHelper.AddElement(subTestElement, "Output", Output.ToString());
            XmlHelper.AddElement(subTestElement, "Stimulus", Stimulus.ToString());

            if (hasStartStopLevel)
            {
                XmlHelper.AddElement(subTestElement, "StartLevel", StartLevel.ToString());
                XmlHelper.AddElement(subTestElement, "StopLevel", stopLevel.ToString());
            }
        }

        public override string ToString()
        {
            // Joins the stimulus text and the output text with one space.
            return StimulusDictionary.GetStimulusText(Stimulus) + " " + OutputDictionary.GetOutputText(Output);
        }

        public string GetTitle()
        {
            return "";
        }

        public string GetStimululs()
        {
            // Wraps the last part of the stimulus text and the output text, joined by a space, in
            // parentheses.
            return "(" + StimulusDictionary.GetStimulusLastPartAsString(Stimulus) + " " + OutputDictionary.GetOutputText(Output) + ")";
        }

        public string GetStimululsAsSmallFormat()
        {
            return StimulusDictionary.GetStimulusLastPartAsString(Stimulus) + " " + OutputDictionary.GetOutputTextAsSmallFormat(Output);
        }

        public string GetStimulusValueAsString()
        {
            return StimulusDictionary.GetStimulusValueAsString(Stimulus);
        }



        public SubReflexSettings Clone()
        {
            // stopLevel is copied directly rather than through StopLevel, so the stored value
            // survives even when the getter would report the maximum.
            return new SubReflexSettings(hasStartStopLevel) { AutoRun = this.AutoRun, Output = this.Output, Stimulus = this.Stimulus, StartLevel = this.StartLevel, stopLevel = this.stopLevel, hasStartStopLevel = this.hasStartStopLevel };
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // obj must not be null. The comparison uses the stored stopLevel, not the StopLevel
            // getter, and does not include hasStartStopLevel.
            if (obj.GetType() != this.GetType())
                return false;

            SubReflexSettings subTestRef = (SubReflexSettings)obj;
            if (AutoRun != subTestRef.AutoRun)
                return false;
            if (Output != subTestRef.Output)
                return false;
            if (Stimulus != subTestRef.Stimulus)
                return false;
            if (StartLevel != subTestRef.StartLevel)
                return false;
            if (stopLevel != subTestRef.stopLevel)
                return false;

            return true;
        }

        public int GetMaxLevel()
        {
            // Any output other than Ipsi takes the contra maximum.
            if (Output == Output.Ipsi)
            {
                return StimulusDictionary.GetMaxIpsiLevel(Stimulus);
            }
            else // Output.Contra
            {
                return StimulusDictionary.GetMaxContraLevel(Stimulus);
            }

        }

    }
}
