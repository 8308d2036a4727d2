namespace ZALNERO.AUD.SettingsData
{
  #region Namespaces
  using System;
  using System.Collections.Generic;
  using System.Xml;
  using ZALNERO.AUD.AUDCommon.Enums;
  using ZALNERO.AUD.AUDCommon.Services;
  using ZALNERO.Common.XmlTools;
  using System.Drawing;
  using ZALNERO.AUD.SettingsData.KeyboardHandling;
  #endregion

  /// <summary>
  /// Class to hold all information on users
  /// setup for HLS test 
  /// </summary>
  public class HLSSetup : ICloneable
  {
    #region Fields
    private InputChannel defaultInputChannel1;
    private InputChannel defaultInputChannel2;
    private bool rightHLSEnabled;
    private bool leftHLSEnabled;
    /// <summary>
    /// Starts as HlsInSitu, which LoadSettings treats as an older value and remaps to Ch1Min70 when
    /// reading files that have no DefaultOutput element.
    /// </summary>
    private OutputChannel hlsDefaultHeadset = OutputChannel.HlsInSitu;
    private bool talkBack;
    private int defaultTalkBackLevel;
    private int monitorIndexLevel;
    private bool monitorChannel1;
    private bool monitorChannel2;
    private string waveFileLocation = "";
    private int waveFileInputLevel;
    private List<TextElement> displayText = new List<TextElement>();
    private AudiometerKeyboardSettings audiometerKeyboardSettings;
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public HLSSetup()
    {
      this.talkBack = false;  //default
      this.defaultTalkBackLevel = 0; //default
      // The keyboard settings must exist before LoadSettings, Save and Clone are called, because
      // all three use them without a null check.
      this.AudiometerKeyboardSettings = new AudiometerKeyboardSettings(Common.AudiogramSuiteAndModuleInterface.TestType.HFUL);
    }
    #endregion
    #region Properties
    /// <summary>
    /// Gets or sets Level of signal being played from 
    /// WAV file out to device
    /// </summary>
    public int WaveFileInputLevel
    {
      get { return this.waveFileInputLevel; }
      set { this.waveFileInputLevel = value; }
    }

    /// <summary>
    /// Gets or sets full path and name of
    /// wavefile used during SRT tests
    /// </summary>
    public string WaveFileLocation
    {
      get { return this.waveFileLocation; }
      set { this.waveFileLocation = value; }
    }

    /// <summary>
    /// Gets or sets the input channel to 
    /// use as deafult for channel 1 on
    /// HLS test
    /// </summary>
    public InputChannel InputChannel1
    {
      get { return this.defaultInputChannel1; }
      set { this.defaultInputChannel1 = value; }
    }

    /// <summary>
    /// Gets or sets the input channel to
    /// use as default for channel 2 
    /// on HLS test
    /// </summary>
    public InputChannel InputChannel2
    {
      get { return this.defaultInputChannel2; }
      set { this.defaultInputChannel2 = value; }
    }

    /// <summary>
    /// Gets or sets wether or not the right 
    /// ear is enabled in the HLS test 
    /// </summary>
    public bool RightHLSEnabled
    {
      get { return this.rightHLSEnabled; }
      set { this.rightHLSEnabled = value; }
    }

    /// <summary>
    /// Gets or sets wether or not the left
    /// ear is enabled in the HLS test 
    /// </summary>
    public bool LeftHLSEnabled
    {
      get { return this.leftHLSEnabled; }
      set { this.leftHLSEnabled = value; }
    }

    /// <summary>
    /// Gets or sets the headset setting
    /// to use during the HLS test
    /// </summary>
    public OutputChannel HlsDefaultHeadset
    {
      get { return this.hlsDefaultHeadset; }
      set { this.hlsDefaultHeadset = value; }
    }

    /// <summary>
    /// Gets or sets TalkBack_On_Off
    /// </summary>
    public bool TalkBack
    {
      get { return this.talkBack; }
      set { this.talkBack = value; }
    }

    /// <summary>
    /// Gets or sets level of default amount of talk back
    /// </summary>
    public int DefaultTalkBackLevel
    {
      get { return this.defaultTalkBackLevel; }
      set { this.defaultTalkBackLevel = value; }
    }
    /// <summary>
    /// Gets or sets monitor index level
    /// </summary>
    public int MonitorIndexLevel
    {
      get { return this.monitorIndexLevel; }
      set { this.monitorIndexLevel = value; }
    }
    /// <summary>
    /// Gets or sets wether or not the study tech wants to monitor channel 1 
    /// </summary>
    public bool MonitorChannel1
    {
      get { return this.monitorChannel1; }
      set { this.monitorChannel1 = value; }
    }
    /// <summary>
    /// Gets or sets wether or not the study tech wants to monitor channel 2
    /// </summary>
    public bool MonitorChannel2
    {
      get { return this.monitorChannel2; }
      set { this.monitorChannel2 = value; }
    }
    /// <summary>
    /// Text to override status bar, start of test text box, and end test 
    /// text box with.
    /// </summary>
    public List<TextElement> DisplayText
    {
      get { return this.displayText; }
      set { this.displayText = value; }
    }

    /// <summary>
    /// Audiometer keyboard settings
    /// </summary>
    public AudiometerKeyboardSettings AudiometerKeyboardSettings
    {
      get { return this.audiometerKeyboardSettings; }
      set { this.audiometerKeyboardSettings = value; }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Reads every setting from the children of parent. A required element that is missing gives a
    /// null node and throws. A value that fails Enum.Parse, bool.Parse or int.Parse also throws,
    /// and the fields set before the failure keep their new values.
    /// </summary>
    public void LoadSettings(XmlElement parent)
    {
      // load input and output channel
      this.InputChannel1 =
        (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "DefaultInputChannel1").InnerText, false);
      this.InputChannel2 =
        (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "DefaultInputChannel2").InnerText, false);

      this.RightHLSEnabled =
        bool.Parse(XmlHelper.SelectSingleNode(parent, "RightHLSEnabled").InnerText);

      this.LeftHLSEnabled =
        bool.Parse(XmlHelper.SelectSingleNode(parent, "LeftHLSEnabled").InnerText);
            
      // Files that have DefaultOutput hold the current output names. Files without it hold
      // HlsDefaultHeadset in older names, which are remapped below.
      var defaultOutput = XmlHelper.SelectSingleNode(parent, "DefaultOutput");
      if (defaultOutput == null) {
                this.HlsDefaultHeadset =
                    (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "HlsDefaultHeadset").InnerText, false);
                // in case of loading old version of settings
                // remapping headsettings to new values
                switch (this.hlsDefaultHeadset) {
                    case OutputChannel.HlsInSitu:
                        this.hlsDefaultHeadset = OutputChannel.Ch1Min70; break;
                    case OutputChannel.HlsInEar:
                        this.hlsDefaultHeadset = OutputChannel.HItone; break;
                    case OutputChannel.HlsBoneOnly:
                        this.hlsDefaultHeadset = OutputChannel.BoneConducator; break;
                }
            }
            else {
                this.HlsDefaultHeadset =
                    (OutputChannel)Enum.Parse(typeof(OutputChannel),
                    defaultOutput.InnerText, false);
            }

            this.TalkBack =
        bool.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);

      this.DefaultTalkBackLevel =
        int.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
      this.MonitorChannel1 =
        bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel1").InnerText);
      this.MonitorChannel2 =
        bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel2").InnerText);
      this.MonitorIndexLevel =
        int.Parse(XmlHelper.SelectSingleNode(parent, "MonitorIndexLevel").InnerText);
      this.WaveFileInputLevel =
        int.Parse(XmlHelper.SelectSingleNode(parent, "WaveFileInputLevel").InnerText);
      this.WaveFileLocation = XmlHelper.SelectSingleNode(parent, "WaveFileLocation").InnerText;

      // Load display text
      this.displayText.Clear();
      // DisplayText is optional. When it is absent the list is left empty after the Clear above.
      if (XmlHelper.SelectSingleNode(parent, "DisplayText") != null)
      {
        foreach (XmlElement element in XmlHelper.SelectNodes(XmlHelper.SelectSingleNode(parent, "DisplayText"), "DisplayTextElement"))
        {
          TextElement textElement = new TextElement();
          textElement.Text = XmlHelper.SelectSingleNode(element, "Text").InnerText;
          // The colour is stored as a whole ARGB integer, for example -65536 is opaque red, and
          // FromArgb(int) restores alpha as well. The name red does not mean only the red channel.
          int red = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(element, "Color").InnerText);
          textElement.Color = Color.FromArgb(red);
          this.displayText.Add(textElement);
        }
      }

      // Load the audiometer keys
      this.audiometerKeyboardSettings.Load(parent);
    }

    /// <summary>
    /// Function returns the settings to be stored
    /// as an Xml element.
    /// </summary>
    /// <param name="parent"></param>
    /// <returns>Xml element containing settings</returns>
    public XmlElement GetSettingsAsXml(XmlElement parent)
    {
      // add input and output channel
      XmlHelper.AddElement(parent, "DefaultInputChannel1", InputChannel1.ToString());
      XmlHelper.AddElement(parent, "DefaultInputChannel2", InputChannel2.ToString());

      // add enabling
      XmlHelper.AddElement(parent, "RightHLSEnabled", this.RightHLSEnabled.ToString().ToLower());
      XmlHelper.AddElement(parent, "LeftHLSEnabled", this.LeftHLSEnabled.ToString().ToLower());

      // add output type
      XmlHelper.AddElement(parent, "DefaultOutput", this.HlsDefaultHeadset.ToString());

      // add talkback
      XmlHelper.AddElement(parent, "TalkBack", this.talkBack.ToString().ToLower());
      XmlHelper.AddElement(parent, "DefaultTalkBackLevel", this.defaultTalkBackLevel.ToString());

      // add monitoring
      XmlHelper.AddElement(parent, "MonitorChannel1", this.monitorChannel1.ToString().ToLower());
      XmlHelper.AddElement(parent, "MonitorChannel2", this.monitorChannel2.ToString().ToLower());
      XmlHelper.AddElement(parent, "MonitorIndexLevel", this.monitorIndexLevel.ToString());

      XmlHelper.AddElement(parent, "WaveFileInputLevel", this.WaveFileInputLevel.ToString());
      XmlHelper.AddElement(parent, "WaveFileLocation", this.WaveFileLocation);

      // Save display text
      XmlElement displayTextParent = XmlHelper.AddElement(parent, "DisplayText");
      foreach (TextElement textElement in this.DisplayText)
      {
        XmlElement displayTextElementParent = XmlHelper.AddElement(displayTextParent, "DisplayTextElement");
        XmlHelper.AddElement(displayTextElementParent, "Text", textElement.Text);
        // ToArgb gives a signed 32-bit value, which is written with the invariant culture so that
        // XmlConvert.ToInt32 can read it back.
        XmlHelper.AddElement(displayTextElementParent, "Color", textElement.Color.ToArgb().ToString(System.Globalization.CultureInfo.InvariantCulture));
      }

      // Save the Audiometer key settings
      this.AudiometerKeyboardSettings.Save(parent);
      return parent;
    }

    /// <summary>
    /// MemberwiseClone copies the value fields. The keyboard settings and the display text list are
    /// then replaced, so the copy shares neither with the original.
    /// </summary>
    public object Clone()
    {
      HLSSetup setup = this.MemberwiseClone() as HLSSetup;

      setup.audiometerKeyboardSettings = (AudiometerKeyboardSettings)this.audiometerKeyboardSettings.Clone();

      // Each TextElement is rebuilt so that editing the text or colour in the copy does not change
      // the original.
      List<TextElement> newText = new List<TextElement>();
      foreach (TextElement element in this.DisplayText)
      {
        TextElement newElement = new TextElement();
        newElement.Color = element.Color;
        newElement.Text = element.Text;
        newText.Add(newElement);
      }
      setup.DisplayText = newText;
      return setup;
    }
    #endregion
  }
}
