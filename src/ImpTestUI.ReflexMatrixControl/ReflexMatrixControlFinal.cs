/*
 * Shows reflex test results as a matrix, with stimulus and output rows against level columns,
 * inside a group box that also holds a headline, zoom buttons and a speaker button. Session and
 * setting callbacks first decide through AssociatedTests and the test type whether an event
 * concerns this control, which sets runThisTest or runThisTestManual. The control then reads the
 * matrix data of the test in testId for the ear in earSide. Every rebuild passes the level, output
 * and stimulus lists to the child before InitMatrix, then calls UpdateReflexCurves and
 * UpdateCurves. The headline shows probe tone frequency and pressure, and SetTitle moves that
 * update onto the UI thread.
 */
using ZALNERO.Common;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using ImpCommon.Properties;
using ImpCommon;

namespace ImpTestUI.ReflexMatrixControl
{
	using GeneralSuiteAndModuleInterface = ZALNERO.Common.GeneralSuiteAndModuleInterface;
	/// <summary>
	/// Many of the interface handlers below are empty, so those callbacks do nothing here.
	/// </summary>
	public sealed class ReflexMatrixControlFinal : TitanUserControl, IDockingControl, ISessionObserver, ISettingObserver, ControlTransferInterface
	{
		/// <summary>
		/// Index of the test whose data is shown. The value -1 means none; UpdatePressureLevel and
		/// the speaker button do nothing while it is negative.
		/// </summary>
		private int testId = -1;

		/// <summary>
		/// Stored by InitControlData and replayed in the Load handler to build the first layout.
		/// </summary>
		private List<SubReflexSettings> subReflexflist;

		/// <summary>
		/// Level step between matrix columns, passed to InitControl.
		/// </summary>
		private int level;

		/// <summary>
		/// Changed only through SetManualMode. It switches Activate to its manual paths and allows
		/// the speaker button to be enabled.
		/// </summary>
		private bool manualMode;

		/// <summary>
		/// True only while the current test is a reflex test listed in AssociatedTests. It gates
		/// live data in SendMessageToControls and curve clearing in ClearControl.
		/// </summary>
		private bool runThisTest;

		/// <summary>
		/// Set when the child raises StartManualTestEvent. Cleared by EndOfManualTest or by
		/// OnSubTestDone with index -2.
		/// </summary>
		private bool runThisTestManual;

		/// <summary>
		/// Toggled by the speaker button and reset whenever the button is disabled.
		/// </summary>
		private bool isSpeakersCursor;

		/// <summary>
		/// Fixed-ear mode for the left ear, chosen from the context menu or restored control
		/// settings.
		/// </summary>
		private bool showLeft;

		private bool showRight;

		/// <summary>
		/// Ear whose matrix data is read. It follows the system ear only while showSelectedEar is
		/// true.
		/// </summary>
		private GeneralSuiteAndModuleInterface.EarSide earSide = GeneralSuiteAndModuleInterface.EarSide.LeftEar;

		/// <summary>
		/// While true, Activate for a test that is not running rebuilds the layout from the first
		/// usable associated test. It is cleared at the end of Activate.
		/// </summary>
		private bool createNewLayOut = true;

		/// <summary>
		/// True only during the Activate call made by SetManualMode(false), so that Activate skips
		/// its "same test" shortcut.
		/// </summary>
		private bool forceToDraw;

		private bool showSelectedEar = true;

		/// <summary>
		/// Headline created in code rather than in InitializeComponent;
		/// ReflexMatrixControlFinal_Resize positions it.
		/// </summary>
		private readonly HeadlineControl hlControl;

		private IContainer components;

		private ContextMenuStrip contextMenuStrip1;

		private ToolStripMenuItem leftToolStripMenuItem;

		private ToolStripMenuItem rightToolStripMenuItem;

		private ToolStripMenuItem showSelectedToolStripMenuItem;

		private ZALNERO.Common.UI.GroupBox groupBox1;

		private ZALNERO.Common.UI.Button plusButton;

		private ZALNERO.Common.UI.Button minusButton;

		private ZALNERO.Common.UI.Button SpeakersButton;

		private ReflexMatrixControl reflexMatrixControl1;

		private ToolTip toolTip1;

		public ReflexMatrixControlFinal()
		{
			InitializeComponent();
			// These four styles give buffered user painting with transparent backgrounds.
			base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			base.SetStyle(ControlStyles.UserPaint, true);
			base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			base.Name = ImpConstants.ReflexControlName;
			Dock = DockStyle.Top;
			// The width of 350 matches the threshold in ReflexMatrixControlFinal_Resize, where
			// centring uses 331 as the headline width.
			hlControl = new HeadlineControl
			{
				Anchor = AnchorStyles.Top,
				Location = new Point(0, 0),
				Size = new Size(350, 32),
				EarIconAlwaysInRightSide = true
			};
			groupBox1.Controls.Add(hlControl);
			// With the default flags this takes the selected-ear branch, so the headline starts
			// with the bilateral icon.
			UpdateReflexControlTitleFromDisplayWizard();
		}

		/// <summary>
		/// Runs once the handle exists. It hooks the child's events, applies the ear mode, and
		/// builds the initial layout from any stored sub-reflex settings.
		/// </summary>
		private void ReflexMatrixControlFinal_Load(object sender, EventArgs e)
		{
			toolTip1.SetToolTip(minusButton, Resources.str_ZoomOut);
			toolTip1.SetToolTip(plusButton, Resources.str_ZoomIn);
			toolTip1.SetToolTip(SpeakersButton, Resources.str_SpeakerRun);
			reflexMatrixControl1.DrawAsGraph = true;
			reflexMatrixControl1.DisplayMode = DisplayMode.DisplayAll;
			reflexMatrixControl1.ManualMode = false;
			// The child raises StartManualTestEvent to open the data gate for manual runs, and
			// UpdateMainGraphTitleEvent to push a new pressure and frequency into the headline.
			reflexMatrixControl1.StartManualTestEvent += StartManualTest;
			reflexMatrixControl1.UpdateMainGraphTitleEvent += UpdateMainGraphTitle;
			if (showSelectedEar)
			{
				reflexMatrixControl1.ShowSelectedEar = true;
				earSide = LogicManager.Instance().Earside;
				reflexMatrixControl1.ShowSelectedEar = true;
				reflexMatrixControl1.EarSide = earSide;
			}
			else
			{
				reflexMatrixControl1.ShowSelectedEar = false;
				// When showSelectedEar is false and showLeft is false, the control falls back to
				// right-ear display.
				if (showLeft)
				{
					reflexMatrixControl1.ShowLeft = true;
					reflexMatrixControl1.EarSide = earSide;
				}
				else
				{
					reflexMatrixControl1.ShowRight = true;
					reflexMatrixControl1.EarSide = earSide;
				}
			}
			// The control docks to the top while it is built and fills its parent once loaded.
			Dock = DockStyle.Fill;
			// Returns at once if InitControlData was never called, because subReflexflist is still
			// null.
			InitControl(subReflexflist, null, level);
		}

