/*
 * Abstract base for one test's settings. It owns the name, test type, auto-run flag and the
 * TestView that every derived setting carries. It fixes what derived classes must supply: XML load
 * and save, cloning and value comparison. Derived Clone methods create their own instance and call
 * the protected Clone helper to copy this shared part first.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;
using System.Xml;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public abstract class TestSettings
    {
        TestType testType;
        protected string testName;
        public TestView testView; 

        /// <summary>
        /// The initializer runs before the constructor body, so every instance starts with autoRun
        /// true.
        /// </summary>
        protected bool autoRun = true;

        public TestSettings()
        {
            this.testName = "";
            this.testType = TestType.NoTest;
            this.testView = new TestView();
        }
        public override string ToString()
        {
            return this.TestName;
        }


        public TestType Testtype { get => testType; set => testType = value; }
        public string TestName { get => testName; set => testName = value; }
        public bool AutoRun { get => autoRun; set => autoRun = value; }

        public abstract void LoadFromXML(XmlElement rootElement);
        public abstract void LoadSettingsFromXML(XmlElement parent);
        public abstract void SaveToXML(XmlElement parent);
        public abstract void SaveSettingsToXML(XmlElement parent);


        public virtual AgeCategory GetAgeCategory()
        {
            return AgeCategory.Adult;
        }

        public abstract TestSettings Clone();
        /// <summary>
        /// Copies the shared part into a freshly created derived instance. testView is replaced by
        /// testView.Clone(), so the copy does not share the source's view.
        /// </summary>
        protected void Clone(TestSettings ts)
        {
            ts.testName = this.testName;
            ts.Testtype = this.Testtype;
            ts.autoRun = this.autoRun;
            ts.testView = this.testView.Clone();
        }
        /// <summary>
        /// This is an overload, not an override of object.Equals, so hash-based collections and ==
        /// keep using reference equality.
        /// </summary>
        public abstract bool Equals(TestSettings obj);
    }
}
