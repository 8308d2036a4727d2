/*
 * Represents a pause step in a test sequence, holding a comment text and a media file path. Both
 * setters raise a PropertyChanged notification only when the value actually changes.
 * GetSettingsAsXml nests the data under Settings/TypeSettings/<TestType> as Text and MediaFile.
 * LoadSettings receives that innermost element and finds the test name three levels above it.
 */
using ZALNERO.REM.Core;
using ZALNERO.Common.XmlTools;
using System.Xml;

namespace ZALNERO.REM.SettingsData
{
    public class TestSetupPause : TestSetup
    {
        private string comment;
        private string mediaPath;

        /// <summary>
        /// Both strings start empty rather than null, so the equality checks in the setters and the
        /// XML text never see null.
        /// </summary>
        public TestSetupPause(REMCommon.REMTestType type)
            : base(type)
        {
            this.comment = "";
            this.mediaPath = "";
        }

        #region Properties

        public string Comment
        {
            get { return this.comment; }
            set
            {
                // Assigning the same value returns early, so listeners are notified only on a real
                // change.
                if (this.comment == value)
                {
                    return;
                }

                this.comment = value;
                OnPropertyChanged("Comment");
            }
        }

        #endregion

        public override bool AllowCombinedScreenMode
        {
            get { return false; }
        }

        /// <summary>
        /// Loads TestSetupPause settings from an XML element.
        /// </summary>
        public override void LoadSettings(XmlElement parent, bool isImport)
        {
            // For the layout GetSettingsAsXml writes, parent is the <TestType> element. The first
            // ".." is TypeSettings, the second is Settings, and the third is the element that
            // holds both Settings and TestName.
            XmlNode nameNode = parent.SelectSingleNode("../../../ns:TestName",
                    XmlHelper.NsManager);
            this.TestName = nameNode.InnerText;
            this.Comment = XmlHelper.SelectSingleNode(parent, "Text").InnerText;
            // This goes through the MediaPath setter, so loading raises PropertyChanged for
            // MediaPath, just as the line above does for Comment.
            this.MediaPath = XmlHelper.SelectSingleNode(parent, "MediaFile").InnerText;
        }

        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool isExport)
        {
            // With includeNameTag false, no TestName is written here. LoadSettings still looks for
            // it three levels up, so the enclosing document must supply it.
            if (includeNameTag)
            {
                XmlHelper.AddElement(parent, "TestName", this.TestName);
            }
            XmlElement testsettingsNode;
            testsettingsNode = XmlHelper.AddElement(parent, "Settings");
            testsettingsNode = XmlHelper.AddElement(testsettingsNode, "TypeSettings");
            testsettingsNode = XmlHelper.AddElement(testsettingsNode, this.TestType.ToString());
            XmlHelper.AddElement(testsettingsNode, "Text", this.Comment);
            XmlHelper.AddElement(testsettingsNode, "MediaFile", this.MediaPath);
            return parent;
        }

        public override string MediaPath
        {
            get { return this.mediaPath; }
            set
            {
                if (this.mediaPath == value)
                {
                    return;
                }

                this.mediaPath = value;
                OnPropertyChanged("MediaPath");
            }
        }
    }
}
