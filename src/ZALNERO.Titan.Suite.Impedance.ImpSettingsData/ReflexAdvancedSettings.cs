/*
 * Holds the advanced reflex options of a settings set and moves them to and from XML. The
 * constructor sets the defaults, LoadFromXML reads the fourteen properties back from an
 * "AdvancedReflex" element through XmlHelper, and SaveToXML writes the same fourteen under that
 * element name. SaveToXML takes the parent and creates the child, while LoadFromXML must be given
 * the "AdvancedReflex" element itself. Equals compares all fourteen properties one by one, and
 * Clone copies an instance so it can be edited without changing the original.
 */
using System;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Advanced reflex options that StandardReflexSettings holds and writes as an "AdvancedReflex"
    /// element.
    /// </summary>
    public class ReflexAdvancedSettings
    {
        /// <summary>
        /// PeakPressureOffset, AGC and IndividualReflexSelection are not set here, so they start at
        /// 0, false and false. Those are also their fallbacks in LoadFromXML, so every property of
        /// a new object matches what an empty "AdvancedReflex" element loads.
        /// </summary>
        public ReflexAdvancedSettings()
        {
            this.ProbeToneFrequency = ProbeToneFrequency.ProbeToneFrequency_220Hz;
            this.DisplayAsGraph = true;
            this.DisplayPositive = true;
            this.PumpActiveBetweenReflexes = true;
            this.UseIntegrationInReflexDetection = true;
            this.ShowMeanNumberOnGraph = true;
            // These constructor defaults match the fallbacks in LoadFromXML. A missing element
            // therefore loads the same value a new object has.
            this.SmoothingIndex = 2;
            this.DisplayAs_0_15 = false;
            this.CompensateforGeneralDrifting = true;
            this.NoPressureCompensation = false;
            this.ReflexStimulusType =ReflexStimulusType.ClickBandPass;


        }

        /// <summary>
        /// SmoothingIndex and PeakPressureOffset are plain ints with no range check in this class,
        /// either on set or on load.
        /// </summary>
        public int SmoothingIndex { get; set; }

        public bool NoPressureCompensation { get; set; }

        public bool CompensateforGeneralDrifting { get; set; }


        public int PeakPressureOffset { get; set; }

        public ProbeToneFrequency ProbeToneFrequency { get; set; }

        public bool DisplayPositive { get; set; }

        public bool DisplayAs_0_15 { get; set; }

        public bool DisplayAsGraph { get; set; }


        public bool AGC { get; set; }


        public bool IndividualReflexSelection { get; set; }


        public bool PumpActiveBetweenReflexes { get; set; }


        public bool UseIntegrationInReflexDetection { get; set; }


        public bool ShowMeanNumberOnGraph { get; set; }
        public ReflexStimulusType ReflexStimulusType { get; set; }

        /// <summary>
        /// Every value uses ReadValue with a fallback, so older files lacking an element still
        /// load. Only the element name is checked strictly.
        /// </summary>
        public void LoadFromXML(XmlElement element)
        {
            // The check runs before any property is assigned. A wrong element, for example one
            // named "Reflex", throws and leaves the current values untouched. A caller that passes
            // the parent instead of the child also ends up here.
            if (element.Name != "AdvancedReflex")
            {
                throw new Exception("Invalid input");
            }

          
            // Each property is read on its own, with its own fallback. A file with only
            // "SmoothingIndex" set to 5 loads 5 for that property and the defaults for the other
            // thirteen.
            this.PeakPressureOffset = XmlHelper.ReadValue<int>(element, "PeakPressureOffset",0);
            // The enum is read under its own name. The same generic ReadValue call handles int,
            // bool and both enum types.
            this.ProbeToneFrequency = XmlHelper.ReadValue<ProbeToneFrequency>(element, "ProbeToneFrequency", ProbeToneFrequency.ProbeToneFrequency_220Hz);
            this.NoPressureCompensation = XmlHelper.ReadValue<bool>(element, "NoPressureCompensation", false);
            // The XML names "CompensateForGenerelDrift", "aGC" and "ReflexPulseType" differ from
            // the property names. Renaming them would break existing files.
            this.CompensateforGeneralDrifting = XmlHelper.ReadValue<bool>(element, "CompensateForGenerelDrift", true);

            this.DisplayPositive = XmlHelper.ReadValue<bool>(element, "DisplayPositive",true);
            this.DisplayAs_0_15 = XmlHelper.ReadValue<bool>(element, "DisplayAs015", false);
            this.DisplayAsGraph = XmlHelper.ReadValue<bool>(element, "DisplayAsGraph", true);

            this.AGC = XmlHelper.ReadValue<bool>(element, "aGC", false);
            this.IndividualReflexSelection = XmlHelper.ReadValue<bool>(element, "IndividualReflexSelection", false);
            this.PumpActiveBetweenReflexes = XmlHelper.ReadValue<bool>(element, "PumpActiveBetweenReflexes", true);
            this.UseIntegrationInReflexDetection = XmlHelper.ReadValue<bool>(element, "UseIntegrationInReflexDetection", true);
            this.ShowMeanNumberOnGraph = XmlHelper.ReadValue<bool>(element, "ShowMeanNumberOnGraph", true);
            this.SmoothingIndex = XmlHelper.ReadValue<int>(element, "SmoothingIndex", 2);
            this.ReflexStimulusType = XmlHelper.ReadValue<ReflexStimulusType>(element, "ReflexPulseType", ReflexStimulusType.ClickBandPass);
        }

        /// <summary>
        /// The child is created under the given parent and named "AdvancedReflex", which is the
        /// only name LoadFromXML accepts.
        /// </summary>
        public void SaveToXML(XmlElement parent)
        {
            var advRefElement = XmlHelper.AddElement(parent, "AdvancedReflex");

            XmlHelper.WriteValue(advRefElement, "PeakPressureOffset", this.PeakPressureOffset);
            XmlHelper.WriteValue(advRefElement, "ProbeToneFrequency", this.ProbeToneFrequency);
            XmlHelper.WriteValue(advRefElement, "NoPressureCompensation", this.NoPressureCompensation);
            // This must keep the exact spelling that LoadFromXML reads. If it didn't, a saved true
            // would load as the fallback true and a saved false would load wrongly as true.
            XmlHelper.WriteValue(advRefElement, "CompensateForGenerelDrift", this.CompensateforGeneralDrifting);


            XmlHelper.WriteValue(advRefElement, "DisplayPositive", this.DisplayPositive);
            XmlHelper.WriteValue(advRefElement, "DisplayAs015", this.DisplayAs_0_15);
            XmlHelper.WriteValue(advRefElement, "DisplayAsGraph", this.DisplayAsGraph);

            XmlHelper.WriteValue(advRefElement, "aGC", this.AGC);
            XmlHelper.WriteValue(advRefElement, "IndividualReflexSelection", this.IndividualReflexSelection);
            XmlHelper.WriteValue(advRefElement, "PumpActiveBetweenReflexes", this.PumpActiveBetweenReflexes);
            XmlHelper.WriteValue(advRefElement, "UseIntegrationInReflexDetection", this.UseIntegrationInReflexDetection);
            XmlHelper.WriteValue(advRefElement, "ShowMeanNumberOnGraph", this.ShowMeanNumberOnGraph);
            XmlHelper.WriteValue(advRefElement, "SmoothingIndex", this.SmoothingIndex);
            XmlHelper.WriteValue(advRefElement, "ReflexPulseType", this.ReflexStimulusType);
        }

        /// <summary>
        /// A shallow copy is enough because every member is a value type or enum.
        /// </summary>
        public ReflexAdvancedSettings Clone()
        {
            return (this.MemberwiseClone() as ReflexAdvancedSettings);
        }


        /// <summary>
        /// A null argument throws here because GetType is called on it.
        /// </summary>
        public override bool Equals(object obj)
        {
            // An exact runtime type match is required, so an instance of a derived class never
            // equals a base instance, even when all values match.
            if (obj.GetType() != this.GetType())
                return false;
            var settings = (ReflexAdvancedSettings)obj;

            // The comparisons return false at the first property that differs. A new property must
            // be added here as well as in the constructor, LoadFromXML and SaveToXML, or two
            // objects that differ only in it compare as equal.
            if (this.NoPressureCompensation != settings.NoPressureCompensation)
                return false;

            if (this.CompensateforGeneralDrifting != settings.CompensateforGeneralDrifting)
                return false;


            if (this.PeakPressureOffset != settings.PeakPressureOffset)
                return false;

            if (this.ProbeToneFrequency != settings.ProbeToneFrequency)
                return false;

            if (this.DisplayAsGraph != settings.DisplayAsGraph)
                return false;

            if (this.DisplayAs_0_15 != settings.DisplayAs_0_15)
                return false;

            if (this.DisplayPositive != settings.DisplayPositive)
                return false;

            if (this.AGC != settings.AGC)
                return false;


            if (this.IndividualReflexSelection != settings.IndividualReflexSelection)
                return false;


            if (this.PumpActiveBetweenReflexes != settings.PumpActiveBetweenReflexes)
                return false;

            if (this.UseIntegrationInReflexDetection != settings.UseIntegrationInReflexDetection)
                return false;

            if (this.ShowMeanNumberOnGraph != settings.ShowMeanNumberOnGraph)
                return false;

            if (this.SmoothingIndex != settings.SmoothingIndex)
                return false;


            if (this.ReflexStimulusType != settings.ReflexStimulusType)
                return false;
            // This is reached only when all fourteen properties match, for example for a Clone
            // that has not been edited.
            return true;
        }

        /// <summary>
        /// The base hash is reference based, so equal instances can hash differently. Avoid using
        /// these objects as dictionary keys.
        /// </summary>
        public override int GetHashCode()
        {

            // Equals compares values while this hash comes from the object reference. A Clone is
            // therefore equal to its source but usually hashes differently.
            return base.GetHashCode();
        }
    }
}
