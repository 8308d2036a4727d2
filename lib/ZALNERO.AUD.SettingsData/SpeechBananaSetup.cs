using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Whether the tone audiogram shows the speech banana, and its switch on screen; read from and
    /// written to the tone settings. Both are shown where the settings hold nothing.
    /// </summary>
    public class SpeechBananaSetup
    {
        /// <summary>
        /// Reads the switches from the tone settings element; null (or a missing switch) gives shown.
        /// </summary>
        public SpeechBananaSetup(XmlElement parent)
        {
            ShowSpeechBanana = parent.ReadValue("ShowSpeechBanana", true);
            ShowSpeechBananaGUI = parent.ReadValue("ShowSpeechBananaGUI", true);
        }

        public bool ShowSpeechBanana { get; set; }

        public bool ShowSpeechBananaGUI { get; set; }

        /// <summary>
        /// Appends the switches to the tone settings element.
        /// </summary>
        public void SaveToXML(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "ShowSpeechBanana", ShowSpeechBanana.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowSpeechBananaGUI", ShowSpeechBananaGUI.ToString().ToLower());
        }

        public SpeechBananaSetup Clone()
        {
            return (SpeechBananaSetup)MemberwiseClone();
        }
    }
}