		public void SettingsChanged()
		{
		}

		public void LoadProtocol(string selectedTestName)
		{
		}

		public UserControl Create()
		{
			// Factory used by the host; the new instance keeps none of this instance's state.
			return new ReflexMatrixControlFinal();
		}

		public Size GetDefaultSize()
		{
			return new Size(100, 40);
		}

		public DockStyle GetDockStyle()
		{
			return Dock;
		}

		/// <summary>
		/// Forgets the shown test and clears all curves, so the next Activate loads data and
		/// rebuilds the layout.
		/// </summary>
		public void InitializeUsercontrol()
		{
			testId = -1;
			reflexMatrixControl1.ClearAllCurve();
			createNewLayOut = true;
		}

		public void OnClose()
		{
		}

		public void ResetSettings()
		{
		}

		/// <summary>
		/// Copies the ear flags and associated tests, and starts with testId -1 so the clone loads
		/// its own data on first activation.
		/// </summary>
		public IDockingControl Clone()
		{
			ReflexMatrixControlFinal clone = new ReflexMatrixControlFinal
			{
				showLeft = showLeft,
				showRight = showRight,
				showSelectedEar = showSelectedEar,
				testId = -1
			};
			// This flag is set on this instance; the clone already has true from the field
			// initializer.
			createNewLayOut = true;
			clone.AssociatedTests = AssociatedTests;
			return clone;
		}

		/// <summary>
		/// Builds the context menu: the three ear items, a separator, then one checkable item per
		/// reflex entry. If nothing is associated yet, every reflex entry is associated.
		/// </summary>
		public void LoadedByDisplayWizard(List<TestEntry> testes)
		{
			UpdateContextMenu();
			ContextMenuStrip = contextMenuStrip1;
			ContextMenuStrip.Items.Add(new ToolStripSeparator());
			bool associateAll = AssociatedTests.Count == 0;
			// index counts every entry, reflex or not, so Tag and MergeIndex refer to positions in
			// the full list. For example, with entries [tympanometry, reflex growth, reflex
			// fixed], the two items get Tag 1 and 2 and MergeIndex 102 and 103.
			int index = 0;
			foreach (TestEntry test in testes)
			{
				if (test.testType == DWTestType.ReflexGrowth || test.testType == DWTestType.ReflexFixedIntensity)
				{
					if (associateAll)
					{
						AssociateWithTest(index);
					}
					ToolStripMenuItem item = new ToolStripMenuItem(Resources.StringShowFrom + " " + test.testName)
					{
						CheckOnClick = true,
						Checked = false
					};
					if (AssociatedTestsContains(index))
					{
						item.Checked = true;
					}
					item.MergeIndex = 101 + index;
					item.Tag = index;
					ContextMenuStrip.Items.Add(item);
					item.Click += DWAssociateTest_Click;
				}
				index++;
			}
			UpdateReflexControlTitleFromDisplayWizard();
		}

		public void UnloadedByDisplayWizard()
		{
			ContextMenuStrip = null;
		}

		/// <summary>
		/// Ignores tests not listed in AssociatedTests. For a reflex test it records the test as
		/// shown and running, then refreshes the title if the active ear is the displayed ear.
		/// </summary>
		public void OnStartTest(int testIndex, int subIndex)
		{
			bool isAssociated = false;
			foreach (int associatedTest in AssociatedTests)
			{
				if (associatedTest == testIndex)
				{
					isAssociated = true;
					break;
				}
			}
			if (!isAssociated)
			{
				return;
			}
			TestData testData = TestDataManager.Instance().GetTestData(testIndex);
			if (testData.TestType == TestType.ReflexGrowth || testData.TestType == TestType.Reflex)
			{
				testId = testIndex;
				runThisTest = true;
				reflexMatrixControl1.TestID = testIndex;
				if (showSelectedEar)
				{
					earSide = LogicManager.Instance().Earside;
					reflexMatrixControl1.ShowSelectedEar = true;
				}
				else
				{
					reflexMatrixControl1.ShowSelectedEar = false;
				}
				// In selected-ear mode earSide was just copied from the system, so this always
				// holds. In fixed-ear mode it holds only when the running ear matches.
				if (LogicManager.Instance().Earside == earSide)
				{
					UpdatePressureLevel();
				}
			}
		}

		public void OnDataReady(int p)
		{
		}

		/// <summary>
		/// Closes the data gate opened by OnStartTest, then blocks the calling thread for half a
		/// second.
		/// </summary>
		public void OnTestDone(int testIndex, int subIndex)
		{
			if (!runThisTest || !AssociatedTests.Contains(testIndex))
			{
				return;
			}
			runThisTest = false;
			Thread.Sleep(500);
		}

		public void OnSubTestDone(int testIndex)
		{
			// Only index -2 ends a manual sub test here; all other indices are ignored.
			if (testIndex == -2)
			{
				runThisTestManual = false;
				reflexMatrixControl1.EndOfSubTest();
			}
		}

		public void OnSubTestStart(int testIndex, int subIndex)
		{
		}

		public void OnTestChange(int testIndex)
		{
		}

		/// <summary>
		/// Always marks the layout for a rebuild. An immediate reload happens only for subIndex -3
		/// while this control's test is current.
		/// </summary>
		public void OnSettingsChanged(int testIndex, int subIndex)
		{
			createNewLayOut = true;
			ShallRunThisTest(testIndex);
			if (runThisTest && subIndex == -3)
			{
				MatrixSettingsChanged(testIndex);
			}
		}

