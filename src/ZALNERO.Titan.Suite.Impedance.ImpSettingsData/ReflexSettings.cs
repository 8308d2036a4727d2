/*
 * Abstract base for reflex test settings. It keeps an ordered list of sub reflexes and a test
 * pressure for derived test types such as reflex latency. Its XML methods do nothing, so a derived
 * class overrides them to store its own data.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using System.Collections.Generic;
using System.Xml;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public abstract class ReflexSettings : TestSettings
    {

        protected List<SubReflexSettings> subReflexSettingsList;

        private double testPressure;


        public ReflexSettings()
        {

            subReflexSettingsList = new List<SubReflexSettings>();
        }



        public override void LoadFromXML(XmlElement rootElement)
        {
        }

        public override void SaveToXML(XmlElement parent)
        {
        }


        /// <summary>
        /// Appends one entry with auto run, ipsi output and click stimulus, and replaces the
        /// constructor's start level of 60 with 80. When hasStartStop is false, the stop level of
        /// 100 is stored, but StopLevel reports the stimulus maximum instead.
        /// </summary>
        public void InitDefaultSubReflexSettings(bool hasStartStop)
        {
            SubReflexSettings newSubReflexSettings = new SubReflexSettings(hasStartStop);
            newSubReflexSettings.AutoRun = true;
            newSubReflexSettings.Output = Output.Ipsi;
            newSubReflexSettings.Stimulus = Stimulus.Click;
            newSubReflexSettings.StartLevel = 80;
            newSubReflexSettings.StopLevel = 100;


            subReflexSettingsList.Add(newSubReflexSettings);
        }

        public int GetMaxLevel(int subTestIndex)
        {
            // An index outside the list, such as -1 or Count, returns 70 instead of throwing.
            if (subTestIndex >= 0 && subTestIndex < subReflexSettingsList.Count)
                return subReflexSettingsList[subTestIndex].GetMaxLevel();

            return 70;
        }

        public List<SubReflexSettings> SubReflexSettingsList
        {
            get { return subReflexSettingsList; }
            // The setter replaces the list reference itself, so afterwards the caller's list and
            // these settings share the same entries.
            set { subReflexSettingsList = value; }
        }


        public double TestPressure
        {
            get { return testPressure; }
            set { testPressure = value; }
        }

    }
}
