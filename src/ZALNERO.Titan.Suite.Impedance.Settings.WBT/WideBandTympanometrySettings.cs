using System;
using System.IO;
using ZALNERO.Common.XmlTools;
using System.Xml;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.Settings.WBT
{
    /// <summary>
    /// Settings for the wide band tympanometry test
    /// </summary>
    public class WideBandTympanometrySettings : TestSettings
    {
        /// <summary>
        /// New settings start with a 200 to -400 sweep at standard pump speed, the 226 Hz norm box
        /// shown and the 1000 Hz box hidden, and a 3D view at fixed spin, flip and zoom.
        /// </summary>
        public WideBandTympanometrySettings()
            : base()
        {
            QualityIndicatorVisible = true;
            Testtype = TestType.WideBandTympanometry;
            ShowFirstTymp1 = true;
            ShowSecondTymp1 = true;
            ShowThirdTymp1 = true;
            FrequencyFirstTymp = WBTSingleTympFrequency.Hz020011;
            FrequencySecondTymp = WBTSingleTympFrequency.Hz0226;
            FrequencyThirdTymp = WBTSingleTympFrequency.Hz0678;
            NormativeDatasetForFirstTymp = "Data Set 1";
            WbtDefaultView = WBTDefaultView.Phase;
            PumpSpeed = PumpSpeed.Standard_400;
            StartPressure = 200;
            StopPressure = -400;
            ManualModeMinPressure = -600;
            ManualModeMaxPressure = 300;
            TympViewTerm = TympViewTerm.Real;
            Save3DTCurve = false;
            SaveDirectory = "c:\\WBT";
            // The nested settings objects are created here because loading and cloning use them in
            // place and expect them to exist.
            NormativeBoxSettings226Hz = new NormativeBoxSettings();
            NormativeBoxSettings1000Hz = new NormativeBoxSettings();
            WbtSubAbsorbanceSettings1 = new WbtSubAbsorbanceSettings();
            WbtSubAbsorbanceSettings2 = new WbtSubAbsorbanceSettings();
            WbtSubAbsorbanceSettings1.ShowAbsorbanceGraph = false;
            WbtSubAbsorbanceSettings1.ShowOverlayGraph = false;
            WbtSubAbsorbanceSettings2.ShowResultAtPeakPressure = false;
            WbtSubAbsorbanceSettings2.ShowAbsorbanceGraph = true;
            ShowScdAbsDifferenceGraph = false;
            ShowWithMultiColor = true;
            ViewingMode = ViewingMode.ThreeDimension;
            SpinAngle = 4.02;
            FlipAngle = 0.36;
            ZoomValue = 1;
            AgeCategory = AgeCategory.YoungAdult;
            Gradient = Gradient.Coarse;

            // Both norm boxes span -100 to 50 in pressure and 0.5 to 2 in volume; only their
            // visibility differs.
            NormativeBoxSettings226Hz.NormativeBoxMaxPressure = 50;
            NormativeBoxSettings226Hz.NormativeBoxMinPRessure = -100;
            NormativeBoxSettings226Hz.NormativeBoxMaxVolume = 2;
            NormativeBoxSettings226Hz.NormativeBoxMinVolume = 0.5;
            NormativeBoxSettings226Hz.NormativeBoxVisable = true;

            NormativeBoxSettings1000Hz.NormativeBoxMaxPressure = 50;
            NormativeBoxSettings1000Hz.NormativeBoxMinPRessure = -100;
            NormativeBoxSettings1000Hz.NormativeBoxMaxVolume = 2;
            NormativeBoxSettings1000Hz.NormativeBoxMinVolume = 0.5;
            NormativeBoxSettings1000Hz.NormativeBoxVisable = false;
        }

        /// <summary>
        /// The age category is returned as stored; it is set by the constructor or read from the
        /// DefaultAgeCategory element.
        /// </summary>
        public override AgeCategory GetAgeCategory()
        {
            return AgeCategory;
        }

        #region Members

        /// <summary>
        /// Gets or sets the start pressure.
        /// </summary>
        /// <value>The start pressure.</value>
        public int StartPressure { get; set; }

        /// <summary>
        /// Gets or sets the stop pressure.
        /// </summary>
        /// <value>The stop pressure.</value>
        public int StopPressure { get; set; }

        /// <summary>
        /// Gets or sets the pump speed.
        /// </summary>
        /// <value>The pump speed.</value>
        public PumpSpeed PumpSpeed { get; set; }

        /// <summary>
        /// Gets or sets the manual mode starting pressure.
        /// </summary>
        /// <value>The manual mode minimum pressure.</value>
        public int ManualModeMinPressure { get; set; }

        /// <summary>
        /// Gets or sets the manual mode stoping pressure.
        /// </summary>
        /// <value>The manual mode maximum pressure.</value>
        public int ManualModeMaxPressure { get; set; }

        public bool Save3DTCurve { get; set; }

        public string SaveDirectory { get; set; }

        /// <summary>
        /// Gets or sets the Tymp View Term.
        /// </summary>
        /// <value>The wbt tymp.</value>
        public TympViewTerm TympViewTerm { get; set; }

        /// <summary>
        /// Gets or sets Show WBT Tymp Area.
        /// </summary>
        /// <value>show norm area to the wbt tymp</value>
        public bool ShowNormativeWBTympArea { get; set; } = true;

        /// <summary>
        /// Gets or sets the NormativeBoxSettings226Hz.
        /// </summary>
        /// <value>Set the settings for 226Hz</value>
        public NormativeBoxSettings NormativeBoxSettings226Hz { get; set; }

        /// <summary>
        /// Gets or sets the NormativeBoxSettings1000Hz.
        /// </summary>
        /// <value>Set settings for 1000Hz</value>
        public NormativeBoxSettings NormativeBoxSettings1000Hz { get; set; }

        /// <summary>
        /// Gets or sets the Show Tymp 1.
        /// </summary>
        /// <value>show the first curve</value>
        public bool ShowFirstTymp1 { get; set; }

        /// <summary>
        /// Gets or sets the Show Tymp 2.
        /// </summary>
        /// <value>show the second curve</value>
        public bool ShowSecondTymp1 { get; set; }

        /// <summary>
        /// Gets or sets the Show Tymp 3.
        /// </summary>
        /// <value>show the third curve</value>
        public bool ShowThirdTymp1 { get; set; }

        /// <summary>
        /// Gets or sets the Show Phase.
        /// </summary>
        /// <value>show in phase or out of phase parts</value>
        public bool ShowPhase { get; set; }

        /// <summary>
        /// Gets or sets the ShowWithMultiColor
        /// </summary>
        /// <value>If its true then all curves shows in single window</value>
        public bool ShowWithMultiColor { get; set; }

        /// <summary>
        /// Gets or sets the FrequencyFirstTymp.
        /// </summary>
        /// <value>the frequency of first curve</value>
        public WBTSingleTympFrequency FrequencyFirstTymp { get; set; }

        /// <summary>
        /// Gets or sets the FrequencySecondTymp.
        /// </summary>
        /// <value>the frequency of second curve</value>
        public WBTSingleTympFrequency FrequencySecondTymp { get; set; }

        /// <summary>
        /// Gets or sets the FrequencyThirdTymp.
        /// </summary>
        /// <value>the frequency of third curve</value>
        public WBTSingleTympFrequency FrequencyThirdTymp { get; set; }

        /// <summary>
        /// Gets or sets the SelectedFreqFirstTymp.
        /// </summary>
        /// <value>the frequency of first curve</value>
        public int SelectedFreqFirstTymp { get; set; }

        /// <summary>
        /// Gets or sets the SelectedFreqSecondTymp.
        /// </summary>
        /// <value>the frequency of second curve</value>
        public int SelectedFreqSecondTymp { get; set; }

        /// <summary>
        /// Gets or sets the SelectedFreqThirdTymp.
        /// </summary>
        /// <value>the frequency of third curve</value>
        public int SelectedFreqThirdTymp { get; set; }

        /// <summary>
        /// Gets or sets the Tymp1ShowY.
        /// </summary>
        /// <value>to show or not the curves In Phase(Y)</value>
        public bool Tymp1ShowY { get; set; } = true;

        /// <summary>
        /// Gets or sets the Tymp1ShowG.
        /// </summary>
        /// <value>to show or not the curves Out of Phase(G)</value>
        public bool Tymp1ShowG { get; set; }

        /// <summary>
        /// Gets or sets the Tymp1ShowB.
        /// </summary>
        /// <value>to show or not the curves Resonance(B)</value>
        public bool Tymp1ShowB { get; set; }

        /// <summary>
        /// Gets or sets the Tymp1ShowP.
        /// </summary>
        /// <value>to show or not the curves Pressure(P)</value>
        public bool Tymp1ShowP { get; set; }

        /// <summary>
        /// Gets or sets the Tymp2ShowY.
        /// </summary>
        /// <value>to show or not the curves In Phase(Y)</value>
        public bool Tymp2ShowY { get; set; } = true;

        /// <summary>
        /// Gets or sets the Tymp2ShowG.
        /// </summary>
        /// <value>to show or not the curves Out of Phase(G)</value>
        public bool Tymp2ShowG { get; set; }

        /// <summary>
        /// Gets or sets the Tymp2ShowB.
        /// </summary>
        /// <value>to show or not the curves Resonance(B)</value>
        public bool Tymp2ShowB { get; set; }

        /// <summary>
        /// Gets or sets the Tymp2ShowP.
        /// </summary>
        /// <value>to show or not the curves Pressure(P)</value>
        public bool Tymp2ShowP { get; set; }

        /// <summary>
        /// Gets or sets the Tymp3ShowY.
        /// </summary>
        /// <value>to show or not the curves In Phase(Y)</value>
        public bool Tymp3ShowY { get; set; } = true;

        /// <summary>
        /// Gets or sets the Tymp3ShowG.
        /// </summary>
        /// <value>to show or not the curves Out of Phase(G)</value>
        public bool Tymp3ShowG { get; set; }

        /// <summary>
        /// Gets or sets the Tymp3ShowB.
        /// </summary>
        /// <value>to show or not the curves Resonance(B)</value>
        public bool Tymp3ShowB { get; set; }

        /// <summary>
        /// Gets or sets the Tymp3ShowP.
        /// </summary>
        /// <value>to show or not the curves Pressure(P)</value>
        public bool Tymp3ShowP { get; set; }

        /// <summary>
        /// Gets or sets the NormativeDatasetForFirstTymp.
        /// </summary>
        /// <value>Name of the selected norm dataset</value>
        public string NormativeDatasetForFirstTymp { get; set; }

        /// <summary>
        /// gets or sets the Default View.
        /// </summary>
        /// <value>name of the dafault view either 'Phase', 'Multi-Color', or '3D'</value>
        public WBTDefaultView WbtDefaultView { get; set; }

        /// <summary>
        /// gets or sets the Gradient.
        /// </summary>
        /// <value>name of the Gradient Coarse' 1/6, 'Narrow' 1/12 or 'Fine' 1/24</value>
        public Gradient Gradient { get; set; }

        /// <summary>
        /// gets or sets the WbtSubAbsorbanceSettings1.
        /// </summary>
        /// <value>SubAbsorbance Graph Settings 1</value>
        public WbtSubAbsorbanceSettings WbtSubAbsorbanceSettings1 { get; set; }

        /// <summary>
        /// gets or sets the WbtSubAbsorbanceSettings2
        /// </summary>
        /// <value>SubAbsorbance Graph Settings 2</value>
        public WbtSubAbsorbanceSettings WbtSubAbsorbanceSettings2 { get; set; }

        /// <summary>
        /// gets or sets the SCD Abs Difference Graph.
        /// </summary>
        /// <value>Determines whether the Scd Abs difference graph will be shown or not.</value>
        public bool ShowScdAbsDifferenceGraph { get; set; } = false;

        /// <summary>
        /// gets or sets the viewing mode dimension.
        /// </summary>
        /// <value>2D or 3D</value>
        public ViewingMode ViewingMode { get; set; }

        /// <summary>
        /// gets or sets the apin angle if viewing mode is 3d.
        /// </summary>
        public double SpinAngle { get; set; }

        /// <summary>
        /// gets or sets the flip angle if viewing mode is 3d.
        /// </summary>
        public double FlipAngle { get; set; }

        /// <summary>
        /// gets or sets the zoom value if viewing mode is 3d.
        /// </summary>
        public double ZoomValue { get; set; }

        /// <summary>
        /// gets or sets the age category.
        /// </summary>
        public AgeCategory AgeCategory { get; set; }

        /// <summary>
        /// gets or sets the Absorbance Frequency.
        /// </summary>
        public int AbsorbancelineFrequency { get; set; }

        /// <summary>
        /// gets or sets the PressureLineFrequency.
        /// </summary>
        public int PressurelineFrequency { get; set; } = 226;

        /// <summary>
        /// gets or sets the QualityIndicator visibility.
        /// </summary>
        public bool QualityIndicatorVisible { get; set; }

        #endregion

        #region XmlMethods

        /// <summary>
        /// Method for loading the settings from a xml-based file.
        /// </summary>
        /// <param name="rootElement">The xmlelement with the settings.</param>
        /// <exception cref="System.Exception">Invalid input</exception>
        public override void LoadFromXML(XmlElement rootElement)
        {
            if (rootElement == null)
                return;

            // The test type is taken from the element name found at
            // Settings/TypeSettings/WideBandTympanometry, so it is parsed before the root name is
            // checked; a file without that path fails here rather than at the check below.
            Testtype = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(rootElement, "Settings/TypeSettings/WideBandTympanometry").Name);
            // Only a "Test" root holding wide band tympanometry settings is accepted; anything
            // else throws "Invalid input" after Testtype has already been overwritten.
            if (rootElement.Name != "Test" || this.Testtype != TestType.WideBandTympanometry)
                throw new Exception("Invalid input");
            testName = XmlHelper.SelectSingleNode(rootElement, "TestName").InnerText;
            // The same path is selected again to hand the settings element itself to
            // LoadSettingsFromXML.
            XmlElement settingsElement = XmlHelper.SelectSingleNode(rootElement, "Settings/TypeSettings/WideBandTympanometry");

            // Settings are read first so that the per-curve values stored with the recorded data
            // below can override them.
            LoadSettingsFromXML(settingsElement);

            // A file carrying measured data keeps its own curve frequencies and Y/G/B/P
            // visibility, and these replace the values just loaded from the settings block; the
            // check uses TympFreq1 only, so TympFreq2 and TympFreq3 fall back to their defaults
            // when absent.
            if (XmlHelper.SelectSingleNode(rootElement, "Data/RecordedData/Measured/TympFreq1") != null)
            {
                this.FrequencyFirstTymp = XmlHelper.ReadValue<WBTSingleTympFrequency>(rootElement, "Data/RecordedData/Measured/TympFreq1", WBTSingleTympFrequency.Hz020011);
                this.FrequencySecondTymp = XmlHelper.ReadValue<WBTSingleTympFrequency>(rootElement, "Data/RecordedData/Measured/TympFreq2", WBTSingleTympFrequency.Hz0226);
                // The fallback for the third curve is Hz0500, while a new object starts with
                // Hz0678.
                this.FrequencyThirdTymp = XmlHelper.ReadValue<WBTSingleTympFrequency>(rootElement, "Data/RecordedData/Measured/TympFreq3", WBTSingleTympFrequency.Hz0500);
                this.Tymp1ShowY = XmlHelper.ReadValue<bool>(rootElement, "Data/RecordedData/Measured/Tymp1ShowY", true);
                this.Tymp1ShowG = XmlHelper.ReadValue<bool>(rootElement, "Data/RecordedData/Measured/Tymp1ShowG", false);
                this.Tymp1ShowB = XmlHelper.ReadValue<bool>(rootElement, "Data/RecordedData/Measured/Tymp1ShowB", false);
                this.Tymp1ShowP = XmlHelper.ReadValue<bool>(rootElement, "Data/RecordedData/Measured/Tymp1ShowP", false);
                this.Tymp2ShowY = XmlHelper.ReadValue<bool>(rootElement, "Data/RecordedData/Measured/Tymp2ShowY", true);
                this.Tymp2ShowG = XmlHelper.ReadValue<bool>(rootElement, "Data/RecordedData/Measured/Tymp2ShowG", false);
                this.Tymp2ShowB = XmlHelper.ReadValue<bool>(rootElement, "Data/RecordedData/Measured/Tymp2ShowB", false);
                this.Tymp2ShowP = XmlHelper.ReadValue<bool>(rootElement, "Data/RecordedData/Measured/Tymp2ShowP", false);
                this.Tymp3ShowY = XmlHelper.ReadValue<bool>(rootElement, "Data/RecordedData/Measured/Tymp3ShowY", true);
                this.Tymp3ShowG = XmlHelper.ReadValue<bool>(rootElement, "Data/RecordedData/Measured/Tymp3ShowG", false);
                this.Tymp3ShowB = XmlHelper.ReadValue<bool>(rootElement, "Data/RecordedData/Measured/Tymp3ShowB", false);
                this.Tymp3ShowP = XmlHelper.ReadValue<bool>(rootElement, "Data/RecordedData/Measured/Tymp3ShowP", false);
            }
        }

        /// <summary>
        /// Reads every setting from the test type element; a missing element takes the default
        /// given in its ReadValue call.
        /// </summary>
        public override void LoadSettingsFromXML(XmlElement testTypeElement)
        {
            // Every ReadValue default here applies when the element is missing, and several differ
            // from the constructor values, so loading an empty settings element does not reproduce
            // a new object. For example StartPressure becomes -200 and StopPressure 200 here,
            // against 200 and -400 in the constructor; PumpSpeed becomes Fast_600 against
            // Standard_400.
            QualityIndicatorVisible = XmlHelper.ReadValue<bool>(testTypeElement, "QualityIndicatorVisible", false);
            SelectedFreqFirstTymp = XmlHelper.ReadValue<int>(testTypeElement, "SelectFreqFirstTymp", 200);
            SelectedFreqSecondTymp = XmlHelper.ReadValue<int>(testTypeElement, "SelectFreqSecondTymp", 200);
            SelectedFreqThirdTymp = XmlHelper.ReadValue<int>(testTypeElement, "SelectFreqThirdTymp", 200);
            PumpSpeed = XmlHelper.ReadValue<PumpSpeed>(testTypeElement, "PumpSpeed", PumpSpeed.Fast_600);
            StartPressure = XmlHelper.ReadValue<int>(testTypeElement, "StartPressure", -200);
            StopPressure = XmlHelper.ReadValue<int>(testTypeElement, "StopPressure", 200);
            ManualModeMinPressure = XmlHelper.ReadValue<int>(testTypeElement, "ManualModeMinPressure", -200);
            ManualModeMaxPressure = XmlHelper.ReadValue<int>(testTypeElement, "ManualModeMaxPressure", 300);
            TympViewTerm = XmlHelper.ReadValue<TympViewTerm>(testTypeElement, "TympViewTerm", TympViewTerm.Real);
            // The element name "SaveAbsorbanceCurve" holds Save3DTCurve; the save method writes
            // the same name, so both must change together.
            Save3DTCurve = XmlHelper.ReadValue<bool>(testTypeElement, "SaveAbsorbanceCurve", false);
            SaveDirectory = XmlHelper.ReadValue<string>(testTypeElement, "SaveDirectory", "c:\\WBT");
            WbtDefaultView = XmlHelper.ReadValue<WBTDefaultView>(testTypeElement, "WBTDefaultView", WBTDefaultView.Phase);
            AgeCategory = XmlHelper.ReadValue<AgeCategory>(testTypeElement, "DefaultAgeCategory", AgeCategory.YoungAdult);
            Gradient = XmlHelper.ReadValue<Gradient>(testTypeElement, "Gradient", Gradient.Coarse);
            // A missing element gives false here, while the constructor sets true.
            ShowWithMultiColor = XmlHelper.ReadValue<bool>(testTypeElement, "ShowWithMultiColor", false);
            ShowFirstTymp1 = XmlHelper.ReadValue<bool>(testTypeElement, "ShowFirstTymp", true);
            ShowSecondTymp1 = XmlHelper.ReadValue<bool>(testTypeElement, "ShowSecondTymp", true);
            ShowThirdTymp1 = XmlHelper.ReadValue<bool>(testTypeElement, "ShowThirdTymp", true);
            this.FrequencyFirstTymp = XmlHelper.ReadValue<WBTSingleTympFrequency>(testTypeElement, "FrequencyFirstTymp", WBTSingleTympFrequency.Hz020011);
            this.FrequencySecondTymp = XmlHelper.ReadValue<WBTSingleTympFrequency>(testTypeElement, "FrequencySecondTymp", WBTSingleTympFrequency.Hz0226);
            this.FrequencyThirdTymp = XmlHelper.ReadValue<WBTSingleTympFrequency>(testTypeElement, "FrequencyThirdTymp", WBTSingleTympFrequency.Hz0500);
            this.Tymp1ShowY = XmlHelper.ReadValue<bool>(testTypeElement, "Tymp1ShowY", true);
            this.Tymp1ShowG = XmlHelper.ReadValue<bool>(testTypeElement, "Tymp1ShowG", false);
            this.Tymp1ShowB = XmlHelper.ReadValue<bool>(testTypeElement, "Tymp1ShowB", false);
            this.Tymp1ShowP = XmlHelper.ReadValue<bool>(testTypeElement, "Tymp1ShowP", false);
            this.Tymp2ShowY = XmlHelper.ReadValue<bool>(testTypeElement, "Tymp2ShowY", true);
            this.Tymp2ShowG = XmlHelper.ReadValue<bool>(testTypeElement, "Tymp2ShowG", false);
            this.Tymp2ShowB = XmlHelper.ReadValue<bool>(testTypeElement, "Tymp2ShowB", false);
            this.Tymp2ShowP = XmlHelper.ReadValue<bool>(testTypeElement, "Tymp2ShowP", false);
            this.Tymp3ShowY = XmlHelper.ReadValue<bool>(testTypeElement, "Tymp3ShowY", true);
            this.Tymp3ShowG = XmlHelper.ReadValue<bool>(testTypeElement, "Tymp3ShowG", false);
            this.Tymp3ShowB = XmlHelper.ReadValue<bool>(testTypeElement, "Tymp3ShowB", false);
            this.Tymp3ShowP = XmlHelper.ReadValue<bool>(testTypeElement, "Tymp3ShowP", false);
            // This reads InnerText directly; when the element is missing the current value is kept.
            NormativeDatasetForFirstTymp = XmlHelper.SelectSingleNode(testTypeElement, "NormativeDatasetForFirstTymp")?.InnerText ?? NormativeDatasetForFirstTymp;
            ShowNormativeWBTympArea = XmlHelper.ReadValue<bool>(testTypeElement, "ShowNormativeWBTympArea", true);
            PressurelineFrequency = XmlHelper.ReadValue<int>(testTypeElement, "PressurelineFrequency", 226);
            AbsorbancelineFrequency = XmlHelper.ReadValue<int>(testTypeElement, "AbsorbancelineFrequency", 0);
            // Box settings are matched by position: the first NormativeBoxSettings element is the
            // 226 Hz box and the second the 1000 Hz box. Extra elements are ignored, and a missing
            // one leaves the existing object with its current values.
            XmlNodeList normativeBoxNodes = XmlHelper.SelectNodes(XmlHelper.SelectSingleNode(testTypeElement, "NormativeBoxes"), "NormativeBoxSettings");
            // Each sub-object is loaded in place, so it must already exist, as the constructor
            // ensures.
            if (0 < normativeBoxNodes.Count)
                NormativeBoxSettings226Hz.LoadFromXML((XmlElement)normativeBoxNodes[0]);
            if (1 < normativeBoxNodes.Count)
                NormativeBoxSettings1000Hz.LoadFromXML((XmlElement)normativeBoxNodes[1]);

            XmlElement wbtSubAbsSettings = XmlHelper.SelectSingleNode(testTypeElement, "SubAbsorbanceSettings");

            // The two absorbance graph settings are matched by position in the same way as the
            // normative boxes.
            XmlNodeList wbtSubAbsList = XmlHelper.SelectNodes(wbtSubAbsSettings, "WbtSubAbsorbanceSettings");
            if (0 < wbtSubAbsList.Count)
                WbtSubAbsorbanceSettings1.LoadFromXML((XmlElement)wbtSubAbsList[0]);
            if (1 < wbtSubAbsList.Count)
                WbtSubAbsorbanceSettings2.LoadFromXML((XmlElement)wbtSubAbsList[1]);

            // ScdAbsorbanceDifferenceSettings sits inside SubAbsorbanceSettings, not directly
            // under the settings element; when it is absent the current ShowScdAbsDifferenceGraph
            // value is kept.
            var scdAbsDiffSettings = XmlHelper.SelectSingleNode(wbtSubAbsSettings, "ScdAbsorbanceDifferenceSettings");
            if (scdAbsDiffSettings != null)
            {
                ShowScdAbsDifferenceGraph = XmlHelper.ReadValue<bool>(scdAbsDiffSettings, "ShowScdAbsorbanceDifferenceGraph", false);
            }

            ViewingMode = XmlHelper.ReadValue<ViewingMode>(testTypeElement, "ViewingMode", ViewingMode.ThreeDimension);
            SpinAngle = XmlHelper.ReadValue<double>(testTypeElement, "SpinAngle", 4.02);
            FlipAngle = XmlHelper.ReadValue<double>(testTypeElement, "FlipAngle", 0.36);
            ZoomValue = XmlHelper.ReadValue<double>(testTypeElement, "ZoomValue", 1);
            // The test view is read from its own child element and owned by the base class.
            testView.LoadFromXML(XmlHelper.SelectSingleNode(testTypeElement, "TestView"));
        }

        /// <summary>
        /// Method for saving the settings to a xml-based file.
        /// </summary>
        /// <param name="parent">The xmlelement where the settings should be saved to.</param>
        public override void SaveToXML(XmlElement parent)
        {
            // Writes a new "Test" element under the parent each time it is called; it does not
            // replace an existing one.
            XmlElement testElement = XmlHelper.AddElement(parent, "Test");
            XmlHelper.AddElement(testElement, "TestName", testName);
            // The type element is named from Testtype, which LoadFromXML later parses back as the
            // enum value, so the enum name and the element name must stay in step.
            XmlElement testTypeElement = XmlHelper.AddElement(XmlHelper.AddElement(XmlHelper.AddElement(testElement, "Settings"), "TypeSettings"), Testtype.ToString());
            SaveSettingsToXML(testTypeElement);
        }

        /// <summary>
        /// Writes every setting under the given element in the layout LoadSettingsFromXML reads.
        /// </summary>
        public override void SaveSettingsToXML(XmlElement parent)
        {
            // Element names written here must match the names read in LoadSettingsFromXML; several
            // differ from the property names, such as SelectFreqFirstTymp, SaveAbsorbanceCurve,
            // DefaultAgeCategory and ShowFirstTymp.
            XmlHelper.WriteValue(parent, "QualityIndicatorVisible", QualityIndicatorVisible);
            XmlHelper.WriteValue(parent, "SelectFreqFirstTymp", SelectedFreqFirstTymp);
            XmlHelper.WriteValue(parent, "SelectFreqSecondTymp", SelectedFreqSecondTymp);
            XmlHelper.WriteValue(parent, "SelectFreqThirdTymp", SelectedFreqThirdTymp);
            XmlHelper.WriteValue(parent, "PumpSpeed", PumpSpeed);
            XmlHelper.WriteValue(parent, "StartPressure", StartPressure);
            XmlHelper.WriteValue(parent, "StopPressure", StopPressure);
            XmlHelper.WriteValue(parent, "ManualModeMinPressure", ManualModeMinPressure);
            XmlHelper.WriteValue(parent, "ManualModeMaxPressure", ManualModeMaxPressure);
            XmlHelper.WriteValue(parent, "TympViewTerm", TympViewTerm);
            XmlHelper.WriteValue(parent, "SaveAbsorbanceCurve", Save3DTCurve);
            XmlHelper.WriteValue(parent, "SaveDirectory", SaveDirectory);
            XmlHelper.WriteValue(parent, "WBTDefaultView", WbtDefaultView);
            XmlHelper.WriteValue(parent, "DefaultAgeCategory", AgeCategory);
            XmlHelper.WriteValue(parent, "Gradient", Gradient);
            XmlHelper.WriteValue(parent, "ShowWithMultiColor", ShowWithMultiColor);

            XmlHelper.WriteValue(parent, "ShowFirstTymp", ShowFirstTymp1);
            XmlHelper.WriteValue(parent, "ShowSecondTymp", ShowSecondTymp1);
            XmlHelper.WriteValue(parent, "ShowThirdTymp", ShowThirdTymp1);
            XmlHelper.WriteValue(parent, "FrequencyFirstTymp", this.FrequencyFirstTymp);
            XmlHelper.WriteValue(parent, "FrequencySecondTymp", this.FrequencySecondTymp);
            XmlHelper.WriteValue(parent, "FrequencyThirdTymp", this.FrequencyThirdTymp);

            XmlHelper.WriteValue(parent, "Tymp1ShowY", this.Tymp1ShowY);
            XmlHelper.WriteValue(parent, "Tymp1ShowG", this.Tymp1ShowG);
            XmlHelper.WriteValue(parent, "Tymp1ShowB", this.Tymp1ShowB);
            XmlHelper.WriteValue(parent, "Tymp1ShowP", this.Tymp1ShowP);
            XmlHelper.WriteValue(parent, "Tymp2ShowY", this.Tymp2ShowY);
            XmlHelper.WriteValue(parent, "Tymp2ShowG", this.Tymp2ShowG);
            XmlHelper.WriteValue(parent, "Tymp2ShowB", this.Tymp2ShowB);
            XmlHelper.WriteValue(parent, "Tymp2ShowP", this.Tymp2ShowP);
            XmlHelper.WriteValue(parent, "Tymp3ShowY", this.Tymp3ShowY);
            XmlHelper.WriteValue(parent, "Tymp3ShowG", this.Tymp3ShowG);
            XmlHelper.WriteValue(parent, "Tymp3ShowB", this.Tymp3ShowB);
            XmlHelper.WriteValue(parent, "Tymp3ShowP", this.Tymp3ShowP);

            XmlHelper.WriteValue(parent, "NormativeDatasetForFirstTymp", NormativeDatasetForFirstTymp);
            XmlHelper.WriteValue(parent, "ShowNormativeWBTympArea", ShowNormativeWBTympArea);
            XmlHelper.WriteValue(parent, "PressurelineFrequency", PressurelineFrequency);
            XmlHelper.WriteValue(parent, "AbsorbancelineFrequency", AbsorbancelineFrequency);

            // The 226 Hz box is written before the 1000 Hz box because loading matches them by
            // order, not by name.
            XmlElement wbtNormativeBoxesSettings = XmlHelper.AddElement(parent, "NormativeBoxes");
            XmlElement normativeBoxSettingsElement226Hz = XmlHelper.AddElement(wbtNormativeBoxesSettings, "NormativeBoxSettings");
            NormativeBoxSettings226Hz.SaveToXML(normativeBoxSettingsElement226Hz);
            XmlElement normativeBoxSettingsElement1000Hz = XmlHelper.AddElement(wbtNormativeBoxesSettings, "NormativeBoxSettings");
            NormativeBoxSettings1000Hz.SaveToXML(normativeBoxSettingsElement1000Hz);

            // Absorbance graph 1 is written before graph 2 for the same positional reason, and the
            // SCD difference setting goes inside this element, where loading looks for it.
            XmlElement wbtSubAbsSettingsParentElement = XmlHelper.AddElement(parent, "SubAbsorbanceSettings");

            XmlElement wbtSubAbsSettingsElement1 = XmlHelper.AddElement(wbtSubAbsSettingsParentElement, "WbtSubAbsorbanceSettings");
            WbtSubAbsorbanceSettings1.SaveToXML(wbtSubAbsSettingsElement1);
            XmlElement wbtSubAbsSettingsElement2 = XmlHelper.AddElement(wbtSubAbsSettingsParentElement, "WbtSubAbsorbanceSettings");
            WbtSubAbsorbanceSettings2.SaveToXML(wbtSubAbsSettingsElement2);

            var scdAbsDiffSettings = XmlHelper.AddElement(wbtSubAbsSettingsParentElement, "ScdAbsorbanceDifferenceSettings");
            XmlHelper.WriteValue(scdAbsDiffSettings, "ShowScdAbsorbanceDifferenceGraph", ShowScdAbsDifferenceGraph);

            XmlHelper.WriteValue(parent, "ViewingMode", ViewingMode);
            XmlHelper.WriteValue(parent, "SpinAngle", SpinAngle);
            XmlHelper.WriteValue(parent, "FlipAngle", FlipAngle);
            XmlHelper.WriteValue(parent, "ZoomValue", ZoomValue);

            // The test view is written last, as a child of the settings element, matching where
            // LoadSettingsFromXML reads it.
            testView.SaveToXML(parent);
        }

        #endregion

        #region ClonesAndEquals

        /// <summary>
        /// Create a deep copy of ourselves
        /// </summary>
        /// <returns>The clone of the object</returns>
        public override TestSettings Clone()
        {
            // The new object starts from constructor defaults, so any property not copied below
            // keeps its default rather than this object's value.
            WideBandTympanometrySettings ts = new WideBandTympanometrySettings();
            // The base class copies its own state into the new object first.
            base.Clone(ts);
            ts.QualityIndicatorVisible = QualityIndicatorVisible;
            ts.SelectedFreqFirstTymp = this.SelectedFreqFirstTymp;
            ts.SelectedFreqSecondTymp = this.SelectedFreqSecondTymp;
            ts.SelectedFreqThirdTymp = this.SelectedFreqThirdTymp;
            ts.WbtDefaultView = this.WbtDefaultView;
            ts.FrequencyFirstTymp = this.FrequencyFirstTymp;
            ts.FrequencySecondTymp = this.FrequencySecondTymp;
            ts.FrequencyThirdTymp = this.FrequencyThirdTymp;
            ts.ShowWithMultiColor = this.ShowWithMultiColor;
            ts.AgeCategory = this.AgeCategory;
            ts.Gradient = this.Gradient;
            ts.ShowFirstTymp1 = this.ShowFirstTymp1;
            ts.ShowSecondTymp1 = this.ShowSecondTymp1;
            ts.ShowThirdTymp1 = this.ShowThirdTymp1;
            ts.Tymp1ShowY = this.Tymp1ShowY;
            ts.Tymp1ShowG = this.Tymp1ShowG;
            ts.Tymp1ShowB = this.Tymp1ShowB;
            ts.Tymp1ShowP = this.Tymp1ShowP;
            ts.Tymp2ShowY = this.Tymp2ShowY;
            ts.Tymp2ShowG = this.Tymp2ShowG;
            ts.Tymp2ShowB = this.Tymp2ShowB;
            ts.Tymp2ShowP = this.Tymp2ShowP;
            ts.Tymp3ShowY = this.Tymp3ShowY;
            ts.Tymp3ShowG = this.Tymp3ShowG;
            ts.Tymp3ShowB = this.Tymp3ShowB;
            ts.Tymp3ShowP = this.Tymp3ShowP;
            ts.Save3DTCurve = Save3DTCurve;
            ts.SaveDirectory = SaveDirectory;
            ts.NormativeDatasetForFirstTymp = NormativeDatasetForFirstTymp;
            ts.ShowNormativeWBTympArea = ShowNormativeWBTympArea;
            ts.PressurelineFrequency = PressurelineFrequency;
            ts.AbsorbancelineFrequency = AbsorbancelineFrequency;
            ts.StartPressure = StartPressure;
            ts.StopPressure = StopPressure;
            ts.PumpSpeed = PumpSpeed;
            ts.ManualModeMinPressure = ManualModeMinPressure;
            ts.ManualModeMaxPressure = ManualModeMaxPressure;
            ts.TympViewTerm = TympViewTerm;
            // Nested settings are cloned rather than shared, so editing a box or graph setting on
            // the copy leaves this object untouched.
            ts.NormativeBoxSettings226Hz = NormativeBoxSettings226Hz.Clone();
            ts.NormativeBoxSettings1000Hz = NormativeBoxSettings1000Hz.Clone();
            ts.WbtSubAbsorbanceSettings1 = (WbtSubAbsorbanceSettings)WbtSubAbsorbanceSettings1.Clone();
            ts.WbtSubAbsorbanceSettings2 = (WbtSubAbsorbanceSettings)WbtSubAbsorbanceSettings2.Clone();
            ts.ShowScdAbsDifferenceGraph = ShowScdAbsDifferenceGraph;
            ts.ViewingMode = ViewingMode;
            ts.SpinAngle = SpinAngle;
            ts.FlipAngle = FlipAngle;
            ts.ZoomValue = ZoomValue;
            return (TestSettings)ts;
        }

        /// <summary>
        /// Test if the internal data is identical as we are.
        /// </summary>
        /// <param name="other">The one we should check against.</param>
        /// <returns>If we are identical or not</returns>
        public override bool Equals(TestSettings other)
        {
            // A null argument is never equal.
            if (other == null)
                return false;

            // Only objects of exactly the same runtime type can be equal; a derived type never
            // equals this one.
            if (other.GetType() != this.GetType())
                return false;
            else
            {
                WideBandTympanometrySettings otherItem = (WideBandTympanometrySettings)other;
                if (QualityIndicatorVisible != otherItem.QualityIndicatorVisible)
                    return false;
                if (this.SelectedFreqFirstTymp != otherItem.SelectedFreqFirstTymp)
                    return false;
                if (this.SelectedFreqSecondTymp != otherItem.SelectedFreqSecondTymp)
                    return false;
                if (this.SelectedFreqThirdTymp != otherItem.SelectedFreqThirdTymp)
                    return false;
                if (this.testName != otherItem.testName)
                    return false;
                if (this.Testtype != otherItem.Testtype)
                    return false;
                if (this.autoRun != otherItem.autoRun)
                    return false;
                if (this.WbtDefaultView != otherItem.WbtDefaultView)
                    return false;
                if (this.FrequencyFirstTymp != otherItem.FrequencyFirstTymp)
                    return false;
                if (this.FrequencySecondTymp != otherItem.FrequencySecondTymp)
                    return false;
                if (this.FrequencyThirdTymp != otherItem.FrequencyThirdTymp)
                    return false;
                if (this.ShowWithMultiColor != otherItem.ShowWithMultiColor)
                    return false;
                if (AgeCategory != otherItem.AgeCategory)
                    return false;
                if (this.ShowFirstTymp1 != otherItem.ShowFirstTymp1)
                    return false;
                if (this.ShowSecondTymp1 != otherItem.ShowSecondTymp1)
                    return false;
                if (this.ShowThirdTymp1 != otherItem.ShowThirdTymp1)
                    return false;
                if (this.Tymp1ShowY != otherItem.Tymp1ShowY)
                    return false;
                if (this.Tymp1ShowG != otherItem.Tymp1ShowG)
                    return false;
                if (this.Tymp1ShowB != otherItem.Tymp1ShowB)
                    return false;
                if (this.Tymp1ShowP != otherItem.Tymp1ShowP)
                    return false;
                if (this.Tymp2ShowY != otherItem.Tymp2ShowY)
                    return false;
                if (this.Tymp2ShowG != otherItem.Tymp2ShowG)
                    return false;
                if (this.Tymp2ShowB != otherItem.Tymp2ShowB)
                    return false;
                if (this.Tymp2ShowP != otherItem.Tymp2ShowP)
                    return false;
                if (this.Tymp3ShowY != otherItem.Tymp3ShowY)
                    return false;
                if (this.Tymp3ShowG != otherItem.Tymp3ShowG)
                    return false;
                if (this.Tymp3ShowB != otherItem.Tymp3ShowB)
                    return false;
                if (this.Tymp3ShowP != otherItem.Tymp3ShowP)
                    return false;
                if (Save3DTCurve != otherItem.Save3DTCurve)
                    return false;
                // Directories are compared by full path and without case, so "c:\WBT" and
                // "C:\wbt\" match. Null, empty and unresolvable paths all become an empty string
                // and therefore count as equal to each other.
                if (!GetDirectoryFullPath(SaveDirectory).Equals(GetDirectoryFullPath(otherItem.SaveDirectory), StringComparison.InvariantCultureIgnoreCase))
                    return false;

                if (this.testName != otherItem.testName)
                    return false;
                if (this.Testtype != otherItem.Testtype)
                    return false;
                if (this.autoRun != otherItem.autoRun)
                    return false;
                if (this.NormativeDatasetForFirstTymp != otherItem.NormativeDatasetForFirstTymp)
                    return false;
                if (this.ShowNormativeWBTympArea != otherItem.ShowNormativeWBTympArea)
                    return false;
                if (this.StartPressure != otherItem.StartPressure)
                    return false;
                if (this.StopPressure != otherItem.StopPressure)
                    return false;
                if (this.PumpSpeed != otherItem.PumpSpeed)
                    return false;
                if (this.ManualModeMinPressure != otherItem.ManualModeMinPressure)
                    return false;
                if (this.ManualModeMaxPressure != otherItem.ManualModeMaxPressure)
                    return false;
                if (this.TympViewTerm != otherItem.TympViewTerm)
                    return false;
                // Nested settings are compared by their own Equals, so they must not be null here.
                if (!NormativeBoxSettings226Hz.Equals(otherItem.NormativeBoxSettings226Hz))
                    return false;
                if (!NormativeBoxSettings1000Hz.Equals(otherItem.NormativeBoxSettings1000Hz))
                    return false;
                if (!WbtSubAbsorbanceSettings1.Equals(otherItem.WbtSubAbsorbanceSettings1))
                    return false;
                if (!WbtSubAbsorbanceSettings2.Equals(otherItem.WbtSubAbsorbanceSettings2))
                    return false;
                if (ShowScdAbsDifferenceGraph != otherItem.ShowScdAbsDifferenceGraph)
                    return false;
                if (Gradient != otherItem.Gradient)
                    return false;
                // The view, angles, zoom and line frequencies are not compared: the 3D graph
                // writes them into the current settings as the user turns the view.
                return true;
            }
        }

        /// <summary>
        /// Resolves a directory path for comparison. Null or empty input gives an empty string, and
        /// any exception from Path.GetFullPath, such as for illegal characters, is swallowed and
        /// also gives an empty string. Relative paths resolve against the current working
        /// directory.
        /// </summary>
        private string GetDirectoryFullPath(string directoryPath)
        {
            string fullPath = "";

            if (!string.IsNullOrEmpty(directoryPath))
            {
                try
                {
                    fullPath = Path.GetFullPath(directoryPath);
                }
                catch
                {
                    fullPath = "";
                }
            }
            return fullPath;
        }
        #endregion
    }
}
