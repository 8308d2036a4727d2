using System.Xml;
using ZALNERO.Common.XmlTools;

namespace Zalnero.DataConverter.Rem
{
    /// <summary>
    /// Converts a legacy real-ear record's settings and stimulus names.
    /// </summary>
    internal class TestSettingsConverter : CommonTestSettingsConverter
    {
        /// <summary>
        /// Copies the test's settings element into the new record's Settings.
        /// </summary>
        internal void ConvertTestSettings(XmlElement settingsElement, XmlElement newRecordedElement)
        {
            XmlElement settings = XmlHelper.AddElement(newRecordedElement, "Settings");
            if (settingsElement != null)
            {
                settings.AppendChild(newRecordedElement.OwnerDocument.ImportNode(settingsElement, true));
            }
        }

        /// <summary>
        /// The stimulus element's name renamed to the current stimulus name; "" without an element.
        /// </summary>
        internal string ConvertStimulus(XmlElement stimulusElement)
        {
            return stimulusElement == null ? string.Empty : Convert(stimulusElement.LocalName, stimulusConverter);
        }
    }
}
