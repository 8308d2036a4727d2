#region -Using Directives-
using System;
using ZALNERO.AUD.AUDCommon;
using Enums = ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using System.Xml;
#endregion

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Class representing the SISI test settings
    /// </summary>
    public class SISISetup : ICloneable
    {
        #region -Fields-
        private Enums.InputChannel inputChannel1;

        private Enums.OutputChannel outputChannel1;

        private Enums.InputChannel inputChannel2;

        private Enums.OutputChannel outputChannel2;

        private bool talkBack;

        private int defaultTalkBackLevel;

        private int monitorIndexLevel;

        private bool monitorChannel1;

        private bool monitorChannel2;

        private AudiometerKeyboardSettings audiometerKeyboardSettings;

        #endregion

        #region -Constructor-
        /// <summary>
        /// Constructor
        /// </summary>
        public SISISetup()
        {
            // A new setup starts with talk-back off at level 0; the channels and monitor settings
            // keep the default value of their types until LoadSettings or the setters change them.
            talkBack = false;
            defaultTalkBackLevel = 0;
            // The keyboard settings are created here so LoadSettings, GetSettingsAsXml and Clone
            // never find them null on a new instance.
            AudiometerKeyboardSettings = new AudiometerKeyboardSettings(TestType.sisi);
        }
        #endregion

        #region -Properties-
        /// <summary>
        /// The input channel selected for sisi test.
        /// </summary>
        public Enums.InputChannel InputChannel1
        {
            get { return inputChannel1; }
            set { inputChannel1 = value; }
        }

        /// <summary>
        /// The output channel selected for sisi test.
        /// </summary>
        public Enums.OutputChannel OutputChannel1
        {
            get { return outputChannel1; }
            set { outputChannel1 = value; }
        }

        /// <summary>
        /// The output channel selected for sisi test.
        /// </summary>
        public Enums.OutputChannel OutputChannel2
        {
            get { return outputChannel2; }
            set { outputChannel2 = value; }
        }

        /// <summary>
        /// The input channel selected for sisi test.
        /// </summary>
        public Enums.InputChannel InputChannel2
        {
            get { return inputChannel2; }
            set { inputChannel2 = value; }
        }
       
        /// <summary>
        /// TalkBack for sisi test.
        /// </summary>
        public bool TalkBack
        {
            get { return talkBack; }
            set { talkBack = value; }
        }

        /// <summary>
        /// Default TalkBack level for sisi test.
        /// </summary>
        public int DefaultTalkBackLevel
        {
            get { return defaultTalkBackLevel; }
            set { defaultTalkBackLevel = value; }
        }

        /// <summary>
        /// The default monitor index level as a percentage of the current level.
        /// </summary>
        public int MonitorIndexLevel
        {
            get { return monitorIndexLevel; }
            set { monitorIndexLevel = value; }
        }

        /// <summary>
        /// Is the channel 1 monitored
        /// </summary>
        public bool MonitorChannel1
        {
            get { return monitorChannel1; }
            set { monitorChannel1 = value; }
        }

        /// <summary>
        /// Is the channel 2 monitored
        /// </summary>
        public bool MonitorChannel2
        {
            get { return monitorChannel2; }
            set { monitorChannel2 = value; }
        }

        /// <summary>
        /// Keyboard settings
        /// </summary>
        public AudiometerKeyboardSettings AudiometerKeyboardSettings
        {
            get { return audiometerKeyboardSettings; }
            set { audiometerKeyboardSettings = value; }
        }
        #endregion

        #region -Methods-
        /// <summary>
        /// Load test settings from xml element
        /// </summary>
        /// <param name="parent"></param>
        public void LoadSettings(XmlElement parent)
        {
            // Keyboard settings are read from the same parent element as the test values, so both
            // must use element names that do not clash. A null keyboard settings object throws
            // here, which happens only if the property was set to null after construction.
            audiometerKeyboardSettings.Load(parent);
            // Enum.Parse takes the enum member name as text, matching what GetSettingsAsXml writes
            // with ToString. Renaming an enum member breaks loading of saved files.
            InputChannel1 = (Enums.InputChannel)Enum.Parse(typeof(Enums.InputChannel),
                XmlHelper.SelectSingleNode(parent, "DefaultInputChannel1").InnerText);
            // DefaultInputChannel2 is the only optional element: when it is missing, channel 2
            // input falls back to Right. Every other element must be present, or SelectSingleNode
            // returns null and InnerText throws.
            if (XmlHelper.SelectSingleNode(parent, "DefaultInputChannel2") != null)
            {
                InputChannel2 = (Enums.InputChannel)Enum.Parse(typeof(Enums.InputChannel),
                    XmlHelper.SelectSingleNode(parent, "DefaultInputChannel2").InnerText);
            }
            else
            {
                InputChannel2 = Enums.InputChannel.Right;
            }
            OutputChannel1 = (Enums.OutputChannel)Enum.Parse(typeof(Enums.OutputChannel),
                 XmlHelper.SelectSingleNode(parent, "DefaultOutputChannel1").InnerText);
            OutputChannel2 = (Enums.OutputChannel)Enum.Parse(typeof(Enums.OutputChannel),
                 XmlHelper.SelectSingleNode(parent, "DefaultOutputChannel2").InnerText);

            // bool.Parse ignores case, so both "true" written by the save method and "True" load.
            // Text that is not a bool throws FormatException, and the fields set before that point
            // keep their new values.
            TalkBack = bool.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);
            // int.Parse uses the current culture, while the save side also writes with the current
            // culture, so a file moved between cultures may not load.
            DefaultTalkBackLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
            MonitorChannel1 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel1").InnerText);
            MonitorChannel2 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel2").InnerText);
            MonitorIndexLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "MonitorIndexLevel").InnerText);
        }

        /// <summary>
        /// Adds the settings as child elements to the given element and returns it.
        /// </summary>
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "DefaultInputChannel1", InputChannel1.ToString());
            XmlHelper.AddElement(parent, "DefaultInputChannel2", InputChannel2.ToString());
            XmlHelper.AddElement(parent, "DefaultOutputChannel1", OutputChannel1.ToString());
            XmlHelper.AddElement(parent, "DefaultOutputChannel2", OutputChannel2.ToString());
            // Bool values are saved in lower case, as XML usually writes them, for example
            // "false".
            XmlHelper.AddElement(parent, "TalkBack", TalkBack.ToString().ToLower());
            XmlHelper.AddElement(parent, "DefaultTalkBackLevel", DefaultTalkBackLevel.ToString());
            XmlHelper.AddElement(parent, "MonitorChannel1", MonitorChannel1.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorChannel2", MonitorChannel2.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorIndexLevel", MonitorIndexLevel.ToString());

            // Keyboard settings are appended after the test values, so they follow them in the
            // saved element.
            audiometerKeyboardSettings.Save(parent);
            // Returns the same element that was passed in, so calls can be chained.
            return parent;
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Clones the whole object, i.e not just creating a copy of the reference but create a copy of the real object.
        /// </summary>
        /// <returns>The copy of the object</returns>
        public Object Clone()
        {
            // MemberwiseClone copies every value field, but the copy would still share the
            // keyboard settings object; the next line replaces it so editing the copy never
            // changes this instance.
            SISISetup objectStateCopy = MemberwiseClone() as SISISetup;
            objectStateCopy.audiometerKeyboardSettings = (AudiometerKeyboardSettings)this.audiometerKeyboardSettings.Clone();
            return objectStateCopy;
        }
        #endregion
    }

}
