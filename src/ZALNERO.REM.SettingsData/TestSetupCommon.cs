/*
 * Holds the settings of one REM test of a given REMTestType and moves them to and from XML. The
 * constructor picks defaults by type, such as the print template IDs and the starting input level.
 * It also subscribes to the embedded PercentileAnalysisSettings, so that any change there sets
 * TemporaryMode. GetSettingsAsXml nests values under Settings/TypeSettings/<TestType>, and
 * LoadSettings is handed that type element and reads the same names back. The BCA, WBCT and
 * non-AUDIBLE blocks are gated alike on both sides. The setters defined here raise
 * OnPropertyChanged only when the new value differs from the stored one.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using REMCommon;
using ZALNERO.Common.HitRemCommon.PercentileAnalysis;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.REM.SettingsData {

    /// <summary>
    /// Each instance serves one test type fixed at construction; testType decides which optional
    /// XML blocks are loaded and saved and whether combined screen mode is offered.
    /// </summary>
    public class TestSetupCommon
        : TestSetup {
      private bool showInstructions;
      private bool hideTarget;
      private bool hideMPO;
      private bool showPredictedCurve;
      /// <summary>
      /// Starts empty and gets one default level in the constructor; LoadSettings replaces it with
      /// the list read from XML for every type but AUDIBLE.
      /// </summary>
      private List<int> inputLevel = new List<int>();
      private String soundFileName = "";

      /// <summary>
      /// Created with the instance so the constructor can subscribe to it; Clone gives each copy
      /// its own instance and subscribes again.
      /// </summary>
      private PercentileAnalysisSettings percentileAnalysisSettings = new PercentileAnalysisSettings();

      public TestSetupCommon(REMTestType type)
          : base(type) {
        // Any property change on the percentile settings sets TemporaryMode through
        // PercentileAnalysisSettingsPropertyChanged.
        percentileAnalysisSettings.PropertyChanged += PercentileAnalysisSettingsPropertyChanged;

        recordingMethod = generalSettings.DefaultSweepResolution;
        testType = type;
        // AUDIBLE starts with the single level 65, every other type with 70.
        if (type == REMTestType.AUDIBLE) {
          inputLevel.Add(65);
        }
        else {
          inputLevel.Add(70);
        }
        // Each type gets a fixed print template ID; INVIVO, TSP and CUSTOM set no binaural
        // template here, and any type not listed gets an empty ID.
        switch (type) {
          case REMTestType.BCA:
            printTemplateID = "bca4dba8-c92c-41b6-861d-0bd43c85fcbb";
            printTemplateIDBinaural = "f4e6918f-1886-4fbf-8f45-9f6ecf94ea76";
            break;
          case REMTestType.DRC:
            printTemplateID = "04eb84c9-b0b4-4afd-b82a-4e7b81adf563";
            printTemplateIDBinaural = "8a48b8ed-fe26-4ba4-832c-5de86df12c52";
            // DRC is the only type that starts in gain view.
            this.viewAsGain = true;
            break;
          case REMTestType.WBCT:
            printTemplateID = "184e295a-e3a0-4419-9abf-61a291223d54";
            printTemplateIDBinaural = "fac8d01e-84af-4ec4-896f-fc3fe7a7692c";
            break;
          case REMTestType.INVIVO:
            printTemplateID = "5149e784-06dd-45d1-8b79-684604dcd849";
            break;
          case REMTestType.CALIBRATION:
            printTemplateID = "4477cf55-2432-4594-9502-4f9e5e375346";
            printTemplateIDBinaural = "2c560ca4-8878-4ce9-9782-fe2d65e57c60";
            break;
          case REMTestType.TSP:
            printTemplateID = "871e5831-8936-46c4-9dc8-263fcebc287d";
            break;
          case REMTestType.CUSTOM:
            printTemplateID = "44bab4c0-abac-4e23-9548-02d16b1a59b6";
            break;
          default:
            printTemplateID = "";
            break;
        }

      }

      public bool ShowPredictedCurve {
        get {
          return showPredictedCurve;
        }
        set {
          if (value.Equals(showPredictedCurve)) {
            return;
          }
          showPredictedCurve = value;
          this.OnPropertyChanged("ShowPredictedCurve");
        }
      }

      public List<int> InputLevel {
        get {
          return inputLevel;
        }
        set {
          // Compares element by element in order: a new [65, 70] against a stored [65, 70] returns
          // without notifying, while [70, 65] or a list of another length replaces the list and
          // notifies. A null value throws on value.Count.
          Boolean foundDublicates = (inputLevel.Count == value.Count);
          if (foundDublicates) {
            for (int i = 0; i < inputLevel.Count; i++) {
              if (inputLevel[i] != value[i]) {
                foundDublicates = false;
              }
            }
          }
          if (foundDublicates) {
            return;
          }
          // The caller's list is stored by reference, so later edits to that list reach this setup
          // without a notification.
          inputLevel = value;
          this.OnPropertyChanged("InputLevel");
        }
      }

      public bool ShowInstructions {
        get {
          return showInstructions;
        }
        set {
          if (value.Equals(showInstructions)) {
            return;
          }
          showInstructions = value;
          this.OnPropertyChanged("ShowInstructions");
        }
      }

      public override RecordingMethod RecordingMethod {
        get {
          return recordingMethod;
        }
        set {
          if (value == recordingMethod) {
            return;
          }
          recordingMethod = value;
          this.OnPropertyChanged("RecordingMethod");
        }
      }

      public bool HideTarget {
        get {
          return hideTarget;
        }
        set {
          if (value.Equals(hideTarget)) {
            return;
          }
          hideTarget = value;
          this.OnPropertyChanged("HideTarget");
        }
      }

      public bool HideMPO {
        get {
          return hideMPO;
        }
        set {
          if (value.Equals(hideMPO)) {
            return;
          }
          hideMPO = value;
          this.OnPropertyChanged("HideMPO");
        }
      }

      public PercentileAnalysisSettings PercentileAnalysisSettings { get { return percentileAnalysisSettings; } }

      /// <summary>
      /// Combined screen mode is offered for every type but AUDIBLE, matching the
      /// CombinedScreenIndex blocks in LoadSettings and GetSettingsAsXml.
      /// </summary>
      public override bool AllowCombinedScreenMode {
        get {
          return testType != REMTestType.AUDIBLE;
        }
      }

      public override string SoundFileName {
        get {
          return soundFileName;
        }
        set {
          if (value == soundFileName) {
            return;
          }
          soundFileName = value;
          OnPropertyChanged("SoundFileName");
        }
      }

      /// <summary>
      /// parent is the &lt;TestType&gt; element that GetSettingsAsXml creates. Elements read
      /// directly through SelectSingleNode(...).InnerText are required, and a missing one throws.
      /// Elements checked against null first keep the current value when absent.
      /// </summary>
      public override void LoadSettings(XmlElement parent, bool isImport) {
        // Going three levels up from the type element (TypeSettings, then Settings, then their
        // container) finds the TestName that GetSettingsAsXml writes beside Settings.
        XmlNode nameNode = parent.SelectSingleNode(@"../../../ns:TestName", XmlHelper.NsManager);
        TestName = nameNode.InnerText;
        ColorLeft = Int32.Parse(XmlHelper.SelectSingleNode(parent,
            "ColorLeft").InnerText);
        ColorRight = Int32.Parse(XmlHelper.SelectSingleNode(parent,
            "ColorRight").InnerText);
        // The element name Continuos matches the name GetSettingsAsXml writes; changing it on one
        // side only breaks the round trip.
        Continuous = Boolean.Parse(XmlHelper.SelectSingleNode(parent,
            "Continuos").InnerText);
        // Values above 60000 are capped, so a stored 90000 loads as 60000; smaller values pass
        // unchanged.
        Preconditioning = Math.Min(Int32.Parse(XmlHelper.SelectSingleNode(parent,
            "Preconditioning").InnerText), 60000);
        StimulusType = (StimulusType)Enum.Parse(typeof(StimulusType),
            XmlHelper.SelectSingleNode(parent,
            "StimulusType").InnerText);
        // Optional: an absent element gives an empty file name.
        SoundFileName = XmlHelper.ReadValue<String>(parent, "StimulusSoundFileName", String.Empty);
        SweepDelay = Int32.Parse(XmlHelper.SelectSingleNode(parent,
            "SweepDelay").InnerText);

        if (testType == REMTestType.BCA) {
          ShowPredictedCurve = Boolean.Parse(XmlHelper.SelectSingleNode(parent,
              "ShowPredictedCurve").InnerText);
        }

        // CombinedScreenIndex is read only for types that allow combined screen mode, and it keeps
        // its current value when the element is absent.
        if (testType != REMTestType.AUDIBLE) {
          if (XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex") != null) {
            CombinedScreenIndex = Int32.Parse(XmlHelper.SelectSingleNode(parent,
                "CombinedScreenIndex").InnerText);
          }
        }


        if (testType == REMTestType.WBCT) {
          if (XmlHelper.SelectSingleNode(parent, "DisplayRange") != null) {
            PercentileAnalysisSettings.ShowPeaksAndValleys = Boolean.Parse(
                XmlHelper.SelectSingleNode(parent, "DisplayRange").InnerText);
          }
          // Absent WBCT flags read as false through the ReadValue default.
          HideTarget = Boolean.Parse(XmlHelper.ReadValue(parent, "HideTarget", "false"));
          HideMPO = Boolean.Parse(XmlHelper.ReadValue(parent, "HideMPO", "false"));
          ShowSpeechBanana = Boolean.Parse(XmlHelper.ReadValue(parent, "ShowSpeechBanana", "false"));

          if (XmlHelper.SelectSingleNode(parent, "FMMode") != null) {
            String fmModeString = XmlHelper.ReadValue(parent, "FMMode", fmMode.ToString());
            FMMode = (REMCommon.FMMode)Enum.Parse(typeof(REMCommon.FMMode), fmModeString);
          }
          // The list form PercentileAnalysis, with one integer child per percentile, takes
          // precedence. GetSettingsAsXml never writes that form; it writes
          // PercentileAnalysisSettings instead, which the else branch loads.
          if (XmlHelper.SelectSingleNode(parent, "PercentileAnalysis") != null) {
            if (XmlHelper.SelectSingleNode(parent, "PercentileAnalysisFromFullMeasurement") != null) {
              PercentileAnalysisSettings.AnalyseFullMeasurement = Boolean.Parse(
                  XmlHelper.ReadValue(parent, "PercentileAnalysisFromFullMeasurement", "false"));
            }
            XmlNodeList percentileNodes = XmlHelper.SelectNodes(parent, "PercentileAnalysis/*");
            List<int> percentiles = new List<int>();
            // Child element names are ignored; only their text is parsed, in document order.
            foreach (XmlElement percentileElement in percentileNodes) {
              percentiles.Add(Int32.Parse(percentileElement.InnerText));
            }
            PercentileAnalysisSettings.Percentiles = percentiles;
          }
          else
          {
            XmlElement percentileSettingsNode = XmlHelper.SelectSingleNode(parent, "PercentileAnalysisSettings");
            if (percentileSettingsNode != null)
            {
                PercentileAnalysisSettings.LoadFromXML(percentileSettingsNode);
            }
          }
        }

        // Skipped for AUDIBLE, so that type keeps the constructor default of 65 even though
        // GetSettingsAsXml writes its list. An InputLevel element with no children yields an empty
        // list.
        if (testType != REMTestType.AUDIBLE) {
          XmlNodeList inputLevelNodes = XmlHelper.SelectNodes(parent, "InputLevel/*");
          List<int> newInputLevel = new List<int>();
          foreach (XmlElement inputLevelElement in inputLevelNodes) {
            newInputLevel.Add(Int32.Parse(inputLevelElement.InnerText));
          }
          // Assigning through the property raises InputLevel only when the loaded list differs
          // from the current one.
          InputLevel = newInputLevel;
        }
        ShowInstructions = Boolean.Parse(XmlHelper.SelectSingleNode(parent,
            "ShowInstructions").InnerText);
        RecordingMethod = (RecordingMethod)Enum.Parse(typeof(RecordingMethod),
            XmlHelper.SelectSingleNode(parent,
            "RecordingMethod").InnerText);
        StartFreq = Int32.Parse(XmlHelper.SelectSingleNode(parent,
            "StartFrequency").InnerText);
        StopFreq = Int32.Parse(XmlHelper.SelectSingleNode(parent,
            "StopFrequency").InnerText);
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
        // A missing ViewAsGain marks the setup as OldProtocol. When present, the value is written
        // to the field directly, without going through a property setter.
        if (XmlHelper.SelectSingleNode(parent, "ViewAsGain") != null) {
          viewAsGain = Boolean.Parse(XmlHelper.SelectSingleNode(parent,
              "ViewAsGain").InnerText);
        }
        else {
          OldProtocol = true;
        }
        MeasurementTime = Int32.Parse(XmlHelper.SelectSingleNode(parent,
            "MeasurementTime").InnerText);
      }

      /// <summary>
      /// Appends TestName when includeNameTag is set, then Settings/TypeSettings/&lt;TestType&gt;
      /// under parent, and returns parent itself rather than the type element.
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
        // Booleans are written in lower case as true or false; Boolean.Parse in LoadSettings reads
        // them back regardless of case.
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

        XmlElement XYZ = XmlHelper.AddElement(childElement, "InputLevel");
        foreach (Int32 inputLevelInt in InputLevel) {
          XmlHelper.AddElement(XYZ, "Level",
              inputLevelInt.ToString());
        }
        XmlHelper.AddElement(childElement, "ShowInstructions",
            ShowInstructions.ToString().ToLower());
        XmlHelper.AddElement(childElement, "RecordingMethod",
            RecordingMethod.ToString());
        XmlHelper.AddElement(childElement, "StartFrequency",
            StartFreq.ToString());
        XmlHelper.AddElement(childElement, "StopFrequency",
            StopFreq.ToString());
        XmlHelper.AddElement(childElement, "MeasurementTime",
            MeasurementTime.ToString());
        // The per-type blocks mirror the conditions in LoadSettings, so each element written here
        // is read back for the same type.
        if (testType == REMTestType.BCA) {
          XmlHelper.AddElement(childElement, "ShowPredictedCurve",
            ShowPredictedCurve.ToString().ToLower());
        }

        if (testType != REMTestType.AUDIBLE) {
          XmlHelper.AddElement(childElement, "CombinedScreenIndex",
              CombinedScreenIndex.ToString());
        }

        if (testType == REMTestType.WBCT) {
          XmlHelper.AddElement(childElement, "HideTarget",
              hideTarget.ToString().ToLower());
          XmlHelper.AddElement(childElement, "HideMPO",
              hideMPO.ToString().ToLower());
          XmlHelper.AddElement(childElement, "ShowSpeechBanana",
              ShowSpeechBanana.ToString().ToLower());
          XmlHelper.AddElement(childElement, "FMMode",
              FMMode.ToString());

          // Percentiles are always written in the PercentileAnalysisSettings form, which
          // LoadSettings reads when no PercentileAnalysis list is present.
          XmlElement percentileTags = XmlHelper.AddElement(childElement, "PercentileAnalysisSettings");
          PercentileAnalysisSettings.GetAsXML(percentileTags);
        }

        return parent;
      }

      public override Object Clone() {
        // base.Clone supplies the copy. The percentile settings are then cloned and the copy's own
        // handler is subscribed, so edits to the copy's percentile settings set the copy's
        // TemporaryMode.
        TestSetupCommon cpy= (TestSetupCommon) base.Clone();
        cpy.percentileAnalysisSettings = (PercentileAnalysisSettings) PercentileAnalysisSettings.Clone();
        cpy.percentileAnalysisSettings.PropertyChanged += cpy.PercentileAnalysisSettingsPropertyChanged;
        return cpy;
      }

      /// <summary>
      /// Any percentile property change marks the setup as TemporaryMode; the sender and the
      /// property name are ignored.
      /// </summary>
      void PercentileAnalysisSettingsPropertyChanged(object sender, PropertyChangedEventArgs e) {
        TemporaryMode = true;
      }
    }

}