		/// <summary>
		/// In selected-ear mode the display follows the new ear. The shown test's matrix for
		/// earSide is then reloaded, or only its ear is switched, depending on the view state.
		/// </summary>
		public void OnChangeSelectedEar(GeneralSuiteAndModuleInterface.EarSide side)
		{
			if (showSelectedEar)
			{
				earSide = side;
				reflexMatrixControl1.ShowSelectedEar = true;
			}
			TestData testData = TestDataManager.Instance().GetTestData(testId);
			if (testData == null)
			{
				return;
			}
			if (testData.TestType == TestType.ReflexGrowth || testData.TestType == TestType.Reflex)
			{
				ReflexMatrixData matrixData = ((ReflexTestData)testData).GetReflexMatrixData(earSide);
				if (matrixData != null)
				{
					// Missing or empty level or output lists leave the display unchanged, and the
					// speaker button is not re-evaluated.
					if (matrixData.GetColumnsLevelList() == null || matrixData.GetColumnsLevelList().Count == 0)
					{
						return;
					}
					if (matrixData.GetRowsOutputList() == null || matrixData.GetRowsOutputList().Count == 0)
					{
						return;
					}
					if (AssociatedTests != null)
					{
						// With two or more associated tests, or after any manual session, the
						// layout is always rebuilt for the new ear.
						if (2 <= AssociatedTests.Count || LogicManager.Instance().HasBeenInManualMode)
						{
							reflexMatrixControl1.SetLevelList(matrixData.GetColumnsLevelList());
							reflexMatrixControl1.SetOutputList(matrixData.GetRowsOutputList());
							reflexMatrixControl1.SetStimulusEnumList(matrixData.GetRowsStimulusList());
							reflexMatrixControl1.InitMatrix(matrixData.GetNumberOfRows(), matrixData.GetNumberOfColumns());
							reflexMatrixControl1.EarSide = earSide;
						}
						else
						{
							TestSettings settings = LogicManager.Instance().GetTestSettings(testId);
							if (settings != null && (settings.Testtype == TestType.ReflexGrowth || settings.Testtype == TestType.Reflex))
							{
								StandardReflexSettings reflexSettings = (StandardReflexSettings)settings;
								// With one associated test, the layout is rebuilt only for a
								// single-control view or selected-ear mode, and only in or after
								// manual mode. In every other case just the child's ear changes.
								if (1 == reflexSettings.testView.GetNumberOfControlls() || showSelectedEar)
								{
									if (LogicManager.Instance().HasBeenInManualMode || LogicManager.Instance().ViewState == TitanViewState.Manual)
									{
										reflexMatrixControl1.SetLevelList(matrixData.GetColumnsLevelList());
										reflexMatrixControl1.SetOutputList(matrixData.GetRowsOutputList());
										reflexMatrixControl1.SetStimulusEnumList(matrixData.GetRowsStimulusList());
										reflexMatrixControl1.InitMatrix(matrixData.GetNumberOfRows(), matrixData.GetNumberOfColumns());
										reflexMatrixControl1.EarSide = earSide;
									}
									else
									{
										reflexMatrixControl1.EarSide = earSide;
									}
								}
								else
								{
									reflexMatrixControl1.EarSide = earSide;
								}
							}
						}
					}
					// The title uses the last line of cell (0,0). NoPressureCompensation in the
					// settings forces the shown pressure to 0.
					if (matrixData.GetTestData(0, 0).GetLastDataLine() != null)
					{
						int pressure = (int)((ReflexTestDataLine)matrixData.GetTestData(0, 0).GetLastDataLine()).Pressure;
						TestSettings currentSettings = LogicManager.Instance().GetTestSettings(testId);
						if (currentSettings != null && (currentSettings.Testtype == TestType.ReflexGrowth || currentSettings.Testtype == TestType.Reflex) && ((StandardReflexSettings)currentSettings).ReflexAdvancedSettings.NoPressureCompensation)
						{
							pressure = 0;
						}
						int probeToneFreq = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(((ReflexTestDataLine)matrixData.GetTestData(0, 0).GetLastDataLine()).ProbeToneFrequency);
						UpdatePressureLevel(pressure, probeToneFreq);
					}
				}
			}
			// Whether the system ear matches earSide may have changed, so the speaker button's
			// state is evaluated again.
			EnabledSpeakersButton();
		}

		/// <summary>
		/// Rebuilds and redraws the layout of testInd for the current ear. It does nothing when the
		/// child has AllowDrawning off or either list is empty.
		/// </summary>
		private void MatrixSettingsChanged(int testInd)
		{
			TestData testData = TestDataManager.Instance().GetTestData(testInd);
			if (testData == null)
			{
				return;
			}
			if (testData.TestType == TestType.ReflexGrowth || testData.TestType == TestType.Reflex)
			{
				ReflexMatrixData matrixData = ((ReflexTestData)testData).GetReflexMatrixData(earSide);
				if (matrixData != null && matrixData.GetColumnsLevelList().Count != 0 && matrixData.GetRowsOutputList().Count != 0 && reflexMatrixControl1.AllowDrawning)
				{
					reflexMatrixControl1.SetLevelList(matrixData.GetColumnsLevelList());
					reflexMatrixControl1.SetOutputList(matrixData.GetRowsOutputList());
					reflexMatrixControl1.SetStimulusEnumList(matrixData.GetRowsStimulusList());
					reflexMatrixControl1.InitMatrix(matrixData.GetNumberOfRows(), matrixData.GetNumberOfColumns());
					reflexMatrixControl1.UpdateReflexCurves();
					reflexMatrixControl1.UpdateCurves();
				}
			}
		}

