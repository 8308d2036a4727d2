/*
 * Holds the settings of a wideband absorbance test as a TestSettings subclass: a peak pressure
 * flag, norm data range options, a frequency range, curve saving with a target directory, a
 * default age category, and an ordered list of predictor view items. SaveToXML builds a Test
 * element holding TestName and Settings/TypeSettings/WideBandAbsorbance, and SaveSettingsToXML
 * fills that last element with the values, the predictor views and the inherited test view.
 * LoadFromXML walks the same shape back, checking the root name and test type before
 * LoadSettingsFromXML reads the values. Clone copies every field and deep-copies the list, and
 * Equals compares the fields with directory paths resolved first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
  public class WideBandAbsorbanceSettings : TestSettings
  {
    #region FIELD

    private bool runTestAtPeakPressure;
    private bool showNormDataFor_10_To_90_Percent_Range;
    private bool showNormDataFor_5_To_95_Percent_Range;
    private string normDataSetName;
    private int startFrequency;
    private int stopFrequency;
    private bool saveAbsorbanceCurve;
    private AgeCategory ageCategory;
    private string saveDirectory;
    private bool showWBAExamples;

    /// <summary>
    /// The list starts empty. LoadSettingsFromXML and UdpatePredictorViewItem append to it, and
    /// Clone fills the fresh list of the copy.
    /// </summary>
    private List<WBAPredictorViewItem> predictorItemList = new List<WBAPredictorViewItem>();

    #endregion


    /// <summary>
    /// Starts true and is touched only through SettingsJustChanged. It is not loaded, saved, cloned
    /// or compared.
    /// </summary>
    private bool settingsJustChanged = true;


    #region CONSTRUCTOR

    public WideBandAbsorbanceSettings()
    {
      // Testtype supplies the element name that SaveToXML writes, so it must stay
      // WideBandAbsorbance for a saved test to load back.
      Testtype = TestType.WideBandAbsorbance;
      runTestAtPeakPressure = false;
      showNormDataFor_10_To_90_Percent_Range = true;
      showNormDataFor_5_To_95_Percent_Range = false;
      showWBAExamples = false;
      normDataSetName = "";
      startFrequency = 100;
      stopFrequency = 8000;
      saveAbsorbanceCurve = false;
      saveDirectory = @"c:\WBT";
      ageCategory = AgeCategory.Combined_18Months_21Years;
    }

    #endregion CONSTRUCTOR

    #region METHODs

    public override AgeCategory GetAgeCategory()
    {
      return ageCategory;
    }

    #endregion METHODs

    #region XML

    public override void LoadFromXML(XmlElement rootElement)
    {
      if (rootElement == null)
      {
        return;
      }

      // The path already ends in WideBandAbsorbance, so when the node is found its Name parses to
      // that value.
      Testtype = (TestType)Enum.Parse(typeof(TestType),
        XmlHelper.SelectSingleNode(rootElement, "Settings/TypeSettings/WideBandAbsorbance").Name);

      // The root must be the Test element that SaveToXML creates under its parent, not the parent
      // itself.
      if (rootElement.Name != "Test" || Testtype != TestType.WideBandAbsorbance)
      {
        throw new Exception("Invalid input");
      }

      // testName is inherited and is filled here rather than in LoadSettingsFromXML, so loading
      // only the type element leaves it unchanged.
      testName = XmlHelper.SelectSingleNode(rootElement, "TestName").InnerText;

      XmlElement testTypeElement =
        XmlHelper.SelectSingleNode(rootElement, "Settings/TypeSettings/WideBandAbsorbance");
      LoadSettingsFromXML(testTypeElement);
    }

    public override void LoadSettingsFromXML(XmlElement testTypeElement)
    {
      // RunTestAtPeakPressure, both norm range flags, NormDataSetName and both frequencies are
      // read strictly, and XmlConvert throws FormatException on text it cannot parse. The
      // ReadValue calls instead pass a default, such as c:\WBT for the directory.
      runTestAtPeakPressure = XmlConvert.ToBoolean(XmlHelper
        .SelectSingleNode(testTypeElement, "RunTestAtPeakPressure").InnerText);
      showNormDataFor_10_To_90_Percent_Range = XmlConvert.ToBoolean(XmlHelper
        .SelectSingleNode(testTypeElement, "ShowNormDataFor_10_To_90_Percent_Range").InnerText);
      showNormDataFor_5_To_95_Percent_Range = XmlConvert.ToBoolean(XmlHelper
        .SelectSingleNode(testTypeElement, "ShowNormDataFor_5_To_95_Percent_Range").InnerText);
      // The default passed here is true, whereas the constructor sets showWBAExamples to false.
      showWBAExamples = XmlHelper.ReadValue(testTypeElement, "ShowWBAExamples", true);
      normDataSetName = XmlHelper.SelectSingleNode(testTypeElement, "NormDataSetName").InnerText;
      startFrequency =
        XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "StartFrequency").InnerText);
      stopFrequency =
        XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "StopFrequency").InnerText);
      // testView is inherited, and its state comes from the TestView child that SaveSettingsToXML
      // writes last.
      testView.LoadFromXML(XmlHelper.SelectSingleNode(testTypeElement, "TestView"));
      saveAbsorbanceCurve = XmlHelper.ReadValue(testTypeElement, "SaveAbsorbanceCurve", false);
      saveDirectory = XmlHelper.ReadValue(testTypeElement, "SaveDirectory", @"c:\WBT");
      ageCategory = XmlHelper.ReadValue(testTypeElement, "DefaultAgeCategory",
        AgeCategory.Combined_18Months_21Years);

      //predictorViewList
      XmlElement predictorViews = XmlHelper.SelectSingleNode(testTypeElement, "WBAPredictorViews");
      XmlNodeList predictorViewList = XmlHelper.SelectNodes(predictorViews, "PredictorView");
      // Items are appended to the existing list without clearing it, so loading twice into one
      // instance repeats every predictor view.
      foreach (XmlElement predictorView in predictorViewList)
      {
        WBAPredictorViewItem predictorItem = new WBAPredictorViewItem();
        predictorItem.Age = XmlHelper.ReadValue(predictorView, "Age", AgeCategory.Age_0M_1M);
        predictorItem.Condition = XmlHelper.ReadValue(predictorView, "Condition", WBCondition.Normal);
        // A missing Show entry reads as false, although a new WBAPredictorViewItem starts with
        // Show true.
        predictorItem.Show = XmlHelper.ReadValue(predictorView, "Show", false);
        predictorItem.Print = XmlHelper.ReadValue(predictorView, "Print", false);
        predictorItemList.Add(predictorItem);
      }
    }

    public override void SaveToXML(XmlElement parent)
    {
      XmlElement element = XmlHelper.AddElement(parent, "Test");

      XmlHelper.AddElement(element, "TestName", testName);
      XmlElement settings = XmlHelper.AddElement(element, "Settings");
      XmlElement settingByType = XmlHelper.AddElement(settings, "TypeSettings");
      // Testtype.ToString gives WideBandAbsorbance, the element name LoadFromXML looks up under
      // Settings/TypeSettings.
      XmlElement testTypeElement = XmlHelper.AddElement(settingByType, Testtype.ToString());

      SaveSettingsToXML(testTypeElement);
    }

    public override void SaveSettingsToXML(XmlElement parent)
    {
      // Each name written here matches the one LoadSettingsFromXML reads, including
      // DefaultAgeCategory for the ageCategory field.
      XmlHelper.WriteValue(parent, "RunTestAtPeakPressure", runTestAtPeakPressure);
      XmlHelper.WriteValue(parent, "ShowNormDataFor_10_To_90_Percent_Range",
        showNormDataFor_10_To_90_Percent_Range);
      XmlHelper.WriteValue(parent, "ShowNormDataFor_5_To_95_Percent_Range",
        showNormDataFor_5_To_95_Percent_Range);
      XmlHelper.WriteValue(parent, "ShowWBAExamples", showWBAExamples);
      XmlHelper.WriteValue(parent, "NormDataSetName", normDataSetName);
      XmlHelper.WriteValue(parent, "StartFrequency", startFrequency);
      XmlHelper.WriteValue(parent, "StopFrequency", stopFrequency);
      XmlHelper.WriteValue(parent, "SaveAbsorbanceCurve", saveAbsorbanceCurve);
      XmlHelper.WriteValue(parent, "SaveDirectory", saveDirectory);
      XmlHelper.WriteValue(parent, "DefaultAgeCategory", ageCategory);

      //predictorViewList
      XmlElement predictorViews = XmlHelper.AddElement(parent, "WBAPredictorViews");
      // Items are written in list order, and LoadSettingsFromXML keeps that order when it appends
      // them back.
      foreach (WBAPredictorViewItem item in predictorItemList)
      {
        XmlElement predictorView = XmlHelper.AddElement(predictorViews, "PredictorView");
        XmlHelper.WriteValue(predictorView, "Age", item.Age);
        XmlHelper.WriteValue(predictorView, "Condition", item.Condition);
        XmlHelper.WriteValue(predictorView, "Show", item.Show);
        XmlHelper.WriteValue(predictorView, "Print", item.Print);
      }

      testView.SaveToXML(parent);
    }

    #endregion XML

    #region METHODs

    public override TestSettings Clone()
    {
      // The new instance has an empty predictor list, so the loop below adds only clones.
      // Clone(data) is the base class method that receives the target.
      WideBandAbsorbanceSettings data = new WideBandAbsorbanceSettings();
      Clone(data);
      data.runTestAtPeakPressure = runTestAtPeakPressure;
      data.showNormDataFor_10_To_90_Percent_Range = showNormDataFor_10_To_90_Percent_Range;
      data.showNormDataFor_5_To_95_Percent_Range = showNormDataFor_5_To_95_Percent_Range;
      data.showWBAExamples = showWBAExamples;
      data.normDataSetName = normDataSetName;
      data.startFrequency = startFrequency;
      data.stopFrequency = stopFrequency;
      data.saveAbsorbanceCurve = saveAbsorbanceCurve;
      data.saveDirectory = saveDirectory;
      data.ageCategory = ageCategory;
      for (int i = 0; i < predictorItemList.Count; i++)
      {
        // Each item is cloned, so changing an item on the copy leaves the original's items
        // unchanged.
        data.predictorItemList.Add(predictorItemList[i].Clone());
      }

      return data;
    }

    public override bool Equals(TestSettings obj)
    {
      if (obj.GetType() != GetType())
      {
        return false;
      }

      WideBandAbsorbanceSettings data = (WideBandAbsorbanceSettings)obj;
      // testName, Testtype and autoRun come from TestSettings. The inherited testView is not
      // compared.
      if (testName != data.testName)
      {
        return false;
      }

      if (Testtype != data.Testtype)
      {
        return false;
      }

      if (autoRun != data.autoRun)
      {
        return false;
      }

      if (runTestAtPeakPressure != data.runTestAtPeakPressure)
      {
        return false;
      }

      if (showNormDataFor_10_To_90_Percent_Range != data.showNormDataFor_10_To_90_Percent_Range)
      {
        return false;
      }

      if (showNormDataFor_5_To_95_Percent_Range != data.showNormDataFor_5_To_95_Percent_Range)
      {
        return false;
      }

      if (showWBAExamples != data.showWBAExamples)
      {
        return false;
      }

      if (normDataSetName != data.normDataSetName)
      {
        return false;
      }

      if (startFrequency != data.startFrequency)
      {
        return false;
      }

      if (stopFrequency != data.stopFrequency)
      {
        return false;
      }

      if (saveAbsorbanceCurve != data.saveAbsorbanceCurve)
      {
        return false;
      }

      // Both directories are resolved with Path.GetFullPath and compared ignoring case, so c:\WBT
      // and C:\Wbt\..\WBT are equal. A relative path is resolved against the current directory.
      if (!GetDirectoryFullPath(saveDirectory)
        .Equals(GetDirectoryFullPath(data.saveDirectory), StringComparison.InvariantCultureIgnoreCase))
      {
        return false;
      }

      if (ageCategory != data.ageCategory)
      {
        return false;
      }

      // The lists must hold the same number of items, with matching Age, Condition, Show and Print
      // at each position. The same items in another order count as different.
      if (predictorItemList.Count != data.predictorItemList.Count)
      {
        return false;
      }

      for (int i = 0; i < predictorItemList.Count; i++)
      {
        if (predictorItemList[i].Age != data.predictorItemList[i].Age ||
            predictorItemList[i].Condition != data.predictorItemList[i].Condition ||
            predictorItemList[i].Show != data.predictorItemList[i].Show ||
            predictorItemList[i].Print != data.predictorItemList[i].Print)
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Returns an empty string for null or empty input and whenever GetFullPath throws, so two
    /// paths that cannot be resolved compare as equal.
    /// </summary>
    private string GetDirectoryFullPath(string directoryPath)
    {
      string path = "";
      if (!string.IsNullOrEmpty(directoryPath))
      {
        try
        {
          path = Path.GetFullPath(directoryPath);
        }
        catch (Exception)
        {
          path = "";
        }
      }

      return path;
    }

    #endregion METHODs

    #region PROPERTIES

    public bool RunTestAtPeakPressure
    {
      get => runTestAtPeakPressure;
      set => runTestAtPeakPressure = value;
    }

    public bool ShowNormDataFor_10_To_90_Percent_Range
    {
      get => showNormDataFor_10_To_90_Percent_Range;
      set => showNormDataFor_10_To_90_Percent_Range = value;
    }

    public bool ShowNormDataFor_5_To_95_Percent_Range
    {
      get => showNormDataFor_5_To_95_Percent_Range;
      set => showNormDataFor_5_To_95_Percent_Range = value;
    }

    public string NormDataSetName
    {
      get => normDataSetName;
      set => normDataSetName = value;
    }

    public int StartFrequency
    {
      get => startFrequency;
      set => startFrequency = value;
    }

    public int StopFrequency
    {
      get => stopFrequency;
      set => stopFrequency = value;
    }

    public bool SaveAbsorbanceCurve
    {
      get => saveAbsorbanceCurve;
      set => saveAbsorbanceCurve = value;
    }

    public AgeCategory AgeCategory
    {
      get => ageCategory;
      set => ageCategory = value;
    }

    public string SaveDirectory
    {
      get => saveDirectory;
      set => saveDirectory = value;
    }

    /// <summary>
    /// The setter replaces the list reference, so the caller's list is then shared with these
    /// settings rather than copied.
    /// </summary>
    public List<WBAPredictorViewItem> PredictorViewItemList
    {
      get => predictorItemList;
      set => predictorItemList = value;
    }

    public bool ShowWBAExamples
    {
      get => showWBAExamples;
      set => showWBAExamples = value;
    }

    public bool SettingsJustChanged
    {
      get => settingsJustChanged;
      set => settingsJustChanged = value;
    }

    /// <summary>
    /// Finds the first item with both the given age and condition, sets its Show flag and assigns
    /// the same condition again. With no match, it appends a new item whose Print is false.
    /// Example: calling it twice with Age_0M_1M, Normal and false leaves one such item, with Show
    /// false.
    /// </summary>
    public void UdpatePredictorViewItem(AgeCategory age, WBCondition condition, bool show)
    {
      foreach (WBAPredictorViewItem item in predictorItemList)
      {
        if (item.Age == age && item.Condition == condition)
        {
          item.Show = show;
          item.Condition = condition;
          return;
        }
      }

      WBAPredictorViewItem newItem = new WBAPredictorViewItem();
      newItem.Age = age;
      newItem.Condition = condition;
      newItem.Show = show;
      predictorItemList.Add(newItem);
    }

    #endregion PROPERTIES
  }
}
