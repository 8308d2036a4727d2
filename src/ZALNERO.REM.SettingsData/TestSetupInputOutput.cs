/*
 * Holds the settings of an input-output REM test and moves them to and from XML, using the same
 * Settings/TypeSettings/<TestType> layout as TestSetupCommon. The constructor fixes the recording
 * method to SHORT and sets a single print template. The class adds a stimulus input level range,
 * stimulus frequency, resolution, sweep speed and a gain values flag, each persisted by name. Its
 * own setters store values without raising property change notifications, and combined screen mode
 * is always offered.
 */
using System;
using System.Xml;
using REMCommon;
using ZALNERO.Common.XmlTools;


namespace ZALNERO.REM.SettingsData {
  public class TestSetupInputOutput
      : TestSetup {

    private bool showGainValues;
    /// <summary>
    /// These defaults apply until LoadSettings runs: input levels 40 to 90, stimulus frequency
    /// 1600, resolution 2 and sweep speed 10.
    /// </summary>
    private int startInputLevel = 40;
    private int endInputLevel = 90;
    private int stimulusFrequencey = 1600;
    private int stimulusResolution = 2;
    private int sweepSpeed = 10;

    public TestSetupInputOutput(REMTestType type)
        : base(type) {
      // Every setup built through this class starts with SHORT and the same print template,
      // whatever type is passed; no binaural template is set here.
      recordingMethod = RecordingMethod.SHORT;
      printTemplateID = "75664257-d019-412f-87f7-a8867e8eb430";
    }

    /// <summary>
    /// The properties below use plain setters with no range check and no OnPropertyChanged, so
    /// listeners are not told about changes made through them.
    /// </summary>
    public int StartInputLevel {
      get { return startInputLevel; }
      set { startInputLevel = value; }
    }

    public int EndInputLevel {
      get { return endInputLevel; }
      set { endInputLevel = value; }
    }

    public int StimulusFrequencey {
      get { return stimulusFrequencey; }
      set { stimulusFrequencey = value; }
    }

    public int StimulusResolution {
      get { return stimulusResolution; }
      set { stimulusResolution = value; }
    }

    public int SweepSpeed {
      get { return sweepSpeed; }
      set { sweepSpeed = value; }
    }

    public bool ShowGainValues {
      get { return showGainValues; }
      set { showGainValues = value; }
    }

    public override bool ViewAsGain {
      get {
        return viewAsGain;
      }
      set {

      }
    }

    /// <summary>
    /// parent is the &lt;TestType&gt; element. Required elements, read directly through
    /// SelectSingleNode(...).InnerText, throw when missing. The chart intensity, ViewAsGain and
    /// CombinedScreenIndex elements are optional and leave the current values in place when absent.
    /// </summary>
    public override void LoadSettings(XmlElement parent, bool isImport) {
      // Going three levels up from the type element finds the TestName that GetSettingsAsXml
      // writes beside Settings.
      XmlNode nameNode = parent.SelectSingleNode(@"../../../ns:TestName", XmlHelper.NsManager);
      TestName = nameNode.InnerText;
      ColorLeft = Int32.Parse(XmlHelper.SelectSingleNode(parent,
          "ColorLeft").InnerText);
      ColorRight = Int32.Parse(XmlHelper.SelectSingleNode(parent,
          "ColorRight").InnerText);
      Continuous = Boolean.Parse(XmlHelper.SelectSingleNode(parent,
          "Continuos").InnerText);
      // Values above 60000 are capped, so a stored 90000 loads as 60000.
      Preconditioning = Math.Min(Int32.Parse(XmlHelper.SelectSingleNode(parent,
          "Preconditioning").InnerText), 60000);
      StimulusType = (StimulusType)Enum.Parse(typeof(StimulusType),
          XmlHelper.SelectSingleNode(parent,
          "StimulusType").InnerText);
      SweepDelay = Int32.Parse(XmlHelper.SelectSingleNode(parent,
          "SweepDelay").InnerText);
      SmoothingIndex = Int32.Parse(XmlHelper.SelectSingleNode(parent,
          "SmoothingIndex").InnerText);
      if (XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity") != null) {
        MinimumChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent,
            "MinimumChartIntensity").InnerText);
      }
      if (XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity") != null) {
        MaximumChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent,
            "MaximumChartIntensity").InnerText);
      }
      if (XmlHelper.SelectSingleNode(parent, "MinimumResponseChartIntensity") != null) {
        MinimumResponseChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent,
            "MinimumResponseChartIntensity").InnerText);
      }
      if (XmlHelper.SelectSingleNode(parent, "MaximumResponseChartIntensity") != null) {
        MaximumResponseChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent,
            "MaximumResponseChartIntensity").InnerText);
      }
      if (XmlHelper.SelectSingleNode(parent, "MinimumGainChartIntensity") != null) {
        MinimumGainChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent,
          "MinimumGainChartIntensity").InnerText);
      }
      if (XmlHelper.SelectSingleNode(parent, "MaximumGainChartIntensity") != null) {
        MaximumGainChartIntensity = Int32.Parse(XmlHelper.SelectSingleNode(parent,
          "MaximumGainChartIntensity").InnerText);
      }
      // Unlike TestSetupCommon, a missing ViewAsGain leaves OldProtocol untouched; a present value
      // is written straight to the field.
      if (XmlHelper.SelectSingleNode(parent, "ViewAsGain") != null) {
        viewAsGain = Boolean.Parse(XmlHelper.SelectSingleNode(parent,
            "ViewAsGain").InnerText);
      }
      StartInputLevel = Int32.Parse(XmlHelper.SelectSingleNode(parent,
          "StartInputLevel").InnerText);
      // EndInputLevel is stored under StopInputLevel, and StimulusFrequencey under
      // StimulusFrequency; these names must stay in step with GetSettingsAsXml.
      EndInputLevel = Int32.Parse(XmlHelper.SelectSingleNode(parent,
          "StopInputLevel").InnerText);
      StimulusFrequencey = Int32.Parse(XmlHelper.SelectSingleNode(parent,
          "StimulusFrequency").InnerText);
      StimulusResolution = Int32.Parse(XmlHelper.SelectSingleNode(parent,
          "StimulusResolution").InnerText);
      SweepSpeed = Int32.Parse(XmlHelper.SelectSingleNode(parent,
          "SweepSpeed").InnerText);
      ShowGainValues = Boolean.Parse(XmlHelper.SelectSingleNode(parent,
          "ShowGainValues").InnerText);

      // Optional on load, but GetSettingsAsXml always writes it, in line with
      // AllowCombinedScreenMode being true.
      if (XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex") != null) {
        CombinedScreenIndex = Int32.Parse(XmlHelper.SelectSingleNode(parent,
            "CombinedScreenIndex").InnerText);
      }

    }

    /// <summary>
    /// Builds the same nesting as TestSetupCommon and returns parent, not the type element.
    /// </summary>
    public override XmlElement GetSettingsAsXml(XmlElement parent, Boolean includeNameTag,
        Boolean isExport) {
      if (includeNameTag) {
        XmlHelper.AddElement(parent, "TestName", TestName);
      }
      XmlElement childElement = XmlHelper.AddElement(XmlHelper.AddElement(
          XmlHelper.AddElement(parent, "Settings"), "TypeSettings"),
          TestType.ToString());
      XmlHelper.AddElement(childElement, "ColorRight",
          ColorRight.ToString());
      XmlHelper.AddElement(childElement, "ColorLeft",
          ColorLeft.ToString());
      // Booleans are written in lower case; Boolean.Parse reads them back in any case.
      XmlHelper.AddElement(childElement, "Continuos",
          Continuous.ToString().ToLower());
      XmlHelper.AddElement(childElement, "Preconditioning",
          Preconditioning.ToString());
      XmlHelper.AddElement(childElement, "StimulusType",
          StimulusType.ToString());
      XmlHelper.AddElement(childElement, "StimulusSoundFileName", SoundFileName);
      XmlHelper.AddElement(childElement, "SweepDelay",
          SweepDelay.ToString());
      XmlHelper.AddElement(childElement, "SmoothingIndex",
          SmoothingIndex.ToString());
      XmlHelper.AddElement(childElement, "MinimumChartIntensity",
          MinimumChartIntensity.ToString());
      XmlHelper.AddElement(childElement, "MaximumChartIntensity",
          MaximumChartIntensity.ToString());
      XmlHelper.AddElement(childElement, "MinimumResponseChartIntensity",
            MinimumResponseChartIntensity.ToString());
      XmlHelper.AddElement(childElement, "MaximumResponseChartIntensity",
            MaximumResponseChartIntensity.ToString());
      XmlHelper.AddElement(childElement, "MinimumGainChartIntensity",
          MinimumGainChartIntensity.ToString());
      XmlHelper.AddElement(childElement, "MaximumGainChartIntensity",
          MaximumGainChartIntensity.ToString());
      XmlHelper.AddElement(childElement, "ViewAsGain",
          viewAsGain.ToString().ToLower());
      XmlHelper.AddElement(childElement, "StartInputLevel",
          StartInputLevel.ToString());
      XmlHelper.AddElement(childElement, "StopInputLevel",
          EndInputLevel.ToString());
      XmlHelper.AddElement(childElement, "StimulusFrequency",
          StimulusFrequencey.ToString());
      XmlHelper.AddElement(childElement, "StimulusResolution",
          StimulusResolution.ToString());
      XmlHelper.AddElement(childElement, "SweepSpeed",
          SweepSpeed.ToString());
      XmlHelper.AddElement(childElement, "ShowGainValues",
          ShowGainValues.ToString().ToLower());
      XmlHelper.AddElement(childElement, "CombinedScreenIndex",
         CombinedScreenIndex.ToString());


      return parent;
    }


    /// <summary>
    /// Always true, so every input-output setup offers combined screen mode and saves its index.
    /// </summary>
    public override bool AllowCombinedScreenMode {
      get {
        return true;
      }
    }

  }
}