		/// <summary>
		/// Brings the matrix up to date for testIndex. There are three cases: a running associated
		/// test is loaded fully; in manual mode the view is only redrawn; otherwise, if flagged,
		/// the layout is rebuilt from the first usable associated test.
		/// </summary>
		public void Activate(int testIndex)
		{
			reflexMatrixControl1.IsActivate = true;
			// Same test and no forced redraw: only the curves are redrawn, and runThisTest and
			// createNewLayOut are left as they are.
			if (testId == testIndex && !forceToDraw)
			{
				reflexMatrixControl1.UpdateReflexCurves();
				reflexMatrixControl1.UpdateCurves();
				return;
			}
			ShallRunThisTest(testIndex);
			if (runThisTest)
			{
				if (manualMode)
				{
					// In manual mode with a test already shown, the child is only pointed at the
					// new index, without reloading lists. Only with no test shown (-1) does it
					// enable manual mode and fall through to a full load.
					if (testId != -1)
					{
						testId = testIndex;
						reflexMatrixControl1.TestID = testIndex;
						return;
					}
					EnabledSpeakersButton();
					reflexMatrixControl1.ManualMode = true;
				}
				TestSettings settings = LogicManager.Instance().GetTestSettings(testIndex);
				TestData testData = TestDataManager.Instance().GetTestData(testIndex);
				if (settings.Testtype == TestType.ReflexGrowth || settings.Testtype == TestType.Reflex)
				{
					StandardReflexSettings reflexSettings = (StandardReflexSettings)settings;
					ReflexMatrixData matrixData = ((ReflexTestData)testData).GetReflexMatrixData(earSide);
					if (matrixData != null)
					{
						if (matrixData.GetColumnsLevelList() == null || matrixData.GetColumnsLevelList().Count == 0)
						{
							return;
						}
						if (matrixData.GetRowsOutputList() == null || matrixData.GetRowsOutputList().Count == 0)
						{
							return;
						}
						testId = testIndex;
						reflexMatrixControl1.TestID = testIndex;
						// Display options are copied to the child before the layout is rebuilt and
						// the curves redrawn.
						reflexMatrixControl1.DrawAsGraph = reflexSettings.ReflexAdvancedSettings.DisplayAsGraph;
						reflexMatrixControl1.DisplayPositive = reflexSettings.ReflexAdvancedSettings.DisplayPositive;
						reflexMatrixControl1.IsPulsedReflexes = reflexSettings.ReflexAdvancedSettings.ReflexStimulusType == ReflexStimulusType.Pulsed;
						reflexMatrixControl1.DisplayAs015 = reflexSettings.ReflexAdvancedSettings.DisplayAs_0_15;
						reflexMatrixControl1.UseIntegrationInReflexDetection = reflexSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection;
						// ShowMeanNumberOnGraph is updated only when integration is on; otherwise
						// the child keeps its previous value.
						if (reflexSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection)
						{
							reflexMatrixControl1.ShowMeanNumberOnGraph = reflexSettings.ReflexAdvancedSettings.ShowMeanNumberOnGraph;
						}
						reflexMatrixControl1.ProbeToneFrequency = reflexSettings.ReflexAdvancedSettings.ProbeToneFrequency;
						reflexMatrixControl1.IndividualReflexSelection = reflexSettings.ReflexAdvancedSettings.IndividualReflexSelection;
						reflexMatrixControl1.Stopcriteria = reflexSettings.Stopcriteria;
						reflexMatrixControl1.SetLevelList(matrixData.GetColumnsLevelList());
						reflexMatrixControl1.SetOutputList(matrixData.GetRowsOutputList());
						reflexMatrixControl1.SetStimulusEnumList(matrixData.GetRowsStimulusList());
						reflexMatrixControl1.InitMatrix(matrixData.GetNumberOfRows(), matrixData.GetNumberOfColumns());
						reflexMatrixControl1.UpdateReflexCurves();
						reflexMatrixControl1.UpdateCurves();
						// The title pressure comes from the last line of cell (0,0), or is 0 when
						// pressure compensation is off.
						if (matrixData.GetTestData(0, 0).GetLastDataLine() != null)
						{
							int pressure;
							int probeToneFreq = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(((ReflexTestDataLine)matrixData.GetTestData(0, 0).GetLastDataLine()).ProbeToneFrequency);
							if (reflexSettings.ReflexAdvancedSettings.NoPressureCompensation)
							{
								pressure = 0;
							}
							else
							{
								pressure = (int)((ReflexTestDataLine)matrixData.GetTestData(0, 0).GetLastDataLine()).Pressure;
							}
							UpdatePressureLevel(pressure, probeToneFreq);
						}
					}
				}
			}
			else
			{
				if (manualMode)
				{
					reflexMatrixControl1.UpdateReflexCurves();
					reflexMatrixControl1.UpdateCurves();
					return;
				}
				// Example: with AssociatedTests [3, 5], where 3 is not a reflex test and 5 is one
				// with data, 3 is skipped, 5 is loaded into testId, and the loop breaks.
				if (createNewLayOut)
				{
					foreach (int associatedTest in AssociatedTests)
					{
						TestSettings settings = LogicManager.Instance().GetTestSettings(associatedTest);
						TestData testData = TestDataManager.Instance().GetTestData(associatedTest);
						if (settings == null || (settings.Testtype != TestType.ReflexGrowth && settings.Testtype != TestType.Reflex))
						{
							continue;
						}
						StandardReflexSettings reflexSettings = (StandardReflexSettings)settings;
						ReflexMatrixData matrixData = ((ReflexTestData)testData).GetReflexMatrixData(earSide);
						if (matrixData == null)
						{
							continue;
						}
						// An empty list returns from Activate itself, which skips the redraw below
						// and leaves createNewLayOut true.
						if (matrixData.GetColumnsLevelList().Count == 0)
						{
							return;
						}
						if (matrixData.GetRowsOutputList().Count == 0)
						{
							return;
						}
						testId = associatedTest;
						reflexMatrixControl1.TestID = testIndex;
						reflexMatrixControl1.DrawAsGraph = reflexSettings.ReflexAdvancedSettings.DisplayAsGraph;
						reflexMatrixControl1.DisplayPositive = reflexSettings.ReflexAdvancedSettings.DisplayPositive;
						reflexMatrixControl1.DisplayAs015 = reflexSettings.ReflexAdvancedSettings.DisplayAs_0_15;
						reflexMatrixControl1.UseIntegrationInReflexDetection = reflexSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection;
						if (reflexSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection)
						{
							reflexMatrixControl1.ShowMeanNumberOnGraph = reflexSettings.ReflexAdvancedSettings.ShowMeanNumberOnGraph;
						}
						reflexMatrixControl1.ProbeToneFrequency = reflexSettings.ReflexAdvancedSettings.ProbeToneFrequency;
						reflexMatrixControl1.IndividualReflexSelection = reflexSettings.ReflexAdvancedSettings.IndividualReflexSelection;
						reflexMatrixControl1.Stopcriteria = reflexSettings.Stopcriteria;
						reflexMatrixControl1.SetLevelList(matrixData.GetColumnsLevelList());
						reflexMatrixControl1.SetOutputList(matrixData.GetRowsOutputList());
						reflexMatrixControl1.SetStimulusEnumList(matrixData.GetRowsStimulusList());
						reflexMatrixControl1.InitMatrix(matrixData.GetNumberOfRows(), matrixData.GetNumberOfColumns());
						// This overrides the testIndex assigned above, so the child ends up tagged
						// with the associated test actually loaded.
						reflexMatrixControl1.TestID = associatedTest;
						reflexMatrixControl1.UpdateReflexCurves();
						reflexMatrixControl1.UpdateCurves();
						// The loop stops after the first test that gets loaded, whether or not it
						// has a data line for the title.
						if (matrixData.GetTestData(0, 0).GetLastDataLine() == null)
						{
							break;
						}
						int pressure;
						int probeToneFreq = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(((ReflexTestDataLine)matrixData.GetTestData(0, 0).GetLastDataLine()).ProbeToneFrequency);
						if (reflexSettings.ReflexAdvancedSettings.NoPressureCompensation)
						{
							pressure = 0;
						}
						else
						{
							pressure = (int)((ReflexTestDataLine)matrixData.GetTestData(0, 0).GetLastDataLine()).Pressure;
						}
						UpdatePressureLevel(pressure, probeToneFreq);
						break;
					}
				}
				reflexMatrixControl1.UpdateReflexCurves();
				reflexMatrixControl1.UpdateCurves();
			}
			// Later activations skip the rebuild until InitializeUsercontrol, Clone or
			// OnSettingsChanged set the flag again.
			createNewLayOut = false;
			ShallRunThisTest(testIndex);
		}

		/// <summary>
		/// Enables the speaker button only in manual mode while the system's active ear is the
		/// displayed ear. Otherwise the button is disabled and speaker-cursor mode is cancelled.
		/// </summary>
		private void EnabledSpeakersButton()
		{
			if (manualMode && LogicManager.Instance().Earside == earSide)
			{
				SpeakersButton.Enabled = true;
				return;
			}
			RemoveSpeaker();
		}

		/// <summary>
		/// Live data is forwarded only while a test or manual run is open and the object's ToString
		/// gives "ReflexGrowth"; that text check is what the cast below relies on.
		/// </summary>
		public void SendMessageToControls(object obj)
		{
			if ((!runThisTest && !runThisTestManual) || obj.ToString() != "ReflexGrowth")
			{
				return;
			}
			ReflexTestDataInfo dataInfo = (ReflexTestDataInfo)obj;
			// The child receives a clone rather than the caller's instance.
			reflexMatrixControl1.SendMessageToControls(dataInfo.Clone());
			UpdatePressureLevel();
		}

