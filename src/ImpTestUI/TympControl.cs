/*
 * Shows tympanometry and swept probe tone curves, plus the volume, pressure, gradient and
 * compliance read-outs, for one fixed ear or for whichever ear is currently selected. SetTestIndex
 * and Activate load the test settings, then CreateSelectedTestDataLineList rebuilds the data-set
 * menu and the list of selected lines that feeds UpdateGraph and UpdateTextFields. During an
 * automatic run, OnStartTest binds the test, each OnDataReady appends the newest point, and
 * OnTestDone fills the read-outs. In manual mode, OnSettingsChanged sub-index 1 starts a recording
 * and sub-index 2 stops it, and the ear volume comes from the right-most recorded point. Display
 * wizard hooks add ear and "show from" menu items, which are later removed by their tags and merge
 * indexes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ImpCommon;
using ImpTestUI.Tymp;

namespace ImpTestUI;

public class TympControl : TitanUserControl, IDockingControl, ISessionObserver, ISettingObserver, ControlTransferInterface
{
	/// <summary>
	/// When true, the Y/G/B and compensated menu toggles change only the graph and flags, and are
	/// not written back to the test data or settings.
	/// </summary>
	private bool isInDisplayWizard;

	private TympTextFieldSmall textFieldSmall;

	private TympTextFieldLarge textFieldLarge;

	/// <summary>
	/// -1 means no test is bound; SetTestIndex and InitializeUsercontrol rely on this to force a
	/// full reload.
	/// </summary>
	private int currentTestIndex;

	private bool showB;

	private bool showG;

	private bool showCompensated;

	private bool isManualMode;

	/// <summary>
	/// The data lines drawn and used for the read-outs. It is rebuilt by
	/// CreateSelectedTestDataLineList and replaced with a single line by StartRecording and
	/// TestDataLineMenuItem_Click.
	/// </summary>
	private List<TympanometryTestDataLine> selectedTestDataLineList;

	/// <summary>
	/// A fixed ear for this control; Undefined means the control follows selectedEar.
	/// </summary>
	private EarSide earSide;

	/// <summary>
	/// The next number prefixed to a data-set menu item; it restarts at 1 whenever the menu list is
	/// rebuilt.
	/// </summary>
	private int testDataLineCount;

	/// <summary>
	/// Makes sure the ear volume is pushed to the graph once per run, from the first data line that
	/// arrives.
	/// </summary>
	private bool earVolumeHasBeenSet;

	/// <summary>
	/// Each item's Tag holds its TympanometryTestDataLine, which the click and zoom handlers read
	/// back.
	/// </summary>
	private List<ToolStripMenuItem> dataSetMenuItems;

	/// <summary>
	/// Gates OnDataReady, OnSubTestDone, OnPressureMeasurementReady and OnTestDone. In manual mode
	/// it means the control is accepting data, not that a run is in progress.
	/// </summary>
	private bool currentTestIsRunning;

	private bool currentTestIsStarted;

	private bool selected;

	/// <summary>
	/// Probe frequency divided by 226, set in SetFrequency; for example 1000 Hz gives about 4.425.
	/// StopRecording divides the recorded Y value by it to get the ear volume.
	/// </summary>
	private double convertionRatioBetweenMlMmoh;

	private bool isRecording;

	private List<ToolStripMenuItem> earSideSelectMenuItems;

	private ToolStripSeparator toolStripSeparator2;

	private TympViewTerm tympViewTerm;

	private GenerelTympControl generelTympControl;

	private int frequency;

	private readonly PanelWithHeadline framePanel;

	/// <summary>
	/// The recorded point with the largest X seen during a manual recording; its Y becomes the ear
	/// volume when recording stops.
	/// </summary>
	private XYPoint rightMostPoint;

	private System.ComponentModel.IContainer components;

	private ZALNERO.Common.UI.Label label1;

	private ContextMenuStrip contextMenuStrip1;

	private ToolStripMenuItem ShowYMenuItem;

	private ToolStripMenuItem ShowGMenuItem;

	private ToolStripMenuItem ShowBMenuItem;

	private ToolStripSeparator toolStripSeparator1;

	private ToolStripMenuItem showCompensatedToolStripMenuItem;

	private ZALNERO.Common.UI.Label label3;

	private bool showY = true;

	private Gradient gradientSetting = Gradient.Pressure;

	private readonly TestDataManager testDataManager = TestDataManager.Instance();

	private readonly LogicManager logicManager = LogicManager.Instance();

	public string ControlHeaderTitle { get; set; } = "";

	public TympControl(TestType type, EarSide side)
	{
		// The frame panel must exist before Init runs, because Init places the graph and text
		// field into framePanel.Content.
		framePanel = new PanelWithHeadline(side)
		{
			Dock = DockStyle.Fill,
			EarSide = side
		};
		Controls.Add(framePanel);
		testType = type;
		earSide = side;
		selectedEar = logicManager.Earside;
		controlSize = TitanControlSize.Undefined;
		// Init runs InitializeComponent, which creates the menu items, so it must come before
		// UpdateResources sets their texts.
		Init();
		UpdateResources();
	}

	private void UpdateResources()
	{
		ShowYMenuItem.Text = ImpCommon.Properties.Resources.StringShowY;
		ShowGMenuItem.Text = ImpCommon.Properties.Resources.StringShowG;
		ShowBMenuItem.Text = ImpCommon.Properties.Resources.StringShowB;
		showCompensatedToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringShowCompensated;
	}

	/// <summary>
	/// Leaves the ear Undefined, so the control follows the ear selected in the logic manager.
	/// </summary>
	public TympControl(TestType type)
		: this(type, EarSide.Undefined)
	{
	}

	private void Init()
	{
		currentTestIndex = -1;
		InitializeComponent();
		textFieldSmall = new TympTextFieldSmall
		{
			Dock = DockStyle.Bottom
		};
		textFieldLarge = new TympTextFieldLarge
		{
			Dock = DockStyle.Bottom
		};
		// In the constructor the field is still null and nothing happens here; if a graph already
		// exists, its handlers are detached and it is disposed before being replaced.
		DisposeGeneralTympControl();
		generelTympControl = new GenerelTympControl();
		generelTympControl.BackColor = Color.Transparent;
		generelTympControl.CurrentTestIndex = -1;
		generelTympControl.Dock = DockStyle.Top;
		generelTympControl.Font = new Font("Tahoma", 14f, FontStyle.Regular, GraphicsUnit.Point, 0);
		generelTympControl.IsRunning = false;
		generelTympControl.Location = new Point(0, 0);
		generelTympControl.Margin = new Padding(0);
		generelTympControl.MinimumSize = new Size(100, 100);
		generelTympControl.Name = "generelTympControl";
		selectedEar = logicManager.Earside;
		// A fixed ear wins; an Undefined ear shows the ear currently selected in the logic
		// manager.
		generelTympControl.EarSide = ((earSide == EarSide.Undefined) ? selectedEar : earSide);
		generelTympControl.TabIndex = 0;
		generelTympControl.SetZoomVisible(true);
		generelTympControl.ShowCompensatedChanged += ShowCompensatedChanged;
		generelTympControl.ShowBChanged += ShowBChanged;
		generelTympControl.ShowGChanged += ShowGChanged;
		generelTympControl.ZoomFactorChanged += generelTympControl_ZoomFactorChanged;
		framePanel.Content.Controls.Add(generelTympControl);
		// Only the large text field is placed in the panel. The small one is still created and
		// given every value update.
		framePanel.Content.Controls.Add(textFieldLarge);
		// Both text fields and the graph must exist before this call, because it reads their
		// heights.
		ResizeControl();
		Name = ImpConstants.TympControlName;
		base.Dock = DockStyle.Right;
		minLarge.Width = 400;
		minLarge.Height = 400;
		minMedium.Width = 400;
		minMedium.Height = 300;
		minSmall.Width = 300;
		minSmall.Height = 300;
		selectedTestDataLineList = new List<TympanometryTestDataLine>();
		dataSetMenuItems = new List<ToolStripMenuItem>();
		toolStripSeparator2 = new ToolStripSeparator();
		earSideSelectMenuItems = new List<ToolStripMenuItem>();
		testDataLineCount = 1;
		showCompensated = true;
		showCompensatedToolStripMenuItem.Checked = true;
		generelTympControl.ShowCompensated(true);
	}

	/// <summary>
	/// Stores the graph's new zoom only on the first checked data set, so that line reopens at the
	/// same zoom.
	/// </summary>
	private void generelTympControl_ZoomFactorChanged(double zoomFactor)
	{
		foreach (ToolStripMenuItem dataSetMenuItem in dataSetMenuItems)
		{
			if (dataSetMenuItem.Checked)
			{
				((TympanometryTestDataLine)dataSetMenuItem.Tag).ZoomFactor = zoomFactor;
				break;
			}
		}
	}

	/// <summary>
	/// Raised by the graph itself; it keeps the menu check in step and redraws the current
	/// selection.
	/// </summary>
	public void ShowCompensatedChanged(bool showcompensated)
	{
		showCompensated = showcompensated;
		showCompensatedToolStripMenuItem.Checked = showcompensated;
		generelTympControl.UpdateGraph(selectedTestDataLineList);
	}

	public void ShowBChanged(bool showb)
	{
		showB = showb;
		ShowBMenuItem.Checked = showB;
		generelTympControl.UpdateGraph(selectedTestDataLineList);
	}

	public void ShowGChanged(bool showg)
	{
		showG = showg;
		ShowGMenuItem.Checked = showG;
		generelTympControl.UpdateGraph(selectedTestDataLineList);
	}

	/// <summary>
	/// Callbacks can arrive off the UI thread, so the call is re-posted with BeginInvoke. It is
	/// ignored for tests not associated here and for an ear this control does not show.
	/// </summary>
	public void OnStartTest(int testIndex, int subIndex)
	{
		if (base.InvokeRequired)
		{
			BeginInvoke((MethodInvoker)delegate
			{
				OnStartTest(testIndex, subIndex);
			});
			return;
		}
		if (!AssociatedTestsContains(testIndex))
		{
			return;
		}
		if (earSide != selectedEar && earSide != EarSide.Undefined)
		{
			return;
		}
		// A second start while an automatic run is active only clears the curve and the ear
		// volume, and keeps the current binding.
		if (currentTestIsRunning && !isManualMode)
		{
			earVolumeHasBeenSet = false;
			generelTympControl.SetEarVolume(0.0, selectedEar);
			generelTympControl.ResetGraph();
			return;
		}
		TestData testData = testDataManager.GetTestData(testIndex);
		earVolumeHasBeenSet = false;
		currentTestIndex = testIndex;
		generelTympControl.CurrentTestIndex = currentTestIndex;
		if (testData.TestType == TestType.Tympanometry)
		{
			// Automatic runs rebuild the selection and blank the read-outs. Manual mode keeps the
			// existing lines and shows the values of the last one.
			if (!isManualMode)
			{
				CreateSelectedTestDataLineList(currentTestIndex);
				ClearTextFields();
			}
			else if (selectedTestDataLineList.Count > 0)
			{
				UpdateTextFields(selectedTestDataLineList[selectedTestDataLineList.Count - 1]);
			}
			generelTympControl.UpdateGraph(selectedTestDataLineList);
			generelTympControl.ShowPressureMarker(false);
			currentTestIsRunning = true;
		}
	}

	/// <summary>
	/// Uses the same filters as the restart branch of OnStartTest and clears the curve only while
	/// an automatic run is active.
	/// </summary>
	public void ClearControl(int testIndex, int subIndex)
	{
		if (base.InvokeRequired)
		{
			BeginInvoke((MethodInvoker)delegate
			{
				ClearControl(testIndex, subIndex);
			});
		}
		else if (AssociatedTestsContains(testIndex) && (earSide == selectedEar || earSide == EarSide.Undefined) && currentTestIsRunning && !isManualMode)
		{
			earVolumeHasBeenSet = false;
			generelTympControl.SetEarVolume(0.0, selectedEar);
			generelTympControl.ResetGraph();
		}
	}

	/// <summary>
	/// Reads the newest data line of the current test rather than using the argument. A null line
	/// from a tympanometry test ends the call with nothing drawn.
	/// </summary>
	public void OnDataReady(int p)
	{
		if (!currentTestIsRunning)
		{
			return;
		}
		TestData testData = testDataManager.GetTestData(currentTestIndex);
		TympanometryTestDataLine tympanometryTestDataLine = null;
		switch (testType)
		{
		case TestType.Tympanometry:
			tympanometryTestDataLine = (TympanometryTestDataLine)testData.GetLastDataLine();
			if (tympanometryTestDataLine == null)
			{
				return;
			}
			// The ear volume is taken once per run, in automatic mode or while a manual recording
			// is active.
			if (!earVolumeHasBeenSet && (!isManualMode || isRecording))
			{
				generelTympControl.SetEarVolume(tympanometryTestDataLine.EarChannelVolume, selectedEar);
				earVolumeHasBeenSet = true;
			}
			break;
		case TestType.SweptProbeTone:
			// A swept probe tone test supplies its line for the selected ear through
			// GetTestDataLine(false, selectedEar).
			tympanometryTestDataLine = ((SweptProbeToneTestData)testData).GetTestDataLine(false, selectedEar);
			break;
		}
		if (tympanometryTestDataLine != null)
		{
			double lastX = tympanometryTestDataLine.ResultData.GetLastX();
			double lastY = tympanometryTestDataLine.ResultData.GetLastY();
			double lastPhase = tympanometryTestDataLine.ResultData.GetLastPhase();
			OnDataReady(lastX, lastY, lastPhase);
			generelTympControl.SetPressure(tympanometryTestDataLine.ResultData.GetMeasuredPressure(), tympanometryTestDataLine.ResultData.GetTargetPressure());
		}
	}

	/// <summary>
	/// Appends one point to the graph. During a manual recording it also moves rightMostPoint
	/// whenever x lies further right: starting from x -600, points at x -200 and then 100 leave
	/// rightMostPoint at (100, y).
	/// </summary>
	public void OnDataReady(double x, double y, double phase)
	{
		if (isManualMode && isRecording && rightMostPoint.X < x)
		{
			rightMostPoint = new XYPoint(x, y);
		}
		generelTympControl.AddDataPoint(x, y, phase);
	}

	public void OnTestDone(int testIndex, int subIndex)
	{
		// This association filter runs on the calling thread before marshalling; an empty
		// association list accepts any test index.
		if (AssociatedTests.Count > 0 && !AssociatedTests.Contains(testIndex))
		{
			return;
		}
		if (base.InvokeRequired)
		{
			BeginInvoke((MethodInvoker)delegate
			{
				OnTestDone(testIndex, subIndex);
			});
			return;
		}
		if (!currentTestIsRunning || testIndex != currentTestIndex)
		{
			return;
		}
		currentTestIsRunning = false;
		currentTestIsStarted = false;
		generelTympControl.HidePressureMarker();
		// The final values come from the first selected line, and they are shown only in automatic
		// mode while the control is visible and activated.
		if (!isManualMode && base.Visible && isActivated)
		{
			TympanometryTestDataLine tympanometryTestDataLine = selectedTestDataLineList[0];
			UpdateTextFields(tympanometryTestDataLine);
			generelTympControl.UpdateGraph(selectedTestDataLineList);
		}
	}

	/// <summary>
	/// Fills both text fields from one data line. Each value is shown only if it is not NaN, its
	/// integer part is not 32700, and the line's volume is valid; otherwise it shows "-".
	/// </summary>
	private void UpdateTextFields(TympanometryTestDataLine testDataLine)
	{
		if (base.InvokeRequired)
		{
			BeginInvoke((MethodInvoker)delegate
			{
				UpdateTextFields(testDataLine);
			});
			return;
		}
		textFieldLarge.SetEarSide(testDataLine.earSide);
		textFieldSmall.SetEarSide(testDataLine.earSide);
		int significantDigitTortuosity = 0;
		// Above 700 Hz, SetVolume is passed 1 instead of 0 for the significant digit argument.
		if (frequency > 700)
		{
			significantDigitTortuosity = 1;
		}
		textFieldLarge.SetVolume(testDataLine.EarChannelVolume, testDataLine.IsValidVolume, significantDigitTortuosity);
		textFieldSmall.SetVolume(testDataLine.EarChannelVolume, testDataLine.IsValidVolume, significantDigitTortuosity);
		if (!double.IsNaN(testDataLine.PeakPressure) && (int)testDataLine.PeakPressure != 32700 && testDataLine.IsValidVolume)
		{
			textFieldLarge.SetPressure(testDataLine.PeakPressure.ToString(CultureInfo.InvariantCulture));
			textFieldSmall.SetPressure(testDataLine.PeakPressure.ToString(CultureInfo.InvariantCulture));
		}
		else
		{
			textFieldLarge.SetPressure("-");
			textFieldSmall.SetPressure("-");
		}
		// Which gradient is shown depends on gradientSetting: Pressure, Volume, or any other
		// value, which shows the ratio gradient.
		if (gradientSetting == Gradient.Pressure)
		{
			if (!double.IsNaN(testDataLine.PressureGradient) && (int)testDataLine.PressureGradient != 32700 && testDataLine.IsValidVolume)
			{
				textFieldLarge.SetGradient(testDataLine.PressureGradient.ToString("0"));
				textFieldSmall.SetGradient(testDataLine.PressureGradient.ToString("0"));
			}
			else
			{
				textFieldLarge.SetGradient("-");
				textFieldSmall.SetGradient("-");
			}
		}
		else if (gradientSetting == Gradient.Volume)
		{
			if (!double.IsNaN(testDataLine.VolumeGradient) && (int)testDataLine.VolumeGradient != 32700 && testDataLine.IsValidVolume)
			{
				// Values under 10 get two decimals and larger ones get one: 4.567 shows "4.57" and
				// 12.34 shows "12.3".
				string format = ((testDataLine.VolumeGradient < 10.0) ? "0.00" : "0.0");
				textFieldLarge.SetGradient(testDataLine.VolumeGradient.ToString(format, CultureInfo.InvariantCulture));
				textFieldSmall.SetGradient(testDataLine.VolumeGradient.ToString(format, CultureInfo.InvariantCulture));
			}
			else
			{
				textFieldLarge.SetGradient("-");
				textFieldSmall.SetGradient("-");
			}
		}
		else if (!double.IsNaN(testDataLine.RatioGradient) && (int)testDataLine.RatioGradient != 32700 && testDataLine.IsValidVolume)
		{
			string format = ((testDataLine.RatioGradient < 10.0) ? "0.00" : "0.0");
			textFieldLarge.SetGradient(testDataLine.RatioGradient.ToString(format, CultureInfo.InvariantCulture));
			textFieldSmall.SetGradient(testDataLine.RatioGradient.ToString(format, CultureInfo.InvariantCulture));
		}
		else
		{
			textFieldLarge.SetGradient("-");
			textFieldSmall.SetGradient("-");
		}
		if (!double.IsNaN(testDataLine.PeakCompliance) && (int)testDataLine.PeakCompliance != 32700 && testDataLine.IsValidVolume)
		{
			textFieldLarge.SetCompliance(testDataLine.PeakCompliance.ToString("0.00", CultureInfo.InvariantCulture));
			textFieldSmall.SetCompliance(testDataLine.PeakCompliance.ToString("0.00", CultureInfo.InvariantCulture));
		}
		else
		{
			textFieldLarge.SetCompliance("-");
			textFieldSmall.SetCompliance("-");
		}
	}

	public void OnSubTestStart(int testIndex, int subIndex)
	{
	}

	public void OnTestChange(int testIndex)
	{
	}

	/// <summary>
	/// Resets rightMostPoint to x -600, so the first recorded point with x above -600 replaces it.
	/// The selection is narrowed to the test's last data line, the one being recorded.
	/// </summary>
	public void StartRecording(int testIndex)
	{
		ClearTextFields();
		isRecording = true;
		rightMostPoint = new XYPoint(-600.0, 0.0);
		TympanometryTestDataLine item = (TympanometryTestDataLine)testDataManager.GetTestData(testIndex).GetLastDataLine();
		selectedTestDataLineList.Clear();
		selectedTestDataLineList.Add(item);
		generelTympControl.UpdateGraph(selectedTestDataLineList);
		generelTympControl.StartRecording();
	}

	/// <summary>
	/// Unchecks every data set and adds the recorded line as a new, checked menu entry. The ear
	/// volume becomes rightMostPoint.Y divided by the frequency ratio: at 226 Hz, Y 1.2 gives 1.2;
	/// at 1000 Hz, Y 4.425 gives 1.0.
	/// </summary>
	public void StopRecording()
	{
		isRecording = false;
		TympanometryTestDataLine tympanometryTestDataLine = selectedTestDataLineList[0];
		foreach (ToolStripMenuItem dataSetMenuItem in dataSetMenuItems)
		{
			dataSetMenuItem.Checked = false;
		}
		ToolStripMenuItem toolStripMenuItem = AddTestDataLineToMenu(ImpCommon.Properties.Resources.StringDataSet + " " + tympanometryTestDataLine.earSide, tympanometryTestDataLine);
		toolStripMenuItem.Checked = true;
		generelTympControl.StopRecording();
		generelTympControl.SetEarVolume(rightMostPoint.Y / convertionRatioBetweenMlMmoh, selectedEar);
		tympanometryTestDataLine.EarChannelVolume = rightMostPoint.Y / convertionRatioBetweenMlMmoh;
		tympanometryTestDataLine.IsValidVolume = true;
		UpdateTextFields(tympanometryTestDataLine);
	}

	/// <summary>
	/// Acts only for the current tympanometry test. Sub-index 0 reloads the display settings, 1
	/// starts a recording and 2 stops it; any other value is ignored.
	/// </summary>
	public void OnSettingsChanged(int testIndex, int subIndex)
	{
		if (logicManager.GetTestSettings(testIndex).Testtype != TestType.Tympanometry || testIndex != currentTestIndex)
		{
			return;
		}
		switch (subIndex)
		{
		default:
			return;
		case 0:
		{
			TympanometrySettings tympanometrySettings = (TympanometrySettings)logicManager.GetTestSettings(testIndex);
			gradientSetting = tympanometrySettings.Gradient;
			generelTympControl.MinPressure = tympanometrySettings.ManualModeMinPressure;
			generelTympControl.MaxPressure = tympanometrySettings.ManualModeMaxPressure;
			showY = tympanometrySettings.GraphY;
			showG = tympanometrySettings.GraphG;
			showB = tympanometrySettings.GraphB;
			if (tympanometrySettings.NormativeBoxVisable)
			{
				generelTympControl.SetNormativeBox(tympanometrySettings.NormativeBoxMinPRessure, tympanometrySettings.NormativeBoxMaxPressure, tympanometrySettings.NormativeBoxMinVolume, tympanometrySettings.NormativeBoxMaxVolume);
				generelTympControl.NormativeBoxVisable = true;
			}
			else
			{
				generelTympControl.NormativeBoxVisable = false;
			}
			// A loaded data line's own probe frequency takes precedence over the frequency in the
			// settings.
			SetFrequency((selectedTestDataLineList.Count > 0) ? selectedTestDataLineList[0].ProbeFrequcncy : tympanometrySettings.ProbeToneFrequency);
			break;
		}
		case 1:
			// Recording starts and stops only on the control that shows the selected ear, or that
			// follows it.
			if (earSide == selectedEar || earSide == EarSide.Undefined)
			{
				StartRecording(testIndex);
			}
			break;
		case 2:
			if (earSide == selectedEar || earSide == EarSide.Undefined)
			{
				StopRecording();
			}
			break;
		}
	}

	public void OnSubTestDone(int testIndex)
	{
		if (!currentTestIsRunning)
		{
			return;
		}
		TympanometryTestDataLine testDataLine = selectedTestDataLineList[0];
		UpdateTextFields(testDataLine);
	}

	public void SendMessageToControls(object obj)
	{
	}

	/// <summary>
	/// Setting -1 first makes SetTestIndex skip its early return. Unless -1 is associated, it falls
	/// back to the first associated test and reloads from scratch.
	/// </summary>
	public void InitializeUsercontrol()
	{
		currentTestIndex = -1;
		SetTestIndex(-1);
	}

	/// <summary>
	/// Removes every data-set menu item and restarts the numbering before refilling both the menu
	/// and the selection. If the test data is null, the menu and the list stay empty.
	/// </summary>
	private void CreateSelectedTestDataLineList(int testIndex)
	{
		selectedTestDataLineList.Clear();
		testDataLineCount = 1;
		foreach (ToolStripMenuItem dataSetMenuItem in dataSetMenuItems)
		{
			contextMenuStrip1.Items.Remove(dataSetMenuItem);
		}
		dataSetMenuItems.Clear();
		TestData testData = testDataManager.GetTestData(testIndex);
		if (testData == null)
		{
			return;
		}
		switch (testData.TestType)
		{
		case TestType.Tympanometry:
		{
			foreach (TympanometryTestDataLine testDataLine in testData.GetTestDataLineList())
			{
				// Lines for this control's fixed ear are taken; if the ear is Undefined, lines for
				// the selected ear are taken. Every match gets a menu item, but only lines marked
				// selected are drawn.
				if (testDataLine.earSide == earSide || (earSide == EarSide.Undefined && testDataLine.earSide == selectedEar))
				{
					ToolStripMenuItem toolStripMenuItem = AddTestDataLineToMenu(ImpCommon.Properties.Resources.StringDataSet + " " + testDataLine.earSide, testDataLine);
					if (testDataLine.IsSelected())
					{
						toolStripMenuItem.Checked = true;
						selectedTestDataLineList.Add(testDataLine);
					}
				}
			}
			// The first selected line decides the gradient type and the probe frequency, which
			// also sets the units and the header.
			if (selectedTestDataLineList.Count > 0)
			{
				gradientSetting = selectedTestDataLineList[0].GradientType;
				SetFrequency(selectedTestDataLineList[0].ProbeFrequcncy);
			}
			break;
		}
		case TestType.SweptProbeTone:
		{
			SweptProbeToneTestData sweptProbeToneTestData = (SweptProbeToneTestData)testData;
			// Swept probe tone uses one line for the selected ear and adds no data-set menu
			// entries.
			selectedTestDataLineList.Add(sweptProbeToneTestData.GetTestDataLine(false, selectedEar));
			break;
		}
		}
	}

	public void Activate(int testIndex)
	{
		isActivated = true;
		SetTestIndex(testIndex);
	}

	/// <summary>
	/// Numbers the item from testDataLineCount, so the third call after a rebuild produces "3: "
	/// followed by the text.
	/// </summary>
	private ToolStripMenuItem AddTestDataLineToMenu(string text, TympanometryTestDataLine testDataLine)
	{
		ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem
		{
			Text = testDataLineCount + ": " + text
		};
		toolStripMenuItem.Click += TestDataLineMenuItem_Click;
		toolStripMenuItem.Tag = testDataLine;
		contextMenuStrip1.Items.Add(toolStripMenuItem);
		dataSetMenuItems.Add(toolStripMenuItem);
		testDataLineCount++;
		return toolStripMenuItem;
	}

	public void Deactivate()
	{
		isActivated = false;
	}

	public void OnClose()
	{
	}

	public void ResetSettings()
	{
	}

	/// <summary>
	/// Always rebuilds the selection and the read-outs. The ear and manual-mode state change only
	/// if this control follows the selected ear or is fixed to it.
	/// </summary>
	public void OnChangeSelectedEar(EarSide side)
	{
		selectedEar = side;
		if (earSide == EarSide.Undefined || earSide == selectedEar)
		{
			framePanel.EarSide = side;
			generelTympControl.EarSide = side;
			if (AssociatedTestsContains(currentTestIndex))
			{
				selected = true;
				if (isManualMode)
				{
					generelTympControl.SetManualMode(true);
				}
			}
		}
		else
		{
			selected = false;
			if (isManualMode)
			{
				generelTympControl.SetManualMode(false);
			}
		}
		CreateSelectedTestDataLineList(currentTestIndex);
		generelTympControl.UpdateGraph(selectedTestDataLineList);
		if (selectedTestDataLineList.Count > 0)
		{
			UpdateTextFields(selectedTestDataLineList[0]);
		}
		else
		{
			ClearTextFields();
		}
	}

	/// <summary>
	/// Only tympanometry reacts. Entering manual mode on a selected control sets
	/// currentTestIsRunning, so that data callbacks are processed without a start event.
	/// </summary>
	public void SetManualMode(bool isManual)
	{
		isManualMode = isManual;
		if (testType == TestType.Tympanometry)
		{
			if (isManualMode && selected)
			{
				generelTympControl.SetManualMode(true);
				currentTestIsRunning = true;
			}
			else
			{
				generelTympControl.SetManualMode(false);
				currentTestIsRunning = false;
			}
		}
	}

	public void DoPause(int testIndex, int subtest, int value)
	{
	}

	public void ShowWarning(int subIndex, string text, int level)
	{
	}

	/// <summary>
	/// If the same non-negative index is already bound, only the selection and running flags are
	/// refreshed. An associated index is adopted. Otherwise the control deselects and keeps its
	/// current test, falling back to AssociatedTests[0] only when none is bound.
	/// </summary>
	public void SetTestIndex(int testIndex)
	{
		if (currentTestIndex == testIndex && currentTestIndex != -1)
		{
			if (selectedEar == earSide || earSide == EarSide.Undefined)
			{
				selected = true;
				currentTestIsRunning = false;
				if (isManualMode)
				{
					generelTympControl.SetManualMode(true);
					currentTestIsRunning = true;
				}
			}
			return;
		}
		if (AssociatedTestsContains(testIndex))
		{
			currentTestIndex = testIndex;
			// Unlike the branch above, an Undefined ear does not count as selected here.
			if (selectedEar == earSide)
			{
				selected = true;
				if (isManualMode)
				{
					generelTympControl.SetManualMode(true);
				}
			}
		}
		else
		{
			selected = false;
			if (isManualMode)
			{
				generelTympControl.SetManualMode(false);
				if (currentTestIsRunning)
				{
					currentTestIsRunning = false;
					currentTestIsStarted = false;
				}
			}
			if (currentTestIndex != -1)
			{
				return;
			}
			currentTestIndex = AssociatedTests[0];
		}
		generelTympControl.CurrentTestIndex = currentTestIndex;
		switch (testType)
		{
		case TestType.Tympanometry:
		{
			TympanometrySettings tympanometrySettings = (TympanometrySettings)logicManager.GetTestSettings(currentTestIndex);
			// gradientSetting and tympViewTerm must be set before SetFrequency, because it reads
			// both to choose the units.
			gradientSetting = tympanometrySettings.Gradient;
			tympViewTerm = tympanometrySettings.TympViewTerm;
			SetFrequency(tympanometrySettings.ProbeToneFrequency);
			generelTympControl.MinPressure = tympanometrySettings.ManualModeMinPressure;
			generelTympControl.MaxPressure = tympanometrySettings.ManualModeMaxPressure;
			if (tympanometrySettings.NormativeBoxVisable)
			{
				generelTympControl.NormativeBoxVisable = true;
				generelTympControl.SetNormativeBox(tympanometrySettings.NormativeBoxMinPRessure, tympanometrySettings.NormativeBoxMaxPressure, tympanometrySettings.NormativeBoxMinVolume, tympanometrySettings.NormativeBoxMaxVolume);
			}
			else
			{
				generelTympControl.NormativeBoxVisable = false;
			}
			generelTympControl.ShowCompensated(showCompensated);
			showCompensatedToolStripMenuItem.Checked = showCompensated;
			showY = tympanometrySettings.GraphY;
			generelTympControl.ShowY(showY);
			ShowYMenuItem.Checked = showY;
			showG = tympanometrySettings.GraphG;
			generelTympControl.ShowG(showG);
			ShowGMenuItem.Checked = showG;
			showB = tympanometrySettings.GraphB;
			generelTympControl.ShowB(showB);
			ShowBMenuItem.Checked = showB;
			break;
		}
		case TestType.SweptProbeTone:
		{
			SweptProbeToneSettings sweptProbeToneSettings = (SweptProbeToneSettings)logicManager.GetTestSettings(currentTestIndex);
			gradientSetting = Gradient.Pressure;
			SetFrequency(sweptProbeToneSettings.PreProbeToneFrequency);
			// Swept probe tone maps its stop pressure to the graph minimum and its start pressure
			// to the maximum.
			generelTympControl.MinPressure = sweptProbeToneSettings.StopPressure;
			generelTympControl.MaxPressure = sweptProbeToneSettings.StartPressure;
			break;
		}
		}
		// This can override the gradient and frequency just loaded with values from the first
		// selected data line.
		CreateSelectedTestDataLineList(currentTestIndex);
		generelTympControl.UpdateGraph(selectedTestDataLineList);
		if (selectedTestDataLineList.Count > 0)
		{
			UpdateTextFields(selectedTestDataLineList[0]);
		}
		else
		{
			ClearTextFields();
		}
	}

	/// <summary>
	/// Creates a fresh instance for the display wizard; its ear is Undefined and follows the
	/// selected ear.
	/// </summary>
	public UserControl Create()
	{
		return new TympControl(testType)
		{
			isInDisplayWizard = true
		};
	}

	public Size GetDefaultSize()
	{
		return new Size(40, 40);
	}

	/// <summary>
	/// Adds three ear choices tagged with an EarSide, with the current one checked, and then a
	/// "show from" item for each wizard test of this control's type. If nothing was associated yet,
	/// every such test is associated.
	/// </summary>
	public void LoadedByDisplayWizard(List<TestEntry> testes)
	{
		isInDisplayWizard = true;
		generelTympControl.EarSide = earSide;
		contextMenuStrip1.Items.Add(toolStripSeparator2);
		ToolStripMenuItem showLeftMenuItem = new ToolStripMenuItem
		{
			Name = "ShowLeftMenuItem",
			Tag = EarSide.Left,
			Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringLeft.ToLower()
		};
		showLeftMenuItem.Click += EarSideMenuItem_Click;
		if (earSide == EarSide.Left)
		{
			showLeftMenuItem.Checked = true;
		}
		contextMenuStrip1.Items.Add(showLeftMenuItem);
		earSideSelectMenuItems.Add(showLeftMenuItem);
		ToolStripMenuItem showRightMenuItem = new ToolStripMenuItem
		{
			Name = "ShowLeftMenuItem",
			Tag = EarSide.Right,
			Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringRight.ToLower()
		};
		showRightMenuItem.Click += EarSideMenuItem_Click;
		if (earSide == EarSide.Right)
		{
			showRightMenuItem.Checked = true;
		}
		contextMenuStrip1.Items.Add(showRightMenuItem);
		earSideSelectMenuItems.Add(showRightMenuItem);
		framePanel.EarSide = earSide;
		framePanel.Heading = ImpCommon.Properties.Resources.StringTymp;
		ToolStripMenuItem showSelectedEarMenuItem = new ToolStripMenuItem
		{
			Name = "ShowLeftMenuItem",
			Tag = EarSide.Undefined,
			Text = ImpCommon.Properties.Resources.StringShow + " " + ImpCommon.Properties.Resources.StringSelectedEar.ToLower()
		};
		showSelectedEarMenuItem.Click += EarSideMenuItem_Click;
		if (earSide == EarSide.Undefined)
		{
			showSelectedEarMenuItem.Checked = true;
		}
		contextMenuStrip1.Items.Add(showSelectedEarMenuItem);
		earSideSelectMenuItems.Add(showSelectedEarMenuItem);
		contextMenuStrip1.Items.Add(toolStripSeparator2);
		// This is evaluated once, before the loop, so associations added inside the loop do not
		// end the associate-all behaviour.
		bool associateAll = AssociatedTests.Count == 0;
		int testPosition = 0;
		foreach (TestEntry test in testes)
		{
			if (test.testType == (DWTestType)testType)
			{
				if (associateAll)
				{
					AssociateWithTest(testPosition);
				}
				ToolStripMenuItem showFromMenuItem = new ToolStripMenuItem(ImpCommon.Properties.Resources.StringShowFrom + " " + test.testName)
				{
					CheckOnClick = true,
					Checked = false
				};
				if (AssociatedTestsContains(testPosition))
				{
					showFromMenuItem.Checked = true;
				}
				// testPosition counts every entry in testes, not only matching ones, so tags and merge
				// indexes match the wizard's test positions.
				showFromMenuItem.MergeIndex = 101 + testPosition;
				showFromMenuItem.Tag = testPosition;
				contextMenuStrip1.Items.Add(showFromMenuItem);
				showFromMenuItem.Click += DWAssociateTest_Click;
			}
			testPosition++;
		}
		generelTympControl.LoadedByDisplayWizard();
	}

	/// <summary>
	/// Removes the ear items, then every item with MergeIndex above 100, which are the "show from"
	/// entries. The designer items use 1 to 5 and stay.
	/// </summary>
	public void UnloadedByDisplayWizard()
	{
		foreach (ToolStripMenuItem earSideSelectMenuItem in earSideSelectMenuItems)
		{
			contextMenuStrip1.Items.Remove(earSideSelectMenuItem);
		}
		earSideSelectMenuItems.Clear();
		int itemIndex = 0;
		// The index advances only when nothing is removed, because RemoveAt shifts the following
		// items down.
		while (itemIndex < contextMenuStrip1.Items.Count)
		{
			if (contextMenuStrip1.Items[itemIndex].MergeIndex > 100)
			{
				contextMenuStrip1.Items.RemoveAt(itemIndex);
			}
			else
			{
				itemIndex++;
			}
		}
		// Repeats until the separator is no longer in the collection.
		while (contextMenuStrip1.Items.Contains(toolStripSeparator2))
		{
			contextMenuStrip1.Items.Remove(toolStripSeparator2);
		}
		isInDisplayWizard = false;
		generelTympControl.UnloadedByDisplayWizard();
	}

	/// <summary>
	/// Copies the display flags, the ear side and the associations into a new instance of the same
	/// test type.
	/// </summary>
	public IDockingControl Clone()
	{
		return new TympControl(testType)
		{
			showB = showB,
			showY = showY,
			showG = showG,
			showCompensated = showCompensated,
			earSide = earSide,
			isInDisplayWizard = isInDisplayWizard,
			AssociatedTests = AssociatedTests
		};
	}

	public void SettingsChanged()
	{
	}

	public void LoadProtocol(string selectedTestName)
	{
	}

	/// <summary>
	/// Blanks both fields with empty strings, unlike UpdateTextFields, which shows "-" for values
	/// that are not valid.
	/// </summary>
	private void ClearTextFields()
	{
		if (base.InvokeRequired)
		{
			BeginInvoke((MethodInvoker)ClearTextFields);
			return;
		}
		textFieldLarge.SetVolume(double.NaN, true, 0);
		textFieldLarge.SetPressure("");
		textFieldLarge.SetGradient("");
		textFieldLarge.SetCompliance("");
		textFieldSmall.SetVolume(double.NaN, true, 0);
		textFieldSmall.SetPressure("");
		textFieldSmall.SetGradient("");
		textFieldSmall.SetCompliance("");
	}

	private void UpdateControlHeader()
	{
		if (base.InvokeRequired)
		{
			BeginInvoke((MethodInvoker)UpdateControlHeader);
			return;
		}
		// With frequency 1000, the heading is the title, then the tymp string, then " 1000 " and
		// the Hz string; a frequency of 0 leaves the frequency part out.
		string frequencyText = ((frequency != 0) ? (" " + frequency + " " + ImpCommon.Properties.Resources.StringHz) : "");
		framePanel.Heading = ControlHeaderTitle + ImpCommon.Properties.Resources.StringTymp + frequencyText;
	}

	/// <summary>
	/// Besides storing the frequency and its ratio to 226, this chooses the units. Compliance is in
	/// ml only at 226 Hz with the Middle view term and in mmho otherwise. A volume gradient follows
	/// the compliance unit, a pressure gradient uses daPa, and any other gradient has no unit.
	/// </summary>
	private void SetFrequency(int value)
	{
		if (base.InvokeRequired)
		{
			BeginInvoke((MethodInvoker)delegate
			{
				SetFrequency(value);
			});
		}
		else
		{
			frequency = value;
			convertionRatioBetweenMlMmoh = value / 226.0;
			generelTympControl.SetPropeFrequency(value, tympViewTerm);
			if (value == 226 && tympViewTerm == TympViewTerm.Middle)
			{
				textFieldLarge.SetComplianceUnit(ImpCommon.Properties.Resources.StringMl, tympViewTerm);
				textFieldSmall.SetComplianceUnit(ImpCommon.Properties.Resources.StringMl, tympViewTerm);
			}
			else
			{
				textFieldLarge.SetComplianceUnit(ImpCommon.Properties.Resources.StringMmho, tympViewTerm);
				textFieldSmall.SetComplianceUnit(ImpCommon.Properties.Resources.StringMmho, tympViewTerm);
			}
			if (gradientSetting == Gradient.Volume)
			{
				if (value == 226 && tympViewTerm == TympViewTerm.Middle)
				{
					textFieldLarge.SetGradientUnit(ImpCommon.Properties.Resources.StringMl);
					textFieldSmall.SetGradientUnit(ImpCommon.Properties.Resources.StringMl);
				}
				else
				{
					textFieldLarge.SetGradientUnit(ImpCommon.Properties.Resources.StringMmho);
					textFieldSmall.SetGradientUnit(ImpCommon.Properties.Resources.StringMmho);
				}
			}
			else if (gradientSetting == Gradient.Pressure)
			{
				textFieldLarge.SetGradientUnit(ImpCommon.Properties.Resources.StringDapa);
				textFieldSmall.SetGradientUnit(ImpCommon.Properties.Resources.StringDapa);
			}
			else
			{
				textFieldLarge.SetGradientUnit("");
				textFieldSmall.SetGradientUnit("");
			}
			UpdateControlHeader();
		}
	}

	/// <summary>
	/// CheckOnClick has already toggled Checked when Click fires. If unchecking Y would leave no
	/// curve, the check is restored, so at least one of Y, G and B stays visible.
	/// </summary>
	private void ShowYMenuItem_Click(object sender, EventArgs e)
	{
		if (!showG && !showB && !ShowYMenuItem.Checked)
		{
			ShowYMenuItem.Checked = true;
			return;
		}
		showY = ShowYMenuItem.Checked;
		// Outside the wizard, the choice is written to both the test data and the test settings of
		// the current test.
		if (!isInDisplayWizard)
		{
			((TympanometryTestData)testDataManager.GetTestData(currentTestIndex)).ShowY = showY;
			((TympanometrySettings)logicManager.GetTestSettings(currentTestIndex)).GraphY = showY;
			generelTympControl.ShowY(showY);
		}
	}

	private void ShowGMenuItem_Click(object sender, EventArgs e)
	{
		if (!showY && !showB && !ShowGMenuItem.Checked)
		{
			ShowGMenuItem.Checked = true;
			return;
		}
		showG = ShowGMenuItem.Checked;
		if (!isInDisplayWizard)
		{
			((TympanometryTestData)testDataManager.GetTestData(currentTestIndex)).ShowG = showG;
			((TympanometrySettings)logicManager.GetTestSettings(currentTestIndex)).GraphG = showG;
			generelTympControl.ShowG(showG);
		}
	}

	private void ShowBMenuItem_Click(object sender, EventArgs e)
	{
		if (!showG && !showY && !ShowBMenuItem.Checked)
		{
			ShowBMenuItem.Checked = true;
			return;
		}
		showB = ShowBMenuItem.Checked;
		if (!isInDisplayWizard)
		{
			((TympanometryTestData)testDataManager.GetTestData(currentTestIndex)).ShowB = showB;
			((TympanometrySettings)logicManager.GetTestSettings(currentTestIndex)).GraphB = showB;
			generelTympControl.ShowB(showB);
		}
	}

	/// <summary>
	/// Works like a radio group: the ear comes from the item's Tag, and only the clicked item ends
	/// up checked.
	/// </summary>
	private void EarSideMenuItem_Click(object sender, EventArgs e)
	{
		ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
		earSide = (EarSide)toolStripMenuItem.Tag;
		generelTympControl.EarSide = earSide;
		framePanel.EarSide = earSide;
		textFieldSmall.SetEarSide(earSide);
		textFieldLarge.SetEarSide(earSide);
		foreach (ToolStripMenuItem earSideSelectMenuItem in earSideSelectMenuItems)
		{
			earSideSelectMenuItem.Checked = false;
		}
		toolStripMenuItem.Checked = true;
	}

	/// <summary>
	/// Redraws at once; outside the wizard the choice is also stored on the current test data.
	/// </summary>
	private void ShowCompensatedMenuItem_Click(object sender, EventArgs e)
	{
		showCompensated = showCompensatedToolStripMenuItem.Checked;
		generelTympControl.ShowCompensated(showCompensated);
		generelTympControl.UpdateGraph(selectedTestDataLineList);
		if (!isInDisplayWizard)
		{
			((TympanometryTestData)testDataManager.GetTestData(currentTestIndex)).ShowCompensated = showCompensated;
		}
	}

	/// <summary>
	/// Gradient and frequency are applied even when the clicked item is already checked. Because
	/// these items are not CheckOnClick, Checked still holds the state from before the click.
	/// </summary>
	private void TestDataLineMenuItem_Click(object sender, EventArgs e)
	{
		ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
		TympanometryTestDataLine testDataLine = (TympanometryTestDataLine)menuItem.Tag;
		gradientSetting = testDataLine.GradientType;
		SetFrequency(testDataLine.ProbeFrequcncy);
		if (menuItem.Checked)
		{
			return;
		}
		// Only one data set can be selected at a time, so every line is deselected before the
		// clicked one is selected and given the current zoom.
		foreach (ToolStripMenuItem dataSetMenuItem in dataSetMenuItems)
		{
			dataSetMenuItem.Checked = false;
			((TympanometryTestDataLine)dataSetMenuItem.Tag).Deselect();
		}
		menuItem.Checked = true;
		testDataLine.Select();
		testDataLine.ZoomFactor = generelTympControl.ZoomRatio;
		selectedTestDataLineList.Clear();
		selectedTestDataLineList.Add(testDataLine);
		UpdateTextFields(testDataLine);
		generelTympControl.UpdateGraph(selectedTestDataLineList);
	}

	/// <summary>
	/// The graph height is the graph area minus its top and bottom padding and minus the text field
	/// for that size. For example, an area of 400 with padding 5 and 5 and a large field of 100
	/// gives a height of 290.
	/// </summary>
	private void ResizeControl()
	{
		SuspendLayout();
		TitanControlSize titanControlSize = GetControlSize();
		generelTympControl.ShowGraphTitle = titanControlSize == TitanControlSize.Large;
		// The large text field is resized only when the size class changes. controlSize starts as
		// Undefined, so the first call always resizes it.
		if (controlSize != titanControlSize)
		{
			textFieldLarge.SetSize(titanControlSize);
		}
		switch (titanControlSize)
		{
		case TitanControlSize.Large:
			generelTympControl.Height = framePanel.graphArea.Height - textFieldLarge.Height - framePanel.graphArea.Padding.Bottom - framePanel.graphArea.Padding.Top;
			break;
		case TitanControlSize.Medium:
			generelTympControl.Height = framePanel.graphArea.Height - textFieldSmall.Height - framePanel.graphArea.Padding.Bottom - framePanel.graphArea.Padding.Top;
			break;
		case TitanControlSize.Small:
			generelTympControl.Height = framePanel.graphArea.Height - framePanel.graphArea.Padding.Bottom - framePanel.graphArea.Padding.Top;
			break;
		}
		generelTympControl.ResizeGraph();
		ResumeLayout();
		// This is stored last so that the next call can compare against it.
		controlSize = titanControlSize;
	}

	private void TympControl_Resize(object sender, EventArgs e)
	{
		ResizeControl();
	}

	public DockStyle GetDockStyle()
	{
		return base.Dock;
	}

	public void SetControlSettings(ControlSettings settings)
	{
		TympControlSettings tympControlSettings = (TympControlSettings)settings;
		showY = tympControlSettings.showY;
		showB = tympControlSettings.showB;
		showG = tympControlSettings.showG;
		showCompensated = tympControlSettings.showCompensated;
		earSide = tympControlSettings.earSide;
		// An Undefined ear shows the ear selected in the logic manager; any ear other than Left is
		// shown as Right.
		if (earSide == EarSide.Left || (earSide == EarSide.Undefined && LogicManager.Instance().Earside == EarSide.Left))
		{
			framePanel.EarSide = EarSide.Left;
			generelTympControl.EarSide = EarSide.Left;
		}
		else
		{
			framePanel.EarSide = EarSide.Right;
			generelTympControl.EarSide = EarSide.Right;
		}
		AssociatedTests = tympControlSettings.AssociatedTests;
	}

	/// <summary>
	/// Returns the same fields that SetControlSettings reads, so the two calls round-trip.
	/// </summary>
	public ControlSettings GetControlSettings()
	{
		return new TympControlSettings
		{
			showY = showY,
			showB = showB,
			showG = showG,
			showCompensated = showCompensated,
			earSide = earSide,
			AssociatedTests = AssociatedTests
		};
	}

	public override void InvalidateAll()
	{
		generelTympControl.InvalidateAll();
	}

	/// <summary>
	/// Updates only the measured and target pressure readout from the newest tympanometry line; the
	/// curve is not changed.
	/// </summary>
	public void OnPressureMeasurementReady(int testIndex, int subIndex)
	{
		if (!currentTestIsRunning)
		{
			return;
		}
		TestData testData = testDataManager.GetTestData(currentTestIndex);
		if (testType == TestType.Tympanometry)
		{
			TympanometryTestDataLine tympanometryTestDataLine = (TympanometryTestDataLine)testData.GetLastDataLine();
			if (tympanometryTestDataLine == null)
			{
				return;
			}
			generelTympControl.SetPressure(tympanometryTestDataLine.ResultData.GetMeasuredPressure(), tympanometryTestDataLine.ResultData.GetTargetPressure());
		}
	}

	/// <summary>
	/// Disposes the designer components, then the base control, and then detaches from and disposes
	/// the graph. The graph field is cleared in every case.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
		if (disposing)
		{
			DisposeGeneralTympControl();
		}
		generelTympControl = null;
	}

	/// <summary>
	/// Detaches all four graph event handlers before disposing the graph, so a disposed graph no
	/// longer calls back into this control.
	/// </summary>
	private void DisposeGeneralTympControl()
	{
		if (generelTympControl != null)
		{
			generelTympControl.ShowCompensatedChanged -= ShowCompensatedChanged;
			generelTympControl.ShowBChanged -= ShowBChanged;
			generelTympControl.ShowGChanged -= ShowGChanged;
			generelTympControl.ZoomFactorChanged -= generelTympControl_ZoomFactorChanged;
			generelTympControl.Dispose();
		}
	}

	/// <summary>
	/// Builds the context menu with Y checked by default and merge indexes 1 to 5, which stay below
	/// the over-100 range that UnloadedByDisplayWizard strips. It also loads AssociatedTests from
	/// resources and attaches the resize handler.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(TympControl));
		contextMenuStrip1 = new ContextMenuStrip(components);
		ShowYMenuItem = new ToolStripMenuItem();
		ShowGMenuItem = new ToolStripMenuItem();
		ShowBMenuItem = new ToolStripMenuItem();
		toolStripSeparator1 = new ToolStripSeparator();
		showCompensatedToolStripMenuItem = new ToolStripMenuItem();
		label1 = new ZALNERO.Common.UI.Label();
		label3 = new ZALNERO.Common.UI.Label();
		contextMenuStrip1.SuspendLayout();
		SuspendLayout();
		contextMenuStrip1.Items.AddRange(new ToolStripItem[5] { ShowYMenuItem, ShowGMenuItem, ShowBMenuItem, toolStripSeparator1, showCompensatedToolStripMenuItem });
		contextMenuStrip1.Name = "contextMenuStrip1";
		contextMenuStrip1.ShowCheckMargin = true;
		contextMenuStrip1.ShowImageMargin = false;
		componentResourceManager.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
		ShowYMenuItem.Checked = true;
		ShowYMenuItem.CheckOnClick = true;
		ShowYMenuItem.CheckState = CheckState.Checked;
		ShowYMenuItem.MergeIndex = 1;
		ShowYMenuItem.Name = "ShowYMenuItem";
		componentResourceManager.ApplyResources(ShowYMenuItem, "ShowYMenuItem");
		ShowYMenuItem.Click += ShowYMenuItem_Click;
		ShowGMenuItem.CheckOnClick = true;
		ShowGMenuItem.MergeIndex = 2;
		ShowGMenuItem.Name = "ShowGMenuItem";
		componentResourceManager.ApplyResources(ShowGMenuItem, "ShowGMenuItem");
		ShowGMenuItem.Click += ShowGMenuItem_Click;
		ShowBMenuItem.CheckOnClick = true;
		ShowBMenuItem.MergeIndex = 3;
		ShowBMenuItem.Name = "ShowBMenuItem";
		componentResourceManager.ApplyResources(ShowBMenuItem, "ShowBMenuItem");
		ShowBMenuItem.Click += ShowBMenuItem_Click;
		toolStripSeparator1.MergeIndex = 4;
		toolStripSeparator1.Name = "toolStripSeparator1";
		componentResourceManager.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
		showCompensatedToolStripMenuItem.CheckOnClick = true;
		showCompensatedToolStripMenuItem.MergeIndex = 5;
		showCompensatedToolStripMenuItem.Name = "showCompensatedToolStripMenuItem";
		componentResourceManager.ApplyResources(showCompensatedToolStripMenuItem, "showCompensatedToolStripMenuItem");
		showCompensatedToolStripMenuItem.Click += ShowCompensatedMenuItem_Click;
		label1.BackColor = Color.FromArgb(217, 232, 233);
		componentResourceManager.ApplyResources(label1, "label1");
		label1.Name = "label1";
		label1.RequiredIndicatorAlign = ContentAlignment.TopRight;
		label3.BackColor = Color.FromArgb(217, 232, 233);
		componentResourceManager.ApplyResources(label3, "label3");
		label3.ForeColor = Color.Blue;
		label3.Name = "label3";
		label3.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Outline;
		label3.RequiredIndicatorAlign = ContentAlignment.TopRight;
		AssociatedTests = (List<int>)componentResourceManager.GetObject("$this.AssociatedTests");
		base.AutoScaleMode = AutoScaleMode.None;
		BackColor = Color.Transparent;
		ContextMenuStrip = contextMenuStrip1;
		componentResourceManager.ApplyResources(this, "$this");
		MinimumSize = new Size(10, 10);
		Name = "TympControl";
		Resize += new System.EventHandler(TympControl_Resize);
		contextMenuStrip1.ResumeLayout(false);
		ResumeLayout(false);
	}
}
