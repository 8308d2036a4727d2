namespace ZALNERO.AUD.SettingsData
{
  #region Namespaces
  using System;
  using System.Xml;
  using ZALNERO.AUD.AUDCommon.Enums;
  using ZALNERO.AUD.AUDCommon.Services;
  using ZALNERO.Common.XmlTools;
  using ZALNERO.AUD.SettingsData.KeyboardHandling;
  #endregion
  /// <summary>
  /// Holds the user's settings for the master hearing aid test: inputs, output, levels for each
  /// channel, talk-back, monitoring, the wave file and keyboard keys.
  /// </summary>
  public class MHASetup : ICloneable
  {
    #region Fields
    private InputChannel mhaInputChannel1;
    private InputChannel mhaInputChannel2;
    private OutputChannel mhaOutputChannel1 = OutputChannel.Ch1Min70;
    private MHALevels mhaLevelChannel1;
    private MHALevels mhaLevelChannel2;
    /// <summary>
    /// Both presentation states are neither loaded nor saved, so after a load they keep their
    /// current value, which starts as Sweeping.
    /// </summary>
    private PresentationState presentationStateChannel1 = PresentationState.Sweeping;
    private PresentationState presentationStateChannel2 = PresentationState.Sweeping;
    private bool talkBack;
    private int defaultTalkBackLevel;
    private int monitorIndexLevel;
    private bool monitorChannel1;
    private bool monitorChannel2;
    private string mhaWaveFileLocation = "";
    private int mhaWaveFileInputLevel;
    private AudiometerKeyboardSettings audiometerKeyboardSettings = null;
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public MHASetup()
    {
      this.talkBack = false; //default
      this.defaultTalkBackLevel = 0;  //default
      // The keyboard settings must be set here, because LoadSettings, GetSettingsAsXml and Clone
      // all dereference them.
      this.AudiometerKeyboardSettings = new AudiometerKeyboardSettings(Common.AudiogramSuiteAndModuleInterface.TestType.MHA);
    }
    #endregion
    #region Properties
    /// <summary>
    /// Gets or sets the inital presentation status for channel one on MHA 
    /// </summary>
    public PresentationState PresentationStateChannel1
    {
      get { return this.presentationStateChannel1; }
      set { this.presentationStateChannel1 = value; }
    }
    /// <summary>
    /// Gets or sets the inital presentation status for channel two on MHA
    /// </summary>
    public PresentationState PresentationStateChannel2
    {
      get { return this.presentationStateChannel2; }
      set { this.presentationStateChannel2 = value; }
    }

    /// <summary>
    /// Gets or sets the level at which any files are played
    /// through audiometer
    /// </summary>
    public int MhaWaveFileInputLevel
    {
      get { return this.mhaWaveFileInputLevel; }
      set { this.mhaWaveFileInputLevel = value; }
    }

    /// <summary>
    /// Gets or sets the wave file to use
    /// for MHA test
    /// </summary>
    public string MhaWaveFileLocation
    {
      get { return this.mhaWaveFileLocation; }
      set { this.mhaWaveFileLocation = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating the mode for 
    /// the headset to be used during MHA setup. 
    /// </summary>
    public OutputChannel OutputChannel1
    {
      get { return this.mhaOutputChannel1; }
      set { this.mhaOutputChannel1 = value; }
    }

    /// <summary>
    /// Gets or sets a value indicting the
    /// the input to use during 
    /// </summary>
    public InputChannel InputChannel1
    {
      get { return this.mhaInputChannel1; }
      set { this.mhaInputChannel1 = value; }
    }

    /// <summary>
    /// Gets or sets input channel 2 for MHA
    /// using a preference setting
    /// </summary>
    public InputChannel InputChannel2
    {
      get { return this.mhaInputChannel2; }
      set { this.mhaInputChannel2 = value; }
    }

    /// <summary>
    /// Gets or sets the level at witch
    /// input1 signal from the mains out of supla
    /// should be percived by the listener.
    /// </summary>
    public MHALevels MhaLevelChannel1
    {
      get { return this.mhaLevelChannel1; }
      set { this.mhaLevelChannel1 = value; }
    }

    /// <summary>
    /// Gets or sets the level at witch
    /// input2 signal from the mains out of supla
    /// should be percived by the listener.
    /// </summary>
    public MHALevels MhaLevelChannel2
    {
      get { return this.mhaLevelChannel2; }
      set { this.mhaLevelChannel2 = value; }
    }
    /// <summary>
    /// Gets or sets a value indicating wether
    /// talk back is on or off.
    /// </summary>
    public bool TalkBack
    {
      get { return this.talkBack; }
      set { this.talkBack = value; }
    }

    /// <summary>
    /// Gets or sets the level of
    /// user percived input whilst useing talk back. 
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
    /// Gets or sets wether or not the tech wants to monitor channel 1
    /// </summary>
    public bool MonitorChannel1
    {
      get { return this.monitorChannel1; }
      set { this.monitorChannel1 = value; }
    }
    /// <summary>
    /// Gets or sets wether or not the tech wnats to monitor channel 2
    /// </summary>
    public bool MonitorChannel2
    {
      get { return this.monitorChannel2; }
      set { this.monitorChannel2 = value; }
    }
    /// <summary>
    /// Gets or sets the Audiometer keyboard settings
    /// </summary>
    public AudiometerKeyboardSettings AudiometerKeyboardSettings
    {
      get { return this.audiometerKeyboardSettings; }
      set { this.audiometerKeyboardSettings = value; }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Every element read here must be present. A missing node gives a null reference, and a bad
    /// value throws from the parse. Fields assigned before the failure keep their new values.
    /// </summary>
    public void LoadSettings(XmlElement parent)
    {
      // The output name is parsed exactly as stored, with no remap of older values, and the parse
      // is case sensitive because ignoreCase is false.
      this.OutputChannel1 =
        (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "MhaOutputChannel1").InnerText, false);
      this.InputChannel1 =
        (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "MhaInputChannel1").InnerText, false);
      this.InputChannel2 =
        (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "MhaInputChannel2").InnerText, false);
      this.MhaLevelChannel1 =
        (MHALevels)Enum.Parse(typeof(MHALevels), XmlHelper.SelectSingleNode(parent, "MhaLevelChannel1").InnerText, false);
      this.MhaLevelChannel2 =
        (MHALevels)Enum.Parse(typeof(MHALevels), XmlHelper.SelectSingleNode(parent, "MhaLevelChannel2").InnerText, false);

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
      this.MhaWaveFileInputLevel =
        int.Parse(XmlHelper.SelectSingleNode(parent, "MhaWaveFileInputLevel").InnerText);
      this.MhaWaveFileLocation = XmlHelper.SelectSingleNode(parent, "MhaWaveFileLocation").InnerText;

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
      XmlHelper.AddElement(parent, "MhaInputChannel1", this.InputChannel1.ToString());
      XmlHelper.AddElement(parent, "MhaInputChannel2", this.InputChannel2.ToString());
      XmlHelper.AddElement(parent, "MhaOutputChannel1", this.OutputChannel1.ToString());
      XmlHelper.AddElement(parent, "MhaLevelChannel1", this.MhaLevelChannel1.ToString());
      XmlHelper.AddElement(parent, "MhaLevelChannel2", this.MhaLevelChannel2.ToString());

      // add talkback
      XmlHelper.AddElement(parent, "TalkBack", this.talkBack.ToString().ToLower());
      XmlHelper.AddElement(parent, "DefaultTalkBackLevel", this.defaultTalkBackLevel.ToString());

      // add monitoring
      XmlHelper.AddElement(parent, "MonitorChannel1", this.monitorChannel1.ToString().ToLower());
      XmlHelper.AddElement(parent, "MonitorChannel2", this.monitorChannel2.ToString().ToLower());
      XmlHelper.AddElement(parent, "MonitorIndexLevel", this.monitorIndexLevel.ToString());
      XmlHelper.AddElement(parent, "MhaWaveFileInputLevel", this.MhaWaveFileInputLevel.ToString());
      XmlHelper.AddElement(parent, "MhaWaveFileLocation", this.MhaWaveFileLocation);

      // Save the Audiometer key settings
      this.audiometerKeyboardSettings.Save(parent);

      return parent;

    }

    /// <summary>
    /// Clone the MHA settings
    /// </summary>
    /// <returns>Cloned object</returns>
    public object Clone()
    {
      // The shallow copy covers the enum, int, bool and string fields. Only the keyboard settings
      // need a deep copy, because this class has no list.
      MHASetup mhaSetup = this.MemberwiseClone() as MHASetup;
      mhaSetup.audiometerKeyboardSettings = (AudiometerKeyboardSettings)this.audiometerKeyboardSettings.Clone();

      return mhaSetup;
    }
    #endregion
  }
}