		public void ClearControl(int testIndex, int subIndex)
		{
			if (runThisTest || runThisTestManual)
			{
				// The system's current ear is used here, not earSide.
				reflexMatrixControl1.ClearOneCurve(testIndex, subIndex, LogicManager.Instance().Earside);
			}
		}

		/// <summary>
		/// runThisTest becomes true only if settings exist for testIndex, the test type is Reflex
		/// or ReflexGrowth, and the index is in AssociatedTests; in every other case it becomes
		/// false.
		/// </summary>
		public void ShallRunThisTest(int testIndex)
		{
			TestSettings settings = LogicManager.Instance().GetTestSettings(testIndex);
			if (settings == null)
			{
				runThisTest = false;
				return;
			}
			if (settings.Testtype == TestType.ReflexGrowth || settings.Testtype == TestType.Reflex)
			{
				foreach (int associatedTest in AssociatedTests)
				{
					if (associatedTest == testIndex)
					{
						runThisTest = true;
						return;
					}
				}
			}
			runThisTest = false;
		}

		public void Deactivate()
		{
			// The null check covers calls made before the child exists or after it has been
			// disposed.
			reflexMatrixControl1?.CloseZoomForm();
		}

		/// <summary>
		/// Repeated calls with the same value do nothing. Leaving manual mode disables the speaker,
		/// then calls Activate with forceToDraw so the current test is redrawn.
		/// </summary>
		public void SetManualMode(bool isManual)
		{
			if (manualMode == isManual)
			{
				return;
			}
			if (isManual)
			{
				manualMode = true;
				EnabledSpeakersButton();
				reflexMatrixControl1.ManualMode = true;
				return;
			}
			manualMode = false;
			SpeakersButton.Enabled = false;
			isSpeakersCursor = false;
			reflexMatrixControl1.ManualMode = false;
			forceToDraw = true;
			Activate(testId);
			forceToDraw = false;
		}

		public void DoPause(int testIndex, int subtest, int value)
		{
		}

		public void ShowWarning(int subIndex, string text, int currentLevel)
		{
		}

		/// <summary>
		/// With zero or one associated test, only the speaker button is managed, and only in manual
		/// mode. With more, a reflex test that has data is reloaded; outside manual mode it also
		/// becomes the shown test and its display options are applied.
		/// </summary>
		public void SetTestIndex(int testIndex)
		{
			if (1 >= AssociatedTests.Count)
			{
				if (manualMode)
				{
					TestSettings settings = LogicManager.Instance().GetTestSettings(testIndex);
					if (settings.Testtype == TestType.ReflexGrowth || settings.Testtype == TestType.Reflex)
					{
						EnabledSpeakersButton();
						return;
					}
					RemoveSpeaker();
				}
				return;
			}
			// Counts associated reflex tests. For example, [2, 4, 7] with 2 and 7 being reflex
			// tests gives 2, enough to continue.
			int reflexTestCount = 0;
			if (manualMode)
			{
				TestSettings settings = LogicManager.Instance().GetTestSettings(testIndex);
				if (settings.Testtype == TestType.ReflexGrowth || settings.Testtype == TestType.Reflex)
				{
					ShallRunThisTest(testIndex);
					if (runThisTest)
					{
						EnabledSpeakersButton();
					}
					else
					{
						RemoveSpeaker();
					}
				}
				else
				{
					RemoveSpeaker();
				}
				if (2 > AssociatedTests.Count)
				{
					return;
				}
				foreach (int associatedTest in AssociatedTests)
				{
					TestSettings associatedSettings = LogicManager.Instance().GetTestSettings(associatedTest);
					if (associatedSettings != null && (associatedSettings.Testtype == TestType.ReflexGrowth || associatedSettings.Testtype == TestType.Reflex))
					{
						reflexTestCount++;
					}
				}
				if (2 > reflexTestCount)
				{
					return;
				}
				TestSettings currentSettings = LogicManager.Instance().GetTestSettings(testIndex);
				if (currentSettings.Testtype != TestType.ReflexGrowth && currentSettings.Testtype != TestType.Reflex)
				{
					return;
				}
				// In manual mode the layout is rebuilt but testId and the child's TestID stay
				// unchanged.
				TestData testData = TestDataManager.Instance().GetTestData(testIndex);
				if (testData == null)
				{
					return;
				}
				if (testData.TestType == TestType.ReflexGrowth || testData.TestType == TestType.Reflex)
				{
					ReflexMatrixData matrixData = ((ReflexTestData)testData).GetReflexMatrixData(earSide);
					if (matrixData != null && matrixData.GetColumnsLevelList().Count != 0 && matrixData.GetRowsOutputList().Count != 0)
					{
						reflexMatrixControl1.SetLevelList(matrixData.GetColumnsLevelList());
						reflexMatrixControl1.SetOutputList(matrixData.GetRowsOutputList());
						reflexMatrixControl1.SetStimulusEnumList(matrixData.GetRowsStimulusList());
						reflexMatrixControl1.InitMatrix(matrixData.GetNumberOfRows(), matrixData.GetNumberOfColumns());
						reflexMatrixControl1.UpdateReflexCurves();
						reflexMatrixControl1.UpdateCurves();
					}
				}
			}
			else if (2 <= AssociatedTests.Count)
			{
				foreach (int associatedTest in AssociatedTests)
				{
					TestSettings associatedSettings = LogicManager.Instance().GetTestSettings(associatedTest);
					if (associatedSettings != null && (associatedSettings.Testtype == TestType.ReflexGrowth || associatedSettings.Testtype == TestType.Reflex))
					{
						reflexTestCount++;
					}
				}
				TestSettings settings = LogicManager.Instance().GetTestSettings(testIndex);
				TestData testData = TestDataManager.Instance().GetTestData(testIndex);
				if (settings == null || testData == null)
				{
					return;
				}
				if ((settings.Testtype == TestType.ReflexGrowth || settings.Testtype == TestType.Reflex) && 2 <= reflexTestCount)
				{
					StandardReflexSettings reflexSettings = (StandardReflexSettings)settings;
					ReflexMatrixData matrixData = ((ReflexTestData)testData).GetReflexMatrixData(earSide);
					if (matrixData != null && matrixData.GetColumnsLevelList().Count != 0 && matrixData.GetRowsOutputList().Count != 0)
					{
						testId = testIndex;
						reflexMatrixControl1.TestID = testIndex;
						reflexMatrixControl1.DrawAsGraph = reflexSettings.ReflexAdvancedSettings.DisplayAsGraph;
						reflexMatrixControl1.DisplayPositive = reflexSettings.ReflexAdvancedSettings.DisplayPositive;
						reflexMatrixControl1.DisplayAs015 = reflexSettings.ReflexAdvancedSettings.DisplayAs_0_15;
						reflexMatrixControl1.UseIntegrationInReflexDetection = reflexSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection;
						if (reflexSettings.ReflexAdvancedSettings.UseIntegrationInReflexDetection)
						{
							reflexMatrixControl1.ShowMeanNumberOnGraph = reflexSettings.ReflexAdvancedSettings.ShowMeanNumberOnGraph;
						}
						reflexMatrixControl1.ProbeToneFrequency = reflexSettings.ReflexAdvancedSettings.ProbeToneFrequency;
						reflexMatrixControl1.IndividualReflexSelection = reflexSettings.ReflexAdvancedSettings.IndividualReflexSelection;
						reflexMatrixControl1.SetLevelList(matrixData.GetColumnsLevelList());
						reflexMatrixControl1.SetOutputList(matrixData.GetRowsOutputList());
						reflexMatrixControl1.SetStimulusEnumList(matrixData.GetRowsStimulusList());
						reflexMatrixControl1.InitMatrix(matrixData.GetNumberOfRows(), matrixData.GetNumberOfColumns());
						reflexMatrixControl1.UpdateReflexCurves();
						reflexMatrixControl1.UpdateCurves();
					}
				}
			}
		}

