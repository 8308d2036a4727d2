/*
 * Shows the wideband tympanometry test settings as a tabbed WinForms page, with general, 3D,
 * tympanogram and absorbance tabs, inside a settings dialog. The constructor adjusts the passed-in
 * WideBandTympanometrySettings to the installed licenses. It then loads the settings into the
 * controls through SetupUserInterface and InitializeAgeSelector, and only after that sets
 * doneInitializing, so loading is not reported as a user edit. From then on, control events go
 * through PropertyChanged, which raises TestPropertyChangedEvent and sets the flag that
 * ControlChanged returns. Save copies every control back into the same settings object. The
 * default age category is kept in step across the sibling setup controls listed by the parent
 * SettingsDialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DisplayWizard;
using DisplayWizard.PluginContract;
using ZALNERO.Common.Components;
using ZALNERO.Common.UI;
using ZALNERO.Common.UI.Interfaces;
using ZALNERO.Common.UI.Misc;
using ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.Titan.Suite.Impedance.Controls;
using ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.AbsorbanceUI;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.SettingsDlg;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.TympanometryUI;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.TympSettings;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.WBT;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData.UIControl;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic.Graphs;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
using Resources = ImpCommon.Properties.Resources;
using Label = ZALNERO.Common.UI.Label;
using TextBox = ZALNERO.Common.UI.TextBox;
using GroupBox = ZALNERO.Common.UI.GroupBox;
using RadioButton = ZALNERO.Common.UI.RadioButton;
using TabControl = ZALNERO.Common.UI.TabControl;
using TabPage = ZALNERO.Common.UI.TabPage;
using CheckBox = ZALNERO.Common.UI.CheckBox;
using ComboBox = ZALNERO.Common.UI.ComboBox;
using Button = ZALNERO.Common.UI.Button;
using TableLayoutPanel = System.Windows.Forms.TableLayoutPanel;
using SetupScrollBar = ZALNERO.Common.UI.SetupScrollBar;
using UserControl = System.Windows.Forms.UserControl;
namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI.WBT;

/// <summary>
/// Setup page for wideband tympanometry settings. It loads a WideBandTympanometrySettings into the
/// controls, limits the choices by license, and writes the controls back in Save.
/// </summary>
public sealed class WideBandTympanometrySetupControl2 : IaUserControl, SetupFormInterface
{
	/// <summary>
	/// The one settings object this page works on. SetupUserInterface and InitializeAgeSelector
	/// read from it, and Save writes into it.
	/// </summary>
	private readonly WideBandTympanometrySettings wbtSettings;

	/// <summary>
	/// Readonly, so only the constructor can set it. Once true it stays true for the life of the
	/// control, and PropertyChanged acts only while it is true.
	/// </summary>
	private readonly bool doneInitializing;

	/// <summary>
	/// Set by any user change after loading and reported through ControlChanged.
	/// </summary>
	private bool settingsChanged;

	/// <summary>
	/// Pressure step in daPa. The pressure scroll bars also move in steps of 25.
	/// </summary>
	private const int SCROLLROUND = 25;

	/// <summary>
	/// Owning dialog. Only its ControlList is used here, to reach sibling controls when the default
	/// age changes.
	/// </summary>
	private readonly SettingsDialog parentControl;

	/// <summary>
	/// Stops comboBoxDefaultAgeCategory_SelectedIndexChanged from broadcasting again while
	/// SetDefaultAge is setting the combo box.
	/// </summary>
	private bool externalChanging;

	/// <summary>
	/// Disposed in Dispose when not null.
	/// </summary>
	private IContainer components;

	private TableLayoutPanel tableLayoutPanel1;

	private Label nameOfSelectedTestLabel;

	private TextBox nameOfSelectedTestTextBox;

	private GroupBox DefaultViewGroupBox;

	private RadioButton radioButtonWBT_Tympanograms;

	private RadioButton radioButtonWBT_3DGraph;

	private RadioButton WBTAbsorbanceRadioButton;

	private TabControl tabControl1;

	private TabPage tabPageGeneral;

	private TabPage tabPageTymps;

	private TabPage tabPageAbs;

	private GroupBox groupBox_1_Single;

	private NormativeBoxControl normativeBoxControl226Hz;

	private GroupBox groupBox_PeakPressure_Single_absorbance_parameters;

	private CheckBox checkBoxShow_PeakPressure_Asorbance_Ggraph;

	private GroupBox groupBox_AmbientPressure_SingleAbsorbanceParameters;

	private GroupBox singleAbsorbance_1_NormativeData;

	private CheckBox checkBox_1_ShowNormDataFor_5_95_Range;

	private CheckBox checkBox_1_ShowNormDataFor_10_90_Range;

	private GroupBox groupBox1;

	private Label pumpSpeedLabel;

	private SetupScrollBar startPressureScrollBar;

	private Label stopPressureLabel;

	private SetupScrollBar stopPressureScrollBar;

	private ComboBox pumpSpeedComboBox;

	private Label startPressureLabel;

	private TabPage tabPage3D;

	private GroupBox groupBox3D;

	private CheckBox checkBoxMultiColor;

	private CheckBox checkShow_AmbientPressure_Absorbance_Graph;

	private NormativeBoxControl normativeBoxControl1000Hz;

	private Button buttonBrowse;

	private TextBox textBoxDirectory;

	private Label labelSaveFolder;

	private CheckBox checkBoxSave3DTCurve;

	private CheckBox checkBoxOverlayAmbientPressure;

	private CheckBox checkBoxOverlayPeakPressure;

	private RadioButton radioButtonPressure;

	private RadioButton radioButtonCompliance;

	private Label labelDefaultAgeCategory;

	private ComboBox comboBoxDefaultAgeCategory;

	private CheckBox checkBoxShowWBAExamples;

	private GroupBox groupBoxShowWBTympNorm;

	private CheckBox checkBoxShowWBTympNorm;

	private GroupBox groupBox_SCD_Absorbance_Difference;

	private CheckBox checkBoxShowScdAbsDifferenceGraph;

	private STABackgroundWorker staBackgroundWorker1;

	private STABackgroundWorker staBackgroundWorker2;

	private TabControl tabControl2;

	private TabPage tabPageTymp1;

	private TabPage tabPageTymp2;

	private TabPage tabPageTymp3;

	private TympSelectionControl tympSelectionControl1;

	private TympSelectionControl tympSelectionControl2;

	private TympSelectionControl tympSelectionControl3;

	private RadioButton radioButtonRatio;

	private GroupBox groupBoxTympView;

	private RadioButton admittanceSelectRadioBtn;

	private RadioButton complianceSelectRadioBtn;

	private CheckBox checkBoxQualityIndicator;

	/// <summary>
	/// Raised with null EventArgs for every change that reaches PropertyChanged after loading.
	/// </summary>
	public event EventHandler TestPropertyChangedEvent;

	/// <summary>
	/// Raised with the current text on every change to the test name box. Unlike
	/// TestPropertyChangedEvent, it is not held back while loading.
	/// </summary>
	public event NameChangedDelegate NameChanged;

	public WideBandTympanometrySetupControl2(TestSettings wbSettings, SettingsDialog parent)
	{
		// Must come first: the designer creates the controls and wires their change handlers, so
		// every assignment below raises events. Those events reach PropertyChanged while
		// doneInitializing is still false.
		InitializeComponent();
		// SupportsTransparentBackColor must be set before BackColor is made Transparent below.
		// WinForms rejects a transparent back color otherwise.
		SetStyle(ControlStyles.OptimizedDoubleBuffer, value: true);
		SetStyle(ControlStyles.AllPaintingInWmPaint, value: true);
		SetStyle(ControlStyles.UserPaint, value: true);
		SetStyle(ControlStyles.SupportsTransparentBackColor, value: true);
		DoubleBuffered = true;
		BackColor = Color.Transparent;
		tabControl1.BackColor = Color.Transparent;
		tabPageGeneral.BackColor = Color.Transparent;
		tabPageTymps.BackColor = Color.Transparent;
		tabPageAbs.BackColor = Color.Transparent;
		tabPage3D.BackColor = Color.Transparent;
		tabControl2.BackColor = Color.FromArgb(10, 0, 98, 109);
		tabPageTymp1.BackColor = Color.Transparent;
		tabPageTymp2.BackColor = Color.Transparent;
		tabPageTymp3.BackColor = Color.Transparent;
		groupBox_1_Single.PaintType = GroupBox.PaintTypes.Gradient;
		// The normative box titles join a resource caption with the fixed frequency of each box.
		normativeBoxControl226Hz.Title = Resources.NormativeBoxParameters + " 226" + Resources.Hz;
		normativeBoxControl226Hz.CheckBoxText = Resources.ShowNormativeBox;
		normativeBoxControl1000Hz.Title = Resources.NormativeBoxParameters + " 1000" + Resources.Hz;
		normativeBoxControl1000Hz.CheckBoxText = Resources.ShowNormativeBox;
		tympSelectionControl1.BackColor = Color.FromArgb(85, 0, 98, 109);
		tympSelectionControl3.BackColor = Color.FromArgb(85, 0, 98, 109);
		tympSelectionControl2.BackColor = Color.FromArgb(85, 0, 98, 109);
		// Only the 1000 Hz box takes the test type from the settings. The designer sets both boxes
		// to Tympanometry, and the 226 Hz box keeps that.
		normativeBoxControl1000Hz.TestType = wbSettings.Testtype;
		// parentControl must be set before InitializeAgeSelector. Selecting the stored age raises
		// SelectedIndexChanged, which walks parentControl.ControlList.
		parentControl = parent;
		// Both overlay boxes start disabled. Loading the graph check boxes re-enables an overlay
		// only when its graph is shown.
		InitializeUIElements();
		// One license lookup serves the frequency fallbacks, the frequency lists, the quality
		// indicator and the SCD group below.
		LicenseHolder licenseHolder = LicenseHolder.Instance();
		// The WBT license decides both the fallbacks below and which frequencies the three tymp
		// selectors offer.
		bool flag = licenseHolder.HasLicense(TestType.WBT);
		// This is a reference cast, so the license fallbacks below write straight into the
		// settings object the caller passed in, even if Save is never called.
		wbtSettings = (WideBandTympanometrySettings)wbSettings;
		// Without the WBT license, any single-tymp frequency not allowed by the license falls back
		// to 226 Hz, and each tymp shows only the Y curve. This runs before SetupUserInterface so
		// the controls load the adjusted values.
		if (!flag)
		{
			// Each of the three tymps is checked on its own, so only the frequencies that are not
			// allowed are reset.
			if (!enumHelper.ValidWithNoWBALicense(wbtSettings.FrequencyFirstTymp))
			{
				wbtSettings.FrequencyFirstTymp = WBTSingleTympFrequency.Freq226Hz;
			}
			if (!enumHelper.ValidWithNoWBALicense(wbtSettings.FrequencySecondTymp))
			{
				wbtSettings.FrequencySecondTymp = WBTSingleTympFrequency.Freq226Hz;
			}
			if (!enumHelper.ValidWithNoWBALicense(wbtSettings.FrequencyThirdTymp))
			{
				wbtSettings.FrequencyThirdTymp = WBTSingleTympFrequency.Freq226Hz;
			}
			wbtSettings.Tymp1ShowY = true;
			wbtSettings.Tymp1ShowG = false;
			wbtSettings.Tymp1ShowB = false;
			wbtSettings.Tymp1ShowP = false;
			wbtSettings.Tymp2ShowY = true;
			wbtSettings.Tymp2ShowG = false;
			wbtSettings.Tymp2ShowB = false;
			wbtSettings.Tymp2ShowP = false;
			wbtSettings.Tymp3ShowY = true;
			wbtSettings.Tymp3ShowG = false;
			wbtSettings.Tymp3ShowB = false;
			wbtSettings.Tymp3ShowP = false;
		}
		// Setting Text raises TextChanged. PropertyChanged ignores it here because
		// doneInitializing is still false.
		nameOfSelectedTestTextBox.Text = wbtSettings.TestName;
		// Index 0 is only a starting selection. SetupUserInterface then selects the stored pump
		// speed by its text.
		pumpSpeedComboBox.DataSource = PumpSpeedDictionary.GetPumpSpeedTextListWBT();
		// This selection raises SelectedIndexChanged through the shared PropertyChanged handler,
		// which does nothing yet.
		pumpSpeedComboBox.SelectedIndex = 0;
		// Each selector gets its own list from a separate call. The list depends on both the WBT
		// license and the frequency-select license.
		tympSelectionControl1.TympDataSource = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyTextList(flag, licenseHolder.HasLicenseToSelectFrequency);
		tympSelectionControl3.TympDataSource = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyTextList(flag, licenseHolder.HasLicenseToSelectFrequency);
		tympSelectionControl2.TympDataSource = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyTextList(flag, licenseHolder.HasLicenseToSelectFrequency);
		// The quality indicator box is shown only with the frequency-select license. Save still
		// stores its checked state either way.
		checkBoxQualityIndicator.Visible = licenseHolder.HasLicenseToSelectFrequency;
		// Save reads both boxes back with their own Save calls and replaces the stored box
		// settings with the results.
		normativeBoxControl226Hz.SetNormativeBoxSettings(wbtSettings.NormativeBoxSettings226Hz);
		normativeBoxControl1000Hz.SetNormativeBoxSettings(wbtSettings.NormativeBoxSettings1000Hz);
		// Runs after the license fallbacks and data sources are in place, so the selectors load
		// adjusted values into lists that already exist.
		SetupUserInterface();
		// Must follow the assignment of parentControl. Selecting the stored age runs the broadcast
		// handler, which walks the dialog's ControlList.
		InitializeAgeSelector();
		// Only tymps 2 and 3 can be hidden. Save always stores true for the first.
		tympSelectionControl1.checkBoxShow.Hide();
		// FreqSlider is always restored. The Hz caption is rewritten only for values of 200 and
		// above; otherwise it keeps its designer text.
		if (wbtSettings.SelectedFreqFirstTymp >= 200)
		{
			// Example: a stored 1000 sets the slider to 1000 and the caption to 1000 followed by
			// the Hz resource. A stored 150 sets only the slider.
			tympSelectionControl1.FreqSlider = wbtSettings.SelectedFreqFirstTymp;
			tympSelectionControl1.Hz = wbtSettings.SelectedFreqFirstTymp + " " + Resources.StringHz;
		}
		else
		{
			tympSelectionControl1.FreqSlider = wbtSettings.SelectedFreqFirstTymp;
		}
		if (wbtSettings.SelectedFreqSecondTymp >= 200)
		{
			tympSelectionControl2.FreqSlider = wbtSettings.SelectedFreqSecondTymp;
			tympSelectionControl2.Hz = wbtSettings.SelectedFreqSecondTymp + " " + Resources.StringHz;
		}
		else
		{
			tympSelectionControl2.FreqSlider = wbtSettings.SelectedFreqSecondTymp;
		}
		if (wbtSettings.SelectedFreqThirdTymp >= 200)
		{
			tympSelectionControl3.FreqSlider = wbtSettings.SelectedFreqThirdTymp;
			tympSelectionControl3.Hz = wbtSettings.SelectedFreqThirdTymp + " " + Resources.StringHz;
		}
		else
		{
			tympSelectionControl3.FreqSlider = wbtSettings.SelectedFreqThirdTymp;
		}
		// Must run after SetupUserInterface, which loads the stored SCD flag. Without the SCD
		// license the box is cleared, so the next Save stores false.
		if (!licenseHolder.HasLicenseToSCD)
		{
			// Raises CheckedChanged while doneInitializing is false, so this correction does not
			// count as a user change.
			checkBoxShowScdAbsDifferenceGraph.Checked = false;
		}
		checkBoxShowScdAbsDifferenceGraph.Enabled = licenseHolder.HasLicenseToSCD;
		groupBox_SCD_Absorbance_Difference.Visible = licenseHolder.HasLicenseToSCD;
		// Until this flag is set, PropertyChanged does nothing. All the Checked, Value and
		// SelectedItem assignments made while loading therefore leave settingsChanged false and
		// raise no TestPropertyChangedEvent. It must stay the last state change before
		// UpdateResources.
		doneInitializing = true;
		// Only captions are set in UpdateResources. None of those controls has a text handler that
		// reaches PropertyChanged, so settingsChanged stays false after construction.
		UpdateResources();
	}

	private void UpdateResources()
	{
		// Captions come from two resource sets: the suite-wide set for the test name and normative
		// data captions, and the impedance set for the rest.
		nameOfSelectedTestLabel.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.NameOfSelectedTest;
		DefaultViewGroupBox.Text = Resources.StringDefaultView;
		radioButtonWBT_3DGraph.Text = Resources.String_WBTSetupView3DGraph;
		radioButtonWBT_Tympanograms.Text = Resources.StringSetupTympanograms;
		WBTAbsorbanceRadioButton.Text = Resources.String_WBTSetupViewAbs;
		tabPageGeneral.Text = Resources.String_WBTSetupTabGeneral;
		groupBox1.Text = Resources.StringSetupGeneralParameters;
		pumpSpeedLabel.Text = Resources.StringPumpSpeed;
		labelDefaultAgeCategory.Text = Resources.String_WBASetupDefaultAge;
		checkBoxSave3DTCurve.Text = Resources.StringSetupSaveToResearchFile;
		labelSaveFolder.Text = Resources.StringSetupSaveToFolder;
		tabPage3D.Text = Resources.WBT3DControl;
		groupBox3D.Text = Resources.String_WBTSetup3DGraphParameter;
		checkBoxMultiColor.Text = Resources.StringMultiColor;
		tabPageTymps.Text = Resources.StringSetupTympanograms;
		tabPageTymp1.Text = Resources.StringWBTSetupTymp1;
		tabPageTymp2.Text = Resources.StringWBTSetupTymp2;
		tabPageTymp3.Text = Resources.StringWBTSetupTymp3;
		groupBox_1_Single.Text = Resources.StringGradient;
		// This caption follows the stored view term. PropertyChanged keeps it in step with the
		// compliance and admittance buttons after loading.
		radioButtonCompliance.Text = ((wbtSettings.TympViewTerm != 0) ? Resources.StringAdmittance : Resources.StringCompliance);
		radioButtonPressure.Text = Resources.StringPressure;
		radioButtonRatio.Text = Resources.TympSettingRatio;
		groupBoxShowWBTympNorm.Text = Resources.StringWBTSetupWBTympNormData;
		checkBoxShowWBTympNorm.Text = Resources.StringWBTSetupShowWBTNormData;
		tabPageAbs.Text = Resources.String_WBTSetupViewAbs;
		// Normative data group caption from the suite-wide resources.
		singleAbsorbance_1_NormativeData.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.StringNormativeData;
		checkBox_1_ShowNormDataFor_10_90_Range.Text = Resources.String_WBASetup10_90Range;
		checkBox_1_ShowNormDataFor_5_95_Range.Text = Resources.String_WBASetup5_95Range;
		checkBoxShowWBAExamples.Text = Resources.String_WBASetupShowExamples;
		groupBox_AmbientPressure_SingleAbsorbanceParameters.Text = Resources.StringWBTSetupAmbientPressure;
		checkShow_AmbientPressure_Absorbance_Graph.Text = Resources.StringWBTSetupShowGraph;
		checkBoxOverlayPeakPressure.Text = Resources.StringOverlayPeakCurve;
		groupBox_PeakPressure_Single_absorbance_parameters.Text = Resources.StringWBTSetupPeakPressureParameters;
		checkBoxShow_PeakPressure_Asorbance_Ggraph.Text = Resources.StringWBTSetupShowGraph;
		checkBoxOverlayAmbientPressure.Text = Resources.StringOverlayAmbientCurve;
		groupBox_SCD_Absorbance_Difference.Text = Resources.StringWBTSetupAbsDifferenceParameters;
		checkBoxShowScdAbsDifferenceGraph.Text = Resources.StringWBTSetupShowGraph;
		groupBoxTympView.Text = Resources.StringTympViewTerm;
		complianceSelectRadioBtn.Text = Resources.StringCompliance;
		admittanceSelectRadioBtn.Text = Resources.StringAdmittance;
		checkBoxQualityIndicator.Text = Resources.String_WBTShowQualityIndicator;
	}

	/// <summary>
	/// Lists every age group and selects the stored one. If no key matches, nothing is selected,
	/// and Save would then fail on the null SelectedItem.
	/// </summary>
	private void InitializeAgeSelector()
	{
		// Clearing first means a second call rebuilds the list instead of adding the age groups
		// again.
		comboBoxDefaultAgeCategory.Items.Clear();
		// The combo box lists the ages in the order the dictionary enumerates them. Save maps the
		// chosen text back to the enum through the same dictionary.
		foreach (KeyValuePair<AgeCategory, string> item in WBTAgeGroupDictionary.GetDictionary())
		{
			comboBoxDefaultAgeCategory.Items.Add(item.Value);
			if (item.Key == wbtSettings.AgeCategory)
			{
				// Each match raises SelectedIndexChanged while externalChanging is false, so the
				// stored age is pushed to sibling controls as well.
				comboBoxDefaultAgeCategory.SelectedItem = item.Value;
			}
		}
	}

	/// <summary>
	/// Called once from the constructor, before any settings are loaded.
	/// </summary>
	private void InitializeUIElements()
	{
		checkBoxOverlayAmbientPressure.Enabled = false;
		checkBoxOverlayPeakPressure.Enabled = false;
	}

	/// <summary>
	/// Nothing on this page is checked here. For example, start and stop pressures are not compared
	/// with each other.
	/// </summary>
	public bool IsValid()
	{
		return true;
	}

	/// <summary>
	/// Writes every control back into wbtSettings and always reports success. The pump speed and
	/// age combo boxes must have a selection, because their SelectedItem is converted with
	/// ToString.
	/// </summary>
	public bool Save()
	{
		// A disabled slider leaves the stored frequency untouched, so the last saved value
		// survives.
		if (tympSelectionControl1.sliderFrequencySelect.Enabled)
		{
			// Reads the raw slider Value, not the FreqSlider property that the constructor set.
			wbtSettings.SelectedFreqFirstTymp = tympSelectionControl1.sliderFrequencySelect.Value;
		}
		if (tympSelectionControl2.sliderFrequencySelect.Enabled)
		{
			wbtSettings.SelectedFreqSecondTymp = tympSelectionControl2.sliderFrequencySelect.Value;
		}
		if (tympSelectionControl3.sliderFrequencySelect.Enabled)
		{
			wbtSettings.SelectedFreqThirdTymp = tympSelectionControl3.sliderFrequencySelect.Value;
		}
		// The name is stored as typed, including an empty string.
		wbtSettings.TestName = nameOfSelectedTestTextBox.Text;
		// Pressures are stored snapped to 25 daPa steps, matching what the labels show while
		// scrolling.
		wbtSettings.StartPressure = round(startPressureScrollBar.Value, SCROLLROUND);
		wbtSettings.StopPressure = round(stopPressureScrollBar.Value, SCROLLROUND);
		// Any state other than compliance checked, including neither button checked, stores
		// Admittance.
		wbtSettings.TympViewTerm = (complianceSelectRadioBtn.Checked ? TympViewTerm.Compliance : TympViewTerm.Admittance);
		wbtSettings.Save3DTCurve = checkBoxSave3DTCurve.Checked;
		wbtSettings.SaveDirectory = textBoxDirectory.Text;
		wbtSettings.ShowWithMultiColor = checkBoxMultiColor.Checked;
		wbtSettings.QualityIndicatorVisible = checkBoxQualityIndicator.Checked;
		// Round trip with SetupUserInterface: enum to display text on load, and display text back
		// to enum here.
		wbtSettings.PumpSpeed = PumpSpeedDictionary.GetPumpSpeedEnum(pumpSpeedComboBox.SelectedItem.ToString());
		// Manual mode limits are reset to 0 on every save.
		wbtSettings.ManualModeMinPressure = 0;
		wbtSettings.ManualModeMaxPressure = 0;
		// ComboBoxSelector is turned into text with ToString, so it must be non-null by now. The
		// designer starts it at null, and the constructor relies on SetValues to fill it.
		wbtSettings.FrequencyFirstTymp = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyEnum(tympSelectionControl1.ComboBoxSelector.ToString());
		wbtSettings.FrequencySecondTymp = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyEnum(tympSelectionControl2.ComboBoxSelector.ToString());
		wbtSettings.FrequencyThirdTymp = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyEnum(tympSelectionControl3.ComboBoxSelector.ToString());
		wbtSettings.Tymp1ShowY = tympSelectionControl1.ShowY;
		wbtSettings.Tymp1ShowG = tympSelectionControl1.ShowG;
		wbtSettings.Tymp1ShowB = tympSelectionControl1.ShowB;
		wbtSettings.Tymp1ShowP = tympSelectionControl1.ShowP;
		wbtSettings.Tymp2ShowY = tympSelectionControl2.ShowY;
		wbtSettings.Tymp2ShowG = tympSelectionControl2.ShowG;
		wbtSettings.Tymp2ShowB = tympSelectionControl2.ShowB;
		wbtSettings.Tymp2ShowP = tympSelectionControl2.ShowP;
		wbtSettings.Tymp3ShowY = tympSelectionControl3.ShowY;
		wbtSettings.Tymp3ShowG = tympSelectionControl3.ShowG;
		wbtSettings.Tymp3ShowB = tympSelectionControl3.ShowB;
		wbtSettings.Tymp3ShowP = tympSelectionControl3.ShowP;
		wbtSettings.ShowFirstTymp1 = true;
		// Tymps 2 and 3 take their visibility from each selector's own show box.
		wbtSettings.ShowSecondTymp1 = tympSelectionControl2.CheckBoxShowHide;
		wbtSettings.ShowThirdTymp1 = tympSelectionControl3.CheckBoxShowHide;
		// The three gradient buttons share one group box, so at most one is checked. If none is,
		// the stored Gradient is kept.
		if (radioButtonRatio.Checked)
		{
			// The three checks are independent ifs. If more than one were checked, the last one
			// that is checked would win.
			wbtSettings.Gradient = Gradient.Ratio;
		}
		if (radioButtonCompliance.Checked)
		{
			wbtSettings.Gradient = Gradient.Compliance;
		}
		if (radioButtonPressure.Checked)
		{
			wbtSettings.Gradient = Gradient.Pressure;
		}
		// Default view is written before the normative and absorbance settings. None of the later
		// steps reads it.
		SaveWBTDefualtView();
		wbtSettings.ShowNormativeWBTympArea = checkBoxShowWBTympNorm.Checked;
		// Each call returns the box's current state, and that object replaces the stored
		// reference.
		wbtSettings.NormativeBoxSettings226Hz = normativeBoxControl226Hz.Save();
		wbtSettings.NormativeBoxSettings1000Hz = normativeBoxControl1000Hz.Save();
		// Throws if no age is selected. See InitializeAgeSelector for when that can happen.
		wbtSettings.AgeCategory = WBTAgeGroupDictionary.GetAgeCategoryEnum(comboBoxDefaultAgeCategory.SelectedItem.ToString());
		// Set 1 reads the ambient-pressure group and set 2 the peak-pressure group. Both read the
		// shared normative group.
		SaveSingleAbsorbanceParameters_1();
		SaveSingleAbsorbanceParameters_2();
		SaveScdAbsDifferenceParameters();
		return true;
	}

	/// <summary>
	/// Ambient-pressure absorbance set. The overlay here comes from the peak-pressure overlay box,
	/// and the range is fixed at 226 to 8000 Hz.
	/// </summary>
	private void SaveSingleAbsorbanceParameters_1()
	{
		wbtSettings.WbtSubAbsorbanceSettings1.ShowAbsorbanceGraph = checkShow_AmbientPressure_Absorbance_Graph.Checked;
		// This flag is what separates the ambient set, which stores false, from the peak set.
		wbtSettings.WbtSubAbsorbanceSettings1.ShowResultAtPeakPressure = false;
		wbtSettings.WbtSubAbsorbanceSettings1.ShowOverlayGraph = checkBoxOverlayPeakPressure.Checked;
		wbtSettings.WbtSubAbsorbanceSettings1.ShowNormDataFor_10_To_90_Percent_Range = checkBox_1_ShowNormDataFor_10_90_Range.Checked;
		wbtSettings.WbtSubAbsorbanceSettings1.ShowNormDataFor_5_To_95_Percent_Range = checkBox_1_ShowNormDataFor_5_95_Range.Checked;
		wbtSettings.WbtSubAbsorbanceSettings1.ShowWBAExamples = checkBoxShowWBAExamples.Checked;
		// These fixed values replace whatever range the settings held before. No control on this
		// page edits them.
		wbtSettings.WbtSubAbsorbanceSettings1.StopFrequency = 8000;
		wbtSettings.WbtSubAbsorbanceSettings1.StartFrequency = 226;
	}

	/// <summary>
	/// Peak-pressure absorbance set. It shares the norm-range and example boxes with set 1, so both
	/// sets always store the same values for those.
	/// </summary>
	private void SaveSingleAbsorbanceParameters_2()
	{
		wbtSettings.WbtSubAbsorbanceSettings2.ShowAbsorbanceGraph = checkBoxShow_PeakPressure_Asorbance_Ggraph.Checked;
		// Marks set 2 as the peak-pressure result.
		wbtSettings.WbtSubAbsorbanceSettings2.ShowResultAtPeakPressure = true;
		wbtSettings.WbtSubAbsorbanceSettings2.ShowOverlayGraph = checkBoxOverlayAmbientPressure.Checked;
		wbtSettings.WbtSubAbsorbanceSettings2.ShowNormDataFor_10_To_90_Percent_Range = checkBox_1_ShowNormDataFor_10_90_Range.Checked;
		wbtSettings.WbtSubAbsorbanceSettings2.ShowNormDataFor_5_To_95_Percent_Range = checkBox_1_ShowNormDataFor_5_95_Range.Checked;
		wbtSettings.WbtSubAbsorbanceSettings2.ShowWBAExamples = checkBoxShowWBAExamples.Checked;
		wbtSettings.WbtSubAbsorbanceSettings2.StopFrequency = 8000;
		wbtSettings.WbtSubAbsorbanceSettings2.StartFrequency = 226;
	}

	private void SaveScdAbsDifferenceParameters()
	{
		// Stores the box as it stands. Without the SCD license the constructor has already cleared
		// it.
		wbtSettings.ShowScdAbsDifferenceGraph = checkBoxShowScdAbsDifferenceGraph.Checked;
	}

	/// <summary>
	/// Absorbance is the fallback when neither the 3D nor the tympanogram button is checked.
	/// </summary>
	private void SaveWBTDefualtView()
	{
		// 3D is tested first, then tympanograms. The absorbance button is never read here.
		if (radioButtonWBT_3DGraph.Checked)
		{
			wbtSettings.WbtDefaultView = WBTDefaultView.Wbt3DGraph;
		}
		else if (radioButtonWBT_Tympanograms.Checked)
		{
			wbtSettings.WbtDefaultView = WBTDefaultView.WbtTympanograms;
		}
		else
		{
			wbtSettings.WbtDefaultView = WBTDefaultView.WbtAbsorbance;
		}
	}

	/// <summary>
	/// Nothing in this class sets the flag back to false. After the first change it stays true for
	/// the life of the control.
	/// </summary>
	public bool ControlChanged()
	{
		return settingsChanged;
	}

	/// <summary>
	/// Disables the editing groups but not the tab controls, so a read-only test can still be
	/// browsed tab by tab.
	/// </summary>
	public void SetReadOnly(bool isReadOnly)
	{
		// Each group is switched off with its children. The three tymp selectors and the two
		// normative boxes are switched off one by one.
		DefaultViewGroupBox.Enabled = !isReadOnly;
		groupBox1.Enabled = !isReadOnly;
		groupBox3D.Enabled = !isReadOnly;
		groupBoxShowWBTympNorm.Enabled = !isReadOnly;
		groupBox_1_Single.Enabled = !isReadOnly;
		groupBox_AmbientPressure_SingleAbsorbanceParameters.Enabled = !isReadOnly;
		groupBox_PeakPressure_Single_absorbance_parameters.Enabled = !isReadOnly;
		groupBox_SCD_Absorbance_Difference.Enabled = !isReadOnly;
		normativeBoxControl226Hz.Enabled = !isReadOnly;
		normativeBoxControl1000Hz.Enabled = !isReadOnly;
		singleAbsorbance_1_NormativeData.Enabled = !isReadOnly;
		tympSelectionControl1.Enabled = !isReadOnly;
		tympSelectionControl2.Enabled = !isReadOnly;
		tympSelectionControl3.Enabled = !isReadOnly;
	}

	/// <summary>
	/// Every assignment here raises change events, but doneInitializing is still false, so none of
	/// them marks the page as changed. The order matters only for the overlay enable state, which
	/// follows the graph boxes loaded near the end.
	/// </summary>
	private void SetupUserInterface()
	{
		// Each selector gets its slider frequency, Y, G, B and P curve flags, visibility and
		// single-tymp frequency in one call.
		tympSelectionControl1.SetValues(wbtSettings.SelectedFreqFirstTymp, wbtSettings.Tymp1ShowY, wbtSettings.Tymp1ShowG, wbtSettings.Tymp1ShowB, wbtSettings.Tymp1ShowP, wbtSettings.ShowFirstTymp1, wbtSettings.FrequencyFirstTymp);
		tympSelectionControl2.SetValues(wbtSettings.SelectedFreqSecondTymp, wbtSettings.Tymp2ShowY, wbtSettings.Tymp2ShowG, wbtSettings.Tymp2ShowB, wbtSettings.Tymp2ShowP, wbtSettings.ShowSecondTymp1, wbtSettings.FrequencySecondTymp);
		tympSelectionControl3.SetValues(wbtSettings.SelectedFreqThirdTymp, wbtSettings.Tymp3ShowY, wbtSettings.Tymp3ShowG, wbtSettings.Tymp3ShowB, wbtSettings.Tymp3ShowP, wbtSettings.ShowThirdTymp1, wbtSettings.FrequencyThirdTymp);
		// Selects by display text from the pump speed dictionary. This replaces the index 0 chosen
		// in the constructor.
		pumpSpeedComboBox.SelectedItem = PumpSpeedDictionary.GetPumpSpeedText(wbtSettings.PumpSpeed);
		UpdateDefaultViewRadioButton();
		// Setting Value runs startPressureScrollBar_ValueChanged when the value differs. The next
		// line then sets the label again from the stored value, unrounded.
		startPressureScrollBar.Value = wbtSettings.StartPressure;
		startPressureLabel.Text = Resources.StringStartPressure + " = " + wbtSettings.StartPressure + " " + Resources.StringDapa;
		stopPressureScrollBar.Value = wbtSettings.StopPressure;
		stopPressureLabel.Text = Resources.StringStopPressure + " = " + wbtSettings.StopPressure + " " + Resources.StringDapa;
		// Only Compliance checks the compliance button. Every other stored term checks admittance.
		if (wbtSettings.TympViewTerm == TympViewTerm.Compliance)
		{
			complianceSelectRadioBtn.Checked = true;
		}
		else
		{
			admittanceSelectRadioBtn.Checked = true;
		}
		checkBoxMultiColor.Checked = wbtSettings.ShowWithMultiColor;
		checkBoxSave3DTCurve.Checked = wbtSettings.Save3DTCurve;
		textBoxDirectory.Text = wbtSettings.SaveDirectory;
		checkBoxShowWBTympNorm.Checked = wbtSettings.ShowNormativeWBTympArea;
		checkBoxQualityIndicator.Checked = wbtSettings.QualityIndicatorVisible;
		// Gradient.Compliance, and any value not listed, selects the compliance button.
		switch (wbtSettings.Gradient)
		{
		case Gradient.Pressure:
			radioButtonPressure.Checked = true;
			break;
		case Gradient.Ratio:
			radioButtonRatio.Checked = true;
			break;
		default:
			radioButtonCompliance.Checked = true;
			break;
		}
		// Checking a show-graph box runs its CheckStateChanged handler, which enables that set's
		// overlay box.
		UpdateSingleAbsorbanceParameters_1();
		UpdateSingleAbsorbanceParameters_2();
		checkBoxShowScdAbsDifferenceGraph.Checked = wbtSettings.ShowScdAbsDifferenceGraph;
	}

	private void UpdateSingleAbsorbanceParameters_1()
	{
		// A stored true here enables checkBoxOverlayPeakPressure through the CheckStateChanged
		// handler.
		checkShow_AmbientPressure_Absorbance_Graph.Checked = wbtSettings.WbtSubAbsorbanceSettings1.ShowAbsorbanceGraph;
		checkBoxOverlayPeakPressure.Checked = wbtSettings.WbtSubAbsorbanceSettings1.ShowOverlayGraph;
		checkBox_1_ShowNormDataFor_10_90_Range.Checked = wbtSettings.WbtSubAbsorbanceSettings1.ShowNormDataFor_10_To_90_Percent_Range;
		checkBox_1_ShowNormDataFor_5_95_Range.Checked = wbtSettings.WbtSubAbsorbanceSettings1.ShowNormDataFor_5_To_95_Percent_Range;
		checkBoxShowWBAExamples.Checked = wbtSettings.WbtSubAbsorbanceSettings1.ShowWBAExamples;
	}

	/// <summary>
	/// The shared norm-range and example boxes are loaded from set 1 only.
	/// </summary>
	private void UpdateSingleAbsorbanceParameters_2()
	{
		// A stored true here enables checkBoxOverlayAmbientPressure through its handler.
		checkBoxShow_PeakPressure_Asorbance_Ggraph.Checked = wbtSettings.WbtSubAbsorbanceSettings2.ShowAbsorbanceGraph;
		checkBoxOverlayAmbientPressure.Checked = wbtSettings.WbtSubAbsorbanceSettings2.ShowOverlayGraph;
	}

	private void UpdateDefaultViewRadioButton()
	{
		// Only one button is set. The group box clears the others.
		switch (wbtSettings.WbtDefaultView)
		{
		case WBTDefaultView.Wbt3DGraph:
			radioButtonWBT_3DGraph.Checked = true;
			break;
		case WBTDefaultView.WbtTympanograms:
			radioButtonWBT_Tympanograms.Checked = true;
			break;
		case WBTDefaultView.WbtAbsorbance:
			WBTAbsorbanceRadioButton.Checked = true;
			break;
		// Any unrecognised stored view shows as the 3D graph.
		default:
			radioButtonWBT_3DGraph.Checked = true;
			break;
		}
	}

	/// <summary>
	/// Every keystroke marks the page changed once loading is done, and passes the new name on to
	/// NameChanged listeners.
	/// </summary>
	private void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
	{
		PropertyChanged();
		this.NameChanged?.Invoke(nameOfSelectedTestTextBox.Text);
	}

	private void startPressureScrollBar_ValueChanged(object sender, EventArgs e)
	{
		// The label shows the snapped value while dragging. Example: 237 reads as 225, and 238
		// reads as 250.
		int startPressure = round(startPressureScrollBar.Value, SCROLLROUND);
		startPressureLabel.Text = Resources.StringStartPressure + " = " + startPressure + " " + Resources.StringDapa;
		// A null sender lets code refresh the label without marking the settings as changed.
		if (sender != null)
		{
			PropertyChanged();
		}
	}

	private void stopPressureScrollBar_ValueChanged(object sender, EventArgs e)
	{
		// Same snapping as for the start pressure. Example: a value of 212 reads as 200.
		int stopPressure = round(stopPressureScrollBar.Value, SCROLLROUND);
		stopPressureLabel.Text = Resources.StringStopPressure + " = " + stopPressure + " " + Resources.StringDapa;
		if (sender != null)
		{
			PropertyChanged();
		}
	}

	/// <summary>
	/// Rounds value to the nearest multiple of rounding. rounding / 2 is integer division, so for
	/// 25 the threshold is base + 12. Example: 237 gives remainder = 12 and rounded = 225; 237 is not above
	/// 237, so the result is 225. 238 gives 250.
	/// </summary>
	private int round(int value, int rounding)
	{
		// In C# the remainder takes the sign of value. For -412 it is -12, so rounded is -400 and
		// midpoint is -388. Since -412 is not above -388, the result is -400.
		int remainder = value % rounding;
		int rounded = value - remainder;
		// Next step above rounded: the result when value lies past the halfway point.
		int roundedHigher = rounded + rounding;
		// rounding / 2 is integer division before the float conversion. For 25 that gives 12, not
		// 12.5.
		float midpoint = rounded + rounding / 2;
		if (value > midpoint)
		{
			return roundedHigher;
		}
		return rounded;
	}

	/// <summary>
	/// Every path that reports a user edit ends here, so the caption refresh, the event and the
	/// flag always happen together.
	/// </summary>
	private void PropertyChanged()
	{
		if (doneInitializing)
		{
			// Keeps the gradient button's caption matching the chosen view term on every change.
			radioButtonCompliance.Text = (complianceSelectRadioBtn.Checked ? Resources.StringCompliance : Resources.StringAdmittance);
			// The flag is set after the event is raised. A handler that calls ControlChanged
			// during the first change still gets false.
			this.TestPropertyChangedEvent?.Invoke(this, null);
			settingsChanged = true;
		}
	}

	private void buttonBrowse_Click(object sender, EventArgs e)
	{
		// Runs for a null or non-mouse event, such as keyboard activation, or a left click. Other
		// mouse buttons do nothing.
		if (e == null || e.GetType() != typeof(MouseEventArgs) || ((MouseEventArgs)e).Button == MouseButtons.Left)
		{
			// The working directory is restored after the dialog, so relative paths elsewhere
			// resolve as before whatever the dialog does.
			string currentDirectory = Directory.GetCurrentDirectory();
			// The dialog starts with no folder chosen, so it does not open at the current contents
			// of textBoxDirectory.
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				textBoxDirectory.Text = folderBrowserDialog.SelectedPath;
				// The text box's TextChanged already reports a change when the path differs. This
				// line also marks the page changed when the same folder is chosen again.
				settingsChanged = true;
			}
			// Runs whether the dialog was confirmed or cancelled.
			Directory.SetCurrentDirectory(currentDirectory);
		}
	}

	private void checkShow_AmbientPressure_Absorbance_Graph_CheckStateChanged(object sender, EventArgs e)
	{
		// The overlay box is usable only while its own graph is shown. Its checked state is still
		// saved when disabled.
		checkBoxOverlayPeakPressure.Enabled = checkShow_AmbientPressure_Absorbance_Graph.Checked;
		PropertyChanged();
	}

	private void checkBoxShow_PeakPressure_Asorbance_Ggraph_CheckStateChanged(object sender, EventArgs e)
	{
		// Same rule for the peak-pressure set: its overlay box is usable only while the
		// peak-pressure graph is shown.
		checkBoxOverlayAmbientPressure.Enabled = checkBoxShow_PeakPressure_Asorbance_Ggraph.Checked;
		PropertyChanged();
	}

	private void checkBoxOverlayAmbientPressure_CheckStateChanged(object sender, EventArgs e)
	{
		// Recomputes the enable state of the ambient set's overlay box from the ambient graph box,
		// then reports the change.
		checkBoxOverlayPeakPressure.Enabled = checkShow_AmbientPressure_Absorbance_Graph.Checked;
		PropertyChanged();
	}

	/// <summary>
	/// Pushes the chosen default age to every absorbance and tympanometry setup control in the
	/// dialog, this one included, so they all share one age category. SelectedItem must not be null
	/// here, or ToString throws.
	/// </summary>
	private void comboBoxDefaultAgeCategory_SelectedIndexChanged(object sender, EventArgs e)
	{
		// Set while SetDefaultAge applies an age from another control. The receiving control then
		// does not broadcast again, which would loop between controls.
		if (externalChanging)
		{
			return;
		}
		// The list may include this control too. Its own SetDefaultAge sets externalChanging
		// first, so the nested SelectedIndexChanged returns at once.
		foreach (UserControl control in parentControl.ControlList)
		{
			if (control is WideBandAbsorbanceSetupControl)
			{
				((WideBandAbsorbanceSetupControl)control).SetDefaultAge(comboBoxDefaultAgeCategory.SelectedItem.ToString());
			}
			// The class is sealed, so this test matches only instances of this exact type.
			if (control is WideBandTympanometrySetupControl2)
			{
				((WideBandTympanometrySetupControl2)control).SetDefaultAge(comboBoxDefaultAgeCategory.SelectedItem.ToString());
			}
		}
		// For this control, SetDefaultAge has already called PropertyChanged, so a broadcast
		// reports the change twice. Neither the event count nor the flag depends on that.
		PropertyChanged();
	}

	/// <summary>
	/// Applies an age chosen in another control and marks this control as changed. The flag is
	/// cleared right after, so later user selections broadcast again.
	/// </summary>
	private void SetDefaultAge(string ageText)
	{
		// Must be set before SelectedItem changes, because that assignment raises
		// SelectedIndexChanged at once, inside this call.
		externalChanging = true;
		comboBoxDefaultAgeCategory.SelectedItem = ageText;
		externalChanging = false;
		// Reports the change even when the age shown was already the same.
		PropertyChanged();
	}

	/// <summary>
	/// Shared handler for most controls. A call with a null sender is ignored.
	/// </summary>
	private void PropertyChanged(object sender, EventArgs e)
	{
		// Wired by the designer to radio buttons, check boxes, combo boxes, text boxes, tymp
		// selectors and normative boxes.
		if (sender != null)
		{
			PropertyChanged();
		}
	}

	/// <summary>
	/// A disabled tab page cannot be selected.
	/// </summary>
	private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
	{
		// The tab bar stays active on a read-only page, and this check only blocks pages that are
		// themselves disabled.
		if (!e.TabPage.Enabled)
		{
			e.Cancel = true;
		}
	}

	private void checkBoxShow_SCD_Absorbance_Difference_Graph_CheckedChanged(object sender, EventArgs e)
	{
		// Goes straight to PropertyChanged, bypassing the null-sender check of the shared handler.
		PropertyChanged();
	}

	private void complianceSelectRadioBtn_CheckedChanged(object sender, EventArgs e)
	{
		// Switching between the two view-term buttons raises CheckedChanged on both, so
		// PropertyChanged runs twice and refreshes the gradient caption each time.
		PropertyChanged();
	}

	private void admittanceSelectRadioBtn_CheckedChanged(object sender, EventArgs e)
	{
		// Same as the compliance handler. A click on either button refreshes the compliance
		// gradient caption through PropertyChanged.
		PropertyChanged();
	}

	/// <summary>
	/// components is disposed only when disposing is true and it is not null. The base call then
	/// releases the control and its child controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout. The pressure scroll bars range from -600 to 300, and their designer values
	/// are replaced by SetupUserInterface.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WideBandTympanometrySetupControl2));
		this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
		this.nameOfSelectedTestLabel = new ZALNERO.Common.UI.Label();
		this.nameOfSelectedTestTextBox = new ZALNERO.Common.UI.TextBox();
		this.DefaultViewGroupBox = new ZALNERO.Common.UI.GroupBox();
		this.WBTAbsorbanceRadioButton = new ZALNERO.Common.UI.RadioButton();
		this.radioButtonWBT_Tympanograms = new ZALNERO.Common.UI.RadioButton();
		this.radioButtonWBT_3DGraph = new ZALNERO.Common.UI.RadioButton();
		this.tabControl1 = new ZALNERO.Common.UI.TabControl();
		this.tabPageGeneral = new ZALNERO.Common.UI.TabPage();
		this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
		this.checkBoxQualityIndicator = new ZALNERO.Common.UI.CheckBox();
		this.labelDefaultAgeCategory = new ZALNERO.Common.UI.Label();
		this.comboBoxDefaultAgeCategory = new ZALNERO.Common.UI.ComboBox();
		this.buttonBrowse = new ZALNERO.Common.UI.Button();
		this.textBoxDirectory = new ZALNERO.Common.UI.TextBox();
		this.labelSaveFolder = new ZALNERO.Common.UI.Label();
		this.checkBoxSave3DTCurve = new ZALNERO.Common.UI.CheckBox();
		this.pumpSpeedLabel = new ZALNERO.Common.UI.Label();
		this.startPressureScrollBar = new ZALNERO.Common.UI.SetupScrollBar();
		this.stopPressureLabel = new ZALNERO.Common.UI.Label();
		this.stopPressureScrollBar = new ZALNERO.Common.UI.SetupScrollBar();
		this.pumpSpeedComboBox = new ZALNERO.Common.UI.ComboBox();
		this.startPressureLabel = new ZALNERO.Common.UI.Label();
		this.tabPage3D = new ZALNERO.Common.UI.TabPage();
		this.groupBox3D = new ZALNERO.Common.UI.GroupBox();
		this.checkBoxMultiColor = new ZALNERO.Common.UI.CheckBox();
		this.tabPageTymps = new ZALNERO.Common.UI.TabPage();
		this.groupBoxTympView = new ZALNERO.Common.UI.GroupBox();
		this.admittanceSelectRadioBtn = new ZALNERO.Common.UI.RadioButton();
		this.complianceSelectRadioBtn = new ZALNERO.Common.UI.RadioButton();
		this.tabControl2 = new ZALNERO.Common.UI.TabControl();
		this.tabPageTymp1 = new ZALNERO.Common.UI.TabPage();
		this.tympSelectionControl1 = new TympSelectionControl();
		this.tabPageTymp2 = new ZALNERO.Common.UI.TabPage();
		this.tympSelectionControl2 = new TympSelectionControl();
		this.tabPageTymp3 = new ZALNERO.Common.UI.TabPage();
		this.tympSelectionControl3 = new TympSelectionControl();
		this.groupBoxShowWBTympNorm = new ZALNERO.Common.UI.GroupBox();
		this.checkBoxShowWBTympNorm = new ZALNERO.Common.UI.CheckBox();
		this.groupBox_1_Single = new ZALNERO.Common.UI.GroupBox();
		this.radioButtonRatio = new ZALNERO.Common.UI.RadioButton();
		this.radioButtonPressure = new ZALNERO.Common.UI.RadioButton();
		this.radioButtonCompliance = new ZALNERO.Common.UI.RadioButton();
		this.normativeBoxControl1000Hz = new NormativeBoxControl();
		this.normativeBoxControl226Hz = new NormativeBoxControl();
		this.tabPageAbs = new ZALNERO.Common.UI.TabPage();
		this.groupBox_SCD_Absorbance_Difference = new ZALNERO.Common.UI.GroupBox();
		this.checkBoxShowScdAbsDifferenceGraph = new ZALNERO.Common.UI.CheckBox();
		this.groupBox_PeakPressure_Single_absorbance_parameters = new ZALNERO.Common.UI.GroupBox();
		this.checkBoxOverlayAmbientPressure = new ZALNERO.Common.UI.CheckBox();
		this.checkBoxShow_PeakPressure_Asorbance_Ggraph = new ZALNERO.Common.UI.CheckBox();
		this.groupBox_AmbientPressure_SingleAbsorbanceParameters = new ZALNERO.Common.UI.GroupBox();
		this.checkBoxOverlayPeakPressure = new ZALNERO.Common.UI.CheckBox();
		this.checkShow_AmbientPressure_Absorbance_Graph = new ZALNERO.Common.UI.CheckBox();
		this.singleAbsorbance_1_NormativeData = new ZALNERO.Common.UI.GroupBox();
		this.checkBoxShowWBAExamples = new ZALNERO.Common.UI.CheckBox();
		this.checkBox_1_ShowNormDataFor_5_95_Range = new ZALNERO.Common.UI.CheckBox();
		this.checkBox_1_ShowNormDataFor_10_90_Range = new ZALNERO.Common.UI.CheckBox();
		this.staBackgroundWorker1 = new ZALNERO.Common.Components.STABackgroundWorker();
		this.staBackgroundWorker2 = new ZALNERO.Common.Components.STABackgroundWorker();
		this.tableLayoutPanel1.SuspendLayout();
		this.DefaultViewGroupBox.SuspendLayout();
		this.tabControl1.SuspendLayout();
		this.tabPageGeneral.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.tabPage3D.SuspendLayout();
		this.groupBox3D.SuspendLayout();
		this.tabPageTymps.SuspendLayout();
		this.groupBoxTympView.SuspendLayout();
		this.tabControl2.SuspendLayout();
		this.tabPageTymp1.SuspendLayout();
		this.tabPageTymp2.SuspendLayout();
		this.tabPageTymp3.SuspendLayout();
		this.groupBoxShowWBTympNorm.SuspendLayout();
		this.groupBox_1_Single.SuspendLayout();
		this.tabPageAbs.SuspendLayout();
		this.groupBox_SCD_Absorbance_Difference.SuspendLayout();
		this.groupBox_PeakPressure_Single_absorbance_parameters.SuspendLayout();
		this.groupBox_AmbientPressure_SingleAbsorbanceParameters.SuspendLayout();
		this.singleAbsorbance_1_NormativeData.SuspendLayout();
		base.SuspendLayout();
		this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
		resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
		this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestLabel, 0, 0);
		this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
		this.tableLayoutPanel1.Controls.Add(this.DefaultViewGroupBox, 0, 2);
		this.tableLayoutPanel1.Controls.Add(this.tabControl1, 0, 3);
		this.tableLayoutPanel1.Name = "tableLayoutPanel1";
		resources.ApplyResources(this.nameOfSelectedTestLabel, "nameOfSelectedTestLabel");
		this.nameOfSelectedTestLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
		this.nameOfSelectedTestLabel.BorderWidth = 1f;
		this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
		this.nameOfSelectedTestLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
		this.nameOfSelectedTestLabel.SubIndicatorItem01 = true;
		this.nameOfSelectedTestLabel.SubText = "08-07-2015";
		this.nameOfSelectedTestLabel.SubTextColor = System.Drawing.Color.DarkGray;
		this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
		this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
		resources.ApplyResources(this.nameOfSelectedTestTextBox, "nameOfSelectedTestTextBox");
		this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
		this.nameOfSelectedTestTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
		this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
		this.nameOfSelectedTestTextBox.TextBackColor = System.Drawing.SystemColors.Window;
		this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler(nameOfSelectedTestTextBox_TextChanged);
		this.DefaultViewGroupBox.CaptionFormat = ZALNERO.Common.UI.Wrap.Clip;
		this.DefaultViewGroupBox.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.DefaultViewGroupBox.Controls.Add(this.WBTAbsorbanceRadioButton);
		this.DefaultViewGroupBox.Controls.Add(this.radioButtonWBT_Tympanograms);
		this.DefaultViewGroupBox.Controls.Add(this.radioButtonWBT_3DGraph);
		resources.ApplyResources(this.DefaultViewGroupBox, "DefaultViewGroupBox");
		this.DefaultViewGroupBox.MakeRoomForImage = false;
		this.DefaultViewGroupBox.Name = "DefaultViewGroupBox";
		this.DefaultViewGroupBox.TabStop = false;
		resources.ApplyResources(this.WBTAbsorbanceRadioButton, "WBTAbsorbanceRadioButton");
		this.WBTAbsorbanceRadioButton.ForeColor = System.Drawing.Color.White;
		this.WBTAbsorbanceRadioButton.Name = "WBTAbsorbanceRadioButton";
		this.WBTAbsorbanceRadioButton.TabStop = true;
		this.WBTAbsorbanceRadioButton.UseVisualStyleBackColor = true;
		this.WBTAbsorbanceRadioButton.CheckedChanged += new System.EventHandler(PropertyChanged);
		resources.ApplyResources(this.radioButtonWBT_Tympanograms, "radioButtonWBT_Tympanograms");
		this.radioButtonWBT_Tympanograms.ForeColor = System.Drawing.Color.White;
		this.radioButtonWBT_Tympanograms.Name = "radioButtonWBT_Tympanograms";
		this.radioButtonWBT_Tympanograms.TabStop = true;
		this.radioButtonWBT_Tympanograms.UseVisualStyleBackColor = true;
		this.radioButtonWBT_Tympanograms.CheckedChanged += new System.EventHandler(PropertyChanged);
		resources.ApplyResources(this.radioButtonWBT_3DGraph, "radioButtonWBT_3DGraph");
		this.radioButtonWBT_3DGraph.ForeColor = System.Drawing.Color.White;
		this.radioButtonWBT_3DGraph.Name = "radioButtonWBT_3DGraph";
		this.radioButtonWBT_3DGraph.TabStop = true;
		this.radioButtonWBT_3DGraph.UseVisualStyleBackColor = true;
		this.radioButtonWBT_3DGraph.CheckedChanged += new System.EventHandler(PropertyChanged);
		this.tabControl1.BackColor = System.Drawing.Color.Maroon;
		this.tabControl1.Controls.Add(this.tabPageGeneral);
		this.tabControl1.Controls.Add(this.tabPage3D);
		this.tabControl1.Controls.Add(this.tabPageTymps);
		this.tabControl1.Controls.Add(this.tabPageAbs);
		resources.ApplyResources(this.tabControl1, "tabControl1");
		this.tabControl1.Name = "tabControl1";
		this.tabControl1.SelectedIndex = 0;
		this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(tabControl1_Selecting);
		this.tabPageGeneral.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
		this.tabPageGeneral.Controls.Add(this.groupBox1);
		resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
		this.tabPageGeneral.Name = "tabPageGeneral";
		this.tabPageGeneral.UseVisualStyleBackColor = true;
		resources.ApplyResources(this.groupBox1, "groupBox1");
		this.groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.Clip;
		this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.groupBox1.Controls.Add(this.checkBoxQualityIndicator);
		this.groupBox1.Controls.Add(this.labelDefaultAgeCategory);
		this.groupBox1.Controls.Add(this.comboBoxDefaultAgeCategory);
		this.groupBox1.Controls.Add(this.buttonBrowse);
		this.groupBox1.Controls.Add(this.textBoxDirectory);
		this.groupBox1.Controls.Add(this.labelSaveFolder);
		this.groupBox1.Controls.Add(this.checkBoxSave3DTCurve);
		this.groupBox1.Controls.Add(this.pumpSpeedLabel);
		this.groupBox1.Controls.Add(this.startPressureScrollBar);
		this.groupBox1.Controls.Add(this.stopPressureLabel);
		this.groupBox1.Controls.Add(this.stopPressureScrollBar);
		this.groupBox1.Controls.Add(this.pumpSpeedComboBox);
		this.groupBox1.Controls.Add(this.startPressureLabel);
		this.groupBox1.MakeRoomForImage = false;
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.TabStop = false;
		resources.ApplyResources(this.checkBoxQualityIndicator, "checkBoxQualityIndicator");
		this.checkBoxQualityIndicator.ForeColor = System.Drawing.Color.White;
		this.checkBoxQualityIndicator.Name = "checkBoxQualityIndicator";
		this.checkBoxQualityIndicator.UseVisualStyleBackColor = false;
		this.checkBoxQualityIndicator.CheckedChanged += new System.EventHandler(PropertyChanged);
		resources.ApplyResources(this.labelDefaultAgeCategory, "labelDefaultAgeCategory");
		this.labelDefaultAgeCategory.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
		this.labelDefaultAgeCategory.BorderWidth = 1f;
		this.labelDefaultAgeCategory.Name = "labelDefaultAgeCategory";
		this.labelDefaultAgeCategory.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
		this.labelDefaultAgeCategory.SubIndicatorItem01 = true;
		this.labelDefaultAgeCategory.SubText = "08-07-2015";
		this.labelDefaultAgeCategory.SubTextColor = System.Drawing.Color.DarkGray;
		this.comboBoxDefaultAgeCategory.BackColor = System.Drawing.SystemColors.Control;
		this.comboBoxDefaultAgeCategory.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		resources.ApplyResources(this.comboBoxDefaultAgeCategory, "comboBoxDefaultAgeCategory");
		this.comboBoxDefaultAgeCategory.FormattingEnabled = true;
		this.comboBoxDefaultAgeCategory.Name = "comboBoxDefaultAgeCategory";
		this.comboBoxDefaultAgeCategory.SelectedIndexChanged += new System.EventHandler(comboBoxDefaultAgeCategory_SelectedIndexChanged);
		this.buttonBrowse.ImageTransparentColor = System.Drawing.Color.Empty;
		resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
		this.buttonBrowse.Name = "buttonBrowse";
		this.buttonBrowse.Click += new System.EventHandler(buttonBrowse_Click);
		this.textBoxDirectory.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
		this.textBoxDirectory.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
		resources.ApplyResources(this.textBoxDirectory, "textBoxDirectory");
		this.textBoxDirectory.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
		this.textBoxDirectory.ForeColor = System.Drawing.SystemColors.WindowText;
		this.textBoxDirectory.Name = "textBoxDirectory";
		this.textBoxDirectory.TextBackColor = System.Drawing.SystemColors.Window;
		this.textBoxDirectory.TextChanged += new System.EventHandler(PropertyChanged);
		resources.ApplyResources(this.labelSaveFolder, "labelSaveFolder");
		this.labelSaveFolder.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
		this.labelSaveFolder.BorderWidth = 1f;
		this.labelSaveFolder.Name = "labelSaveFolder";
		this.labelSaveFolder.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
		this.labelSaveFolder.SubIndicatorItem01 = true;
		this.labelSaveFolder.SubText = "08-07-2015";
		this.labelSaveFolder.SubTextColor = System.Drawing.Color.DarkGray;
		resources.ApplyResources(this.checkBoxSave3DTCurve, "checkBoxSave3DTCurve");
		this.checkBoxSave3DTCurve.ForeColor = System.Drawing.Color.White;
		this.checkBoxSave3DTCurve.Name = "checkBoxSave3DTCurve";
		this.checkBoxSave3DTCurve.UseVisualStyleBackColor = true;
		this.checkBoxSave3DTCurve.CheckedChanged += new System.EventHandler(PropertyChanged);
		resources.ApplyResources(this.pumpSpeedLabel, "pumpSpeedLabel");
		this.pumpSpeedLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
		this.pumpSpeedLabel.BorderWidth = 1f;
		this.pumpSpeedLabel.Name = "pumpSpeedLabel";
		this.pumpSpeedLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
		this.pumpSpeedLabel.SubIndicatorItem01 = true;
		this.pumpSpeedLabel.SubText = "08-07-2015";
		this.pumpSpeedLabel.SubTextColor = System.Drawing.Color.DarkGray;
		resources.ApplyResources(this.startPressureScrollBar, "startPressureScrollBar");
		this.startPressureScrollBar.BackColor = System.Drawing.Color.Transparent;
		this.startPressureScrollBar.ForeColor = System.Drawing.Color.White;
		this.startPressureScrollBar.LargeChange = 25;
		this.startPressureScrollBar.Maximum = 300;
		this.startPressureScrollBar.Minimum = -600;
		this.startPressureScrollBar.Name = "startPressureScrollBar";
		this.startPressureScrollBar.SmallChange = 25;
		this.startPressureScrollBar.TabStop = true;
		this.startPressureScrollBar.Value = -400;
		this.startPressureScrollBar.ValueChanged += new System.EventHandler(startPressureScrollBar_ValueChanged);
		resources.ApplyResources(this.stopPressureLabel, "stopPressureLabel");
		this.stopPressureLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
		this.stopPressureLabel.BorderWidth = 1f;
		this.stopPressureLabel.Name = "stopPressureLabel";
		this.stopPressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
		this.stopPressureLabel.SubIndicatorItem01 = true;
		this.stopPressureLabel.SubText = "08-07-2015";
		this.stopPressureLabel.SubTextColor = System.Drawing.Color.DarkGray;
		this.stopPressureScrollBar.BackColor = System.Drawing.Color.Transparent;
		resources.ApplyResources(this.stopPressureScrollBar, "stopPressureScrollBar");
		this.stopPressureScrollBar.ForeColor = System.Drawing.Color.White;
		this.stopPressureScrollBar.LargeChange = 25;
		this.stopPressureScrollBar.Maximum = 300;
		this.stopPressureScrollBar.Minimum = -600;
		this.stopPressureScrollBar.Name = "stopPressureScrollBar";
		this.stopPressureScrollBar.SmallChange = 25;
		this.stopPressureScrollBar.TabStop = true;
		this.stopPressureScrollBar.Value = 200;
		this.stopPressureScrollBar.ValueChanged += new System.EventHandler(stopPressureScrollBar_ValueChanged);
		this.pumpSpeedComboBox.BackColor = System.Drawing.Color.Transparent;
		this.pumpSpeedComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		resources.ApplyResources(this.pumpSpeedComboBox, "pumpSpeedComboBox");
		this.pumpSpeedComboBox.Name = "pumpSpeedComboBox";
		this.pumpSpeedComboBox.SelectedIndexChanged += new System.EventHandler(PropertyChanged);
		resources.ApplyResources(this.startPressureLabel, "startPressureLabel");
		this.startPressureLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
		this.startPressureLabel.BorderWidth = 1f;
		this.startPressureLabel.Name = "startPressureLabel";
		this.startPressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
		this.startPressureLabel.SubIndicatorItem01 = true;
		this.startPressureLabel.SubText = "08-07-2015";
		this.startPressureLabel.SubTextColor = System.Drawing.Color.DarkGray;
		this.tabPage3D.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
		this.tabPage3D.Controls.Add(this.groupBox3D);
		resources.ApplyResources(this.tabPage3D, "tabPage3D");
		this.tabPage3D.Name = "tabPage3D";
		this.groupBox3D.CaptionFormat = ZALNERO.Common.UI.Wrap.Clip;
		this.groupBox3D.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.groupBox3D.Controls.Add(this.checkBoxMultiColor);
		resources.ApplyResources(this.groupBox3D, "groupBox3D");
		this.groupBox3D.MakeRoomForImage = false;
		this.groupBox3D.Name = "groupBox3D";
		this.groupBox3D.TabStop = false;
		resources.ApplyResources(this.checkBoxMultiColor, "checkBoxMultiColor");
		this.checkBoxMultiColor.ForeColor = System.Drawing.Color.White;
		this.checkBoxMultiColor.Name = "checkBoxMultiColor";
		this.checkBoxMultiColor.UseVisualStyleBackColor = true;
		this.checkBoxMultiColor.CheckedChanged += new System.EventHandler(PropertyChanged);
		resources.ApplyResources(this.tabPageTymps, "tabPageTymps");
		this.tabPageTymps.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
		this.tabPageTymps.Controls.Add(this.groupBoxTympView);
		this.tabPageTymps.Controls.Add(this.tabControl2);
		this.tabPageTymps.Controls.Add(this.groupBoxShowWBTympNorm);
		this.tabPageTymps.Controls.Add(this.groupBox_1_Single);
		this.tabPageTymps.Controls.Add(this.normativeBoxControl1000Hz);
		this.tabPageTymps.Controls.Add(this.normativeBoxControl226Hz);
		this.tabPageTymps.Name = "tabPageTymps";
		this.tabPageTymps.UseVisualStyleBackColor = true;
		this.groupBoxTympView.CaptionFormat = ZALNERO.Common.UI.Wrap.Clip;
		this.groupBoxTympView.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.groupBoxTympView.Controls.Add(this.admittanceSelectRadioBtn);
		this.groupBoxTympView.Controls.Add(this.complianceSelectRadioBtn);
		resources.ApplyResources(this.groupBoxTympView, "groupBoxTympView");
		this.groupBoxTympView.MakeRoomForImage = false;
		this.groupBoxTympView.Name = "groupBoxTympView";
		this.groupBoxTympView.TabStop = false;
		resources.ApplyResources(this.admittanceSelectRadioBtn, "admittanceSelectRadioBtn");
		this.admittanceSelectRadioBtn.ForeColor = System.Drawing.Color.White;
		this.admittanceSelectRadioBtn.Name = "admittanceSelectRadioBtn";
		this.admittanceSelectRadioBtn.TabStop = true;
		this.admittanceSelectRadioBtn.UseVisualStyleBackColor = true;
		this.admittanceSelectRadioBtn.CheckedChanged += new System.EventHandler(admittanceSelectRadioBtn_CheckedChanged);
		resources.ApplyResources(this.complianceSelectRadioBtn, "complianceSelectRadioBtn");
		this.complianceSelectRadioBtn.ForeColor = System.Drawing.Color.White;
		this.complianceSelectRadioBtn.Name = "complianceSelectRadioBtn";
		this.complianceSelectRadioBtn.TabStop = true;
		this.complianceSelectRadioBtn.UseVisualStyleBackColor = true;
		this.complianceSelectRadioBtn.CheckedChanged += new System.EventHandler(complianceSelectRadioBtn_CheckedChanged);
		this.tabControl2.BackColor = System.Drawing.Color.Maroon;
		this.tabControl2.Controls.Add(this.tabPageTymp1);
		this.tabControl2.Controls.Add(this.tabPageTymp2);
		this.tabControl2.Controls.Add(this.tabPageTymp3);
		resources.ApplyResources(this.tabControl2, "tabControl2");
		this.tabControl2.Name = "tabControl2";
		this.tabControl2.SelectedIndex = 0;
		this.tabPageTymp1.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
		this.tabPageTymp1.Controls.Add(this.tympSelectionControl1);
		resources.ApplyResources(this.tabPageTymp1, "tabPageTymp1");
		this.tabPageTymp1.Name = "tabPageTymp1";
		this.tabPageTymp1.UseVisualStyleBackColor = true;
		this.tympSelectionControl1.BackColor = System.Drawing.Color.Transparent;
		this.tympSelectionControl1.CheckBoxShowHide = false;
		this.tympSelectionControl1.ComboBoxSelector = null;
		resources.ApplyResources(this.tympSelectionControl1, "tympSelectionControl1");
		this.tympSelectionControl1.FreqSlider = 200;
		this.tympSelectionControl1.Hz = "               Hz";
		this.tympSelectionControl1.Name = "tympSelectionControl1";
		this.tympSelectionControl1.ShowB = false;
		this.tympSelectionControl1.ShowG = false;
		this.tympSelectionControl1.ShowP = false;
		this.tympSelectionControl1.ShowY = false;
		this.tympSelectionControl1.TestPropertyChangedEvent += new System.EventHandler(PropertyChanged);
		this.tabPageTymp2.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
		this.tabPageTymp2.Controls.Add(this.tympSelectionControl2);
		resources.ApplyResources(this.tabPageTymp2, "tabPageTymp2");
		this.tabPageTymp2.Name = "tabPageTymp2";
		this.tabPageTymp2.UseVisualStyleBackColor = true;
		this.tympSelectionControl2.BackColor = System.Drawing.Color.Transparent;
		this.tympSelectionControl2.CheckBoxShowHide = false;
		this.tympSelectionControl2.ComboBoxSelector = null;
		resources.ApplyResources(this.tympSelectionControl2, "tympSelectionControl2");
		this.tympSelectionControl2.FreqSlider = 200;
		this.tympSelectionControl2.Hz = "               Hz";
		this.tympSelectionControl2.Name = "tympSelectionControl2";
		this.tympSelectionControl2.ShowB = false;
		this.tympSelectionControl2.ShowG = false;
		this.tympSelectionControl2.ShowP = false;
		this.tympSelectionControl2.ShowY = false;
		this.tympSelectionControl2.TestPropertyChangedEvent += new System.EventHandler(PropertyChanged);
		this.tabPageTymp3.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
		this.tabPageTymp3.Controls.Add(this.tympSelectionControl3);
		resources.ApplyResources(this.tabPageTymp3, "tabPageTymp3");
		this.tabPageTymp3.Name = "tabPageTymp3";
		this.tabPageTymp3.UseVisualStyleBackColor = true;
		this.tympSelectionControl3.BackColor = System.Drawing.Color.Transparent;
		this.tympSelectionControl3.CheckBoxShowHide = false;
		this.tympSelectionControl3.ComboBoxSelector = null;
		resources.ApplyResources(this.tympSelectionControl3, "tympSelectionControl3");
		this.tympSelectionControl3.FreqSlider = 200;
		this.tympSelectionControl3.Hz = "               Hz";
		this.tympSelectionControl3.Name = "tympSelectionControl3";
		this.tympSelectionControl3.ShowB = false;
		this.tympSelectionControl3.ShowG = false;
		this.tympSelectionControl3.ShowP = false;
		this.tympSelectionControl3.ShowY = false;
		this.tympSelectionControl3.TestPropertyChangedEvent += new System.EventHandler(PropertyChanged);
		this.groupBoxShowWBTympNorm.CaptionFormat = ZALNERO.Common.UI.Wrap.Clip;
		this.groupBoxShowWBTympNorm.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.groupBoxShowWBTympNorm.Controls.Add(this.checkBoxShowWBTympNorm);
		resources.ApplyResources(this.groupBoxShowWBTympNorm, "groupBoxShowWBTympNorm");
		this.groupBoxShowWBTympNorm.MakeRoomForImage = false;
		this.groupBoxShowWBTympNorm.Name = "groupBoxShowWBTympNorm";
		this.groupBoxShowWBTympNorm.TabStop = false;
		resources.ApplyResources(this.checkBoxShowWBTympNorm, "checkBoxShowWBTympNorm");
		this.checkBoxShowWBTympNorm.ForeColor = System.Drawing.Color.White;
		this.checkBoxShowWBTympNorm.Name = "checkBoxShowWBTympNorm";
		this.checkBoxShowWBTympNorm.UseVisualStyleBackColor = false;
		this.checkBoxShowWBTympNorm.CheckedChanged += new System.EventHandler(PropertyChanged);
		this.groupBox_1_Single.CaptionFormat = ZALNERO.Common.UI.Wrap.Clip;
		this.groupBox_1_Single.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.groupBox_1_Single.Controls.Add(this.radioButtonRatio);
		this.groupBox_1_Single.Controls.Add(this.radioButtonPressure);
		this.groupBox_1_Single.Controls.Add(this.radioButtonCompliance);
		resources.ApplyResources(this.groupBox_1_Single, "groupBox_1_Single");
		this.groupBox_1_Single.MakeRoomForImage = false;
		this.groupBox_1_Single.Name = "groupBox_1_Single";
		this.groupBox_1_Single.TabStop = false;
		resources.ApplyResources(this.radioButtonRatio, "radioButtonRatio");
		this.radioButtonRatio.ForeColor = System.Drawing.Color.White;
		this.radioButtonRatio.Name = "radioButtonRatio";
		this.radioButtonRatio.TabStop = true;
		this.radioButtonRatio.UseVisualStyleBackColor = true;
		resources.ApplyResources(this.radioButtonPressure, "radioButtonPressure");
		this.radioButtonPressure.ForeColor = System.Drawing.Color.White;
		this.radioButtonPressure.Name = "radioButtonPressure";
		this.radioButtonPressure.TabStop = true;
		this.radioButtonPressure.UseVisualStyleBackColor = true;
		this.radioButtonPressure.CheckedChanged += new System.EventHandler(PropertyChanged);
		resources.ApplyResources(this.radioButtonCompliance, "radioButtonCompliance");
		this.radioButtonCompliance.ForeColor = System.Drawing.Color.White;
		this.radioButtonCompliance.Name = "radioButtonCompliance";
		this.radioButtonCompliance.TabStop = true;
		this.radioButtonCompliance.UseVisualStyleBackColor = true;
		this.radioButtonCompliance.CheckedChanged += new System.EventHandler(PropertyChanged);
		this.normativeBoxControl1000Hz.BackColor = System.Drawing.Color.Transparent;
		resources.ApplyResources(this.normativeBoxControl1000Hz, "normativeBoxControl1000Hz");
		this.normativeBoxControl1000Hz.Name = "normativeBoxControl1000Hz";
		this.normativeBoxControl1000Hz.ShowNormativeData = false;
		this.normativeBoxControl1000Hz.TestType = ZALNERO.Titan.Suite.Impedance.Enums.TestType.Tympanometry;
		this.normativeBoxControl1000Hz.wBTSingleTympFrequency = ZALNERO.Titan.Suite.Impedance.Enums.WBTSingleTympFrequency.Freq226Hz;
		this.normativeBoxControl1000Hz.TestPropertyChangedEvent += new System.EventHandler(PropertyChanged);
		this.normativeBoxControl226Hz.BackColor = System.Drawing.Color.Transparent;
		resources.ApplyResources(this.normativeBoxControl226Hz, "normativeBoxControl226Hz");
		this.normativeBoxControl226Hz.Name = "normativeBoxControl226Hz";
		this.normativeBoxControl226Hz.ShowNormativeData = false;
		this.normativeBoxControl226Hz.TestType = ZALNERO.Titan.Suite.Impedance.Enums.TestType.Tympanometry;
		this.normativeBoxControl226Hz.wBTSingleTympFrequency = ZALNERO.Titan.Suite.Impedance.Enums.WBTSingleTympFrequency.Freq226Hz;
		this.normativeBoxControl226Hz.TestPropertyChangedEvent += new System.EventHandler(PropertyChanged);
		resources.ApplyResources(this.tabPageAbs, "tabPageAbs");
		this.tabPageAbs.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
		this.tabPageAbs.Controls.Add(this.groupBox_SCD_Absorbance_Difference);
		this.tabPageAbs.Controls.Add(this.groupBox_PeakPressure_Single_absorbance_parameters);
		this.tabPageAbs.Controls.Add(this.groupBox_AmbientPressure_SingleAbsorbanceParameters);
		this.tabPageAbs.Controls.Add(this.singleAbsorbance_1_NormativeData);
		this.tabPageAbs.Name = "tabPageAbs";
		this.tabPageAbs.UseVisualStyleBackColor = true;
		this.groupBox_SCD_Absorbance_Difference.CaptionFormat = ZALNERO.Common.UI.Wrap.Clip;
		this.groupBox_SCD_Absorbance_Difference.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.groupBox_SCD_Absorbance_Difference.Controls.Add(this.checkBoxShowScdAbsDifferenceGraph);
		resources.ApplyResources(this.groupBox_SCD_Absorbance_Difference, "groupBox_SCD_Absorbance_Difference");
		this.groupBox_SCD_Absorbance_Difference.MakeRoomForImage = false;
		this.groupBox_SCD_Absorbance_Difference.Name = "groupBox_SCD_Absorbance_Difference";
		this.groupBox_SCD_Absorbance_Difference.TabStop = false;
		resources.ApplyResources(this.checkBoxShowScdAbsDifferenceGraph, "checkBoxShowScdAbsDifferenceGraph");
		this.checkBoxShowScdAbsDifferenceGraph.ForeColor = System.Drawing.Color.White;
		this.checkBoxShowScdAbsDifferenceGraph.Name = "checkBoxShowScdAbsDifferenceGraph";
		this.checkBoxShowScdAbsDifferenceGraph.UseVisualStyleBackColor = true;
		this.checkBoxShowScdAbsDifferenceGraph.CheckedChanged += new System.EventHandler(checkBoxShow_SCD_Absorbance_Difference_Graph_CheckedChanged);
		this.groupBox_PeakPressure_Single_absorbance_parameters.CaptionFormat = ZALNERO.Common.UI.Wrap.Clip;
		this.groupBox_PeakPressure_Single_absorbance_parameters.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.groupBox_PeakPressure_Single_absorbance_parameters.Controls.Add(this.checkBoxOverlayAmbientPressure);
		this.groupBox_PeakPressure_Single_absorbance_parameters.Controls.Add(this.checkBoxShow_PeakPressure_Asorbance_Ggraph);
		resources.ApplyResources(this.groupBox_PeakPressure_Single_absorbance_parameters, "groupBox_PeakPressure_Single_absorbance_parameters");
		this.groupBox_PeakPressure_Single_absorbance_parameters.MakeRoomForImage = false;
		this.groupBox_PeakPressure_Single_absorbance_parameters.Name = "groupBox_PeakPressure_Single_absorbance_parameters";
		this.groupBox_PeakPressure_Single_absorbance_parameters.TabStop = false;
		resources.ApplyResources(this.checkBoxOverlayAmbientPressure, "checkBoxOverlayAmbientPressure");
		this.checkBoxOverlayAmbientPressure.ForeColor = System.Drawing.Color.White;
		this.checkBoxOverlayAmbientPressure.Name = "checkBoxOverlayAmbientPressure";
		this.checkBoxOverlayAmbientPressure.UseVisualStyleBackColor = true;
		this.checkBoxOverlayAmbientPressure.CheckStateChanged += new System.EventHandler(checkBoxOverlayAmbientPressure_CheckStateChanged);
		resources.ApplyResources(this.checkBoxShow_PeakPressure_Asorbance_Ggraph, "checkBoxShow_PeakPressure_Asorbance_Ggraph");
		this.checkBoxShow_PeakPressure_Asorbance_Ggraph.ForeColor = System.Drawing.Color.White;
		this.checkBoxShow_PeakPressure_Asorbance_Ggraph.Name = "checkBoxShow_PeakPressure_Asorbance_Ggraph";
		this.checkBoxShow_PeakPressure_Asorbance_Ggraph.UseVisualStyleBackColor = true;
		this.checkBoxShow_PeakPressure_Asorbance_Ggraph.CheckStateChanged += new System.EventHandler(checkBoxShow_PeakPressure_Asorbance_Ggraph_CheckStateChanged);
		this.groupBox_AmbientPressure_SingleAbsorbanceParameters.CaptionFormat = ZALNERO.Common.UI.Wrap.Clip;
		this.groupBox_AmbientPressure_SingleAbsorbanceParameters.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.groupBox_AmbientPressure_SingleAbsorbanceParameters.Controls.Add(this.checkBoxOverlayPeakPressure);
		this.groupBox_AmbientPressure_SingleAbsorbanceParameters.Controls.Add(this.checkShow_AmbientPressure_Absorbance_Graph);
		resources.ApplyResources(this.groupBox_AmbientPressure_SingleAbsorbanceParameters, "groupBox_AmbientPressure_SingleAbsorbanceParameters");
		this.groupBox_AmbientPressure_SingleAbsorbanceParameters.MakeRoomForImage = false;
		this.groupBox_AmbientPressure_SingleAbsorbanceParameters.Name = "groupBox_AmbientPressure_SingleAbsorbanceParameters";
		this.groupBox_AmbientPressure_SingleAbsorbanceParameters.TabStop = false;
		resources.ApplyResources(this.checkBoxOverlayPeakPressure, "checkBoxOverlayPeakPressure");
		this.checkBoxOverlayPeakPressure.ForeColor = System.Drawing.Color.White;
		this.checkBoxOverlayPeakPressure.Name = "checkBoxOverlayPeakPressure";
		this.checkBoxOverlayPeakPressure.UseVisualStyleBackColor = true;
		this.checkBoxOverlayPeakPressure.CheckStateChanged += new System.EventHandler(PropertyChanged);
		resources.ApplyResources(this.checkShow_AmbientPressure_Absorbance_Graph, "checkShow_AmbientPressure_Absorbance_Graph");
		this.checkShow_AmbientPressure_Absorbance_Graph.ForeColor = System.Drawing.Color.White;
		this.checkShow_AmbientPressure_Absorbance_Graph.Name = "checkShow_AmbientPressure_Absorbance_Graph";
		this.checkShow_AmbientPressure_Absorbance_Graph.UseVisualStyleBackColor = true;
		this.checkShow_AmbientPressure_Absorbance_Graph.CheckStateChanged += new System.EventHandler(checkShow_AmbientPressure_Absorbance_Graph_CheckStateChanged);
		this.singleAbsorbance_1_NormativeData.CaptionFormat = ZALNERO.Common.UI.Wrap.Clip;
		this.singleAbsorbance_1_NormativeData.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.singleAbsorbance_1_NormativeData.Controls.Add(this.checkBoxShowWBAExamples);
		this.singleAbsorbance_1_NormativeData.Controls.Add(this.checkBox_1_ShowNormDataFor_5_95_Range);
		this.singleAbsorbance_1_NormativeData.Controls.Add(this.checkBox_1_ShowNormDataFor_10_90_Range);
		resources.ApplyResources(this.singleAbsorbance_1_NormativeData, "singleAbsorbance_1_NormativeData");
		this.singleAbsorbance_1_NormativeData.MakeRoomForImage = false;
		this.singleAbsorbance_1_NormativeData.Name = "singleAbsorbance_1_NormativeData";
		this.singleAbsorbance_1_NormativeData.TabStop = false;
		resources.ApplyResources(this.checkBoxShowWBAExamples, "checkBoxShowWBAExamples");
		this.checkBoxShowWBAExamples.ForeColor = System.Drawing.Color.White;
		this.checkBoxShowWBAExamples.Name = "checkBoxShowWBAExamples";
		this.checkBoxShowWBAExamples.UseVisualStyleBackColor = true;
		this.checkBoxShowWBAExamples.CheckedChanged += new System.EventHandler(PropertyChanged);
		resources.ApplyResources(this.checkBox_1_ShowNormDataFor_5_95_Range, "checkBox_1_ShowNormDataFor_5_95_Range");
		this.checkBox_1_ShowNormDataFor_5_95_Range.ForeColor = System.Drawing.Color.White;
		this.checkBox_1_ShowNormDataFor_5_95_Range.Name = "checkBox_1_ShowNormDataFor_5_95_Range";
		this.checkBox_1_ShowNormDataFor_5_95_Range.UseVisualStyleBackColor = true;
		this.checkBox_1_ShowNormDataFor_5_95_Range.CheckedChanged += new System.EventHandler(PropertyChanged);
		resources.ApplyResources(this.checkBox_1_ShowNormDataFor_10_90_Range, "checkBox_1_ShowNormDataFor_10_90_Range");
		this.checkBox_1_ShowNormDataFor_10_90_Range.ForeColor = System.Drawing.Color.White;
		this.checkBox_1_ShowNormDataFor_10_90_Range.Name = "checkBox_1_ShowNormDataFor_10_90_Range";
		this.checkBox_1_ShowNormDataFor_10_90_Range.UseVisualStyleBackColor = true;
		this.checkBox_1_ShowNormDataFor_10_90_Range.CheckedChanged += new System.EventHandler(PropertyChanged);
		resources.ApplyResources(this, "$this");
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.DarkRed;
		base.Controls.Add(this.tableLayoutPanel1);
		base.Name = "WideBandTympanometrySetupControl2";
		this.tableLayoutPanel1.ResumeLayout(false);
		this.tableLayoutPanel1.PerformLayout();
		this.DefaultViewGroupBox.ResumeLayout(false);
		this.DefaultViewGroupBox.PerformLayout();
		this.tabControl1.ResumeLayout(false);
		this.tabPageGeneral.ResumeLayout(false);
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		this.tabPage3D.ResumeLayout(false);
		this.groupBox3D.ResumeLayout(false);
		this.groupBox3D.PerformLayout();
		this.tabPageTymps.ResumeLayout(false);
		this.groupBoxTympView.ResumeLayout(false);
		this.groupBoxTympView.PerformLayout();
		this.tabControl2.ResumeLayout(false);
		this.tabPageTymp1.ResumeLayout(false);
		this.tabPageTymp2.ResumeLayout(false);
		this.tabPageTymp3.ResumeLayout(false);
		this.groupBoxShowWBTympNorm.ResumeLayout(false);
		this.groupBoxShowWBTympNorm.PerformLayout();
		this.groupBox_1_Single.ResumeLayout(false);
		this.groupBox_1_Single.PerformLayout();
		this.tabPageAbs.ResumeLayout(false);
		this.groupBox_SCD_Absorbance_Difference.ResumeLayout(false);
		this.groupBox_SCD_Absorbance_Difference.PerformLayout();
		this.groupBox_PeakPressure_Single_absorbance_parameters.ResumeLayout(false);
		this.groupBox_PeakPressure_Single_absorbance_parameters.PerformLayout();
		this.groupBox_AmbientPressure_SingleAbsorbanceParameters.ResumeLayout(false);
		this.groupBox_AmbientPressure_SingleAbsorbanceParameters.PerformLayout();
		this.singleAbsorbance_1_NormativeData.ResumeLayout(false);
		this.singleAbsorbance_1_NormativeData.PerformLayout();
		base.ResumeLayout(false);
	}
}
