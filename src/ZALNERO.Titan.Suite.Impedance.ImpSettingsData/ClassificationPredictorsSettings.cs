/*
 * Holds a test configuration of three article name strings and three boolean Use flags, on top of
 * the name, type, auto-run flag and view kept by TestSettings. Clone creates a fresh instance,
 * lets the base helper copy the shared fields and a cloned view, and then copies the six local
 * fields. Equals requires the exact same runtime type. It then compares the shared scalar fields
 * and the six local ones, stopping at the first difference.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using System.Xml;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class ClassificationPredictorsSettings : TestSettings
    {
        /// <summary>
        /// The base constructor runs first, so testName is already empty, autoRun is true and a new
        /// TestView exists before the type is switched to ClassificationPredictor here. A new
        /// instance starts with all three Use flags off and each article name set to a fixed
        /// non-empty string.
        /// </summary>
        public ClassificationPredictorsSettings() : base()
        {
            this.Testtype = TestType.ClassificationPredictor;
            this.useConductiveHearingLoss = false;
            this.useMiddleEarWithEffusion = false;
            this.useOscicularDysfunction = false;
            this.firstArticleName = "firstArticleName";
            this.secondArticleName = "secondArticleName";
            this.thirdArticleName = "thirdArticleName";
        }



        private string firstArticleName;
        public string FirstArticleName { get => firstArticleName; set => firstArticleName = value; }
        private string secondArticleName;
        public string SecondArticleName { get => secondArticleName; set => secondArticleName = value; }
        private string thirdArticleName;
        public string ThirdArticleName { get => thirdArticleName; set => thirdArticleName = value; }

        private bool useConductiveHearingLoss;

        public bool UseConductiveHearingLoss
        {
            get => useConductiveHearingLoss;
            set => useConductiveHearingLoss = value;
        }

        private bool useMiddleEarWithEffusion;

        public bool UseMiddleEarWithEffusion
        {
            get => useMiddleEarWithEffusion;
            set => useMiddleEarWithEffusion = value;
        }

        private bool useOscicularDysfunction;

        public bool UseOscicularDysfunction
        {
            get => useOscicularDysfunction;
            set => useOscicularDysfunction = value;
        }

        public override void LoadFromXML(XmlElement rootElement)
        {

        }
        public override void LoadSettingsFromXML(XmlElement testTypeElement)
        {

        }
        public override void SaveToXML(XmlElement parent)
        {

        }
        public override void SaveSettingsToXML(XmlElement parent)
        {

        }

        public override TestSettings Clone()
        {
            // The constructor defaults are set first and then every local field is overwritten, so
            // the copy never depends on those defaults. Clone(ts) gives the copy its own TestView
            // built by testView.Clone(), so the two objects share no view.
            ClassificationPredictorsSettings ts = new ClassificationPredictorsSettings();
            Clone(ts);
            ts.firstArticleName = this.firstArticleName;
            ts.secondArticleName = this.secondArticleName;
            ts.thirdArticleName = this.thirdArticleName;
            ts.useConductiveHearingLoss = this.useConductiveHearingLoss;
            ts.useMiddleEarWithEffusion = this.UseMiddleEarWithEffusion;
            ts.useOscicularDysfunction = this.useOscicularDysfunction;
            return ts;
        }

        public override bool Equals(TestSettings obj)
        {
            // GetType is called on obj, so a null argument throws NullReferenceException instead
            // of returning false. Because exact runtime types are compared, a subclass instance
            // with equal fields still compares unequal.
            if (obj.GetType() != this.GetType())
                return false;
            ClassificationPredictorsSettings ts = (ClassificationPredictorsSettings)obj;
            if (this.testName != ts.testName)
                return false;
            if (this.Testtype != ts.Testtype)
                return false;
            if (this.autoRun != ts.autoRun)
                return false;
            if (this.autoRun != ts.autoRun)
                return false;
            if (this.firstArticleName != ts.firstArticleName)
                return false;
            if (this.secondArticleName != ts.secondArticleName)
                return false;
            if (this.thirdArticleName != ts.thirdArticleName)
                return false;
            if (this.useConductiveHearingLoss != ts.useConductiveHearingLoss)
                return false;
            if (this.useMiddleEarWithEffusion != ts.useMiddleEarWithEffusion)
                return false;
            if (this.useOscicularDysfunction != ts.useOscicularDysfunction)
                return false;


            return true;
        }
    }
}