		/// <summary>
		/// Disables the speaker button and turns speaker-cursor mode off in the child too.
		/// </summary>
		private void RemoveSpeaker()
		{
			SpeakersButton.Enabled = false;
			isSpeakersCursor = false;
			reflexMatrixControl1.SetCursorToSpeakers(isSpeakersCursor);
		}

		/// <summary>
		/// Handler for the child's StartManualTestEvent; it opens the gate used by
		/// SendMessageToControls and ClearControl.
		/// </summary>
		public void StartManualTest()
		{
			runThisTestManual = true;
			UpdatePressureLevel();
		}

		public void EndOfManualTest()
		{
			runThisTestManual = false;
		}

		/// <summary>
		/// Builds one row per sub-reflex entry and one column per level, from the lowest start to
		/// the highest stop, in steps of levelIncrease, which must be positive for the loop to end.
		/// Example: entries 80–100 and 70–95 with step 5 give levels 70, 75 … 100, so 7 columns and
		/// 2 rows. An empty list keeps the 70–100 defaults with 0 rows.
		/// </summary>
		public void InitControl(List<SubReflexSettings> subreflist, List<SubReflexSettings> currentSideSrs, int levelIncrease)
		{
			if (subreflist == null)
			{
				return;
			}
			int startLevel = 70;
			int stopLevel = 100;
			int columns = 0;
			List<int> levels = new List<int>();
			List<Output> outputs = new List<Output>();
			List<Stimulus> stimuli = new List<Stimulus>();
			if (0 < subreflist.Count)
			{
				startLevel = subreflist[0].StartLevel;
				stopLevel = subreflist[0].StopLevel;
			}
			foreach (SubReflexSettings subReflex in subreflist)
			{
				if (startLevel > subReflex.StartLevel)
				{
					startLevel = subReflex.StartLevel;
				}
				if (stopLevel < subReflex.StopLevel)
				{
					stopLevel = subReflex.StopLevel;
				}
				stimuli.Add(subReflex.Stimulus);
				outputs.Add(subReflex.Output);
			}
			for (int levelValue = startLevel; levelValue <= stopLevel; levelValue += levelIncrease)
			{
				columns++;
				levels.Add(levelValue);
			}
			int rows = subreflist.Count;
			reflexMatrixControl1.SetLevelList(levels);
			reflexMatrixControl1.SetOutputList(outputs);
			reflexMatrixControl1.SetStimulusEnumList(stimuli);
			reflexMatrixControl1.InitMatrix(rows, columns);
		}

		/// <summary>
		/// Same list-then-InitMatrix order as the other rebuilds, with the layout given directly.
		/// </summary>
		public void InitControlData(List<Stimulus> sList, List<Output> oList, List<int> lList, int row, int col)
		{
			reflexMatrixControl1.SetLevelList(lList);
			reflexMatrixControl1.SetOutputList(oList);
			reflexMatrixControl1.SetStimulusEnumList(sList);
			reflexMatrixControl1.InitMatrix(row, col);
		}

		public void SetCursorToSpeakers(bool setSpeakersCursor)
		{
			reflexMatrixControl1.SetCursorToSpeakers(setSpeakersCursor);
		}

		/// <summary>
		/// Toggles speaker-cursor mode; the Popup style marks the button as active.
		/// </summary>
		public void SetCursorToSpeakers()
		{
			isSpeakersCursor = !isSpeakersCursor;
			SpeakersButton.FlatStyle = isSpeakersCursor ? FlatStyle.Popup : FlatStyle.Standard;
			reflexMatrixControl1.SetCursorToSpeakers(isSpeakersCursor);
		}

		public void InitControlData(DataMatrix dm)
		{
			reflexMatrixControl1.SetDataMatrix(dm);
		}

		public int GetSelectedGraphRow()
		{
			return reflexMatrixControl1.GetSelectedGraphRow();
		}

		public int GetSelectedGraphColumn()
		{
			return reflexMatrixControl1.GetSelectedGraphColumn();
		}

		/// <summary>
		/// Handler for the minus button: zooms out. Only non-left mouse clicks are ignored, so
		/// clicks arriving as plain EventArgs still zoom.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
			{
				return;
			}
			reflexMatrixControl1.Zoom(false);
		}

		private void plusButton_Click(object sender, EventArgs e)
		{
			if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
			{
				return;
			}
			reflexMatrixControl1.Zoom(true);
		}

		public void NewReflexData(int row, int col, double x, double y)
		{
		}

		public string ControlName => Resources.ReflexControl;

		/// <summary>
		/// Keeps the settings and step so the Load handler can rebuild the same layout later.
		/// </summary>
		public void InitControlData(List<SubReflexSettings> subreflist, List<SubReflexSettings> currentSideSrl, int levelIncrease)
		{
			subReflexflist = subreflist;
			level = levelIncrease;
			InitControl(subReflexflist, currentSideSrl, level);
		}

		/// <summary>
		/// Fixes the display to the left ear, whatever ear the system selects afterwards.
		/// </summary>
		private void leftToolStripMenuItem_Click(object sender, EventArgs e)
		{
			earSide = GeneralSuiteAndModuleInterface.EarSide.LeftEar;
			showLeft = true;
			showRight = false;
			showSelectedEar = false;
			reflexMatrixControl1.ShowLeft = true;
			UpdateContextMenu();
		}

		private void rightToolStripMenuItem_Click(object sender, EventArgs e)
		{
			earSide = GeneralSuiteAndModuleInterface.EarSide.RightEar;
			showLeft = false;
			showRight = true;
			showSelectedEar = false;
			reflexMatrixControl1.ShowRight = true;
			UpdateContextMenu();
		}

