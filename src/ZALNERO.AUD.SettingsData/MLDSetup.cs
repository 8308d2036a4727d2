namespace ZALNERO.AUD.SettingsData
{
  using System;
  using System.Collections.Generic;
  using System.Xml;
  using ZALNERO.AUD.AUDCommon.Enums;
  using ZALNERO.Common.XmlTools;
  using ZALNERO.AUD.SettingsData.KeyboardHandling;
  
  /// <summary>
  /// Class to hold all data to do with users settings
  /// for the mld test
  /// </summary>
  public class MLDSetup : ICloneable
  {
    #region Fields
    /// <summary>
    /// The only frequencies LoadSettings accepts. The first four, in this order, are the defaults,
    /// and SetFrequenciesToDefault needs at least four entries.
    /// </summary>
    private List<int> availableFrequencies = new List<int> { 125, 250, 500, 750 };
    private int testFrequency1;
    private int testFrequency2;
    private int testFrequency3;
    private int testFrequency4;
    private MLDDifference mldDifference;
    private OutputChannel mldOutputChannel1;
    private OutputChannel mldOutputChannel2;
    private bool talkBack;
    private int defaultTalkBackLevel;
    private int monitorIndexLevel;
    private bool monitorChannel1;
    private bool monitorChannel2;
    private AudiometerKeyboardSettings audiometerKeyboardSettings;
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public MLDSetup()
    {
      this.SetFrequenciesToDefault();
      this.talkBack = false; //default
      this.defaultTalkBackLevel = 0;
      this.mldOutputChannel1 = OutputChannel.Ch1Min70; //default 
      this.mldOutputChannel2 = OutputChannel.Ch2Min70; //default
      this.AudiometerKeyboardSettings = new AudiometerKeyboardSettings( Common.AudiogramSuiteAndModuleInterface.TestType.MLD );
    }
    # endregion

    #region Properties
    /// <summary>
    /// Gets or sets MLD output channel 1
    /// </summary>
    public OutputChannel MLDOutputChannel1
    {
      // Setting output 1 also sets output 2. Ch1Min70 pairs with Ch2Min70, and every other value
      // pairs with PatientRemote2. Output 2 has no setter of its own.
      set
      {
        this.mldOutputChannel1 = value;
        if (value == OutputChannel.Ch1Min70)
          this.mldOutputChannel2 = OutputChannel.Ch2Min70;
        else
          this.mldOutputChannel2 = OutputChannel.PatientRemote2;
      }

      get
      {
        return this.mldOutputChannel1;
      }
    }

    /// <summary>
    /// Gets  MLD output channel 2
    /// </summary>
    public OutputChannel MLDOutputChannel2
    {
      get
      {
        return this.mldOutputChannel2;
      }
    }

    /// <summary>
    /// Gets or sets the first test frequency used in MLD test
    /// </summary>
    public int TestFrequency1
    {
      get { return this.testFrequency1; }
      set { this.testFrequency1 = value; }
    }

    /// <summary>
    /// Gets or sets the second test frequency used in MLD test
    /// </summary>
    public int TestFrequency2
    {
      get { return this.testFrequency2; }
      set { this.testFrequency2 = value; }
    }

    /// <summary>
    /// Gets or sets the third test frequency used in MLD test
    /// </summary>
    public int TestFrequency3
    {
      get { return this.testFrequency3; }
      set { this.testFrequency3 = value; }
    }

    /// <summary>
    /// Gets or sets the fourth test frequency used in MLD test
    /// </summary>
    public int TestFrequency4
    {
      get { return this.testFrequency4; }
      set { this.testFrequency4 = value; }
    }

    /// <summary>
    /// Gets or sets an enum indicating the MLD 
    /// Difference used in the MLD test.
    /// </summary>
    public MLDDifference MldDifference
    {
      get { return this.mldDifference; }
      set { this.mldDifference = value; }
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
    /// Gets or sets  DefaultTalkBackLevel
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
    /// Gets or sets the Audiometer keyboard settings
    /// </summary>
    public AudiometerKeyboardSettings AudiometerKeyboardSettings
    {
      get { return this.audiometerKeyboardSettings; }
      set { this.audiometerKeyboardSettings = value; }
    }
    #endregion

    #region Methods
    public void LoadSettings(XmlElement parent)
    {
      this.TestFrequency1 =
        int.Parse(XmlHelper.SelectSingleNode(parent, "TestFrequency1").InnerText);
      this.TestFrequency2 =
        int.Parse(XmlHelper.SelectSingleNode(parent, "TestFrequency2").InnerText);
      this.TestFrequency3 =
        int.Parse(XmlHelper.SelectSingleNode(parent, "TestFrequency3").InnerText);
      this.TestFrequency4 =
        int.Parse(XmlHelper.SelectSingleNode(parent, "TestFrequency4").InnerText);

      // If any loaded frequency is not in the available list, all four are reset together, so a
      // single bad value also discards the valid ones.
      if (!this.availableFrequencies.Contains(this.TestFrequency1) ||
          !this.availableFrequencies.Contains(this.TestFrequency2) ||
          !this.availableFrequencies.Contains(this.TestFrequency3) ||
          !this.availableFrequencies.Contains(this.TestFrequency4))
      {
        this.SetFrequenciesToDefault();
      }
      // The four frequencies must be distinct. For example 125, 250, 250, 750 becomes 125, 250,
      // 500, 750.
      if (this.TestFrequency1 == this.TestFrequency2
        || this.TestFrequency1 == this.TestFrequency3
        || this.TestFrequency1 == this.TestFrequency4
        || this.TestFrequency2 == this.TestFrequency3
        || this.TestFrequency2 == this.TestFrequency4
        || this.TestFrequency3 == this.TestFrequency4)
      {
        this.SetFrequenciesToDefault();
      }

      this.MldDifference =
        (MLDDifference)Enum.Parse(typeof(MLDDifference), XmlHelper.SelectSingleNode(parent, "MldDifference").InnerText, false);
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
      // The setter also changes output channel 2, so the paired channel follows whatever value is
      // loaded here, including an older name.
      this.MLDOutputChannel1 =
        (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "MLDOutputChannel1").InnerText, false);

      // in case of loading old version of settings
      // remapping headsettings to new values
      switch (this.MLDOutputChannel1) {
        case OutputChannel.HeadsetL:
          this.MLDOutputChannel1 = OutputChannel.Ch1Min70; break;
        case OutputChannel.InsertEartone:
          this.MLDOutputChannel1 = OutputChannel.PatientRemote1; break;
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
      // Save the test frequencies
      XmlHelper.AddElement(parent, "TestFrequency1", this.TestFrequency1.ToString());
      XmlHelper.AddElement(parent, "TestFrequency2", this.TestFrequency2.ToString());
      XmlHelper.AddElement(parent, "TestFrequency3", this.TestFrequency3.ToString());
      XmlHelper.AddElement(parent, "TestFrequency4", this.TestFrequency4.ToString());

      // save MLD Difference
      XmlHelper.AddElement(parent, "MldDifference", this.MldDifference.ToString());

      // add talkback
      XmlHelper.AddElement(parent, "TalkBack", this.TalkBack.ToString().ToLower());
      XmlHelper.AddElement(parent, "DefaultTalkBackLevel", this.DefaultTalkBackLevel.ToString());

      // add monitoring
      XmlHelper.AddElement(parent, "MonitorChannel1", this.MonitorChannel1.ToString().ToLower());
      XmlHelper.AddElement(parent, "MonitorChannel2", this.MonitorChannel2.ToString().ToLower());
      XmlHelper.AddElement(parent, "MonitorIndexLevel", this.MonitorIndexLevel.ToString());
      // Only output 1 is saved, because output 2 is always derived from it when the setter runs on
      // load.
      XmlHelper.AddElement(parent, "MLDOutputChannel1", this.MLDOutputChannel1.ToString());

      // Save the Audiometer key settings
      this.audiometerKeyboardSettings.Save(parent);

      return parent;
    }


    /// <summary>
    /// Writes to the fields directly and only needs availableFrequencies, so it is safe to call
    /// from the constructor before any other setup.
    /// </summary>
    private void SetFrequenciesToDefault()
    {
      this.testFrequency1 = this.availableFrequencies[0];
      this.testFrequency2 = this.availableFrequencies[1];
      this.testFrequency3 = this.availableFrequencies[2];
      this.testFrequency4 = this.availableFrequencies[3];
    }
    /// <summary>
    /// Clone the MLD settings
    /// </summary>
    /// <returns>Cloned object</returns>
    public object Clone()
    {
      // The copy keeps both output channel fields as they are. Only the keyboard settings are
      // cloned, so the shared frequency list stays shared between the copies.
      MLDSetup mldSetup = this.MemberwiseClone() as MLDSetup;
      mldSetup.audiometerKeyboardSettings = (AudiometerKeyboardSettings)this.audiometerKeyboardSettings.Clone();
      return mldSetup;
    }
    #endregion
  }
}
