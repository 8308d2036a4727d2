/*
 * Holds display options for a wideband absorbance sub-view as a TestSettings subclass: six flags,
 * a norm data set name, and a start and stop frequency. LoadFromXML ignores a null element and
 * otherwise hands it to LoadSettingsFromXML, which reads seven values through XmlHelper.ReadValue
 * with defaults. SaveToXML writes the same seven entries directly under the given parent, with no
 * wrapper. The two frequencies are neither read nor written, so they keep the constructor's 226
 * and 8000, yet Clone copies them and Equals compares them.
 */
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
  public class WbtSubAbsorbanceSettings : TestSettings
  {
    #region FIELD

    #endregion FIELD

    #region CONSTRUCTOR

    public WbtSubAbsorbanceSettings() : base()
    {
      // Some constructor defaults differ from the defaults LoadSettingsFromXML passes.
      // ShowOverlayGraph is true here but false there, ShowWBAExamples is false here but true
      // there, and NormDataSetName is "Data Set 1" here but an empty string there.
      ShowResultAtPeakPressure = true;

      ShowAbsorbanceGraph                        = true;
      ShowNormDataFor_10_To_90_Percent_Range     = true;
      ShowNormDataFor_5_To_95_Percent_Range      = false;
      ShowWBAExamples = false;
      NormDataSetName                            = "Data Set 1";
      StartFrequency                             = 226;
      StopFrequency                              = 8000;
      ShowOverlayGraph = true;
    }

    #endregion CONSTRUCTOR

    #region XML

    public override void LoadFromXML(XmlElement rootElement)
    {
      //Well, if the root element is null then nothing.
      if (rootElement == null)
      {
        return;
      }

      // The element is passed on as it is, with no check of its name.
      LoadSettingsFromXML(rootElement);
    }

    public override void LoadSettingsFromXML(XmlElement wbtSubAbsorbanceSetting)
    {
      ShowResultAtPeakPressure =
        XmlHelper.ReadValue(wbtSubAbsorbanceSetting, "ShowResultAtPeakPressure", true);

      ShowAbsorbanceGraph = XmlHelper.ReadValue(wbtSubAbsorbanceSetting, "ShowAbsorbanceGraph", true);
      ShowOverlayGraph = XmlHelper.ReadValue(wbtSubAbsorbanceSetting, "ShowOverlayGraph", false);
      ShowNormDataFor_10_To_90_Percent_Range =
        XmlHelper.ReadValue(wbtSubAbsorbanceSetting, "ShowNormDataFor_10_To_90_Percent_Range", true);
      ShowNormDataFor_5_To_95_Percent_Range =
        XmlHelper.ReadValue(wbtSubAbsorbanceSetting, "ShowNormDataFor_5_To_95_Percent_Range", false);
      ShowWBAExamples = XmlHelper.ReadValue(wbtSubAbsorbanceSetting, "ShowWBAExamples", true);
      NormDataSetName = XmlHelper.ReadValue(wbtSubAbsorbanceSetting, "NormDataSetName", "");
    }

    public override void SaveToXML(XmlElement parent)
    {
      // Entries go straight under parent, so this same parent is the element to pass later to
      // LoadFromXML.
      SaveSettingsToXML(parent);
    }

    public override void SaveSettingsToXML(XmlElement parent)
    {
      XmlHelper.AddElement(parent, "ShowResultAtPeakPressure",
        XmlConvert.ToString(ShowResultAtPeakPressure));
      XmlHelper.AddElement(parent, "ShowAbsorbanceGraph", XmlConvert.ToString(ShowAbsorbanceGraph));
      XmlHelper.AddElement(parent, "ShowOverlayGraph", XmlConvert.ToString(ShowOverlayGraph));
      XmlHelper.AddElement(parent, "ShowNormDataFor_10_To_90_Percent_Range",
        XmlConvert.ToString(ShowNormDataFor_10_To_90_Percent_Range));
      XmlHelper.AddElement(parent, "ShowNormDataFor_5_To_95_Percent_Range",
        XmlConvert.ToString(ShowNormDataFor_5_To_95_Percent_Range));
      XmlHelper.AddElement(parent, "ShowWBAExamples", XmlConvert.ToString(ShowWBAExamples));
      // Calling ToString on a null NormDataSetName throws NullReferenceException, so the name must
      // be set before saving.
      XmlHelper.AddElement(parent, "NormDataSetName", NormDataSetName.ToString());
    }

    #endregion XML

    #region METHODs

    public override TestSettings Clone()
    {
      // The copy covers only the nine properties declared in this class, and the initializer
      // overwrites the constructor defaults.
      WbtSubAbsorbanceSettings data = new WbtSubAbsorbanceSettings
      {
        ShowResultAtPeakPressure = ShowResultAtPeakPressure,
        ShowAbsorbanceGraph = ShowAbsorbanceGraph,
        ShowOverlayGraph = ShowOverlayGraph,
        ShowNormDataFor_10_To_90_Percent_Range = ShowNormDataFor_10_To_90_Percent_Range,
        ShowNormDataFor_5_To_95_Percent_Range = ShowNormDataFor_5_To_95_Percent_Range,
        ShowWBAExamples = ShowWBAExamples,
        NormDataSetName = NormDataSetName,
        StartFrequency = StartFrequency,
        StopFrequency = StopFrequency
      };
      return data;
    }

    /// <summary>
    /// Overrides the TestSettings-typed Equals. It requires exactly the same runtime type, throws
    /// NullReferenceException for a null argument, and needs all nine properties to match.
    /// </summary>
    public override bool Equals(TestSettings obj)
    {
      if (obj.GetType() != GetType())
      {
        return false;
      }

      WbtSubAbsorbanceSettings data = (WbtSubAbsorbanceSettings)obj;
      if (ShowResultAtPeakPressure != data.ShowResultAtPeakPressure)
      {
        return false;
      }

      if (ShowAbsorbanceGraph != data.ShowAbsorbanceGraph)
      {
        return false;
      }

      if (ShowNormDataFor_10_To_90_Percent_Range != data.ShowNormDataFor_10_To_90_Percent_Range)
      {
        return false;
      }

      if (ShowNormDataFor_5_To_95_Percent_Range != data.ShowNormDataFor_5_To_95_Percent_Range)
      {
        return false;
      }

      if (ShowWBAExamples != data.ShowWBAExamples)
      {
        return false;
      }

      // Names are compared with C# string equality, which is ordinal and case-sensitive.
      if (NormDataSetName != data.NormDataSetName)
      {
        return false;
      }

      // The frequencies take part in equality even though they never come from XML, so two loaded
      // instances differ here only if code changed one of them.
      if (StartFrequency != data.StartFrequency)
      {
        return false;
      }

      if (StopFrequency != data.StopFrequency)
      {
        return false;
      }

      if (ShowOverlayGraph != data.ShowOverlayGraph)
      {
        return false;
      }

      return true;
    }

    #endregion METHODs

    #region PROPERTIEs

    public bool ShowResultAtPeakPressure { get; set; }

    public bool ShowAbsorbanceGraph { get; set; }

    public bool ShowNormDataFor_10_To_90_Percent_Range { get; set; }

    public bool ShowNormDataFor_5_To_95_Percent_Range { get; set; }

    public bool ShowWBAExamples { get; set; }
    public bool ShowOverlayGraph { get; set; }

    public string NormDataSetName { get; set; }

    public int StartFrequency { get; set; }

    public int StopFrequency { get; set; }

    #endregion PROPERTIEs
  }
}
