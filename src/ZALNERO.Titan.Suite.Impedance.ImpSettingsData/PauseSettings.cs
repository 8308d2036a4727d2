/*
 * Holds a pause step's comment text and media path and converts them to and from XML. SaveToXML
 * wraps the values in Test/Settings/TypeSettings/Pause, and LoadFromXML checks that wrapper before
 * LoadSettingsFromXML reads Comment and MediaPath. ETF2Settings embeds one of these for its
 * instruction screen and serializes it as a nested Test element. Both strings start empty, so a
 * new instance compares and saves without null strings.
 */
using System;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class PauseSettings : TestSettings
    {
        private string comment;
        private string mediaPath;

        public PauseSettings()
        {
            this.Testtype = TestType.Pause;
            this.comment = "";
            this.mediaPath = "";
        }

        public string MediaPath
        {
            get { return this.mediaPath; }
            set { this.mediaPath = value; }
        }
        public string Comment
        {
            get { return this.comment; }
            set {this.comment = value; }
        }
        public override void LoadFromXML(System.Xml.XmlElement element)
        {
            // element must not be null. The type is read from the name of the node under
            // TypeSettings, and anything other than Pause, or a root not named Test, throws.
            this.Testtype = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/Pause").Name);
            if (element.Name != "Test"
                || this.Testtype != TestType.Pause)
            {
                throw new Exception("Invalid input");
            }

            this.testName = XmlHelper.SelectSingleNode(element, "TestName").InnerText;
            var testTypeElement = XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/Pause");
            LoadSettingsFromXML(testTypeElement);
        }

        public override void LoadSettingsFromXML(XmlElement testTypeElement)
        {
            // Both children are read as raw inner text, so an empty Comment or MediaPath element
            // yields an empty string.
            this.comment = XmlHelper.SelectSingleNode(testTypeElement, "Comment").InnerText;
            this.mediaPath = XmlHelper.SelectSingleNode(testTypeElement, "MediaPath").InnerText;
        }

        public override void SaveToXML(System.Xml.XmlElement parent)
        {
            var testElement = XmlHelper.AddElement(parent, "Test");
            XmlHelper.AddElement(testElement, "TestName", this.testName);
            var typeElement = XmlHelper.AddElement(XmlHelper.AddElement(XmlHelper.AddElement(testElement, "Settings"), "TypeSettings"), this.Testtype.ToString());
            SaveSettingsToXML(typeElement);

        }

        public override void SaveSettingsToXML(System.Xml.XmlElement parent)
        {
            XmlHelper.AddElement(parent, "Comment", this.comment);
            XmlHelper.AddElement(parent, "MediaPath", this.MediaPath);
        }

        /// <summary>
        /// Strings are immutable, so copying the references gives a clone whose values change
        /// independently of this instance.
        /// </summary>
        public override TestSettings Clone()
        { 
            var clone = new PauseSettings();
            base.Clone(clone);
            clone.testName = testName;
            clone.comment = comment;
            clone.mediaPath = mediaPath;
            return clone;
        }

        /// <summary>
        /// obj must not be null. comment and mediaPath must be non-null here as well, since Equals
        /// is called on them; the constructor starts both as empty strings. Strings are compared by
        /// value.
        /// </summary>
        public override bool Equals(TestSettings obj)
        {
            if (obj.GetType() != this.GetType())
                return false;
            PauseSettings settings = (PauseSettings)obj;
            if (this.testName != settings.testName)
                return false;
            if (this.Testtype != settings.Testtype)
                return false;

            if (this.autoRun != settings.autoRun)
                return false;

            if (!this.comment.Equals(settings.comment))
                return false;

            if (!this.mediaPath.Equals(settings.mediaPath))
                return false;

            return true;
        }

       
    }
}
