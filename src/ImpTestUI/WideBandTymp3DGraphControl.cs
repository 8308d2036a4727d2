/*
 * Shows a wide-band tympanometry measurement as a 3D absorbance surface over frequency and
 * pressure, with two slice lines, a grid, result labels and preset views. Data arrives through the
 * session callbacks. OnStartTest picks the test and the ear. OnDataReady copies the growing result
 * matrix into the shared xData, yData and zData buffers during a run. OnTestDone and Update3DGraph
 * redraw the finished result, set up the sliders and fill the labels. The sliders and checkboxes
 * position the slice lines on the same buffers, and the chosen ear decides which result matrix and
 * colour map are used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Titan.Suite.Impedance.WBT;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ImpCommon.Tools;
using System.Xml.Serialization;
using System.Globalization;
using ImpCommon;
using ZALNERO.Common.IaGraph.Curves;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.Common.IaGraph3D;
using ZALNERO.Common.UI;
using ZALNERO.Common.Logic.Tools;
using Point = System.Drawing.Point;

namespace ImpTestUI
{
	using System.Collections.Generic;

	using ZALNERO.Common.GeneralSuiteAndModuleInterface;
	using ZALNERO.Common.IaGraph3D;
	using ZALNERO.Common.UI;
	using ZALNERO.SuiteCommon.SuiteResources.Properties;
	using ZALNERO.Titan.Suite.Impedance;
	using ZALNERO.Titan.Suite.Impedance.Enums;
	using ZALNERO.Titan.Suite.Impedance.ImpTestData;
	using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
	using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
	using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
	using ZALNERO.Titan.Suite.Impedance.WBT;
	using ImpCommon;
	using ImpCommon.Tools;

	using ZALNERO.Common.Logic.Tools;
	using System.Windows.Forms;
	using ZALNERO.Common.UI.TransitionHelpers;
	using ZALNERO.Common.DisplayWizard.Interfaces;

	/// <summary>
	/// This class is for showing WBT measurements in a 3D graph.
	/// </summary>
	public class WideBandTymp3DGraphControl : TitanUserControl,
		IDockingControl,
		ZALNERO.Titan.Suite.Impedance.ISessionObserver,
		ControlTransferInterface,
		ISettingObserver
	{
		#region private members

		/// <summary>
		/// Slice across the surface at one frequency. Its SliceValue is taken from xData at the
		/// frequency slider's index, and the single-frequency checkbox shows or hides it.
		/// </summary>
		private SurfaceLineCurve surfaceLineX;

		/// <summary>
		/// Slice across the surface at one pressure. Its SliceValue is taken from yData at the
		/// pressure slider's index, and the single-pressure checkbox shows or hides it.
		/// </summary>
		private SurfaceLineCurve surfaceLineY;

		/// <summary>
		/// The absorbance surface. It is created with the field so the constructor can build the
		/// slice and grid curves on top of it.
		/// </summary>
		private SurfaceCurve curve3D = new SurfaceCurve();

		/// <summary>
		/// Grid drawn on the surface. It is added to and removed from the chart as data and views
		/// change, and gridAdded records whether it is on the chart now.
		/// </summary>
		private GridCurve gridCurve;

		/// <summary>
		/// Set while the pressure view preset is checked. The view handlers keep at most one of
		/// this and frequencyView true.
		/// </summary>
		private bool pressureView;

		private bool frequencyView;

		/// <summary>
		/// True while the results panel is visible. When false, SetValueText puts the results into
		/// the test-name tooltip instead.
		/// </summary>
		private bool showSingleLines = true;

		/// <summary>
		/// Test whose data is drawn; -1 means none. Every data lookup in this control goes through
		/// this index.
		/// </summary>
		private int TestIndex { get; set; } = -1;

		/// <summary>
		/// Frequencies, one per matrix column; copied once per first data set.
		/// </summary>
		private double[] xData;

		/// <summary>
		/// Pressure axis of fixed length numberOfPressures; entries after the measured pressures
		/// are NaN, which GetZeroPressureIndex uses as an end marker.
		/// </summary>
		private double[] yData;

		/// <summary>
		/// Absorbance indexed as [frequency, pressure], laid out to match xData and yData.
		/// </summary>
		private double[,] zData;

		/// <summary>
		/// Fixed capacity of yData and of the pressure dimension of zData, so a run can fill it
		/// without reallocating.
		/// </summary>
		private int numberOfPressures = 900;

		/// <summary>
		/// When true, the next data pass reallocates the buffers and sets up curves and grid;
		/// ClearCurrentControl sets it back to true.
		/// </summary>
		private bool firstDataSet = true;

		private EarSide earSide = EarSide.Auto;

		/// <summary>
		/// Slice checkbox state saved while a run or a view preset forces the checkbox, and
		/// restored afterwards.
		/// </summary>
		private bool previouslySingleFrequency;

		private bool previouslySinglePressure = true;

		/// <summary>
		/// Re-entrancy guard: each view handler unchecks the other view checkbox, and this flag
		/// makes the second handler return at once.
		/// </summary>
		private bool handlingCheckChanged;

		/// <summary>
		/// Set while the chart turns back to Caricature before moving on to nextViewingMode;
		/// chart3dControl1_RotationDone reads and clears it.
		/// </summary>
		private bool handlingLargeRotation;

		private bool gridAdded;

		private ViewingMode nextViewingMode;

		/// <summary>
		/// Preset last requested through the view checkboxes; Caricature counts as the plain 3D
		/// view.
		/// </summary>
		private ViewingMode currentViewingMode;

		/// <summary>
		/// viewMode and the three doubles after it are out-parameters filled by timer1_Tick.
		/// </summary>
		private ViewingMode viewMode;

		private double spinAngle;

		private double flipAngle;

		private double zoomValue;

		/// <summary>
		/// Indexes into yData that get a grid line, built with a fixed pressure spacing in
		/// OnDataReady and Update3DGraph.
		/// </summary>
		private int[] yIndexes;

		/// <summary>
		/// Ear selection mode. The menu handlers leave exactly one of showSelectedEar, showLeft and
		/// showRight true.
		/// </summary>
		private bool showSelectedEar = true;

		/// <summary>
		/// True from OnStartTest of an associated WBT test until OnTestDone; OnDataReady ignores
		/// data while it is false.
		/// </summary>
		private bool runThisTest;

		/// <summary>
		/// Settings of the current test once SetTestIndex has run. The sliders and the timer write
		/// values back into it.
		/// </summary>
		private WideBandTympanometrySettings wbtSettings = new WideBandTympanometrySettings();

		/// <summary>
		/// Width threshold (567) above which the long label texts are used. In the wide layout it
		/// is also the base for slider width.
		/// </summary>
		private int largeWidth = 512 + 55;
		/// <summary>
		/// Height threshold above which the results panel is shown, if the license flag allows it.
		/// </summary>
		private int largeHeight = 361;

		private bool showLeft;

		private bool showRight;

		/// <summary>
		/// Set by LoadedByDisplayWizard; it stops contextMenuStrip1_Opening from replacing the
		/// wizard's menu.
		/// </summary>
		private bool isUsedFromDisplayWizard = false;

		/// <summary>
		/// Rainbow map used for the multicolour mode and for the Auto ear.
		/// </summary>
		private Color[] multiColors;

		/// <summary>
		/// True while the three curves are on the chart, so the first data pass does not add them a
		/// second time.
		/// </summary>
		private bool curvesAdded;

		/// <summary>
		/// Result values shown in the labels. OnChangeSelectedEar resets them to NaN, and NaN is
		/// displayed as "-".
		/// </summary>
		private double resonenceFrequency;

		private double earVolume;

		private bool prematureStopped;

		private double peakPressure;

		private double compliance226Hz;

		private double compliance1000Hz;

		/// <summary>
		/// True once a finished or selected result has been loaded; without it every result label
		/// shows "-".
		/// </summary>
		private bool measurementExists;

		private bool showWithMultiColor = true;

		/// <summary>
		/// -1 lies outside any slider range, so the first slider setup resets it to the slider
		/// minimum.
		/// </summary>
		private int currentFrequencyIdx = -1;

		/// <summary>
		/// -1000 lies outside any slider range, so the first setup moves the pressure slider to the
		/// pressure nearest zero.
		/// </summary>
		private int currentPressureIdx = -1000;
		/// <summary>
		/// When false, the results panel stays hidden whatever the control's height.
		/// </summary>
		private bool hasABSLicense = true;

		/// <summary>
		/// Identifies which colour map is on the chart, so UpdateColor only pushes a map when the
		/// choice changes.
		/// </summary>
		enum ColorId
		{
			MultiColor,
			LeftColor,
			RightColor
		}

		/// <summary>
		/// Starts at MultiColor, the enum's default value.
		/// </summary>
		private ColorId colorId;

		/// <summary>
		/// Copied from the result's IsValidVolume. When false, SetValueText shows the ear volume as
		/// "&gt;" plus a whole number and blanks the other values.
		/// </summary>
		private bool isvalidmeasurement;

		private readonly ZALNERO.Titan.Suite.Impedance.LicenseHolder license;


		#endregion

		#region code

		public WideBandTymp3DGraphControl()
		{
			// Registers the control with AutoDispose.
			AutoDispose.Add(this);
			this.testType = TestType.WideBandTympanometry;

			// Seven colours from red to violet for the absorbance colour scale.
			this.multiColors = new Color[]
				{
					Color.Red,
					Color.Orange,
					Color.Yellow,
					Color.Green,
					Color.Blue,
					Color.Indigo,
					Color.Violet,
				};

			// The chart must exist before InitializeComponent runs, because the designer code
			// raises Resize, and the resize handler sizes Chart.
			this.Chart = new Chart3dControl();

			this.InitializeComponent();


			this.panel3d.Controls.Add(this.Chart);

			this.Chart.Location = new Point(0, 0);
			this.Chart.Name = "chart3dControl1";
			this.Chart.Size = new Size(614, 552);
			this.Chart.TabIndex = 3;

			// Both slice lines are bound to curve3D; the boolean chooses the direction of the
			// slice.
			surfaceLineX = new SurfaceLineCurve(curve3D, true) { Thickness = 5 };
			surfaceLineY = new SurfaceLineCurve(curve3D, false) { Thickness = 5 };

			gridCurve = new GridCurve(curve3D);

			// Events
			this.Chart.RotationDone += chart3dControl1_RotationDone;

			// Curves...
			this.Chart.AddCurve(surfaceLineX);
			this.Chart.AddCurve(surfaceLineY);

			// All three curves are on the chart from here on; curvesAdded records this so data
			// passes do not add them again.
			this.Chart.AddCurve(curve3D);
			curvesAdded = true;

			// The frequency axis spans 226 to 8000 on a logarithmic scale and is labelled in kHz
			// through the custom labels below.
			this.Chart.XAxis.Min = 226;
			this.Chart.XAxis.Max = 8000;

			// Min is 300 and Max is -600, so the pressure axis runs from positive to negative.
			this.Chart.YAxis.Min = 300;
			this.Chart.YAxis.Max = -600;

			// Absorbance is stored as a fraction from 0 to 1, and the custom labels show it as a
			// percentage.
			this.Chart.ZAxis.Max = 1.0;
			this.Chart.ZAxis.Min = 0.0;

			this.Chart.XAxis.Logarithmic = true;

			// Custom axis labels...
			this.Chart.XAxis.AddCustomLabel(250, " .25 ");
			this.Chart.XAxis.AddCustomLabel(500, " .5 ");
			this.Chart.XAxis.AddCustomLabel(1000, " 1 ");
			this.Chart.XAxis.AddCustomLabel(2000, " 2 ");
			this.Chart.XAxis.AddCustomLabel(4000, " 4 ");
			this.Chart.XAxis.AddCustomLabel(8000, " 8 ");

			this.Chart.YAxis.AddCustomLabel(200, " 200 ");
			this.Chart.YAxis.AddCustomLabel(0, " 0 ");
			this.Chart.YAxis.AddCustomLabel(-200, " -200 ");
			this.Chart.YAxis.AddCustomLabel(-400, " -400 ");
			this.Chart.YAxis.AddCustomLabel(-600, " -600 ");

			// Legend bar...
			this.Chart.LegendBarSetup(100, 0, 20, "%");

			this.Chart.GridLines(true);

			// Labels every 0.2 so that 0.2 reads as 20%.
			this.Chart.ZAxis.AddCustomLabel(0, " 0% ");
			this.Chart.ZAxis.AddCustomLabel(0.2, " 20% ");
			this.Chart.ZAxis.AddCustomLabel(0.4, " 40% ");
			this.Chart.ZAxis.AddCustomLabel(0.6, " 60% ");
			this.Chart.ZAxis.AddCustomLabel(0.8, " 80% ");
			this.Chart.ZAxis.AddCustomLabel(1.0, " 100% ");

			this.Chart.XAxis.UnitText = ImpCommon.Properties.Resources.stringFrequencykHz;
			this.Chart.YAxis.UnitText = ImpCommon.Properties.Resources.stringPressuredaPa;
			this.Chart.ZAxis.UnitText = ImpCommon.Properties.Resources.StringWBA;

			this.Chart.ZAxis.OffsetAxisLabel(-0.1, 0, 0);

			// Runs the layout once so the panels and the chart have sizes before the first data
			// arrives.
			this.WideBandTymp3DGraphControl_Resize(null, null);


			// Result labels start with "-" until a measurement is loaded.
			this.labelEquivalentEarVol.Text = string.Format(ImpCommon.Properties.Resources.stringEquivalentEarVolume, "-");
			this.labelResonanceFrequency.Text = string.Format(ImpCommon.Properties.Resources.stringResonanceFrequency, "-");
			this.labelPeakPressure.Text = string.Format(ImpCommon.Properties.Resources.PeakPressure, "-");

			this.panelResults.BackColor = Color.FromArgb(230, 241, 244);

			this.checkBoxSingleFrequency.Text = ImpCommon.Properties.Resources.stringDrawPressureLine;
			this.checkBoxPressureView.Text = ImpCommon.Properties.Resources.stringTympView;

			this.checkBoxSinglePressure.Text = ImpCommon.Properties.Resources.stringDrawAbsorbanceLine;
			this.checkBoxFrequencyView.Text = ImpCommon.Properties.Resources.stringAbsorbanceView;

			// Default is pressure slice on; OnStartTest saves this state before clearing it for
			// the run.
			this.checkBoxSinglePressure.Checked = true;

			// The timer only runs between Activate and Deactivate.
			this.timer1.Enabled = false;

			this.sliderSingleFrequency.BackColor = this.panelResults.BackColor;
			this.sliderSinglePressure.BackColor = this.panelResults.BackColor;

			this.sliderSingleFrequency.PaintType = Slider.PaintTypes.Points;
			this.sliderSinglePressure.PaintType = Slider.PaintTypes.Points;

			// Placeholder range; SetupSliders and Update3DGraph reset the ranges to the matrix
			// size.
			this.sliderSingleFrequency.Maximum = 100;
			this.sliderSingleFrequency.Minimum = 0;

			this.sliderSinglePressure.Maximum = 100;
			this.sliderSinglePressure.Minimum = 0;

			this.labelCompliance.ForeColor = Color.Black;
			this.labelEquivalentEarVol.ForeColor = Color.Black;
			this.labelFrequency.ForeColor = Color.Black;
			this.labelPeakPressure.ForeColor = Color.Black;
			this.labelPressure.ForeColor = Color.Black;
			this.labelResonanceFrequency.ForeColor = Color.Black;

			this.checkBoxFrequencyView.ForeColor = Color.Black;
			this.checkBoxPressureView.ForeColor = Color.Black;
			this.checkBoxSingleFrequency.ForeColor = Color.Black;
			this.checkBoxSinglePressure.ForeColor = Color.Black;

			this.BackColor = Color.White;
			this.panel3d.BackColor = Colors.WhiteTransparent;

			this.labelTestName1.ForeColor = Color.Black;
			this.labelTestName1.Font = new Font("Tahoma", 14, FontStyle.Regular, GraphicsUnit.Point, 0);

			// Applies the colour map for the starting ear; with the default Auto and colorId
			// MultiColor nothing changes on the chart.
			UpdateColor();

			// Subscribes to license changes; LicenseChangeEvent re-evaluates the results panel
			// only in the settings view.
			license = LicenseHolder.Instance();
			license.LicenseChangeEvent += this.LicenseChangeEvent;
		}

		private void WideBandTymp3DGraphControl_Load(object sender, EventArgs e)
		{
			// The ear is taken from the global selection, or from the fixed left or right choice
			// when showSelectedEar is off.
			if (showSelectedEar)
			{
				this.OnChangeSelectedEar(LogicManager.Instance().Earside);
			}
			else if (showLeft)
			{
				this.OnChangeSelectedEar(EarSide.Left);
			}
			else
			{
				this.OnChangeSelectedEar(EarSide.Right);
			}
			LicenseChangeEvent();
		}

		void LicenseChangeEvent()
		{
			// The license is only re-checked while the application is in the settings view.
			if (LogicManager.Instance().ViewState == TitanViewState.Settings)
			{
				hasABSLicense = license.HasLicense(TestType.ECochG);
				UpdateLicenseView(hasABSLicense);
			}
		}

		private void UpdateLicenseView(bool wba)
		{
			hasABSLicense = wba;
			// Rerunning the resize handler shows or hides the results panel according to the new
			// flag.
			this.WideBandTymp3DGraphControl_Resize(this, null);
		}

		private void chart3dControl1_RotationDone()
		{
			// First half of a two-step rotation. The chart has reached Caricature, so it now turns
			// to the preset that was requested.
			if (this.handlingLargeRotation)
			{
				this.Chart.SetViewingMode(this.nextViewingMode);
				this.handlingLargeRotation = false;
			}
			else
			{
				// Rotation finished: unlock the view checkboxes, which the view handlers disabled
				// while the chart turned.
				this.checkBoxFrequencyView.Enabled = true;
				this.checkBoxPressureView.Enabled = true;

				// Restores the slice checkboxes that a view preset forced on, except where that
				// preset is still active.
				if (!this.frequencyView)
				{
					this.checkBoxSinglePressure.Checked = this.previouslySinglePressure;
				}
				if (!this.pressureView)
				{
					this.checkBoxSingleFrequency.Checked = this.previouslySingleFrequency;
				}

				// Back in the plain 3D view without a grid: Update3DGraph clears and reloads the
				// data, which puts the grid back because ClearCurrentControl resets firstDataSet.
				if (!this.pressureView && !this.frequencyView && !this.gridAdded && this.curve3D.XData != null && this.curve3D.XData.Length > 0)
				{
					this.Update3DGraph();
					this.gridAdded = true;
				}
			}
		}

		public WBT.WideBandTympanometryControl ParentControl { get; set; }

		#region IDockingControl Members

		/// <summary>
		/// Creates a fresh instance for the docking host; no state is copied.
		/// </summary>
		public UserControl Create()
		{
			return new WideBandTymp3DGraphControl();
		}

		public DockStyle GetDockStyle()
		{
			return this.Dock;
		}


		public Size GetDefaultSize()
		{
			// Minimum size the docking host uses by default.
			return new Size(50, 50);
		}

		public void LoadedByDisplayWizard(List<ZALNERO.Common.DisplayWizard.HelperClasses.TestEntry> testes)
		{
			// The wizard supplies its own menu, and this flag stops contextMenuStrip1_Opening from
			// replacing it.
			this.isUsedFromDisplayWizard = true;
			this.ContextMenuStrip = contextMenuStrip1;

			this.contextMenuStrip1.Items.Clear();

			//Insert action for switching between left and right and show from selected here
			this.leftToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringLeft.ToLower();
			this.rightToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringRight.ToLower();
			this.showSelectedToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringSelectedEar.ToLower();

			this.contextMenuStrip1.Items.Add(this.leftToolStripMenuItem);
			this.contextMenuStrip1.Items.Add(this.rightToolStripMenuItem);
			this.contextMenuStrip1.Items.Add(this.showSelectedToolStripMenuItem);
			this.contextMenuStrip1.Items.Add(new ToolStripSeparator());

			// With no saved associations, the control is associated with every WBT entry found in
			// the list.
			bool associateAll = (this.AssociatedTests.Count == 0);

			// testIndex counts every entry in testes, not only WBT ones, so association indexes
			// and Tags match positions in the full list.
			int testIndex = 0;
			foreach (ZALNERO.Common.DisplayWizard.HelperClasses.TestEntry test in testes)
			{
				//Add submenus from the tests it is possibly associated with.
				if (test.testType == ZALNERO.Common.DisplayWizard.HelperClasses.DWTestType.WideBandTympanometry)
				{
					if (associateAll)
					{
						AssociateWithTest(testIndex);
					}
					ToolStripMenuItem associateTestMenuEntry = new ToolStripMenuItem(ImpCommon.Properties.Resources.StringShowFrom + " " + test.testName)
					{
						CheckOnClick = true,
						Checked = false
					};
					if (this.AssociatedTestsContains(testIndex))
					{
						associateTestMenuEntry.Checked = true;
					}
					// MergeIndex 101 plus the position keeps these entries after the ear items
					// when menus are merged.
					associateTestMenuEntry.MergeIndex = 101 + testIndex;
					associateTestMenuEntry.Tag = testIndex;
					this.ContextMenuStrip.Items.Add(associateTestMenuEntry);
					associateTestMenuEntry.Click += new EventHandler(DWAssociateTest_Click);
				}
				testIndex++;
			}
		}

		public void UnloadedByDisplayWizard()
		{
			// Detaches the context menu once the wizard no longer hosts the control.
			this.ContextMenuStrip = null;
		}

		private void UpdateContextMenu()
		{
			this.leftToolStripMenuItem.Checked = showLeft;
			this.rightToolStripMenuItem.Checked = showRight;
			this.showSelectedToolStripMenuItem.Checked = showSelectedEar;
		}

		internal void leftToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// A fixed ear turns off following the global selection, so OnChangeSelectedEar keeps
			// this ear instead of overwriting it.
			earSide = EarSide.Left;
			showLeft = true;
			showRight = false;
			showSelectedEar = false;
			OnChangeSelectedEar(EarSide.Left);
			this.UpdateContextMenu();
		}

		internal void rightToolStripMenuItem_Click(object sender, EventArgs e)
		{
			earSide = EarSide.Right;
			showLeft = false;
			showRight = true;
			showSelectedEar = false;
			OnChangeSelectedEar(EarSide.Right);
			this.UpdateContextMenu();
		}

		internal void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showLeft = false;
			showRight = false;
			showSelectedEar = true;
			// Auto is passed only as a placeholder; OnChangeSelectedEar leaves earSide unchanged
			// here, because showSelectedEar is already true.
			OnChangeSelectedEar(EarSide.Auto);
			this.UpdateContextMenu();
		}


		public IDockingControl Clone()
		{
			// The clone keeps ear, name and associations but not loaded data or view state.
			return new WideBandTymp3DGraphControl
			{
				earSide = earSide,
				Name = ImpConstants.WideBandTymp3DControlName,
				AssociatedTests = this.AssociatedTests,
			};
		}

		#endregion

		#region ISessionObserver Members

		/// <summary>
		/// Invokes when the measure phase is started.
		/// </summary>
		public void OnStartTest(int testIndex, int subIndex)
		{
			// Only tests listed in AssociatedTests start a run on this control; an empty list
			// matches nothing here.
			bool associated = false;
			foreach (int test in this.AssociatedTests)
			{
				if (test == testIndex)
				{
					associated = true;
					break;
				}
			}
			if (!associated)
				return;

			// Saves the slice checkbox states so OnTestDone can restore them, then hides both
			// slices while data is streaming.
			this.previouslySingleFrequency = checkBoxSingleFrequency.Checked;
			this.previouslySinglePressure = checkBoxSinglePressure.Checked;
			this.checkBoxSingleFrequency.Checked = false;
			this.checkBoxSinglePressure.Checked = false;

			// Only a WBT test sets TestIndex and runThisTest; any other test type leaves the
			// control idle.
			if (TestDataManager.Instance().GetTestData(testIndex).TestType == TestType.WideBandTympanometry)
			{
				this.TestIndex = testIndex;
				this.runThisTest = true;

				if (showSelectedEar)
				{
					earSide = LogicManager.Instance().Earside;
				}
				else if (showLeft)
				{
					earSide = EarSide.Left;
				}
				else if (showRight)
				{
					earSide = EarSide.Right;
				}
			}
		}

		/// <summary>
		/// Invokes when new data is available.
		/// </summary>
		public void OnDataReady(int p)
		{
			// Data callbacks can arrive off the UI thread. Invoke blocks until the UI thread has
			// redrawn, and the re-entered call takes the normal path.
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(delegate()
				{
					this.OnDataReady(p);
				}));
				return;
			}

			if (!this.runThisTest)
				return;

			// The test type is checked through the settings before the test data is cast to the
			// WBT type.
			if (LogicManager.Instance().GetTestSettings(this.TestIndex).Testtype == TestType.WideBandTympanometry)
			{
				WideBandTympanometryTestData test = (WideBandTympanometryTestData)TestDataManager.Instance().GetTestData(this.TestIndex);
				if (test == null || test.Results.Count == 0)
					return;

				// Results[0] is the fallback; a later result that is selected and matches the ear
				// replaces it, and the last such match wins.
				WideBandTympTestDataMatrix tdl = test.Results[0];

				foreach (var item in test.Results)
				{
					if (item.IsSelected() && item.EarSide == earSide)
						tdl = item;
				}

				// Nothing to draw until the matrix holds at least one sample and one pressure.
				if (tdl.CurrentIndex == 0 || tdl.Pressures.Count == 0)
					return;

				if (earSide != tdl.EarSide)
				{
					return;
				}

				if (earSide == tdl.EarSide || firstDataSet)
				{
					lock (tdl)
					{
						// Results are copied inside the lock on the matrix so values and buffers
						// come from one consistent state.
						resonenceFrequency = tdl.ResonanceFrequency;
						earVolume = tdl.EarVolume;
						prematureStopped = tdl.PrematureStopped;
						peakPressure = tdl.PeakPressure;
						compliance226Hz = tdl.WbtValues226Hz.Compliance;
						compliance1000Hz = tdl.WbtValues1000Hz.Compliance;
						isvalidmeasurement = tdl.IsValidVolume;

						if (firstDataSet)
						{
							// Buffers are created once per data set; later passes overwrite them
							// in place, so curve3D keeps the same array references.
							this.xData = new double[tdl.Frequencies.Count];
							this.yData = new double[numberOfPressures];
							this.zData = new double[this.xData.Length, numberOfPressures];

							for (int i = 0; i < tdl.Frequencies.Count; i++)
								this.xData[i] = tdl.Frequencies[i];

							for (int i = 0; i < this.yData.Length; i++)
								this.yData[i] = double.NaN;
						}

						// With fewer than two pressures there is no pressure extent to grid, so
						// any grid is taken off.
						if (tdl.Pressures.Count < 2 && this.gridAdded && this.gridCurve != null)
						{
							this.Chart.RemoveCurve(this.gridCurve);
							this.gridAdded = false;
						}

						double firstPressure = tdl.Pressures[0];
						double lastPressure = tdl.Pressures[tdl.Pressures.Count - 1];
						int numPressures = tdl.Pressures.Count;

						double maxPressure = double.MinValue;
						double minPressure = double.MaxValue;

						// scanDown is true when the first pressure is not above the last. Example:
						// a sweep from 200 to -400 gives false, so yData is filled in reverse as
						// -400 … 200 and the axis always ascends.
						bool scanDown = !(tdl.Pressures[0] - tdl.Pressures[numPressures - 1] > 0);
						for (int i = 0; i < numPressures; i++)
						{
							if (scanDown)
								yData[i] = tdl.Pressures[i];
							else
								yData[i] = tdl.Pressures[numPressures - i - 1];

							if (tdl.Pressures[i] > maxPressure)
								maxPressure = tdl.Pressures[i];
							if (tdl.Pressures[i] < minPressure)
								minPressure = tdl.Pressures[i];
						}

						// Clears leftovers from a longer earlier sweep so only measured pressures
						// are plotted.
						for (int i = numPressures; i < yData.Length; i++)
							yData[i] = double.NaN;

						// Rising sweep: columns are stored in measurement order.
						if (firstPressure < lastPressure)
						{
							for (int frequency = 0; frequency < tdl.Frequencies.Count; frequency++)
							{
								for (int pressure = 0; pressure < tdl.Pressures.Count; pressure++)
								{
									this.zData[frequency, pressure] = tdl.Absorbance(pressure, frequency);
								}
							}
						}
						else
						{
							// Falling sweep: columns are stored mirrored, so column k lines up
							// with yData[k] after the reversal above.
							for (int i = 0; i < tdl.AbsorbanceCount; i++)
							{
								for (int frequency = 0; frequency < tdl.Frequencies.Count; frequency++)
								{
									this.zData[frequency, tdl.AbsorbanceCount - 1 - i] = tdl.Absorbance(i, frequency);
								}
							}
						}

						this.Chart.SuspendLayout();
						this.Chart.SuspendUpdate();

						// For bulk data the buffers are filled but not handed to curve3D during
						// this pass.
						if (!tdl.BulkData)
						{
							this.curve3D.XData = this.xData;
							this.curve3D.YData = this.yData;
							this.curve3D.Data = this.zData;
						}

						double yTickSpace = 25d;//Magic number

						// The array is sized to hold the span-based tick count and one slot per
						// pressure. Example: 200 to -400 spans 600, 600/25 + 2 = 26 slots; with
						// 300 pressures the larger value, 301, is used.
						int size = Math.Max((int)((Math.Abs(lastPressure - firstPressure) / yTickSpace) + 2), tdl.Pressures.Count + 1);

						yIndexes = new int[size];

						yIndexes[0] = 0;	//Always show first frame from start to finish.
						// Slot span/25 + 1 always holds the last pressure index, so the grid
						// closes at the sweep's end. In the example that is slot 25.
						yIndexes[(int)(Math.Abs(lastPressure - firstPressure) / yTickSpace) + 1] = tdl.Pressures.Count - 1;

						int counter = 1;
						// Each time a pressure lies more than counter*25 from the first one, its
						// index becomes the next grid line. Example from 200: the first pressure
						// below 175 fills slot 1, the first below 150 fills slot 2.
						for (int i = 1; i < tdl.Pressures.Count; i++)
						{
							double diff = counter * yTickSpace;
							if (diff < Math.Abs(firstPressure - tdl.Pressures[i]))
							{
								yIndexes[counter] = i;
								counter++;
							}
						}

						try
						{
							if (firstDataSet)
							{
								lock (this)
								{
									// Cleared inside lock(this) so the curve and grid setup below
									// happens once per data set.
									firstDataSet = false;
									this.Chart.XAxis.Logarithmic = true;

									if (!this.curvesAdded)
									{
										this.Chart.AddCurve(this.curve3D);
										this.Chart.AddCurve(this.surfaceLineX);
										this.Chart.AddCurve(this.surfaceLineY);
										this.curvesAdded = true;
									}

									this.surfaceLineX.Visible = checkBoxSingleFrequency.Checked;
									this.surfaceLineY.Visible = checkBoxSinglePressure.Checked;

									int numberOfFreqGridLines = 50;
									int[] xIndexes = new int[numberOfFreqGridLines];
									for (int i = 0; i < numberOfFreqGridLines - 1; i++)
									{
										xIndexes[i] = Convert.ToInt32((((double)tdl.Frequencies.Count) / numberOfFreqGridLines) * i);
									}

									xIndexes[numberOfFreqGridLines - 1] = tdl.Frequencies.Count - 1;
									this.gridCurve.XIndexes = xIndexes;

									// The grid is only added once there are more than two
									// pressures.
									if (!this.gridAdded && this.gridCurve != null && numPressures > 2)
									{
										this.Chart.AddCurve(this.gridCurve);
										this.gridAdded = true;
										this.gridCurve.YIndexes = yIndexes;
										this.gridCurve.Visible = true;
									}
								}
							}
						}
						catch (Exception ex)
						{
							// Setup errors are shown to the user and not rethrown, so the chart
							// updates below still resume.
							ZALNERO.Common.UI.MessageBox.Show(ex.Message);
						}

						// Sliders are only set up when no test is running; during a run they stay
						// as they are.
						if (!LogicManager.Instance().IsRunnig())
						{
							this.SetupSliders(tdl);
						}

						// Resumes in reverse order of the suspend calls above, so the chart
						// redraws once per data pass.
						this.Chart.ResumeUpdate();
						this.Chart.ResumeLayout();
					}
				}
				else
				{
					for (int i = 0; i < this.yData.Length; i++)
						this.yData[i] = double.NaN;

					for (int frequency = 0; frequency < tdl.Frequencies.Count; frequency++)
					{
						for (int pressure = 0; pressure < tdl.Pressures.Count; pressure++)
						{
							this.zData[frequency, pressure] = 0;
						}
					}

					this.Chart.SuspendUpdate();
					this.curve3D.XData = this.xData;
					this.curve3D.YData = this.yData;
					this.curve3D.Data = this.zData;
					this.Chart.ResumeUpdate();

					if (this.gridCurve != null && this.gridAdded)
					{
						this.Chart.RemoveCurve(this.gridCurve);
						this.gridAdded = false;
					}
				}
			}
		}

		private void SetupSliders(WideBandTympTestDataMatrix tdl)
		{
			// Slider setup must run on the UI thread; from another thread it is skipped and not
			// marshalled.
			if (this.sliderSinglePressure.InvokeRequired || this.sliderSingleFrequency.InvokeRequired)
			{
				return;
			}

			if (tdl.Pressures.Count > 1)
			{
				this.sliderSinglePressure.Enabled = true;

				this.sliderSinglePressure.Maximum = tdl.Pressures.Count - 1;
				this.sliderSinglePressure.Minimum = 0;

				// An out-of-range saved index, including the initial -1000, moves the slider to
				// the pressure nearest zero.
				if (this.currentPressureIdx < this.sliderSinglePressure.Minimum || this.currentPressureIdx > this.sliderSinglePressure.Maximum)
					this.currentPressureIdx = this.GetZeroPressureIndex();

				// Assigning an unchanged Value raises no ValueChanged, so the handler is called
				// directly to refresh the slice and label.
				if (this.currentPressureIdx == this.sliderSinglePressure.Value)
				{
					this.sliderSinglePressure.Value = this.currentPressureIdx;
					this.sliderSinglePressure_ValueChanged(null, null);
				}
				else
				{
					this.sliderSinglePressure.Value = this.currentPressureIdx;
				}
			}

			this.sliderSingleFrequency.Maximum = tdl.Frequencies.Count - 1;
			this.sliderSingleFrequency.Minimum = 0;

			// An out-of-range frequency index, including the initial -1, falls back to the lowest
			// frequency.
			if (this.currentFrequencyIdx < this.sliderSingleFrequency.Minimum || this.currentFrequencyIdx > this.sliderSingleFrequency.Maximum)
				this.currentFrequencyIdx = this.sliderSingleFrequency.Minimum;

			if (this.currentFrequencyIdx == this.sliderSingleFrequency.Value)
			{
				this.sliderSingleFrequency.Value = this.currentFrequencyIdx;
				this.sliderSingleFrequency_ValueChanged(null, null);
			}
			else
			{
				this.sliderSingleFrequency.Value = this.currentFrequencyIdx;
			}
			this.sliderSingleFrequency.Enabled = xData != null;
		}

		public void OnTestDone(int testIndex, int subIndex)
		{
			// The association filter runs before marshalling; an empty list accepts every test.
			if (this.AssociatedTests.Count > 0 && !this.AssociatedTests.Contains(testIndex))
				return;

			if (this.InvokeRequired)
			{
				// BeginInvoke queues the call without blocking the caller, unlike OnDataReady's
				// Invoke.
				this.BeginInvoke(new MethodInvoker(delegate()
				{
					this.OnTestDone(testIndex, subIndex);
				}));
				return;
			}

			// A control without a window handle cannot marshal or draw, so the call is dropped.
			if (!this.IsHandleCreated)
				return;

			// Only the run this control started, for the same test index, is finished here.
			if (this.xData == null || this.yData == null || this.zData == null || !this.runThisTest || TestIndex != testIndex)
				return;

			if (this.xData.Length == 0)
				return;

			// A finished test always returns to the plain 3D view.
			this.Chart.SetViewingMode(ViewingMode.Caricature);
			this.Chart.SuspendUpdate();

			this.Update3DGraph();

			this.gridCurve.YIndexes = yIndexes;

			this.curve3D.XData = this.xData;
			this.curve3D.YData = this.yData;
			this.curve3D.Data = this.zData;

			this.Chart.ResumeUpdate();

			// Adds the grid if Update3DGraph did not. Toggling Visible off then on makes the chart
			// take up the new state.
			if (!this.gridAdded && this.curve3D.XData.Length != 0)
			{
				this.Chart.AddCurve(this.gridCurve);
				this.gridCurve.Visible = false;
				this.gridCurve.Visible = true;
				this.gridAdded = true;
			}

			// Further data callbacks are ignored until the next OnStartTest.
			this.runThisTest = false;

			this.sliderSingleFrequency_ValueChanged(null, null);

			try
			{
				// Invoke checks on the sliders; failures are swallowed so the labels and flags
				// below are still updated.
				if (this.sliderSingleFrequency.InvokeRequired || this.sliderSinglePressure.InvokeRequired)
				{
					this.BeginInvoke(new MethodInvoker(delegate()
					{
						UpdateSlidersAndCheckBoxes();
					}));
				}
				else
				{
					UpdateSlidersAndCheckBoxes();
				}
			}
			catch
			{
			}

			// Marks the result as shown, so SetValueText prints the numbers.
			this.measurementExists = true;

			SetValueText();

			// Makes the surface rebuild from the buffers now assigned.
			this.curve3D.TriggerDataSetupUpdate();
		}

		private void UpdateSlidersAndCheckBoxes()
		{
			// After a test the pressure slider is always moved to the pressure nearest zero,
			// whatever index was used before.
			this.sliderSingleFrequency.Enabled = xData != null;

			this.sliderSinglePressure.Enabled = true;

			if (this.currentFrequencyIdx < this.sliderSingleFrequency.Minimum || this.currentFrequencyIdx > this.sliderSingleFrequency.Maximum)
				this.currentFrequencyIdx = this.sliderSingleFrequency.Minimum;

			if (this.currentFrequencyIdx == this.sliderSingleFrequency.Value)
			{
				this.sliderSingleFrequency.Value = this.currentFrequencyIdx;
				this.sliderSingleFrequency_ValueChanged(null, null);
			}
			else
			{
				this.sliderSingleFrequency.Value = this.currentFrequencyIdx;
			}

			this.currentPressureIdx = this.GetZeroPressureIndex();

			if (this.currentPressureIdx == this.sliderSinglePressure.Value)
			{
				this.sliderSinglePressure.Value = this.currentPressureIdx;
				this.sliderSinglePressure_ValueChanged(null, null);
			}
			else
			{
				this.sliderSinglePressure.Value = this.currentPressureIdx;
			}

			// Restores the slice checkbox states saved in OnStartTest.
			this.checkBoxSingleFrequency.Checked = this.previouslySingleFrequency;
			this.checkBoxSinglePressure.Checked = this.previouslySinglePressure;
		}

		private int GetZeroPressureIndex()
		{
			int nearestIndex = 0;
			// Scans the measured part of yData and stops at the first NaN padding. Example: for
			// [-400, -375, …, 25, 0, -25 …] it returns the index of 0; if yData[0] is NaN it
			// returns 0.
			double nearestDistance = Math.Abs(this.yData[0]);
			for (int i = 0; i < this.yData.Length; i++)
			{
				if (double.IsNaN(this.yData[i]))
					break;
				if (Math.Abs(this.yData[i]) < nearestDistance)
				{
					nearestIndex = i;
					nearestDistance = Math.Abs(this.yData[i]);
				}
			}

			return nearestIndex;
		}

		private void SetValueText()
		{
			try
			{
				// The width of panel3d picks the long or the short label texts; both branches fill
				// the same four labels.
				if (panel3d.Width > largeWidth)
				{
					// A stopped run shows only the stop notice in place of the ear volume.
					if (prematureStopped)
					{
						this.labelEquivalentEarVol.Text = ImpCommon.Properties.Resources.stringPrematureStopped;
					}
					else if (this.measurementExists && !double.IsNaN(this.earVolume))
					{
						// A valid volume is shown with two decimals; otherwise as ">" plus a whole
						// number.
						this.labelEquivalentEarVol.Text = isvalidmeasurement ? string.Format(ImpCommon.Properties.Resources.stringEquivalentEarVolume, earVolume.ToString("0.00")) : string.Format(ImpCommon.Properties.Resources.stringEquivalentEarVolume, ">" + earVolume.ToString("0"));
					}
					else
					{
						this.labelEquivalentEarVol.Text = string.Format(ImpCommon.Properties.Resources.stringEquivalentEarVolume, "-");
					}

					if (this.measurementExists && !double.IsNaN(this.resonenceFrequency) && isvalidmeasurement)
					{
						this.labelResonanceFrequency.Text = string.Format(ImpCommon.Properties.Resources.stringResonanceFrequency, this.resonenceFrequency.ToString("0"));
					}
					else
					{
						this.labelResonanceFrequency.Text = string.Format(ImpCommon.Properties.Resources.stringResonanceFrequency, "-");
					}

					if (this.measurementExists && !double.IsNaN(this.peakPressure) && isvalidmeasurement)
					{
						this.labelPeakPressure.Text = string.Format(ImpCommon.Properties.Resources.PeakPressure, this.peakPressure.ToString("0"));
					}
					else
					{
						this.labelPeakPressure.Text = string.Format(ImpCommon.Properties.Resources.PeakPressure, "-");
					}

					// The compliance label gets the 226 Hz and 1000 Hz values with one and two
					// decimals, replacing any NaN with "-".
					if (this.measurementExists && !double.IsNaN(this.compliance226Hz) && !double.IsNaN(this.compliance1000Hz) && isvalidmeasurement)
					{
						this.labelCompliance.Text = string.Format(ImpCommon.Properties.Resources.StringCompliance226HzAnd1000HzShort, compliance226Hz.ToString("F1"), compliance1000Hz.ToString("F2"));
					}
					else if (this.measurementExists && !double.IsNaN(this.compliance226Hz) && isvalidmeasurement)
					{
						this.labelCompliance.Text = string.Format(ImpCommon.Properties.Resources.StringCompliance226HzAnd1000HzShort, compliance226Hz.ToString("F1"), "-");
					}
					else if (this.measurementExists && !double.IsNaN(this.compliance1000Hz) && isvalidmeasurement)
					{
						this.labelCompliance.Text = string.Format(ImpCommon.Properties.Resources.StringCompliance226HzAnd1000HzShort, "-", compliance1000Hz.ToString("F2"));
					}
					else
					{
						this.labelCompliance.Text = string.Format(ImpCommon.Properties.Resources.StringCompliance226HzAnd1000HzShort, "-", "-");
					}
				}
				else
				{
					if (prematureStopped)
					{
						this.labelEquivalentEarVol.Text = ImpCommon.Properties.Resources.stringPrematureStoppedShort;
					}
					else if (this.measurementExists && !double.IsNaN(this.earVolume))
					{
						this.labelEquivalentEarVol.Text = isvalidmeasurement ? string.Format(ImpCommon.Properties.Resources.stringEquivalentEarVolumeShort, earVolume.ToString("0.00")) : string.Format(ImpCommon.Properties.Resources.stringEquivalentEarVolumeShort, ">" + earVolume.ToString("0"));
					}
					else
					{
						this.labelEquivalentEarVol.Text = string.Format(ImpCommon.Properties.Resources.stringEquivalentEarVolumeShort, "-");
					}

					if (this.measurementExists && !double.IsNaN(this.resonenceFrequency) && isvalidmeasurement)
					{
						this.labelResonanceFrequency.Text = string.Format(ImpCommon.Properties.Resources.stringResonanceFrequencyShort, this.resonenceFrequency.ToString("0"));
					}
					else
					{
						this.labelResonanceFrequency.Text = string.Format(ImpCommon.Properties.Resources.stringResonanceFrequencyShort, "-");
					}

					if (this.measurementExists && !double.IsNaN(this.peakPressure))
					{
						this.labelPeakPressure.Text = string.Format(ImpCommon.Properties.Resources.PeakPressure, this.peakPressure.ToString("0"));
					}
					else
					{
						this.labelPeakPressure.Text = string.Format(ImpCommon.Properties.Resources.PeakPressure, "-");
					}

					if (this.measurementExists && !double.IsNaN(this.compliance226Hz) && !double.IsNaN(this.compliance1000Hz) && isvalidmeasurement)
					{
						this.labelCompliance.Text = string.Format(ImpCommon.Properties.Resources.StringCompliance226HzAnd1000HzShort, this.compliance226Hz.ToString("F1"), this.compliance1000Hz.ToString("F2"));
					}
					else if (this.measurementExists && !double.IsNaN(this.compliance226Hz) && isvalidmeasurement)
					{
						this.labelCompliance.Text = string.Format(ImpCommon.Properties.Resources.StringCompliance226HzAnd1000HzShort, this.compliance226Hz.ToString("F1"), "-");
					}
					else if (this.measurementExists && !double.IsNaN(this.compliance1000Hz) && isvalidmeasurement)
					{
						this.labelCompliance.Text = string.Format(ImpCommon.Properties.Resources.StringCompliance226HzAnd1000HzShort, "-", this.compliance1000Hz.ToString("F2"));
					}
					else
					{
						this.labelCompliance.Text = string.Format(ImpCommon.Properties.Resources.StringCompliance226HzAnd1000HzShort, "-", "-");
					}
				}

				// When the results panel is hidden, the same values go into the test-name tooltip,
				// one per line, with NaN as "-".
				if (this.measurementExists && !this.showSingleLines && isvalidmeasurement)
				{
					string strEarVol = double.IsNaN(this.earVolume) ? "-" : this.earVolume.ToString("0.00");
					string strResonenceFrequency = double.IsNaN(this.resonenceFrequency) ? "-" : this.resonenceFrequency.ToString("0");
					string strPeakPressure = double.IsNaN(this.peakPressure) ? "-" : this.peakPressure.ToString("0");
					string strCompliance226Hz = double.IsNaN(this.compliance226Hz) ? "-" : this.compliance226Hz.ToString("F1");
					string strCompliance1000Hz = double.IsNaN(this.compliance1000Hz) ? "-" : this.compliance1000Hz.ToString("F2");

					if (prematureStopped)
					{
						this.toolTip1.SetToolTip(labelTestName1, string.Format(ImpCommon.Properties.Resources.stringPrematureStopped) + "\n" + string.Format(ImpCommon.Properties.Resources.stringResonanceFrequencyShort, strResonenceFrequency) + "\n" + string.Format(ImpCommon.Properties.Resources.stringPeakPressureShort, strPeakPressure) + "\n" + string.Format(ImpCommon.Properties.Resources.StringCompliance226HzAnd1000HzShort, strCompliance226Hz, strCompliance1000Hz));
					}
					else
					{
						this.toolTip1.SetToolTip(labelTestName1, string.Format(ImpCommon.Properties.Resources.stringEquivalentEarVolumeShort, strEarVol) + "\n" + string.Format(ImpCommon.Properties.Resources.stringResonanceFrequencyShort, strResonenceFrequency) + "\n" + string.Format(ImpCommon.Properties.Resources.stringPeakPressureShort, strPeakPressure) + "\n" + string.Format(ImpCommon.Properties.Resources.StringCompliance226HzAnd1000HzShort, strCompliance226Hz, strCompliance1000Hz));
					}
				}

				// Exceptions while formatting are swallowed, so label updates cannot break the
				// callers.
				SetTestName();
			}
			catch
			{
			}
		}

		public void OnSubTestDone(int testIndex)
		{
		}

		public void OnSubTestStart(int testIndex, int subIndex)
		{
		}

		public void OnTestChange(int testIndex)
		{
		}

		public void OnSettingsChanged(int testIndex, int subIndex)
		{
		}

		public void InitializeUsercontrol()
		{
			// Drops all plotted data and resets the test index; SetTestIndex returns at once for
			// -1.
			ClearCurrentControl();
			this.TestIndex = -1;
			this.SetTestIndex(-1);
		}

		public void OnClose()
		{
		}

		public void ResetSettings()
		{
		}

		public void OnChangeSelectedEar(EarSide side)
		{
			// The passed ear is used only in selected-ear mode; a fixed left or right choice is
			// kept.
			if (showSelectedEar)
				this.earSide = side;

			// Resets the results to NaN so labels show "-" until Update3DGraph finds a matching
			// result.
			this.measurementExists = false;
			this.earVolume = double.NaN;
			this.prematureStopped = false;
			this.peakPressure = double.NaN;
			this.resonenceFrequency = double.NaN;
			this.compliance226Hz = double.NaN;
			this.compliance1000Hz = double.NaN;

			// ColorChange updates the ear icon and title colour, and Update3DGraph reloads data
			// and the colour map for the ear.
			this.ColorChange();

			this.Update3DGraph();
			this.SetValueText();

			this.PlaceTextAndEar();
		}

		private void ColorChange()
		{
			// Left shows the blue ear icon and Right the red one, with a matching title colour;
			// Auto hides the icon and uses black.
			switch (this.earSide)
			{
				case EarSide.Right:
				case EarSide.Left:
					this.panelEar1.Show();
					this.panelEar1.BackgroundImage = this.earSide == EarSide.Left
														 ? ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.
																Ear_blue_24x24
														 : ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.
																Ear_red_24x24;
					this.panelEar1.Size = new Size(24, 24);
					this.labelTestName1.ForeColor = this.earSide == EarSide.Left ? Colors.Blue : Colors.Red;
					break;

				case EarSide.Auto:
					this.labelTestName1.ForeColor = Color.Black;
					this.panelEar1.Hide();
					break;
			}
		}

		/// <summary>
		/// Method that sets the test names.
		/// </summary>
		private void SetTestName()
		{
			// The title is the same resource text whichever ear is shown.
			this.labelTestName1.Text = ImpCommon.Properties.Resources.StringWBT;
			this.labelTestName1.Invalidate();
		}

		#endregion

		#region ControlTransferInterface Members

		private void UpdateColor()
		{
			// Left and right ears get a white-to-ear-colour-to-black map unless multicolour is
			// enabled; Auto always gets the rainbow.
			Color[] newColors;
			ColorId newColorId;

			if (earSide == EarSide.Left)
			{
				if (showWithMultiColor)
				{
					newColors = this.multiColors;
					newColorId = ColorId.MultiColor;
				}
				else
				{
					newColors = new Color[]
						{
							Color.White,
							Color.Blue,
							Color.Black,
						};
					newColorId = ColorId.LeftColor;
				}
			}
			else if (earSide == EarSide.Right)
			{
				if (showWithMultiColor)
				{
					newColors = this.multiColors;
					newColorId = ColorId.MultiColor;
				}
				else
				{
					newColors = new Color[]
						{
							Color.White,
							Color.Red,
							Color.Black,
						};
					newColorId = ColorId.RightColor;
				}
			}
			else
			{
				newColors = this.multiColors;
				newColorId = ColorId.MultiColor;
			}

			// SetColorMapping is only called when the map choice differs from the one recorded.
			if (newColorId != colorId)
			{
				this.Chart.SetColorMapping(newColors, curve3D);
				colorId = newColorId;
			}
		}

		public void Activate(int testIndex)
		{
			// Starts polling the chart view into the settings even if no run is active.
			this.timer1.Enabled = true;
			if (!this.runThisTest)
				return;

			// Prefers the activated test when it is associated, otherwise falls back to the first
			// association if no test is set.
			if (AssociatedTests.Count > 0)
			{
				if (AssociatedTestsContains(testIndex))
					TestIndex = testIndex;
				else if (TestIndex == -1)
					TestIndex = AssociatedTests[0];
			}

			// If both showLeft and showRight are set, the right ear is applied last and wins.
			if (!showSelectedEar)
			{
				if (showLeft)
				{
					OnChangeSelectedEar(EarSide.Left);
				}
				if (showRight)
				{
					OnChangeSelectedEar(EarSide.Right);
				}
			}
			else
			{
				OnChangeSelectedEar(LogicManager.Instance().Earside);
			}
		}

		public void DoPause(int testIndex, int subtest, int value)
		{
		}

		public void Deactivate()
		{
			this.timer1.Enabled = false;
		}

		public void SetManualMode(bool isManual)
		{
		}

		public void SetTestIndex(int testIndex)
		{
			// Negative indexes, including the -1 from InitializeUsercontrol, change nothing.
			if (testIndex < 0)
				return;

			if (LogicManager.Instance().GetTestSettings(testIndex).Testtype == TestType.WideBandTympanometry)
			{
				this.TestIndex = testIndex;
				this.wbtSettings = (WideBandTympanometrySettings)LogicManager.Instance().GetTestSettings(testIndex);

				// Zero animation steps jump to the plain view at once, then 100 steps restore
				// animated rotations for later changes.
				this.Chart.SetAnimationSteps(0);
				this.Chart.SetViewingMode(ViewingMode.Caricature);
				this.Chart.SetAnimationSteps(100);

				// Clearing the checkboxes runs their handlers, which return early while buffers
				// are empty or a test is running.
				this.checkBoxFrequencyView.Checked = false;
				this.checkBoxPressureView.Checked = false;
				this.checkBoxSingleFrequency.Checked = false;
				this.checkBoxSinglePressure.Checked = false;

				this.pressureView = false;
				this.frequencyView = false;

				this.sliderSingleFrequency.Value = this.sliderSingleFrequency.Minimum;

				// The colour mode is read from the test settings before Update3DGraph applies the
				// map.
				this.showWithMultiColor = wbtSettings.ShowWithMultiColor;

				this.Update3DGraph();
				this.SetValueText();

				this.PlaceTextAndEar();
			}
		}

		public void SendMessageToControls(object obj)
		{
		}

		public void ShowWarning(int subIndex, string text, int level)
		{
		}

		#endregion

		#region TitanUserControl members

		public void ClearControl(int testIndex, int subIndex)
		{
		}

		public void ClearCurrentControl()
		{
			// The pressure axis is filled with NaN so slider handlers and GetZeroPressureIndex
			// treat it as empty.
			if (this.yData != null)
				for (int i = 0; i < this.yData.Length; i++) this.yData[i] = double.NaN;

			if (this.surfaceLineY != null)
				this.surfaceLineY.Visible = false;

			if (this.surfaceLineX != null)
				this.surfaceLineX.Visible = false;

			try
			{
				// Each assignment is guarded separately, so a failure in one does not stop the
				// others.
				this.curve3D.Data = null;
			}
			catch
			{
			}
			try
			{
				this.curve3D.XData = null;
			}
			catch
			{
			}
			try
			{
				// The NaN-filled yData is kept on the curve, so yData and curve3D.YData remain the
				// same array.
				this.curve3D.YData = yData;
			}
			catch
			{
			}

			if (this.gridCurve != null && this.gridAdded)
			{
				this.Chart.RemoveCurve(this.gridCurve);
				this.gridAdded = false;
			}


			this.sliderSingleFrequency.Enabled = false;

			this.sliderSinglePressure.Enabled = false;

			// NaN passes the range check in DrawAbsorbanceLineText and shows "-".
			this.DrawAbsorbanceLineText(double.NaN);

			// The next data pass reallocates buffers and rebuilds the grid.
			this.firstDataSet = true;
		}

		public void SetControlSettings(ControlSettings settings)
		{
			try
			{
				// Both this control's settings type and the parent WBT control's settings type are
				// accepted; they carry the same three ear flags.
				WideBandTymp3DControlSettings setting = settings as WideBandTymp3DControlSettings;
				if (setting != null)
				{
					this.showLeft = setting.showLeft;
					this.showRight = setting.showRight;
					this.showSelectedEar = setting.showSelectedEar;
				}
				else
				{
					WideBandTympanometryControlSettings wbtsetting = settings as WideBandTympanometryControlSettings;
					if (wbtsetting != null)
					{
						this.showLeft = wbtsetting.showLeft;
						this.showRight = wbtsetting.showRight;
						this.showSelectedEar = wbtsetting.showSelectedEar;
					}
				}
			}
			catch (Exception)
			{
				// If reading the settings fails, ear, colours and associations stay unchanged.
				return;
			}

			if (!showSelectedEar)
			{
				// Right is checked after left, so it wins if both flags are set.
				if (showLeft)
				{
					earSide = EarSide.Left;
				}
				if (showRight)
				{
					earSide = EarSide.Right;
				}
			}
			else
			{
				showSelectedEar = true;
			}

			this.ColorChange();
			// Associations are read from the base settings object even when neither derived type
			// matched.
			this.AssociatedTests = settings.AssociatedTests;
		}

		public ControlSettings GetControlSettings()
		{
			// Stores only the ear mode and associations; view angles are kept in the test settings
			// by the timer.
			WideBandTymp3DControlSettings result = new WideBandTymp3DControlSettings()
			{
				showLeft = this.showLeft,
				showRight = this.showRight,
				showSelectedEar = this.showSelectedEar
			};
			result.AssociatedTests = this.AssociatedTests;
			return result;
		}

		public void SettingsChanged()
		{
		}

		public void LoadProtocol(string selectedTestName)
		{
		}

		#endregion

		/// <summary>
		/// Overriden 3D chart
		/// </summary>
		private Chart3dControl Chart { get; set; }


		#region Event handlers

		private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// In the wizard the menu holds ear and association items, so it is left alone.
			if (this.isUsedFromDisplayWizard)
				return;
			this.contextMenuStrip1.Items.Clear();

			TestData test = TestDataManager.Instance().GetTestData(TestIndex);
			if (test != null)
			{
				List<WideBandTympTestDataMatrix> wideBandTestDataLine = ((WideBandTympanometryTestData)test).
					GetWideBandTestDataLine(this.earSide);
				// A data-set choice is offered only when the ear has more than one recorded
				// matrix; the selected one shows checked.
				if (wideBandTestDataLine.Count > 1)
				{
					int dataSetCount = 1;
					foreach (var dataSet in wideBandTestDataLine)
					{
						// Each entry keeps its matrix in Tag; dataSet_Click selects that matrix.
						ToolStripMenuItem dataLineMenuEntry = new ToolStripMenuItem
							                                      {
								                                      Name = "DataSet",
								                                      Tag = dataSet,
								                                      Text =
									                                      dataSetCount + " " +
									                                      ImpCommon.Properties.Resources.StringDataSet
									                                      + " " + this.earSide.ToString(),
								                                      CheckOnClick = true
							                                      };
						dataLineMenuEntry.Click += new EventHandler(this.dataSet_Click);
						this.contextMenuStrip1.Items.Add(dataLineMenuEntry);
						if (dataSet.IsSelected())
						{
							dataLineMenuEntry.Checked = true;
						}
						dataSetCount++;
					}
				}
			}
		}

		private void DrawAbsorbanceLineText(double value)
		{
			// Pressures beyond ±1000 throw. NaN passes this check because any comparison with NaN
			// is false.
			if (Math.Abs(value) > 1000)
			{
				throw new ArgumentOutOfRangeException("Absorbanceline selected is not valid : " + value.ToString());
			}

			string ShowAbsorbanceLine = ImpCommon.Properties.Resources.stringDrawAbsorbanceLinedaPa;
			// The control's own width picks the short text, while SetValueText uses the width of
			// panel3d.
			if (this.Width <= largeWidth)
				ShowAbsorbanceLine = ImpCommon.Properties.Resources.stringDrawAbsorbanceLinedaPaShort;

			// Invariant culture keeps the number format fixed; NaN is replaced with "-" below.
			string sNmbr = value.ToString("0", CultureInfo.InvariantCulture);
			if (double.IsNaN(value))
				sNmbr = "-";

			this.labelPressure.Text = string.Format(ShowAbsorbanceLine, sNmbr);
		}

		private void dataSet_Click(object sender, EventArgs e)
		{
			// The data set cannot change while a test is running.
			if (LogicManager.Instance().IsRunnig())
				return;

			TestData test = TestDataManager.Instance().GetTestData(TestIndex);
			if (test == null)
				return;
			// Deselects every matrix of this ear before selecting the clicked one, so exactly one
			// stays selected.
			foreach (var dataSet in ((WideBandTympanometryTestData)test).GetWideBandTestDataLine(this.earSide))
				dataSet.Deselect();
			((WideBandTympTestDataMatrix)((ToolStripMenuItem)sender).Tag).Select();
			// A parent control refreshes all its views; without one this control reloads itself.
			if (this.ParentControl != null)
			{
				this.ParentControl.UpdateDataSet();
			}
			else
			{
				Update3DGraph();
			}
			SetValueText();
		}

		#endregion

		private void WideBandTymp3DGraphControl_Resize(object sender, EventArgs e)
		{
			int width = this.Width;
			int height = this.Height;
			// The results panel shows only when the control is taller than largeHeight and the
			// license flag is set.
			if (height > largeHeight && hasABSLicense)
			{
				this.panelResults.Show();
				this.showSingleLines = true;
				this.toolTip1.RemoveAll();
			}
			else
			{
				this.panelResults.Hide();
				this.showSingleLines = false;
			}

			if (this.showSingleLines)
			{
				// With the panel shown, the 3D area takes the rest of the height, and the panel is
				// 96 high, 99 from the bottom, with 3-pixel margins.
				this.panel3d.Size = new Size(width - 6, height - this.panelResults.Height - 6);
				this.panel3d.Location = new Point(3, 3);

				this.panelResults.Size = new Size(width - 6, 96);
				this.panelResults.Location = new Point(3, height - 99);
			}
			else
			{
				this.panel3d.Size = new Size(width - 6, height - 6);
				this.panel3d.Location = new Point(3, 3);
			}

			this.PlaceTextAndEar();

			// The chart keeps a 1.25 aspect ratio and is centred. Example: a 600×400 panel gives
			// width min(600, 500) = 500 and height 400, placed at (50, 0).
			int chartWidth = (panel3d.Width < panel3d.Height * 1.25) ? panel3d.Width : (int)(panel3d.Height * 1.25);
			this.Chart.Size = new Size(chartWidth, (int)(chartWidth / 1.25));
			this.Chart.Location = new Point((this.panel3d.Width - chartWidth) / 2, (this.panel3d.Height - (int)(chartWidth / 1.25)) / 2);

			// Results sit at two thirds of the width, the pressure controls at one third, and the
			// frequency controls at the left edge.
			this.labelEquivalentEarVol.Location = new Point(width * 2 / 3, 5);
			this.labelResonanceFrequency.Location = new Point(width * 2 / 3, 24);
			this.labelPeakPressure.Location = new Point(width * 2 / 3, 43);
			this.labelCompliance.Location = new Point(width * 2 / 3, 62);

			this.checkBoxSingleFrequency.Location = new Point(9, 5);
			this.checkBoxPressureView.Location = new Point(9, 24);
			this.labelFrequency.Location = new Point(9, 43);
			this.sliderSingleFrequency.Location = new Point(9, 62);

			this.checkBoxSinglePressure.Location = new Point(width / 3, 5);
			this.checkBoxFrequencyView.Location = new Point(width / 3, 24);
			this.labelPressure.Location = new Point(width / 3, 43);
			this.sliderSinglePressure.Location = new Point(width / 3, 62);

			this.SetValueText();

			// The pressure text is shown only when yData is the array on the curve and no test is
			// running; otherwise it shows "-".
			if (!LogicManager.Instance().IsRunnig() && yData != null && yData == curve3D.YData)
				DrawAbsorbanceLineText(yData[sliderSinglePressure.Value]);
			else
				DrawAbsorbanceLineText(double.NaN);

			// Wide layouts use the long checkbox texts and a slider width fixed from largeWidth;
			// narrow ones use short texts and scale the sliders with the width.
			if (width > largeWidth)
			{
				this.checkBoxPressureView.Text = ImpCommon.Properties.Resources.stringTympView;

				this.checkBoxSinglePressure.Text = ImpCommon.Properties.Resources.stringDrawAbsorbanceLine;

				this.checkBoxSingleFrequency.Text = ImpCommon.Properties.Resources.stringDrawPressureLine;
				this.checkBoxFrequencyView.Text = ImpCommon.Properties.Resources.stringAbsorbanceView;


				// The frequency slider's value indexes xData, so the label shows the frequency in
				// Hz.
				if (!LogicManager.Instance().IsRunnig() && xData != null && xData.Length > 0)
					this.labelFrequency.Text = string.Format(ImpCommon.Properties.Resources.stringDrawPressureLineHz, (int)xData[sliderSingleFrequency.Value]);
				else
					this.labelFrequency.Text = string.Format(ImpCommon.Properties.Resources.stringDrawPressureLineHz, "-");

				this.sliderSingleFrequency.Width = (int)(largeWidth / 3.8);
				this.sliderSinglePressure.Width = (int)(largeWidth / 3.8);
			}
			else
			{
				this.checkBoxPressureView.Text = ImpCommon.Properties.Resources.stringTympView;

				this.checkBoxSinglePressure.Text = ImpCommon.Properties.Resources.stringDrawAbsorbanceLineShort;

				this.checkBoxSingleFrequency.Text = ImpCommon.Properties.Resources.stringDrawPressureLineShort;
				this.checkBoxFrequencyView.Text = ImpCommon.Properties.Resources.stringAbsorbanceViewShort;


				if (!LogicManager.Instance().IsRunnig() && xData != null && xData.Length > 0)
					this.labelFrequency.Text = string.Format(ImpCommon.Properties.Resources.stringDrawPressureLineHzShort, (int)xData[sliderSingleFrequency.Value]);
				else
					this.labelFrequency.Text = string.Format(ImpCommon.Properties.Resources.stringDrawPressureLineHzShort, "-");

				this.sliderSingleFrequency.Width = (int)(width / 3.8);
				this.sliderSinglePressure.Width = (int)(width / 3.8);
			}
		}

		private void PlaceTextAndEar()
		{
			// Centres the title and ear icon as one block: the icon goes before the title for the
			// left ear and after it for the right ear.
			int startPoint = (this.Width - (this.labelTestName1.Width + this.panelEar1.Width)) / 2;
			switch (this.earSide)
			{
				case EarSide.Left:
					this.panelEar1.Left = startPoint;
					this.labelTestName1.Left = startPoint + this.panelEar1.Width;
					break;
				case EarSide.Right:
					this.panelEar1.Left = startPoint + this.labelTestName1.Width;
					this.labelTestName1.Left = startPoint;
					break;
				case EarSide.Auto:
					// Auto centres the title alone; the icon is hidden in this mode.
					this.labelTestName1.Left = (this.Width - this.labelTestName1.Width) / 2;
					this.panelEar1.Left = this.labelTestName1.Left + this.labelTestName1.Width;
					break;
			}
		}

		private void checkBoxSinglePressure_CheckedChanged(object sender, EventArgs e)
		{
			// Slice checkboxes have no effect during a run or before data exists.
			if (LogicManager.Instance().IsRunnig())
				return;

			if (this.yData == null || this.xData == null || this.xData.Length == 0 || this.yData.Length == 0)
				return;

			// Changes made outside Caricature and outside view handling are remembered as the
			// user's choice.
			if (this.currentViewingMode != ViewingMode.Caricature && !this.handlingCheckChanged)
				this.previouslySinglePressure = this.checkBoxSinglePressure.Checked;

			if (this.curve3D.Data != null)
			{
				this.surfaceLineY.Visible = this.checkBoxSinglePressure.Checked;
				// The slice follows the pressure at the slider's current index.
				this.surfaceLineY.SliceValue = this.yData[this.sliderSinglePressure.Value];
			}
		}

		private void sliderSingleFrequency_ValueChanged(object sender, EventArgs e)
		{
			// When called off the UI thread it re-posts itself; exceptions from a missing handle
			// are swallowed.
			if (this.labelFrequency.InvokeRequired)
			{
				try
				{
					this.BeginInvoke(new MethodInvoker(delegate()
					{
						this.sliderSingleFrequency_ValueChanged(sender, e);
					}));
				}
				catch { }
			}
			else
			{

				string strTextValue;

				// While a test runs or no surface exists the label shows "-", and the slice is not
				// moved.
				if (LogicManager.Instance().IsRunnig() || this.xData == null || this.curve3D.Data == null)
				{
					strTextValue = "-";
				}
				else
				{
					if (this.checkBoxSingleFrequency.Checked)
						this.surfaceLineX.SliceValue = this.xData[this.sliderSingleFrequency.Value];
					strTextValue = (this.xData.Length > this.sliderSingleFrequency.Value) ? ((int)this.xData[this.sliderSingleFrequency.Value]).ToString() : "-";
				}

				if (this.panel3d.Width > largeWidth)
					this.labelFrequency.Text = string.Format(ImpCommon.Properties.Resources.stringDrawPressureLineHz, strTextValue);
				else
					this.labelFrequency.Text = string.Format(ImpCommon.Properties.Resources.stringDrawPressureLineHzShort, strTextValue);

				this.labelFrequency.Update();
				// Remembered so later slider setups return to the same frequency column.
				this.currentFrequencyIdx = this.sliderSingleFrequency.Value;

				if (this.xData != null)
				{
					// The selected frequency, as a whole number of Hz, is written to the settings.
					this.wbtSettings.PressurelineFrequency = (int)this.xData[this.sliderSingleFrequency.Value];
				}
			}
		}

		private void checkBoxSingleFrequency_CheckedChanged(object sender, EventArgs e)
		{
			if (LogicManager.Instance().IsRunnig())
				return;

			if (this.xData == null || this.xData.Length == 0)
				return;

			// Only user changes in a non-Caricature view are recorded as the preferred state.
			if (this.currentViewingMode != ViewingMode.Caricature && !this.handlingCheckChanged)
				this.previouslySingleFrequency = this.checkBoxSingleFrequency.Checked;

			if (this.curve3D.Data != null)
			{
				this.surfaceLineX.Visible = this.checkBoxSingleFrequency.Checked;
				// The slice follows the frequency at the slider's current index.
				this.surfaceLineX.SliceValue = this.xData[this.sliderSingleFrequency.Value];
			}
		}

		private void sliderSinglePressure_ValueChanged(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(delegate()
				{
					this.sliderSinglePressure_ValueChanged(sender, e);
				}));
				return;
			}

			// Acts only on the data on screen: yData must be the curve's array, which also
			// excludes the time before the first load.
			if (LogicManager.Instance().IsRunnig() || this.yData == null || this.yData != this.curve3D.YData)
				return;

			if (this.checkBoxSinglePressure.Checked)
				this.surfaceLineY.SliceValue = this.yData[this.sliderSinglePressure.Value];

			// The saved index only changes while the pressure label is visible, so a hidden
			// results panel leaves it unchanged.
			if (this.labelPressure.Visible)
			{
				this.DrawAbsorbanceLineText(this.yData[this.sliderSinglePressure.Value]);
				this.labelPressure.Update();
				this.currentPressureIdx = this.sliderSinglePressure.Value;
			}

			// The selected pressure, as a whole number, is written to the settings.
			this.wbtSettings.AbsorbancelineFrequency = (int)this.yData[this.sliderSinglePressure.Value];
		}

		private void sliderSingleFrequency_Click(object sender, EventArgs e)
		{
		}

		private void checkBoxFrequencyView_CheckedChanged(object sender, EventArgs e)
		{
			if (this.handlingCheckChanged)
				return;

			// Both view checkboxes stay disabled until chart3dControl1_RotationDone re-enables
			// them.
			this.handlingCheckChanged = true;

			this.checkBoxFrequencyView.Enabled = false;
			this.checkBoxPressureView.Enabled = false;

			if (this.checkBoxFrequencyView.Checked)
			{
				this.pressureView = false;
				this.frequencyView = true;

				// The grid is hidden in the preset views; RotationDone puts it back after a return
				// to 3D.
				if (this.gridAdded)
				{
					this.Chart.RemoveCurve(this.gridCurve);
					this.gridAdded = false;
				}

				this.previouslySinglePressure = this.checkBoxSinglePressure.Checked;
				// The frequency view forces the pressure slice on and clears the other preset,
				// whose handler returns because of the guard.
				this.checkBoxSinglePressure.Checked = true;
				this.checkBoxPressureView.Checked = false;

				// From Caricature the chart turns straight to Flipped; from another preset it
				// first goes back to Caricature, and RotationDone continues to Flipped.
				if
				(
					currentViewingMode == ViewingMode.Caricature
				)
				{
					this.previouslySingleFrequency = this.checkBoxSingleFrequency.Checked;

					currentViewingMode = ViewingMode.Flipped;

					this.checkBoxSingleFrequency.Checked = this.previouslySingleFrequency;

					Chart.SetViewingMode(ViewingMode.Flipped);
				}
				else
				{
					handlingLargeRotation = true;
					nextViewingMode = ViewingMode.Flipped;
					Chart.SetViewingMode(ViewingMode.Caricature);
				}
			}
			else
			{
				// Unchecking returns to the plain 3D view.
				this.currentViewingMode = ViewingMode.Caricature;
				this.frequencyView = false;
				Chart.SetViewingMode(ViewingMode.Caricature);
			}

			this.handlingCheckChanged = false;
		}

		private void checkBoxPressureView_CheckedChanged(object sender, EventArgs e)
		{
			if (this.handlingCheckChanged)
				return;

			this.handlingCheckChanged = true;

			this.checkBoxFrequencyView.Enabled = false;
			this.checkBoxPressureView.Enabled = false;

			// Mirror of the frequency view handler: forces the frequency slice on and turns to the
			// Pressure preset, directly or through Caricature.
			if (this.checkBoxPressureView.Checked)
			{
				this.pressureView = true;
				this.frequencyView = false;

				if (this.gridAdded)
				{
					this.Chart.RemoveCurve(this.gridCurve);
					this.gridAdded = false;
				}

				this.previouslySingleFrequency = this.checkBoxSingleFrequency.Checked;
				this.checkBoxSingleFrequency.Checked = true;
				this.checkBoxFrequencyView.Checked = false;

				if (currentViewingMode == ViewingMode.Caricature)
				{
					this.previouslySinglePressure = this.checkBoxSinglePressure.Checked;

					currentViewingMode = ViewingMode.Pressure;

					Chart.SetViewingMode(ViewingMode.Pressure);

					this.checkBoxSinglePressure.Checked = previouslySinglePressure;
				}
				else
				{
					handlingLargeRotation = true;
					nextViewingMode = ViewingMode.Pressure;
					Chart.SetViewingMode(ViewingMode.Caricature);
				}
			}
			else
			{
				this.currentViewingMode = ViewingMode.Caricature;
				this.pressureView = false;
				Chart.SetViewingMode(ViewingMode.Caricature);
			}

			this.handlingCheckChanged = false;
		}

		/// <summary>
		/// Used to update measurement data.
		/// </summary>
		public void UpdateControls()
		{
			this.Update3DGraph();
			this.SetValueText();
		}

		private void Update3DGraph()
		{
			// A missing test leaves the current drawing as it is.
			TestData test = TestDataManager.Instance().GetTestData(TestIndex);
			if (test == null)
				return;

			this.UpdateColor();

			if (this.testType == TestType.WideBandTympanometry)
			{
				WideBandTympanometryTestData wbtest = (WideBandTympanometryTestData)test;
				// Clears all plotted data first, so the reload starts from fresh buffers and sets
				// firstDataSet.
				this.ClearCurrentControl();

				if (wbtest.Results.Count == 0)
					return;

				bool test_exists = false;

				WideBandTympTestDataMatrix tdl = wbtest.Results[0];
				// The results panel follows the license flag stored with the first result.
				UpdateLicenseView(tdl.HasWBALicense);
				foreach (var item in wbtest.Results)
				{
					// A selected matrix is used if it matches the ear, or for any ear in Auto
					// mode; the last match wins.
					if (item.IsSelected())
					{
						if (item.EarSide == earSide || earSide == EarSide.Auto)
						{
							tdl = item;
							test_exists = true;
							measurementExists = true;
							isvalidmeasurement = tdl.IsValidVolume;
						}
					}
				}

				// With no matching selected result the control stays cleared.
				if (!test_exists)
					return;

				if (earSide == tdl.EarSide || firstDataSet)
				{
					lock (tdl)
					{
						if (firstDataSet)
						{
							this.xData = new double[tdl.Frequencies.Count];
							this.yData = new double[numberOfPressures];

							this.zData = new double[this.xData.Length, numberOfPressures];

							for (int i = 0; i < tdl.Frequencies.Count; i++)
								this.xData[i] = tdl.Frequencies[i];

							for (int i = 0; i < this.yData.Length; i++)
								this.yData[i] = double.NaN;
						}

						if (tdl.Pressures.Count < 2 && this.gridAdded && this.gridCurve != null)
						{
							// No grids when there is only one pressure
							this.Chart.RemoveCurve(this.gridCurve);
							this.gridAdded = false;
						}

						// A single pressure has no surface extent, so buffers and sliders are only
						// filled from two pressures upward.
						if (tdl.Pressures.Count >= 2)
						{
							double firstPressure = tdl.Pressures[0];
							double lastPressure = tdl.Pressures[tdl.Pressures.Count - 1];
							int numPressures = tdl.Pressures.Count;
							double maxPressure = double.MinValue;
							double minPressure = double.MaxValue;
							// Same ordering rule as OnDataReady: yData always ascends, and falling
							// sweeps are mirrored into zData.
							bool scanDown = !(tdl.Pressures[0] - tdl.Pressures[numPressures - 1] > 0);
							for (int i = 0; i < numPressures; i++)
							{
								if (scanDown)
									yData[i] = tdl.Pressures[i];
								else
									yData[i] = tdl.Pressures[numPressures - i - 1];
								if (tdl.Pressures[i] > maxPressure)
									maxPressure = tdl.Pressures[i];
								if (tdl.Pressures[i] < minPressure)
									minPressure = tdl.Pressures[i];
							}
							for (int i = numPressures; i < yData.Length; i++)
								yData[i] = double.NaN;

							if (firstPressure < lastPressure)
							{
								for (int frequency = 0; frequency < tdl.Frequencies.Count; frequency++)
								{
									for (int pressure = 0; pressure < tdl.Pressures.Count; pressure++)
									{
										this.zData[frequency, pressure] = tdl.Absorbance(pressure, frequency);
									}
								}
							}
							else
							{
								for (int frequency = 0; frequency < tdl.Frequencies.Count; frequency++)
								{
									for (int pressure = 0; pressure < tdl.Pressures.Count; pressure++)
									{
										this.zData[frequency, tdl.Pressures.Count - 1 - pressure] = tdl.Absorbance(pressure, frequency);
									}
								}
							}

							this.Chart.SuspendLayout();
							this.Chart.SuspendUpdate();

							this.curve3D.XData = this.xData;
							this.curve3D.YData = this.yData;
							this.curve3D.Data = this.zData;

							double yTickSpace = 25d;//Magic number
							// Sized only from the pressure span. Example: 200 to -400 gives 26
							// slots, and slot 25 holds the last pressure index.
							yIndexes = new int[(int)((Math.Abs(lastPressure - firstPressure) / yTickSpace) + 2)];
							yIndexes[0] = 0;	//Always show first frame from start to finish.
							yIndexes[(int)(Math.Abs(lastPressure - firstPressure) / yTickSpace) + 1] = tdl.Pressures.Count - 1;

							int counter = 1;
							for (int i = 1; i < tdl.Pressures.Count; i++)
							{
								double diff = counter * yTickSpace;
								if (diff < Math.Abs(firstPressure - tdl.Pressures[i]))
								{
									yIndexes[counter] = i;
									counter++;
								}
							}

							try
							{
								if (firstDataSet)
								{
									lock (this)
									{
										firstDataSet = false;
										this.Chart.XAxis.Logarithmic = true;

										if (!this.curvesAdded)
										{
											this.Chart.AddCurve(this.surfaceLineX);
											this.Chart.AddCurve(this.surfaceLineY);
											this.Chart.AddCurve(this.curve3D);
											this.curvesAdded = true;
										}

										this.surfaceLineX.Visible = checkBoxSingleFrequency.Checked;
										this.surfaceLineY.Visible = checkBoxSinglePressure.Checked;

										int numberOfFreqGridLines = 50;
										int[] xIndexes = new int[numberOfFreqGridLines];
										for (int i = 0; i < numberOfFreqGridLines - 1; i++)
										{
											xIndexes[i] = Convert.ToInt32((((double)tdl.Frequencies.Count) / numberOfFreqGridLines) * i);
										}

										xIndexes[numberOfFreqGridLines - 1] = tdl.Frequencies.Count - 1;

										if (this.gridCurve != null)
										{
											this.gridCurve.XIndexes = xIndexes;
											// The grid is added only in the plain 3D view; its
											// indexes are set in any view so a later return can
											// show it.
											if (!this.gridAdded && this.gridCurve != null && numPressures > 2)
											{
												if (!this.frequencyView && !this.pressureView)
												{
													this.Chart.AddCurve(this.gridCurve);
													this.gridAdded = true;
												}
												this.gridCurve.YIndexes = yIndexes;
												this.gridCurve.Visible = true;
											}
										}
									}
								}
							}
							catch (Exception ex)
							{
								ZALNERO.Common.UI.MessageBox.Show(ex.Message);
							}

							// The slider setup here repeats SetupSliders inline and runs only when
							// no test is running.
							if (!LogicManager.Instance().IsRunnig())
							{
								if (tdl.Pressures.Count > 1)
								{
									this.sliderSinglePressure.Enabled = true;
									this.sliderSinglePressure.Maximum = tdl.Pressures.Count - 1;
									this.sliderSinglePressure.Minimum = 0;

									if (this.currentPressureIdx < this.sliderSinglePressure.Minimum || this.currentPressureIdx > this.sliderSinglePressure.Maximum)
										this.currentPressureIdx = this.GetZeroPressureIndex();

									if (this.currentPressureIdx == this.sliderSinglePressure.Value)
									{
										this.sliderSinglePressure.Value = this.currentPressureIdx;
										this.sliderSinglePressure_ValueChanged(null, null);
									}
									else
									{
										this.sliderSinglePressure.Value = this.currentPressureIdx;
									}
								}

								this.sliderSingleFrequency.Maximum = tdl.Frequencies.Count - 1;
								this.sliderSingleFrequency.Minimum = 0;

								if (this.currentFrequencyIdx < this.sliderSingleFrequency.Minimum || this.currentFrequencyIdx > this.sliderSingleFrequency.Maximum)
									this.currentFrequencyIdx = this.sliderSingleFrequency.Minimum;


								if (this.currentFrequencyIdx == this.sliderSingleFrequency.Value)
								{
									this.sliderSingleFrequency.Value = this.currentFrequencyIdx;
									this.sliderSingleFrequency_ValueChanged(null, null);
								}
								else
								{
									this.sliderSingleFrequency.Value = this.currentFrequencyIdx;
								}

								this.sliderSingleFrequency.Enabled = xData != null;
							}

							this.Chart.ResumeUpdate();
							this.Chart.ResumeLayout();
						}


						// Results are copied after drawing, so SetValueText in the caller shows
						// this matrix's values.
						this.earVolume = tdl.EarVolume;
						this.prematureStopped = tdl.PrematureStopped;
						this.peakPressure = tdl.PeakPressure;
						this.resonenceFrequency = tdl.ResonanceFrequency;
						this.compliance226Hz = tdl.WbtValues226Hz.Compliance;
						this.compliance1000Hz = tdl.WbtValues1000Hz.Compliance;
						this.measurementExists = true;
					}
				}
			}
		}

		internal void OnStartTest(int testIndex, int subIndex, List<int> associatedTests)
		{
			// Sets the associations and refreshes the ear before the normal start handling checks
			// them.
			this.AssociatedTests = associatedTests;
			OnChangeSelectedEar(earSide);
			this.OnStartTest(testIndex, subIndex);
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// Every tick (500 ms) copies the chart's current view mode, angles and zoom into the
			// test settings.
			Chart.GetViewingMode(out viewMode, out spinAngle, out flipAngle, out zoomValue);

			this.wbtSettings.ViewingMode = viewMode;
			this.wbtSettings.SpinAngle = spinAngle;
			this.wbtSettings.FlipAngle = flipAngle;
			this.wbtSettings.ZoomValue = zoomValue;
		}

		#region ISessionObserver Members


		public void OnPressureMeasurementReady(int testIndex, int subIndex)
		{
		}

		#endregion

		internal void SetDefaultView()
		{

		}

		protected override void Dispose(bool disposing)
		{
			// Releases the designer components, which include the timer and the context menu.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}


		private void DisposeAll()
		{
			// Stops and unhooks the timer before disposing it, so no tick can run on a torn-down
			// chart.
			if (this.timer1 != null)
			{
				this.timer1.Stop();
				this.timer1.Tick -= new EventHandler(this.timer1_Tick);
				this.timer1.Dispose();
			}

			if (this.contextMenuStrip1 != null)
			{
				this.contextMenuStrip1.Items.Clear();
			}

			// Each curve is taken off the chart before its reference is dropped; the chart is
			// disposed last.
			if (this.surfaceLineX != null)
			{
				if (this.Chart != null)
					this.Chart.RemoveCurve(this.surfaceLineX);
				this.surfaceLineX = null;
			}
			if (this.surfaceLineY != null)
			{
				if (this.Chart != null)
					this.Chart.RemoveCurve(this.surfaceLineY);
				this.surfaceLineY = null;
			}
			if (this.gridCurve != null)
			{
				if (this.Chart != null)
					this.Chart.RemoveCurve(this.gridCurve);
				this.gridCurve = null;
			}
			if (curve3D != null)
			{
				if (this.Chart != null)
				{
					this.Chart.RemoveCurve(this.curve3D);
					curvesAdded = false;
				}
				this.curve3D = null;
			}
			if (this.Chart != null)
			{
				// Unhooks the rotation callback before disposing so the chart no longer refers
				// back to this control.
				this.Chart.RotationDone -= this.chart3dControl1_RotationDone;
				this.Chart.Dispose();
				this.Chart = null;
			}
			if (multiColors != null)
				multiColors = null;

			if (xData != null)
				xData = null;

			if (yData != null)
				yData = null;

			if (zData != null)
				zData = null;
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WideBandTymp3DGraphControl));
			this.panelResults = new ZALNERO.Common.UI.Panel();
			this.labelCompliance = new ZALNERO.Common.UI.Label();
			this.labelPeakPressure = new ZALNERO.Common.UI.Label();
			this.checkBoxSingleFrequency = new ZALNERO.Common.UI.CheckBox();
			this.checkBoxPressureView = new ZALNERO.Common.UI.CheckBox();
			this.labelPressure = new ZALNERO.Common.UI.Label();
			this.checkBoxSinglePressure = new ZALNERO.Common.UI.CheckBox();
			this.checkBoxFrequencyView = new ZALNERO.Common.UI.CheckBox();
			this.sliderSingleFrequency = new ZALNERO.Common.UI.Slider();
			this.sliderSinglePressure = new ZALNERO.Common.UI.Slider();
			this.labelFrequency = new ZALNERO.Common.UI.Label();
			this.labelResonanceFrequency = new ZALNERO.Common.UI.Label();
			this.labelEquivalentEarVol = new ZALNERO.Common.UI.Label();
			this.panel3d = new ZALNERO.Common.UI.Panel();
			this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panelEar1 = new ZALNERO.Common.UI.Panel();
			this.labelTestName1 = new ZALNERO.Common.UI.Label();
			this.toolTip1 = new ZALNERO.Common.UI.ToolTip();
			this.panelResults.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelResults
			// 
			this.panelResults.BackColor = Color.FromArgb(0, 89, 157);
			this.panelResults.Controls.Add(this.labelCompliance);
			this.panelResults.Controls.Add(this.labelPeakPressure);
			this.panelResults.Controls.Add(this.checkBoxSingleFrequency);
			this.panelResults.Controls.Add(this.checkBoxPressureView);
			this.panelResults.Controls.Add(this.labelPressure);
			this.panelResults.Controls.Add(this.checkBoxSinglePressure);
			this.panelResults.Controls.Add(this.checkBoxFrequencyView);
			this.panelResults.Controls.Add(this.sliderSingleFrequency);
			this.panelResults.Controls.Add(this.sliderSinglePressure);
			this.panelResults.Controls.Add(this.labelFrequency);
			this.panelResults.Controls.Add(this.labelResonanceFrequency);
			this.panelResults.Controls.Add(this.labelEquivalentEarVol);
			resources.ApplyResources(this.panelResults, "panelResults");
			this.panelResults.Name = "panelResults";
			this.panelResults.RoundCorners = Corners.All;
			// 
			// labelCompliance
			// 
			resources.ApplyResources(this.labelCompliance, "labelCompliance");
			this.labelCompliance.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelCompliance.BorderWidth = 1F;
			this.labelCompliance.Name = "labelCompliance";
			this.labelCompliance.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelCompliance.SubText = "08-07-2015";
			this.labelCompliance.SubTextColor = Color.DarkGray;
			// 
			// labelPeakPressure
			// 
			resources.ApplyResources(this.labelPeakPressure, "labelPeakPressure");
			this.labelPeakPressure.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelPeakPressure.BorderWidth = 1F;
			this.labelPeakPressure.Name = "labelPeakPressure";
			this.labelPeakPressure.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPeakPressure.SubText = "08-07-2015";
			this.labelPeakPressure.SubTextColor = Color.DarkGray;
			// 
			// checkBoxSingleFrequency
			// 
			resources.ApplyResources(this.checkBoxSingleFrequency, "checkBoxSingleFrequency");
			this.checkBoxSingleFrequency.ForeColor = Color.White;
			this.checkBoxSingleFrequency.Name = "checkBoxSingleFrequency";
			this.checkBoxSingleFrequency.UseVisualStyleBackColor = true;
			this.checkBoxSingleFrequency.CheckedChanged += new EventHandler(this.checkBoxSingleFrequency_CheckedChanged);
			// 
			// checkBoxPressureView
			// 
			resources.ApplyResources(this.checkBoxPressureView, "checkBoxPressureView");
			this.checkBoxPressureView.ForeColor = Color.White;
			this.checkBoxPressureView.Name = "checkBoxPressureView";
			this.checkBoxPressureView.UseVisualStyleBackColor = true;
			this.checkBoxPressureView.CheckedChanged += new EventHandler(this.checkBoxPressureView_CheckedChanged);
			// 
			// labelPressure
			// 
			resources.ApplyResources(this.labelPressure, "labelPressure");
			this.labelPressure.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelPressure.BorderWidth = 1F;
			this.labelPressure.Name = "labelPressure";
			this.labelPressure.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelPressure.SubText = "08-07-2015";
			this.labelPressure.SubTextColor = Color.DarkGray;
			// 
			// checkBoxSinglePressure
			// 
			resources.ApplyResources(this.checkBoxSinglePressure, "checkBoxSinglePressure");
			this.checkBoxSinglePressure.ForeColor = Color.White;
			this.checkBoxSinglePressure.Name = "checkBoxSinglePressure";
			this.checkBoxSinglePressure.UseVisualStyleBackColor = true;
			this.checkBoxSinglePressure.CheckedChanged += new EventHandler(this.checkBoxSinglePressure_CheckedChanged);
			// 
			// checkBoxFrequencyView
			// 
			resources.ApplyResources(this.checkBoxFrequencyView, "checkBoxFrequencyView");
			this.checkBoxFrequencyView.ForeColor = Color.White;
			this.checkBoxFrequencyView.Name = "checkBoxFrequencyView";
			this.checkBoxFrequencyView.UseVisualStyleBackColor = true;
			this.checkBoxFrequencyView.CheckedChanged += new EventHandler(this.checkBoxFrequencyView_CheckedChanged);
			// 
			// sliderSingleFrequency
			// 
			resources.ApplyResources(this.sliderSingleFrequency, "sliderSingleFrequency");
			this.sliderSingleFrequency.BackColor = Color.White;
			this.sliderSingleFrequency.ForeColor = Color.White;
			this.sliderSingleFrequency.Name = "sliderSingleFrequency";
			this.sliderSingleFrequency.TabStop = true;
			this.sliderSingleFrequency.ValueChanged += new EventHandler(this.sliderSingleFrequency_ValueChanged);
			this.sliderSingleFrequency.Click += new EventHandler(this.sliderSingleFrequency_Click);
			// 
			// sliderSinglePressure
			// 
			resources.ApplyResources(this.sliderSinglePressure, "sliderSinglePressure");
			this.sliderSinglePressure.BackColor = Color.White;
			this.sliderSinglePressure.ForeColor = Color.White;
			this.sliderSinglePressure.LargeChange = 2;
			this.sliderSinglePressure.Name = "sliderSinglePressure";
			this.sliderSinglePressure.PaintType = Slider.PaintTypes.Points;
			this.sliderSinglePressure.TabStop = true;
			this.sliderSinglePressure.ValueChanged += new EventHandler(this.sliderSinglePressure_ValueChanged);
			// 
			// labelFrequency
			// 
			resources.ApplyResources(this.labelFrequency, "labelFrequency");
			this.labelFrequency.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelFrequency.BorderWidth = 1F;
			this.labelFrequency.Name = "labelFrequency";
			this.labelFrequency.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelFrequency.SubText = "08-07-2015";
			this.labelFrequency.SubTextColor = Color.DarkGray;
			// 
			// labelResonanceFrequency
			// 
			resources.ApplyResources(this.labelResonanceFrequency, "labelResonanceFrequency");
			this.labelResonanceFrequency.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelResonanceFrequency.BorderWidth = 1F;
			this.labelResonanceFrequency.Name = "labelResonanceFrequency";
			this.labelResonanceFrequency.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelResonanceFrequency.SubText = "08-07-2015";
			this.labelResonanceFrequency.SubTextColor = Color.DarkGray;
			// 
			// labelEquivalentEarVol
			// 
			resources.ApplyResources(this.labelEquivalentEarVol, "labelEquivalentEarVol");
			this.labelEquivalentEarVol.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelEquivalentEarVol.BorderWidth = 1F;
			this.labelEquivalentEarVol.Name = "labelEquivalentEarVol";
			this.labelEquivalentEarVol.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelEquivalentEarVol.SubText = "08-07-2015";
			this.labelEquivalentEarVol.SubTextColor = Color.DarkGray;
			// 
			// panel3d
			// 
			this.panel3d.BackColor = Color.FromArgb(174, 27, 27);
			resources.ApplyResources(this.panel3d, "panel3d");
			this.panel3d.Name = "panel3d";
			// 
			// leftToolStripMenuItem
			// 
			this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
			resources.ApplyResources(this.leftToolStripMenuItem, "leftToolStripMenuItem");
			this.leftToolStripMenuItem.Click += new EventHandler(this.leftToolStripMenuItem_Click);
			// 
			// rightToolStripMenuItem
			// 
			this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
			resources.ApplyResources(this.rightToolStripMenuItem, "rightToolStripMenuItem");
			this.rightToolStripMenuItem.Click += new EventHandler(this.rightToolStripMenuItem_Click);
			// 
			// showSelectedToolStripMenuItem
			// 
			this.showSelectedToolStripMenuItem.Name = "showSelectedToolStripMenuItem";
			resources.ApplyResources(this.showSelectedToolStripMenuItem, "showSelectedToolStripMenuItem");
			this.showSelectedToolStripMenuItem.Click += new EventHandler(this.showSelectedToolStripMenuItem_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			// 
			// panelEar1
			// 
			resources.ApplyResources(this.panelEar1, "panelEar1");
			this.panelEar1.Name = "panelEar1";
			// 
			// labelTestName1
			// 
			resources.ApplyResources(this.labelTestName1, "labelTestName1");
			this.labelTestName1.BorderColor = Color.FromArgb(60, 0, 0, 0);
			this.labelTestName1.BorderWidth = 1F;
			this.labelTestName1.Name = "labelTestName1";
			this.labelTestName1.RequiredIndicatorAlign = ContentAlignment.TopRight;
			this.labelTestName1.SubText = "08-07-2015";
			this.labelTestName1.SubTextColor = Color.DarkGray;
			// 
			// toolTip1
			// 
			this.toolTip1.BackColor = Color.Transparent;
			this.toolTip1.OwnerDraw = true;
			// 
			// WideBandTymp3DGraphControl
			// 
			this.AssociatedTests = (List<int>)resources.GetObject("$this.AssociatedTests");
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Maroon;
			this.ContextMenuStrip = this.contextMenuStrip1;
			this.Controls.Add(this.labelTestName1);
			this.Controls.Add(this.panelEar1);
			this.Controls.Add(this.panelResults);
			this.Controls.Add(this.panel3d);
			this.Name = "WideBandTymp3DGraphControl";
			this.Load += new EventHandler(this.WideBandTymp3DGraphControl_Load);
			this.Resize += new EventHandler(this.WideBandTymp3DGraphControl_Resize);
			this.panelResults.ResumeLayout(false);
			this.panelResults.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private ZALNERO.Common.UI.Panel panelResults;
		private ZALNERO.Common.UI.CheckBox checkBoxSingleFrequency;
		private ZALNERO.Common.UI.CheckBox checkBoxSinglePressure;
		private ZALNERO.Common.UI.Slider sliderSinglePressure;
		private ZALNERO.Common.UI.Slider sliderSingleFrequency;
		private ZALNERO.Common.UI.Label labelFrequency;
		private ZALNERO.Common.UI.Label labelPressure;
		private ZALNERO.Common.UI.CheckBox checkBoxFrequencyView;
		private ZALNERO.Common.UI.CheckBox checkBoxPressureView;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private ZALNERO.Common.UI.Panel panel3d;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ToolStripMenuItem leftToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem rightToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showSelectedToolStripMenuItem;
		private ZALNERO.Common.UI.Label labelEquivalentEarVol;
		private ZALNERO.Common.UI.Label labelResonanceFrequency;
		private ZALNERO.Common.UI.Label labelPeakPressure;
		private ZALNERO.Common.UI.Panel panelEar1;
		private ZALNERO.Common.UI.Label labelTestName1;
		private ZALNERO.Common.UI.Label labelCompliance;
		private ZALNERO.Common.UI.ToolTip toolTip1;

		#endregion
	}
}
#endregion
