/*
 * Plots a tube pressure-to-volume curve (volume in ml against seconds) for one ear inside a headed
 * panel. Session callbacks drive live plotting: OnStartTest arms the control for an associated
 * test and matching ear, OnDataReady appends the newest result point on the UI thread, and
 * OnTestDone disarms it. Activate and OnChangeSelectedEar pick the stored data line for the shown
 * ear and redraw through ReloadData. ReloadData calls ResetGraph, which calls SetGraphArea to
 * rebuild the axes, frame and tinted background from the test duration setting. The EarSide
 * property, the context menu and the saved control settings choose between following the selected
 * ear and a fixed side, with blue for left and red for right.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ImpCommon;
using ImpCommon.Properties;
using ZALNERO.Common;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;

namespace ImpTestUI
{
	public class ETF3Control : TitanUserControl, IDockingControl, ISessionObserver, ControlTransferInterface, ISettingObserver
	{
		#region Member Variables

		/// <summary>
		/// Shared singletons: test data is read from testDataManager, while the ear and test
		/// settings come from logicManager.
		/// </summary>
		private readonly TestDataManager testDataManager = TestDataManager.Instance();
		private readonly LogicManager logicManager = LogicManager.Instance();

		private LineCurve frameCurve;
		private FilledCurve backgroundCurve;

		private LineCurve lineCurve;
		private CoordinateSystem coordinateSystem;
		private Chart chart1;
		/// <summary>
		/// -1 means no test is chosen; Activate then falls back to the first associated test.
		/// OnStartTest only reacts to the test stored here, so Activate or SetTestIndex must run
		/// before a test starts.
		/// </summary>
		private int currentTestIndex = -1;
		/// <summary>
		/// Set only by OnStartTest when the test and ear match, and cleared by OnTestDone.
		/// OnDataReady ignores data while it is false.
		/// </summary>
		private bool runThisTest;
		private int currentSubIndex = -1;
		private TestDataLine currentDataLine;
		/// <summary>
		/// Fixed y range of ±0.25 ml, applied once in Init.
		/// </summary>
		private double chartMin = -0.25;
		private double chartMax = 0.25;
		/// <summary>
		/// Last duration used to build the x axis. It starts at 0, so the first SetGraphArea call
		/// always builds the axis.
		/// </summary>
		private int testDuration;
		private ToolStripMenuItem showLeftMenuItem;
		private ToolStripMenuItem showRightMenuItem;
		private ToolStripMenuItem showSelectedMenuItem;
		private ContextMenuStrip contextMenuStrip1;
		private readonly PanelWithHeadline panel;
		private EarSide earSide;
		private string strShow;
		private string strSelectedEar;
		private IContainer components;

		#endregion

		#region Construction

		public ETF3Control()
		{
			// testType is set before anything else because LoadedByDisplayWizard uses it to filter
			// the test entries it offers.
			testType = TestType.TubePressureToVolume;

			InitializeComponent();

			// The panel must exist before Init, since Init places the chart inside panel.Content.
			panel = new PanelWithHeadline(logicManager.Earside) { Dock = DockStyle.Fill };
			Controls.Add(panel);

			Init();

			earSide = EarSide.Selected;
			Dock = DockStyle.Top;

			// With null data this only resets the graph, leaving empty axes.
			ReloadData(null);
		}

		#endregion

		#region Members

		public EarSide EarSide
		{
			get
			{
				return earSide;
			}
			set
			{
				// Returning early skips recolouring and menu updates when the side is unchanged.
				if (earSide == value)
				{
					return;
				}

				earSide = value;
				panel.EarSide = value;

				// In Selected mode the tint follows the ear from logicManager; otherwise it
				// follows the fixed side, so Right gives red.
				if (EarSide == EarSide.Left || (EarSide == EarSide.Selected && selectedEar == EarSide.Left))
				{
					backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
				}
				else
				{
					backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);
				}

				showSelectedMenuItem.Checked = EarSide == EarSide.Selected;
				showLeftMenuItem.Checked = EarSide == EarSide.Left;
				showRightMenuItem.Checked = EarSide == EarSide.Right;
			}
		}

		private void SetGraphArea()
		{
			// 30 seconds is used when no ETF3 settings are found for the first tube test.
			var duration = 30;
			var itstSettings = (ETF3Settings)logicManager.GetTestSettings(GetFirstTubaIndex());
			if (itstSettings != null)
			{
				duration = itstSettings.TestDuration;
			}

			if (duration == testDuration)
			{
				return;
			}

			testDuration = duration;

			// Integer steps: a 30 s test gives step 7 and max 35; a 90 s test uses the second
			// branch, giving step 4 and max 120.
			var step = testDuration / 5 + 1;
			var max = duration + 5;
			if (testDuration > 60)
			{
				step = (testDuration / 30) + 1;
				max = duration + 30;
			}

			var xAxis = coordinateSystem.XAxis;

			xAxis.ClearLabels();
			xAxis.Max = max;
			xAxis.Min = 0;
			xAxis.SetAutoGrid(0, max, step, LineStyle.Dash);
			// The label argument is step minus 2, for example 5 for a 30 s test.
			xAxis.AddLabels(5, testDuration, step - 2);

			var yAxis = coordinateSystem.YAxis;

			// A closed rectangle around the plot area; the first corner is repeated to close it.
			frameCurve.DataList.Clear();
			frameCurve.DataList.Add(new XYPoint(xAxis.Min, yAxis.Max));
			frameCurve.DataList.Add(new XYPoint(xAxis.Min, yAxis.Min));
			frameCurve.DataList.Add(new XYPoint(xAxis.Max, yAxis.Min));
			frameCurve.DataList.Add(new XYPoint(xAxis.Max, yAxis.Max));
			frameCurve.DataList.Add(new XYPoint(xAxis.Min, yAxis.Max));

			backgroundCurve.DataList.Clear();
			backgroundCurve.DataList2.Clear();

			// The fill runs between the top edge (DataList) and the bottom edge (DataList2),
			// covering the whole plot area.
			backgroundCurve.DataList.Add(new XYPoint(xAxis.Min, yAxis.Max));
			backgroundCurve.DataList.Add(new XYPoint(xAxis.Max, yAxis.Max));

			backgroundCurve.DataList2.Add(new XYPoint(xAxis.Min, yAxis.Min));
			backgroundCurve.DataList2.Add(new XYPoint(xAxis.Max, yAxis.Min));

			if (EarSide == EarSide.Left || (EarSide == EarSide.Selected && selectedEar == EarSide.Left))
			{
				backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
			}
			else
			{
				backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);
			}
		}

		private void ShowLeftMenuItem_Click(object sender, System.EventArgs e)
		{
			EarSide = EarSide.Left;
		}

		private void ShowRightMenuItem_Click(object sender, System.EventArgs e)
		{
			EarSide = EarSide.Right;
		}

		private void ShowSelectedMenuItem_Click(object sender, System.EventArgs e)
		{
			EarSide = EarSide.Selected;
		}

		private void UpdateTitleHeader()
		{
			panel.Heading = Resources.ETFTube;
		}

		private void ResetGraph()
		{
			lineCurve.DataList.Clear();
			// Colour depends only on selectedEar here; ReloadData recolours by the shown side once
			// data is present.
			lineCurve.Color = Colors.Red;
			if (selectedEar == EarSide.Left)
			{
				lineCurve.Color = Colors.Blue;
			}
			SetGraphArea();
			chart1.UpdateUi();
		}

		/// <summary>
		/// Returns the first associated test whose settings are TubePressureToVolume, or -1 when
		/// none match.
		/// </summary>
		private int GetFirstTubaIndex()
		{
			foreach (var testindex in AssociatedTests)
			{
				if (logicManager.GetTestSettings(testindex).Testtype == TestType.TubePressureToVolume)
				{
					return testindex;
				}
			}
			return -1;
		}

		private void ReloadData(TestDataLine tdl)
		{
			ResetGraph();

			// With no data line or an empty result, the graph stays cleared.
			if (tdl == null || tdl.ResultData.DataList.Count == 0)
			{
				return;
			}

			// The curve takes its list from ResultData.Copy() rather than from the live result
			// object.
			lineCurve.DataList = tdl.ResultData.Copy().DataList;
			lineCurve.Color = Colors.Red;
			if ((selectedEar == EarSide.Left && earSide == EarSide.Selected) || (earSide == EarSide.Left))
			{
				lineCurve.Color = Colors.Blue;
			}
			chart1.UpdateUi();
		}

		#endregion

		#region Private methods

		private void Init()
		{
			// On the first call all curves are still null, so nothing is disposed.
			DisposeAll();

			Name = ImpConstants.ETF3ControlName;

			chart1 = new Chart();
			panel.Content.Controls.Add(chart1);
			chart1.Dock = DockStyle.Fill;
			lineCurve = chart1.NewCurve<LineCurve>();
			coordinateSystem = chart1.NewCoordinateSystem();
			lineCurve.CoordinateSystem = coordinateSystem;
			chart1.AddCurve(lineCurve);

			var xAxis = coordinateSystem.XAxis;
			xAxis.Min = 0;
			xAxis.Max = 35;
			xAxis.SetUnits(Resources.StringSecondShort, 1);
			xAxis.Logarithmic = false;
			xAxis.LabelFormat = "0";
			xAxis.OrderIndex = -1;
			xAxis.AxisPlacement = Placement.Cross;
			xAxis.FloatingAxisLocation = 0;
			xAxis.TextPlacement = Placement.Bottom;

			var yAxis = coordinateSystem.YAxis;
			yAxis.TextPlacement = Placement.None;
			yAxis.TextPlacementSide = Placement.None;
			yAxis.LabelFormat = "0.0";
			yAxis.SetUnits(("ml"), 1);
			yAxis.AxisPlacement = Placement.Cross;
			yAxis.FloatingAxisLocation = 0;
			yAxis.Min = chartMin;
			yAxis.Max = chartMax;
			yAxis.AddLabels(-0.2, 0.2, 4);
			yAxis.SetAutoGrid(chartMin, chartMax, 2, LineStyle.Dash);

			// Size thresholds inherited from the base control for its large, medium and small
			// layouts.
			minLarge.Width = 350;
			minLarge.Height = 450;

			minMedium.Width = 210;
			minMedium.Height = 240;

			minSmall.Width = 100;
			minSmall.Height = 100;

			Size = new Size(50, 50);
			chart1.TitleText = "";
			strShow = Resources.StringShow;
			strSelectedEar = Resources.StringSelectedEar;

			contextMenuStrip1 = new ContextMenuStrip();
			showLeftMenuItem = new ToolStripMenuItem();
			showRightMenuItem = new ToolStripMenuItem();
			showSelectedMenuItem = new ToolStripMenuItem();

			// 302–304 order the ear items; the test association items added later use 101 plus the
			// entry index.
			showLeftMenuItem.MergeIndex = 302;
			showRightMenuItem.MergeIndex = 303;
			showSelectedMenuItem.MergeIndex = 304;

			showLeftMenuItem.CheckOnClick = false;
			showLeftMenuItem.Checked = EarSide == EarSide.Left;
			showLeftMenuItem.Name = @"ShowLeftMenuItem";
			showLeftMenuItem.Size = new Size(167, 22);
			showLeftMenuItem.Text = strShow + @" " + Resources.StringLeft.ToLower();
			showLeftMenuItem.Click += ShowLeftMenuItem_Click;

			showRightMenuItem.CheckOnClick = false;
			showRightMenuItem.Checked = EarSide == EarSide.Right;
			showRightMenuItem.Name = @"ShowRightMenuItem";
			showRightMenuItem.Size = new Size(167, 22);
			showRightMenuItem.Text = strShow + @" " + Resources.StringRight.ToLower();
			showRightMenuItem.Click += ShowRightMenuItem_Click;

			showSelectedMenuItem.CheckOnClick = false;
			showSelectedMenuItem.Checked = EarSide == EarSide.Selected;
			showSelectedMenuItem.Name = @"ShowSelectedMenuItem";
			showSelectedMenuItem.Size = new Size(167, 22);
			showSelectedMenuItem.Text = strShow + @" " + strSelectedEar;
			showSelectedMenuItem.Click += ShowSelectedMenuItem_Click;

			contextMenuStrip1.Items.Add(showLeftMenuItem);
			contextMenuStrip1.Items.Add(showRightMenuItem);
			contextMenuStrip1.Items.Add(showSelectedMenuItem);

			frameCurve = chart1.NewCurve<LineCurve>();
			frameCurve.Color = Colors.BackgroundColorDark;
			frameCurve.CoordinateSystem = coordinateSystem;
			// The frame and the background are added with different AddCurve indices: 20 for the
			// frame and -1 for the background.
			chart1.AddCurve(20, frameCurve);

			backgroundCurve = chart1.NewCurve<FilledCurve>();
			backgroundCurve.Color = Color.Transparent;
			backgroundCurve.Color2 = Color.Transparent;
			backgroundCurve.CoordinateSystem = coordinateSystem;
			chart1.AddCurve(-1, backgroundCurve);

			UpdateTitleHeader();
		}
		#endregion

		#region DockingControl interface methods

		public UserControl Create()
		{
			return new ETF3Control();
		}

		public DockStyle GetDockStyle()
		{
			return Dock;
		}

		public Size GetDefaultSize()
		{
			return new Size(50, 100);
		}

		public void LoadedByDisplayWizard(List<TestEntry> testes)
		{
			UpdateTitleHeader();

			// Unlike elsewhere, Selected mode gets a gray tint here rather than the tint of the
			// current ear.
			switch (earSide)
			{
				case EarSide.Left:
					{
						backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
						break;
					}
				case EarSide.Right:
					{
						backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);
						break;
					}
				case EarSide.Selected:
					backgroundCurve.Color2 = Color.FromArgb(30, Color.Gray);
					break;
			}

			panel.EarSide = earSide;

			ContextMenuStrip = contextMenuStrip1;

			showLeftMenuItem.Checked = EarSide == EarSide.Left;
			showRightMenuItem.Checked = EarSide == EarSide.Right;
			showSelectedMenuItem.Checked = EarSide == EarSide.Selected;

			// Each call appends a separator and association items to the same menu strip.
			ContextMenuStrip.Items.Add(new ToolStripSeparator());

			// isFirst is computed once, so with no prior associations every matching entry is
			// associated. j counts all entries, so each tag is the index in testes, not among
			// matching ones.
			var isFirst = AssociatedTests.Count == 0;
			var j = 0;
			foreach (var testEntry in testes)
			{
				if ((int)testEntry.testType == (int)testType)
				{
					if (isFirst)
					{
						AssociateWithTest(j);
					}
					var assTest = new ToolStripMenuItem(Resources.StringShowFrom + @" " + testEntry.testName) { CheckOnClick = true, Checked = false };

					if (AssociatedTestsContains(j))
					{
						assTest.Checked = true;
					}

					assTest.MergeIndex = 101 + j;
					assTest.Tag = j;

					ContextMenuStrip.Items.Add(assTest);

					// The handler lives in the base class and toggles the association for the
					// index stored in Tag.
					assTest.Click += DWAssociateTest_Click;
				}
				j++;
			}
		}

		public void UnloadedByDisplayWizard()
		{
			ContextMenuStrip = null;
		}

		public IDockingControl Clone()
		{
			// Copies the shown side and the AssociatedTests value into a new instance.
			return new ETF3Control
			{
				EarSide = EarSide,
				AssociatedTests = AssociatedTests
			};
		}
		#endregion

		#region SessionObserver interface method implementations

		public void OnStartTest(int testIndex, int subIndex)
		{
			// Only the test chosen earlier by Activate or SetTestIndex is handled.
			if (currentTestIndex != testIndex)
			{
				return;
			}

			// A repeated start while already running just clears the plotted points.
			if (runThisTest)
			{
				lineCurve.DataList.Clear();
				return;
			}

			if (!AssociatedTests.Contains(testIndex))
			{
				return;
			}

			selectedEar = logicManager.Earside;

			// A fixed-side view ignores tests on the other ear.
			if (EarSide != selectedEar && EarSide != EarSide.Selected)
			{
				return;
			}

			runThisTest = true;
			currentTestIndex = testIndex;
			currentSubIndex = subIndex;
			currentDataLine = testDataManager.GetTestData(currentTestIndex).GetTestDataLine(currentSubIndex);
			// Tagging the data line with its ear lets Activate and OnChangeSelectedEar find it
			// later.
			currentDataLine.earSide = selectedEar;

			ResetGraph();
			lineCurve.DataList.Clear();
		}

        private delegate void DataReadyDelegate(int p);
		/// <summary>
		/// p is not used; the point plotted is the last X/Y of the current data line's result.
		/// </summary>
		public void OnDataReady(int p)
		{
			if (!runThisTest)
			{
				return;
			}

			// Calls from a worker thread are posted to the UI thread and re-enter this method,
			// checking runThisTest again.
			if (InvokeRequired)
			{
				DataReadyDelegate dataReady = OnDataReady;
				BeginInvoke(dataReady, new object[] { p });
				return;
			}

			lineCurve.DataList.Add(new XYPoint(currentDataLine.ResultData.GetLastX(), currentDataLine.ResultData.GetLastY()));
			chart1.UpdateUi();
		}

		public void OnTestDone(int testIndex, int subIndex)
		{
			// Disarms plotting whatever test index is reported.
			runThisTest = false;
		}

		public void OnSubTestDone(int testIndex)
		{
		}

		public void ClearControl(int testIndex, int subIndex)
		{
		}

		public void OnSubTestStart(int testIndex, int subIndex)
		{
		}

		public void OnTestChange(int testIndex)
		{
		}
		#endregion

		#region ISettingsObserver Members

		public void OnSettingsChanged(int testIndex, int subIndex)
		{
			// Clears the curve and rebuilds the axis if the configured duration changed.
			ResetGraph();
		}

		#endregion

		#region ControlTransferInterface Members

		public void InitializeUsercontrol()
		{
			// Resetting to -1 defeats Activate's unchanged-test guard, so Activate falls back to
			// the first associated test.
			currentTestIndex = -1;
			Activate(-1);
		}

		public void OnClose()
		{
		}

		public void OnChangeSelectedEar(EarSide side)
		{
			// The ear is stored even in fixed-side mode, so later redraws use it.
			selectedEar = side;

			if (EarSide != EarSide.Selected)
			{
				return;
			}
			if (side == EarSide.Left)
			{
				lineCurve.Color = Colors.Blue;
				backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
				panel.EarSide = EarSide.Left;
			}
			else
			{
				lineCurve.Color = Colors.Red;
				backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);
				panel.EarSide = EarSide.Right;
			}
			// If no data line matches, ReloadData receives null and leaves an empty graph.
			currentDataLine = null;

			var testData = testDataManager.GetTestData(currentTestIndex);
			if (testData == null)
			{
				chart1.UpdateUi();
				return;
			}
			// When several lines match the ear, the last one wins.
			foreach (var dataLine in testData.GetTestDataLineList())
			{
				if (side == dataLine.earSide)
				{
					currentDataLine = dataLine;
				}
			}
			ReloadData(currentDataLine);
		}

		public void Activate(int testIndex)
		{
			// Don't update if the test was not changed
			if (currentTestIndex == testIndex && currentTestIndex != -1)
			{
				return;
			}

			// When testIndex is not associated, the first associated test is used, so
			// AssociatedTests must hold at least one entry.
			currentTestIndex = !AssociatedTests.Contains(testIndex) ? AssociatedTests[0] : testIndex;

			selectedEar = logicManager.Earside;
			// The side to show is the fixed side, or the current ear when in Selected mode.
			var currentSide = earSide == EarSide.Selected ? selectedEar : earSide;

			currentDataLine = null;
			var testDataLines = testDataManager.GetTestData(currentTestIndex).GetTestDataLineList();
			foreach (var dataLine in testDataLines)
			{
				if (currentSide == dataLine.earSide)
				{
					currentDataLine = dataLine;
				}
			}
			ReloadData(currentDataLine);
		}

		public void Deactivate()
		{
		}

		public void SetManualMode(bool isManual)
		{
		}

		public void SendMessageToControls(object obj)
		{
		}

		public void DoPause(int testIndex, int subtest, int value)
		{
		}

		public void ShowWarning(int subIndex, string text, int level)
		{
		}

		public void ResetSettings()
		{
		}

		public void SetTestIndex(int testIndex)
		{
			// Only associated tests of the tube pressure-to-volume type are accepted; any other
			// index leaves the current test unchanged.
			if (testDataManager.GetTestData(testIndex).TestType == TestType.TubePressureToVolume &&
				AssociatedTestsContains(testIndex))
			{
				currentTestIndex = testIndex;
			}
		}

		public void OnPressureMeasurementReady(int testIndex, int subIndex)
		{
		}

		public void SettingsChanged()
		{
		}

		public void LoadProtocol(string selectedTestName)
		{
		}

		public void SetControlSettings(ControlSettings settings)
		{
			try
			{
				var sts = (ETF3ControlSettings)settings;
				// selectedEar is refreshed before EarSide is set, so the background tint matches
				// the current ear.
				selectedEar = LogicManager.Instance().Earside;

				// showLeft takes precedence over showRight; showSelected is never read and is only
				// the fallback.
				if (sts.showLeft)
				{
					EarSide = EarSide.Left;
				}
				else if (sts.showRight)
				{
					EarSide = EarSide.Right;
				}
				else
				{
					EarSide = EarSide.Selected;
				}

				AssociatedTests = settings.AssociatedTests;
			}
			catch (System.InvalidCastException)
			{
			}
		}

		public ControlSettings GetControlSettings()
		{
			// Exactly one of the three flags is true, matching the current EarSide.
			var ets3Result = new ETF3ControlSettings
			{
				showLeft = EarSide == EarSide.Left,
				showRight = EarSide == EarSide.Right,
				showSelected = (EarSide == EarSide.Selected)
			};
			ets3Result.AssociatedTests = AssociatedTests;
			return ets3Result;
		}

		#endregion

		public override void InvalidateAll()
		{
			chart1.InvalidateAll();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			// Curves are disposed only on explicit disposal; the fields are nulled in both cases.
			if (disposing)
			{
				DisposeAll();
			}

			lineCurve = null;
			frameCurve = null;
			backgroundCurve = null;
			chart1 = null;
			coordinateSystem = null;
		}

		private void DisposeAll()
		{
			if (lineCurve != null)
			{
				lineCurve.Dispose();
			}
			if (frameCurve != null)
			{
				frameCurve.Dispose();
			}
			if (backgroundCurve != null)
			{
				backgroundCurve.Dispose();
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Loads AssociatedTests and the layout from the control's resources.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ETF3Control));
			SuspendLayout();
			// 
			// ETF3Control
			// 
			AssociatedTests = (List<int>) resources.GetObject("$this.AssociatedTests");
			AutoScaleMode = AutoScaleMode.None;
			BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this, "$this");
			Name = "ETF3Control";
			ResumeLayout(false);

		}

		#endregion
	}
}