		/// <summary>
		/// earSide is not taken from the system here. The title update below sets it to left until
		/// the next ear change or test start.
		/// </summary>
		private void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showLeft = false;
			showRight = false;
			showSelectedEar = true;
			reflexMatrixControl1.ShowSelectedEar = true;
			UpdateContextMenu();
		}

		private void UpdateContextMenu()
		{
			leftToolStripMenuItem.Checked = showLeft;
			rightToolStripMenuItem.Checked = showRight;
			showSelectedToolStripMenuItem.Checked = showSelectedEar;
			UpdateReflexControlTitleFromDisplayWizard();
		}

		/// <summary>
		/// Derives earSide and the headline from the ear flags. In selected-ear mode earSide
		/// becomes left and the headline shows the bilateral icon.
		/// </summary>
		private void UpdateReflexControlTitleFromDisplayWizard()
		{
			earSide = GeneralSuiteAndModuleInterface.EarSide.LeftEar;
			if (showLeft)
			{
				earSide = GeneralSuiteAndModuleInterface.EarSide.LeftEar;
				hlControl.EarSide = earSide;
				hlControl.Heading = Resources.Reflex;
			}
			else if (showRight)
			{
				earSide = GeneralSuiteAndModuleInterface.EarSide.RightEar;
				hlControl.EarSide = earSide;
				hlControl.Heading = Resources.Reflex;
			}
			else
			{
				if (base.Size.Width < 150)
				{
					hlControl.Heading = Resources.Reflex;
				}
				else
				{
					hlControl.Heading = Resources.Reflex;
				}
				hlControl.EarSide = GeneralSuiteAndModuleInterface.EarSide.Bilateral;
			}
		}

		/// <summary>
		/// Gives an empty prefix for any ear value other than left or right, such as Bilateral.
		/// </summary>
		private string GetReflexControlTitle()
		{
			if (earSide == GeneralSuiteAndModuleInterface.EarSide.LeftEar)
			{
				return Resources.Reflex;
			}
			if (earSide == GeneralSuiteAndModuleInterface.EarSide.RightEar)
			{
				return Resources.Reflex;
			}
			return string.Empty;
		}

		private void SpeakersButton_Click(object sender, EventArgs e)
		{
			// Acts only on a left click (or non-mouse click), with a test loaded whose settings
			// report the type name "StandardReflexSettings".
			if ((e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left) || testId < 0 || LogicManager.Instance().GetTestSettings(testId).ToString() != "StandardReflexSettings")
			{
				return;
			}
			SetCursorToSpeakers();
		}

		/// <summary>
		/// The group box fills the client area. The headline is centred when there is room: a width
		/// of 700 gives (700 − 331) / 2 = 184, while an offset of 10 or less pins it to the left
		/// edge.
		/// </summary>
		private void ReflexMatrixControlFinal_Resize(object sender, EventArgs e)
		{
			groupBox1.Size = new Size(base.ClientRectangle.Width, base.ClientRectangle.Height);
			if (350 < base.ClientRectangle.Width)
			{
				int headlineX = (base.ClientRectangle.Width - 331) / 2;
				hlControl.Location = ((headlineX <= 10) ? new Point(0, 0) : new Point(headlineX, 0));
			}
			else
			{
				hlControl.Location = new Point(0, 0);
			}
		}

		private void UpdatePressureLevel(int pressureLevel, int probeToneFreq)
		{
			SetTitle(pressureLevel.ToString(), probeToneFreq.ToString());
		}

		/// <summary>
		/// Handler for the child's title event. It strips a unit suffix so the unit is not shown
		/// twice: "1000 Hz" becomes "1000".
		/// </summary>
		private void UpdateMainGraphTitle(string pressure, string probeToneFreq)
		{
			if (probeToneFreq.Contains("Hz"))
			{
				probeToneFreq = probeToneFreq.Remove(probeToneFreq.IndexOf('H'));
				probeToneFreq = probeToneFreq.Trim();
			}
			SetTitle(pressure, probeToneFreq);
		}

		/// <summary>
		/// Off the UI thread the call is queued with BeginInvoke and repeated on the UI thread.
		/// Before a handle exists the update is dropped.
		/// </summary>
		private void SetTitle(string pressure, string probeToneFreq)
		{
			if (base.InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate
				{
					SetTitle(pressure, probeToneFreq);
				});
			}
			else if (base.IsHandleCreated)
			{
				hlControl.EarSide = earSide;
				hlControl.Heading = GetReflexControlTitle() + "  " + Resources.StringProbeToneFreqSmall + ":" + probeToneFreq + " " + Resources.StringHz + " " + Resources.StringPressureShort + ":" + pressure + " " + Resources.StringDapa;
			}
		}

		/// <summary>
		/// Refreshes the title for the shown test, only for standard reflex settings. Pressure is 0
		/// without compensation; otherwise it is the settings' test pressure, replaced by the last
		/// data line of the selected cell when one exists.
		/// </summary>
		public void UpdatePressureLevel()
		{
			if (0 <= testId && LogicManager.Instance().GetTestSettings(testId) != null && LogicManager.Instance().GetTestSettings(testId).ToString() == "StandardReflexSettings")
			{
				StandardReflexSettings standardReflexSettings = (StandardReflexSettings)LogicManager.Instance().GetTestSettings(testId);
				int pressure;
				if (standardReflexSettings.ReflexAdvancedSettings.NoPressureCompensation)
				{
					pressure = 0;
				}
				else
				{
					pressure = (int)standardReflexSettings.TestPressure;
					ReflexMatrixData reflexMatrixData = ((ReflexTestData)TestDataManager.Instance().GetTestData(testId)).GetReflexMatrixData(earSide);
					int selectedGraphRow = reflexMatrixControl1.GetSelectedGraphRow();
					int selectedGraphColumn = reflexMatrixControl1.GetSelectedGraphColumn();
					TestDataLine lastDataLine = reflexMatrixData?.GetTestData(selectedGraphRow, selectedGraphColumn)?.GetLastDataLine();
					if (lastDataLine != null)
					{
						pressure = (int)((ReflexTestDataLine)lastDataLine).Pressure;
					}
				}
				int probeToneFreq = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(standardReflexSettings.ReflexAdvancedSettings.ProbeToneFrequency);
				UpdatePressureLevel(pressure, probeToneFreq);
			}
		}

		/// <summary>
		/// If the cast fails, nothing changes and the menu is not updated. When both showLeft and
		/// showRight are set, right wins because it is checked second.
		/// </summary>
		public void SetControlSettings(ControlSettings settings)
		{
			try
			{
				ReflexControlSettings reflexControlSettings = (ReflexControlSettings)settings;
				showLeft = reflexControlSettings.showLeft;
				showRight = reflexControlSettings.showRight;
				showSelectedEar = reflexControlSettings.showSelectedEar;
				AssociatedTests = reflexControlSettings.AssociatedTests;
			}
			catch (Exception)
			{
				return;
			}
			if (!showSelectedEar)
			{
				if (showLeft)
				{
					earSide = GeneralSuiteAndModuleInterface.EarSide.LeftEar;
					reflexMatrixControl1.ShowLeft = true;
				}
				if (showRight)
				{
					earSide = GeneralSuiteAndModuleInterface.EarSide.RightEar;
					reflexMatrixControl1.ShowRight = true;
				}
			}
			else
			{
				showSelectedEar = true;
				reflexMatrixControl1.ShowSelectedEar = true;
			}
			// Takes the list from the base settings object, after the cast copy above.
			AssociatedTests = settings.AssociatedTests;
			UpdateContextMenu();
		}

		/// <summary>
		/// The list instance in AssociatedTests is shared with the returned settings, not copied.
		/// </summary>
		public ControlSettings GetControlSettings()
		{
			return new ReflexControlSettings
			{
				showLeft = showLeft,
				showRight = showRight,
				showSelectedEar = showSelectedEar,
				AssociatedTests = AssociatedTests
			};
		}

		public override void InvalidateAll()
		{
			reflexMatrixControl1.InvalidateAll();
		}

		public void OnPressureMeasurementReady(int testIndex, int subIndex)
		{
		}

		/// <summary>
		/// After the base disposal, unhooks the child's events and closes its zoom window before
		/// disposing it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
			if (disposing && reflexMatrixControl1 != null)
			{
				reflexMatrixControl1.StartManualTestEvent -= StartManualTest;
				reflexMatrixControl1.UpdateMainGraphTitleEvent -= UpdateMainGraphTitle;
				reflexMatrixControl1.CloseZoomForm();
				reflexMatrixControl1.Dispose();
			}
		}

		/// <summary>
		/// Creates the child controls and menu, wires the menu, button, Load and Resize handlers,
		/// and applies resource values, including the initial AssociatedTests list.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ReflexMatrixControlFinal));
			contextMenuStrip1 = new ContextMenuStrip(components);
			leftToolStripMenuItem = new ToolStripMenuItem();
			rightToolStripMenuItem = new ToolStripMenuItem();
			showSelectedToolStripMenuItem = new ToolStripMenuItem();
			groupBox1 = new ZALNERO.Common.UI.GroupBox();
			reflexMatrixControl1 = new ReflexMatrixControl();
			minusButton = new ZALNERO.Common.UI.Button();
			plusButton = new ZALNERO.Common.UI.Button();
			SpeakersButton = new ZALNERO.Common.UI.Button();
			toolTip1 = new ToolTip(components);
			contextMenuStrip1.SuspendLayout();
			groupBox1.SuspendLayout();
			SuspendLayout();
			contextMenuStrip1.Items.AddRange(new ToolStripItem[] { leftToolStripMenuItem, rightToolStripMenuItem, showSelectedToolStripMenuItem });
			contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
			leftToolStripMenuItem.Name = "leftToolStripMenuItem";
			resources.ApplyResources(leftToolStripMenuItem, "leftToolStripMenuItem");
			leftToolStripMenuItem.Click += leftToolStripMenuItem_Click;
			rightToolStripMenuItem.Name = "rightToolStripMenuItem";
			resources.ApplyResources(rightToolStripMenuItem, "rightToolStripMenuItem");
			rightToolStripMenuItem.Click += rightToolStripMenuItem_Click;
			showSelectedToolStripMenuItem.Name = "showSelectedToolStripMenuItem";
			resources.ApplyResources(showSelectedToolStripMenuItem, "showSelectedToolStripMenuItem");
			showSelectedToolStripMenuItem.Click += showSelectedToolStripMenuItem_Click;
			groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
			groupBox1.CaptionTextAlign = HorizontalAlignment.Left;
			groupBox1.Controls.Add(reflexMatrixControl1);
			groupBox1.Controls.Add(minusButton);
			groupBox1.Controls.Add(plusButton);
			groupBox1.Controls.Add(SpeakersButton);
			resources.ApplyResources(groupBox1, "groupBox1");
			groupBox1.MakeRoomForImage = false;
			groupBox1.Name = "groupBox1";
			groupBox1.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Header;
			groupBox1.TabStop = false;
			reflexMatrixControl1.AllowDrawning = true;
			resources.ApplyResources(reflexMatrixControl1, "reflexMatrixControl1");
			reflexMatrixControl1.DisplayAs015 = false;
			reflexMatrixControl1.DisplayMode = DisplayMode.DisplayAll;
			reflexMatrixControl1.DisplayPositive = true;
			reflexMatrixControl1.DrawAsGraph = true;
			reflexMatrixControl1.EarSide = GeneralSuiteAndModuleInterface.EarSide.RightEar;
			reflexMatrixControl1.ImpCurrentSelectedEarSide = GeneralSuiteAndModuleInterface.EarSide.LeftEar;
			reflexMatrixControl1.IndividualReflexSelection = false;
			reflexMatrixControl1.IsActivate = false;
			reflexMatrixControl1.IsPulsedReflexes = false;
			reflexMatrixControl1.ManualMode = false;
			reflexMatrixControl1.Name = "reflexMatrixControl1";
			reflexMatrixControl1.ProbeToneFrequency = ProbeToneFrequency.Freq226Hz;
			reflexMatrixControl1.ShowLeft = false;
			reflexMatrixControl1.ShowMeanNumberOnGraph = false;
			reflexMatrixControl1.ShowRight = false;
			reflexMatrixControl1.ShowSelectedEar = false;
			reflexMatrixControl1.Stopcriteria = StopCriteria.ReflexFound;
			reflexMatrixControl1.TestID = 0;
			reflexMatrixControl1.UseIntegrationInReflexDetection = false;
			resources.ApplyResources(minusButton, "minusButton");
			minusButton.ImageTransparentColor = Color.Empty;
			minusButton.Name = "minusButton";
			minusButton.TabStop = false;
			minusButton.Click += button1_Click;
			resources.ApplyResources(plusButton, "plusButton");
			plusButton.ImageTransparentColor = Color.Empty;
			plusButton.Name = "plusButton";
			plusButton.TabStop = false;
			plusButton.Click += plusButton_Click;
			resources.ApplyResources(SpeakersButton, "SpeakersButton");
			SpeakersButton.FlatAppearance.BorderColor = Color.White;
			SpeakersButton.FlatAppearance.BorderSize = 2;
			SpeakersButton.ImageTransparentColor = Color.Empty;
			SpeakersButton.Name = "SpeakersButton";
			SpeakersButton.TabStop = false;
			SpeakersButton.Click += SpeakersButton_Click;
			toolTip1.AutoPopDelay = 2000;
			toolTip1.BackColor = SystemColors.GradientInactiveCaption;
			toolTip1.InitialDelay = 500;
			toolTip1.ReshowDelay = 100;
			AssociatedTests = (List<int>)resources.GetObject("$this.AssociatedTests");
			base.AutoScaleMode = AutoScaleMode.None;
			base.Controls.Add(groupBox1);
			resources.ApplyResources(this, "$this");
			base.Name = "ReflexMatrixControlFinal";
			Load += ReflexMatrixControlFinal_Load;
			Resize += ReflexMatrixControlFinal_Resize;
			contextMenuStrip1.ResumeLayout(false);
			groupBox1.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
