using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.DPOAE.UI.DPTestUI;
using Frequency = ZALNERO.DPOAE.Data.DPSettings.Frequency;
using Level = ZALNERO.DPOAE.Data.DPSettings.Level;
using Properties = ZALNERO.DPOAE.DPCommon.Properties;

namespace ZALNERO.DPOAE.DPMainUI {

	/// <summary>
	///     Graph user control
	/// </summary>
	[DefaultEvent("LayoutChanged")]
	public partial class DPGraphs : UserControl, IGraph {

		/// <summary>
		///     Delegate used for the FrequencyAddedtoTest event
		/// </summary>
		/// <param name="frequency"></param>
		public delegate void FrequencyAddedDelegate(Data.DPSettings.Frequency frequency);

		/// <summary>
		///     Delegate used for the LevelAddedtoTest event
		/// </summary>
		/// <param name="level"></param>
		public delegate void LevelAddedDelegate(Data.DPSettings.Level level);

		/// <summary>
		/// Delegate used for the MeasurePointClicked event
		/// </summary>
		/// <param name="line"></param>
		public delegate void MeasurepointClickDelegate(DPTestLine line);

		/// <summary>
		///     Delegate used for the ReTestMeasurepointEvent
		/// </summary>
		/// <param name="selectionGuid"></param>
		public delegate void ReTestMeasurepointDelegate(string selectionGuid);

		private EarSide earSide;
		private EarSide selectedEarSide;


		private bool showResponse;
		private bool showProbeCheck;
		private bool showDPGram;
		private bool showSummaryView;
		/// <summary>
		/// Chart coordinates of the last context-menu click, used as the zoom centre and for the
		/// add-item values.
		/// </summary>
		private XYPoint mousePosition;
		/// <summary>
		/// Null until the context menu is first opened.
		/// </summary>
		private TestUI selectedGraph;
		private IDpTest test;
		private readonly bool initializing;
		/// <summary>
		/// Fires when the layout changes when showing different graphs
		/// </summary>
		[Category( "ZALNERO" )]
		[Description( "Layout changed event" )]
		[Browsable(true)] 
		public event EventHandler LayoutChanged;

		/// <summary>
		/// Fires when the norm data changes
		/// </summary>
		[Category( "ZALNERO" )]
		[Description( "Normdata changed" )]
		[Browsable(true)] 
		public event NormDataHandler NormDataChanged;

		/// <summary>
		/// Fires when the upper percentile changes
		/// </summary>
		[Category("ZALNERO")]
		[Browsable(true)] 
		public event PercentileHandler UpperPercentileChanged;
		/// <summary>
		/// Fires when the lower percentile changes
		/// </summary>
		[Category("ZALNERO")]
		[Browsable(true)] 
		public event PercentileHandler LowerPercentileChanged;
		/// <summary>
		///     Fires when the user adds a frequency to the test by using the DPGram
		/// </summary>
		[Category( "ZALNERO" )]
		[Browsable(true)] 
		public event FrequencyAddedDelegate  FrequencyAddedToTest;

		/// <summary>
		///     Fires when the user wants to measure only the selected frequency or level
		/// </summary>
		[Category("ZALNERO")]
		[Browsable(true)] 
		public event ReTestMeasurepointDelegate ReTestMeasurepointEvent;

		/// <summary>
		///     Fires when the user adds a level to the test by using the I/0 function
		/// </summary>
		[Category("ZALNERO")]
		[Browsable(true)]
		public event LevelAddedDelegate LevelAddedToTest;

		/// <summary>
		/// Fires when the user clicks a fitted line in the graphs
		/// </summary>
		[Category("ZALNERO")]
		[Browsable(true)]
		public event MeasurepointClickDelegate MeasurePointClicked;

		/// <summary>
		///     The Earsides the graphs are representing
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EarSide EarSide {
			get => earSide;
			set {
				// The early return needs the value to match both the stored side and the logic
				// manager's side. Re-assigning the same value still refreshes the tables and the
				// layout when the two disagree. The summary tables follow the logic manager's
				// side, not the assigned value.
				if (value == earSide && value == DpSessionManager.LogicManager.EarSide)
				 {
					return;
				}

				earSide = value;
				testSummaryTable1.EarSide = DpSessionManager.LogicManager.EarSide;
				pointSummaryTable1.EarSide = DpSessionManager.LogicManager.EarSide;
				UpdateLayout();
			}
		}

		/// <summary>
		///     The selected Earside
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EarSide SelectedEarSide {
			get => selectedEarSide;
			set {
				if (value == selectedEarSide) {
					return;
				}

				selectedEarSide = value;
				UpdateLayout();
			}
		}

		/// <summary>
		///     Show the Dpgram
		/// </summary>
		[DefaultValue(true)]
		public bool ShowDPGram {
			get => showDPGram;
			set {
				if (value == showDPGram) {
					return;
				}

				showDPGram = value;
				UpdateLayout();
			}
		}

		/// <summary>
		///     Show the Respons
		/// </summary>
		[DefaultValue(true)]
		public bool ShowResponse {
			get => showResponse;
			set {
				if (value == showResponse) {
					return;
				}

				showResponse = value;
				UpdateLayout();
			}
		}

		/// <summary>
		///     Show the Probecheck
		/// </summary>
		[DefaultValue(true)]
		public bool ShowProbeCheck {
			get => showProbeCheck;
			set {
				if (value == showProbeCheck) {
					return;
				}

				showProbeCheck = value;
				UpdateLayout();
			}
		}


		/// <summary>
		///     Show the <see cref="PointSummaryTable" />
		/// </summary>
		[DefaultValue(true)]
		public bool ShowSummaryView {
			get => showSummaryView;
			set {
				if (value == showSummaryView) {
					return;
				}

				showSummaryView = value;
				UpdateLayout();
			}
		}

		/// <summary>
		///     Set supported pressure
		/// </summary>
		public bool SupportPressure {
			set => testSummaryTable1.SupportPressure = value;
		}

		/// <summary>
		///     Set pressure
		/// </summary>
		public int TargetPressure {
			set => testSummaryTable1.TargetPressure = value;
		}

		/// <summary>
		/// Write-only, forwarded to the test summary table.
		/// </summary>
		public bool UsePressure {
			set => testSummaryTable1.UsePressure=value;
		}

		/// <summary>
		///     The Norm data
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NormCategory SelectedNormCategory {
			get => chartLowerLeft.SelectedNormCategory;
			set {
				if (value == chartLowerLeft.SelectedNormCategory) {
					return;
				}

				// Both DP-gram charts always share one norm category. The change check looks at
				// the left chart only.
				chartLowerLeft.SelectedNormCategory = chartLowerRight.SelectedNormCategory = value;

				// The is-check skips the separator. A menu item is checked when its Tag number
				// equals the enum value.
				foreach (ToolStripItem item in normDataToolStripMenuItem.DropDownItems) {
					if (item is ToolStripMenuItem) {
						((ToolStripMenuItem)item).Checked = Convert.ToInt32(item.Tag) == (int)value;
					}
				}
				OnNormDataChanged(this, value);
			}
		}

		/// <summary>
		///     The Norm data
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDPNormDataCollection NormData {
			set {
				if (value == chartLowerLeft.NormData) {
					return;
				}

				chartLowerLeft.NormData = chartLowerRight.NormData = value;
			}
		}


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NormDataPercentile UpperNormDataPercentile {
			set {
				if (value == chartLowerLeft.UpperNormDataPercentile) {
					return;
				}

				chartLowerLeft.UpperNormDataPercentile = chartLowerRight.UpperNormDataPercentile = value;

				// The cast assumes the percentile sub-menu contains only menu items. The event
				// fires only when the value really changes.
				foreach (ToolStripMenuItem item in upperPercentileToolStripMenuItem.DropDownItems) {
					item.Checked = Convert.ToInt32(item.Tag) == (int)value;
				}

				OnUpperPercentileChanged(this, value);

			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NormDataPercentile LowerNormDataPercentile {
			set {
				if (chartLowerLeft.LowerNormDataPercentile == value) {
					return;
				}

				chartLowerLeft.LowerNormDataPercentile = chartLowerRight.LowerNormDataPercentile = value;

				foreach (ToolStripMenuItem item in lowerPercentileToolStripMenuItem.DropDownItems) {
					item.Checked = Convert.ToInt32(item.Tag) == (int)value;
				}

				OnLowerPercentileChanged(this, value);

			}
		}

		/// <summary>
		/// The DpSessionManager
		/// </summary>
		public DpSessionManager DpSessionManager { get; set; }

		/// <summary>
		/// Guids of frequencies and levels added through the context menu since the last ClearTest.
		/// </summary>
		readonly List<string> addedPointGuids = new List<string>();
		/// <summary>
		///     Initializes a new instance of the <see cref="DPGraphs" /> class.
		/// </summary>
		public DPGraphs() {
			// The flag is readonly, so it is true only during construction. SelectedLineChanged
			// events raised inside InitializeComponent are ignored.
			initializing = true;
			InitializeComponent();

			// Fields are assigned directly instead of through the properties so UpdateLayout does
			// not run before DpSessionManager is set.
			earSide = EarSide.Undefined;

			showResponse = true;
			showProbeCheck = false;
			showDPGram = true;
			mousePosition = new XYPoint(0, 0);
			selectedGraph = null;

			UpdateResources();
			initializing = false;
		}

		/// <summary>
		/// Updates the resources.
		/// </summary>
		private void UpdateResources() {
			frequencyToolStripMenuItem.Text = Properties.Resources.Frequency;
			levelToolStripMenuItem.Text = Properties.Resources.Level;

			chartUpperLeft.Text = Properties.Resources.Response;
			chartUpperRight.Text = Properties.Resources.Response;

			chartUpperLeftAlternate.Text = Properties.Resources.ProbeCheck;
			chartUpperRightAlternate.Text = Properties.Resources.ProbeCheck;

			addToolStripMenuItem.Text = Properties.Resources.MenuToolStripAdd;
			nExtMeasurementPointToolStripMenuItem.Text= Properties.Resources.MenuItemNextMeasurementPoint;//"Next measurement point"
			continueMeasureFrequencylevelToolStripMenuItem.Text = Properties.Resources.MeasureOnlySelectedFrequency;
			viewToolStripMenuItem.Text = Properties.Resources.MenuToolStripView;
			zoomInToolStripMenuItem.Text = Properties.Resources.MenuToolStripZoomIn;
			zoomOutToolStripMenuItem.Text = Properties.Resources.MenuToolStripZoomOut;
			restoreViewToolStripMenuItem.Text = Properties.Resources.MenuToolStripZoomRestore;

			normDataToolStripMenuItem.Text = Properties.Resources.DpoaeNormData;
			upperPercentileToolStripMenuItem.Text = Properties.Resources.MenuItemUpperPercentile;
			lowerPercentileToolStripMenuItem.Text = Properties.Resources.MenuItemLowerPercentile;
			maleToolStripMenuItem.Text = Properties.Resources.NormCategory_Male;
			femaleToolStripMenuItem.Text = Properties.Resources.NormCategory_Female;
			infantToolStripMenuItem.Text = Properties.Resources.NormCategory_Newborn;
			noneToolStripMenuItem.Text = Properties.Resources.NormCategory_None;
			offToolStripMenuItemLower.Text = Properties.Resources.DPStability_Off;
			offToolStripMenuItemUpper.Text = Properties.Resources.DPStability_Off;

		}

		/// <summary>
		/// Handles the Click event of the nExtMeasurementPointToolStripMenuItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void nExtMeasurementPointToolStripMenuItem_Click(object sender, EventArgs e) {
			DpSessionManager.LogicManager.NextMeasurepoint();
		}

		/// <summary>
		/// Handles the Click event of the zoomInToolStripMenuItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void zoomInToolStripMenuItem_Click(object sender, EventArgs e) {
			selectedGraph.ZoomIn( mousePosition );
		}

		/// <summary>
		/// Handles the Click event of the zoomOutToolStripMenuItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e) {
			selectedGraph.ZoomOut(mousePosition);
		}

		/// <summary>
		/// Handles the Click event of the restoreViewToolStripMenuItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void restoreViewToolStripMenuItem_Click(object sender, EventArgs e) {
			selectedGraph.ZoomRestore();
		}

		/// <summary>
		/// Handles the Click event of the normDataToolStripMenuItem control (DPOAE Norm data).
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void normDataToolStripMenuItem_Click(object sender, EventArgs e) {
			try {
				// Only CheckOnClick items, the four norm categories, are unchecked. The separator
				// and the percentile sub-menus are left alone. This makes the categories behave
				// like radio buttons.
				foreach (ToolStripItem item in normDataToolStripMenuItem.DropDownItems) {
					if (item is ToolStripMenuItem && ((ToolStripMenuItem)item).CheckOnClick) {
						((ToolStripMenuItem)item).Checked = false;
					}
				}
				ToolStripMenuItem normItem = (ToolStripMenuItem)sender;
				normItem.Checked = true;

				// Tags "0", "1", "2" and "4" from the designer are converted to NormCategory. The
				// setter syncs the checks again and raises NormDataChanged only on a real change.
				SelectedNormCategory = (NormCategory)Convert.ToInt32(normItem.Tag);

			}
			catch (InvalidCastException) { }
		}

		/// <summary>
		/// Percentils the checked.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void PercentilChecked(object sender, EventArgs e) {
			ToolStripMenuItem @checked = (ToolStripMenuItem)sender;

			// Unchecking every sibling makes each percentile sub-menu act as a radio group. The
			// cast assumes the sub-menus hold only menu items.
			foreach (var item in ((ToolStripMenuItem)@checked.OwnerItem).DropDownItems) {
				((ToolStripMenuItem)item).Checked = false;
			}
			@checked.Checked = true;

			// The parent item's Name decides which bound is set, so renaming the designer items
			// silently disables this handler. Tags are 99/95/90/0 for the upper bound and 10/5/1/0
			// for the lower.
			switch (@checked.OwnerItem.Name) {
				case "upperPercentileToolStripMenuItem":
					UpperNormDataPercentile = (NormDataPercentile)Convert.ToInt32(@checked.Tag);
					break;
				case "lowerPercentileToolStripMenuItem":
					LowerNormDataPercentile = (NormDataPercentile)Convert.ToInt32(@checked.Tag);
					break;
			}
		}

		/// <summary>
		/// Test line is clicked in the selectedLineChanged event of the graph
		/// </summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="data">The actual DPTestdata of the selected line</param>
		private void chartLowerLeft_SelectedLineChanged(object sender, DPTestData data) {
			if (initializing)
				return;

			// The sending chart's side decides which upper response chart gets the selected line's
			// data.
			if (((TestUI)sender).EarSide == EarSide.Left) {
				chartUpperLeft.Data = data;
			} else {
				chartUpperRight.Data = data;
			}

			// FirstOrDefault gives null on an empty data set, and as gives null for a
			// non-DPTestLine, so subscribers can receive null.
			MeasurePointClicked?.Invoke(data.DataSet.FirstOrDefault() as DPTestLine);
		}

		/// <summary>
		/// Handles the Click event of the continueMeasureFrequencylevelToolStripMenuItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		/// <exception cref="System.Exception">No selection</exception>
		private void continueMeasureFrequencylevelToolStripMenuItem_Click( object sender, EventArgs e ) {
			string guid;
			// A DP-gram line is remeasured by its frequency guid and an I/O line by its level
			// guid. With nothing selected the user is told and no event fires.
			if ( selectedGraph is TestUIGram ) {
				if (((TestUIGram)selectedGraph).SelectedLine == null ) {
					MessageBox.Show(this, Properties.Resources.NoMeasurePointSelected, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					return;
			}

				guid = ((TestUIGram)selectedGraph).SelectedLine.FrequencyGuid;

			} else if ( selectedGraph is TestUIIO ) {
				if ( ((TestUIIO)selectedGraph).SelectedLine == null ) {
					MessageBox.Show(this, Properties.Resources.NoMeasurePointSelected, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					return;
				}
				
				guid = ((TestUIIO)selectedGraph).SelectedLine.LevelGuid;
			
			} else
				throw new Exception( "No selection");

			if ( ReTestMeasurepointEvent != null )
				ReTestMeasurepointEvent( guid );
		}

		/// <summary>
		/// Handles the Opening event of the contextMenuStripGraph control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		private void contextMenuStripGraph_Opening( object sender, System.ComponentModel.CancelEventArgs e ) {
			// Only the four lower charts carry this context menu, so SourceControl is always a
			// TestUI here. selectedGraph and mousePosition are assigned only in this handler, and
			// the zoom, add and retest handlers rely on those values.
			selectedGraph = (TestUI)contextMenuStripGraph.SourceControl;

			Point point = selectedGraph.Chart.PointToClient( MousePosition );
			TestManager manager = TestManager.Instance();

			// The click is converted to chart coordinates. X is the frequency on the DP-gram and
			// the level on the I/O graph, and it feeds the item tags and the zoom centre.
			mousePosition = selectedGraph.CoordinateSystem.FromScreen( point );

			// Context menu items default state.
			frequencyToolStripMenuItem.Text = Properties.Resources.Frequency;
			levelToolStripMenuItem.Text = Properties.Resources.Level;

			// "Next measurement point" is offered only while a test is running and not in loop
			// mode.
			nExtMeasurementPointToolStripMenuItem.Enabled = !selectedGraph.Test.GetTestSettings().CommonSettings.RunInLoops && manager.IsRunning;

			// The current test's position in TestManager is used to index the selected session's
			// tests. HasData checks the earSide field, not the side of the clicked graph.
			int index = TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest);

			// Adding points and remeasuring are allowed only under all of these conditions: the
			// test is not running, the licence allows it, pass/refer is off, the clicked graph
			// belongs to the ear under test, the session is not historic, and the current test
			// already has data.
			addToolStripMenuItem.Enabled =
				continueMeasureFrequencylevelToolStripMenuItem.Enabled =
					!manager.IsRunning &&
					DpSessionManager.LogicManager.GetLicense.HasLicenseToAddTestPoint &&
					!selectedGraph.Test.GetTestSettings().CommonSettings.EnablePassRefer &&
					selectedGraph.EarSide == manager.EarSide
					&& !manager.IsHistoric &&
					DpSessionManager.SelectedSession.Test[index].HasData(earSide);

			// Disable functions if we are dealing with extra measurepoints
			if (ExtraNoneTestedPointPresent) {
				continueMeasureFrequencylevelToolStripMenuItem.Enabled = false;
			}


			viewToolStripMenuItem.Visible = selectedGraph.CanZoom;
			restoreViewToolStripMenuItem.Enabled = selectedGraph.IsZoomed;
			zoomOutToolStripMenuItem.Enabled = selectedGraph.IsZoomed;

			// Without a test the frequency and level items keep their default text and Tags from
			// the previous opening.
			if (test == null)
				return;

			if (selectedGraph is TestUIGram) {
				normDataToolStripMenuItem.Visible = DpSessionManager.LogicManager.GetLicense.HasLicenseToViewTemplateData;
				normDataToolStripMenuItem.Enabled = chartLowerLeft.NormData != null;

				// && binds tighter than ||. Without the test-point licence at most 6 frequencies
				// are offered, and with it up to MaximumMeasurementPoints.
				if (!DpSessionManager.LogicManager.GetLicense.HasLicenseToMaxNumberOfTestPoints && selectedGraph.Test.GetTestSettings().CommonSettings.Frequencies.Count < 6 ||
				    DpSessionManager.LogicManager.GetLicense.HasLicenseToMaxNumberOfTestPoints && selectedGraph.Test.GetTestSettings().CommonSettings.Frequencies.Count < DpSettingsDefaultValues.MaximumMeasurementPoints)
					showFrequencies(addToolStripMenuItem.Enabled);

				else
					showFrequencies(false);

				frequencyToolStripMenuItem.Tag = (int)mousePosition.X;
				// Frequency candidates are snapped to the 10 Hz and 100 Hz grid around the clicked
				// X. For X = 1234 the tags are +100 → 1300, +10 → 1240, −10 → 1230 and −100 →
				// 1200. The Text shows the raw X, while each item's Tag holds the value that is
				// actually added.
				frequencyPlus100ToolStripMenuItem.Tag = (int)mousePosition.X + 100 - (int)mousePosition.X % 100;
				frequencyPlus10ToolStripMenuItem.Tag = (int)mousePosition.X + 10 - (int)mousePosition.X % 10;
				// When X already sits just below a hundred, both upward candidates round to the
				// same value. For X = 1290, +10 and +100 both give 1300, so +100 is pushed on to
				// 1400 to keep the two items distinct.
				if ((int)frequencyPlus10ToolStripMenuItem.Tag == (int)frequencyPlus100ToolStripMenuItem.Tag)
					frequencyPlus100ToolStripMenuItem.Tag = (int)frequencyPlus100ToolStripMenuItem.Tag + 100;

				frequencyMinus10ToolStripMenuItem.Tag = (int)mousePosition.X - (int)mousePosition.X % 10;
				frequencyMinus100ToolStripMenuItem.Tag = (int)mousePosition.X - (int)mousePosition.X % 100;
				// The downward pair collides when X is a multiple of 100. For X = 1200, −10 and
				// −100 both give 1200, so −100 becomes 1100.
				if ((int)frequencyMinus10ToolStripMenuItem.Tag == (int)frequencyMinus100ToolStripMenuItem.Tag)
					frequencyMinus100ToolStripMenuItem.Tag = (int)frequencyMinus100ToolStripMenuItem.Tag - 100;

				frequencyToolStripMenuItem.Text = string.Format(Properties.Resources.FrequencyXHertz, (int)mousePosition.X);
				frequencyPlus100ToolStripMenuItem.Text = string.Format(Properties.Resources.FrequencyXHertz, frequencyPlus100ToolStripMenuItem.Tag);
				frequencyPlus10ToolStripMenuItem.Text = string.Format(Properties.Resources.FrequencyXHertz, frequencyPlus10ToolStripMenuItem.Tag);
				frequencyMinus10ToolStripMenuItem.Text = string.Format(Properties.Resources.FrequencyXHertz, frequencyMinus10ToolStripMenuItem.Tag);
				frequencyMinus100ToolStripMenuItem.Text = string.Format(Properties.Resources.FrequencyXHertz, frequencyMinus100ToolStripMenuItem.Tag);

				foreach (ToolStripDropDownItem addToolStripItem in addToolStripMenuItem.DropDownItems) {
					// Every add item is re-enabled first and then disabled again if its Tag
					// already matches a test frequency. It is also disabled when the test level
					// exceeds the maximum allowed for that frequency. Tags are compared as strings
					// against Frequency.Value.
					addToolStripItem.Enabled = true;

					foreach (Frequency frequency in selectedGraph.Test.GetTestSettings().CommonSettings.Frequencies)
						if (addToolStripItem.Tag != null && addToolStripItem.Tag.ToString() == frequency.Value.ToString())
							addToolStripItem.Enabled = false;

					if (addToolStripItem.Tag != null && addToolStripItem.Tag is int && selectedGraph.Test.TestSettings.CommonSettings.Level.Value > DpSettingsDefaultValues.GetMaximal((int)addToolStripItem.Tag))
						addToolStripItem.Enabled = false;
				}
			} else if (selectedGraph is TestUIIO) {
				normDataToolStripMenuItem.Visible = false;

				showLevel(addToolStripMenuItem.Enabled);

				levelToolStripMenuItem.Tag = (int)mousePosition.X;
				levelToolStripMenuItem.Text = string.Format(Properties.Resources.LevelXDbSPL, (int)mousePosition.X);
				levelToolStripMenuItem.Enabled = true;

				foreach (ToolStripDropDownItem addToolStripItem in addToolStripMenuItem.DropDownItems) {
					// Level items are disabled when they match an existing level, or when they
					// exceed the maximum for the test's single frequency.
					foreach (Level level in selectedGraph.Test.GetTestSettings().CommonSettings.Levels)
						if (addToolStripItem.Tag != null && addToolStripItem.Tag.ToString() == level.Value.ToString())
							addToolStripItem.Enabled = false;

					if (addToolStripItem.Tag != null && addToolStripItem.Tag is int 
							&& (int)addToolStripItem.Tag > DpSettingsDefaultValues.GetMaximal(selectedGraph.Test.TestSettings.CommonSettings.Frequency.Value ))
						addToolStripItem.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Shows the freqyencies.
		/// </summary>
		/// <param name="enabled">if set to <c>true</c> [enabled].</param>
		private void showFrequencies(bool enabled) {
			levelToolStripMenuItem.Visible = false;
			frequencyToolStripMenuItem.Visible = true;
			frequencyPlus100ToolStripMenuItem.Visible = true;
			frequencyPlus10ToolStripMenuItem.Visible = true;
			frequencyMinus10ToolStripMenuItem.Visible = true;
			frequencyMinus100ToolStripMenuItem.Visible = true;

			frequencyToolStripMenuItem.Enabled = enabled;
			frequencyPlus100ToolStripMenuItem.Enabled = enabled;
			frequencyPlus10ToolStripMenuItem.Enabled = enabled;
			frequencyMinus10ToolStripMenuItem.Enabled = enabled;
			frequencyMinus100ToolStripMenuItem.Enabled = enabled;
		}

		/// <summary>
		/// Shows the level.
		/// </summary>
		/// <param name="enabled">if set to <c>true</c> [enabled].</param>
		private void showLevel(bool enabled) {
			levelToolStripMenuItem.Visible = true;

			frequencyToolStripMenuItem.Visible = false;
			frequencyPlus100ToolStripMenuItem.Visible = false;
			frequencyPlus10ToolStripMenuItem.Visible = false;
			frequencyMinus10ToolStripMenuItem.Visible = false;
			frequencyMinus100ToolStripMenuItem.Visible = false;

			// This overrides the Visible = true above. When adding is not allowed the level item
			// is hidden rather than disabled.
			levelToolStripMenuItem.Visible = enabled;

		}


		/// <summary>
		/// Handles the Click event of the frequencyToolStripMenuItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void frequencyToolStripMenuItem_Click(object sender, EventArgs e) {
			// With no existing frequencies nothing is added and no message is shown. The limit
			// check below is applied when the item is clicked, in addition to when the menu opens.
			if (selectedGraph.Test.GetTestSettings().CommonSettings.Frequencies.Count <= 0)
				return;

			if (!DpSessionManager.IsSelectedCurrent()) {
				MessageBox.Show(this, Properties.Resources.OnlyAvailableForCurrentSession, DPStatic.MessageCaption,MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			if (selectedGraph.Test.GetTestSettings().CommonSettings.Frequencies.Count >= DpSettingsDefaultValues.MaximumMeasurementPoints) {
				MessageBox.Show(this, Properties.Resources.UnableToAddFrequency, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			// All five frequency items share this handler. The value comes from the Tag set when
			// the menu opened.
			Frequency freq = new Frequency {
				Value = (int)((ToolStripItem)sender).Tag
			};
			// The order here matters. Subscribers add the frequency to the test first, then the
			// graph draws it, and then the point table is rebuilt from the current test. The guid
			// is recorded last, so ExtraNoneTestedPointPresent treats the point as untested until
			// the session reports data for it.
			FrequencyAddedToTest?.Invoke(freq);

			((TestUIGram)selectedGraph).AddFrequency(freq);

			// Update test point table.
			int index = TestManager.Instance().IndexOf( TestManager.Instance().CurrentTest );
			pointSummaryTable1.SetTest(TestManager.Instance().CurrentTest);
			pointSummaryTable1.SetData(DpSessionManager.SelectedSession.Test[index]);
			addedPointGuids.Add(freq.Guid);
		}

		/// <summary>
		/// Handles the Click event of the levelToolStripMenuItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void levelToolStripMenuItem_Click(object sender, EventArgs e) {
			if (selectedGraph.Test.GetTestSettings().CommonSettings.Levels.Count <= 0)
				return;

			if (!DpSessionManager.IsSelectedCurrent()) {
				MessageBox.Show(this, Properties.Resources.OnlyAvailableForCurrentSession, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			if (selectedGraph.Test.GetTestSettings().CommonSettings.Levels.Count >= DpSettingsDefaultValues.MaximumMeasurementPoints) {
				MessageBox.Show(this, Properties.Resources.UnableToAddLevel, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// The level comes from the clicked X, the same value shown on the level item.
			Level lev = new Level {
				Value = (int)mousePosition.X
			};

			// TestId is saved before LevelAddedToTest and restored after it, so the graph's test
			// keeps its id whatever the subscribers do during the event.
			int id = selectedGraph.Test.TestId;
			LevelAddedToTest?.Invoke(lev);
			selectedGraph.Test.TestId = id;
			((TestUIIO)selectedGraph).AddLevel(lev);
			addedPointGuids.Add(lev.Guid);
		}

		/// <summary>
		///     Show the item from the device probecheck
		/// </summary>
		/// <param name="side">The earside its for</param>
		/// <param name="probecorrelation">The fit</param>
		/// <param name="data">The data to draw</param>
		public void SetProbeResult(EarSide side, int probecorrelation = 0, List<XYPoint> data = null) {
			// Sides other than Left and Right leave both probe charts untouched.
			if (side == EarSide.Left) {
				chartUpperLeftAlternate.SetProbeFitResult(probecorrelation);
				chartUpperLeftAlternate.SetHistoricProbeData(data);
			}

			if (side == EarSide.Right) {
				chartUpperRightAlternate.SetProbeFitResult(probecorrelation);
				chartUpperRightAlternate.SetHistoricProbeData(data);
			}
		}

		/// <summary>
		///     Tells the graphs that response should be shown on the graphs
		/// </summary>
		public void TurnResponseGraphOn() {
			chartUpperRightAlternate.ShowProbeCheck = true;
			chartUpperLeftAlternate.ShowProbeCheck = true;
		}

		/// <summary>
		///     Tells the graphs that response is not shown anymore
		/// </summary>
		public void TurnResponseGraphOff() {

			// The probe fit is reset to 0 and the historic data to null before the charts are
			// hidden and cleared.
			SetProbeResult(EarSide.Right, 0);
			SetProbeResult(EarSide.Left, 0);
			chartUpperRightAlternate.ShowProbeCheck = false;
			chartUpperLeftAlternate.ShowProbeCheck = false;
			chartUpperRightAlternate.Clear();
			chartUpperLeftAlternate.Clear();
		}

		/// <summary>
		/// Gets the test.
		/// </summary>
		/// <returns></returns>
		public IDpTest GetTest() {
			return test;
		}

		/// <summary>
		/// Forwards the mouse wheel event to the graphs
		/// </summary>
		/// <param name="e"></param>
		public void ChartMouseWheel(MouseEventArgs e) {
			foreach (Control ctrl in GetControls(this)) {
				((TestUI)ctrl).OnChartMouseWheel(e);
			}
		}

		/// <summary>
		/// Walks the whole control tree recursively and yields every TestUI, so the upper charts
		/// also receive the wheel event.
		/// </summary>
		private static IEnumerable<Control> GetControls(Control control) {
			if (control is TestUI) {
				yield return control;
			}

			if (control.HasChildren)
				foreach (Control child in control.Controls)
					foreach (Control subchild in GetControls(child))
						yield return subchild;
		}

		/// <summary>
		/// Clears the markers that indicate speciad measurepoint
		/// </summary>
		public void ClearMarkers() {
			if (selectedGraph is TestUIGram) {
				((TestUIGram)selectedGraph).ClearMarkers();
			}

			if (selectedGraph is TestUIIO) {
				((TestUIIO)selectedGraph).ClearMarkers();
			}
		}

		/// <summary>
		/// Focuses the next point
		/// </summary>
		public void SelectNextPoint() {
			// The chart is chosen from the logic manager's ear and the test type. SetTest must
			// have been called first, because test is dereferenced.
			if (DpSessionManager.LogicManager.EarSide == EarSide.Left) {
				if (test.TestType == TestType.DpGram) {
					chartLowerLeft.SelectNextPoint();
				}
				if (test.TestType == TestType.DpIo)
				{
					chartLowerLeftAlternate.SelectNextPoint();
				}
			} else {
				if (test.TestType == TestType.DpGram) {
					chartLowerRight.SelectNextPoint();
				}
				if (test.TestType == TestType.DpIo) {
					chartLowerRightAlternate.SelectNextPoint();
				}
			}
		}

		/// <summary>
		/// Focuses the previous point
		/// </summary>
		public void SelectPreviousPoint() {
			if (DpSessionManager.LogicManager.EarSide == EarSide.Left) {
				if (test.TestType == TestType.DpGram) {
					chartLowerLeft.SelectPreviousPoint();
				}
				if (test.TestType == TestType.DpIo)
				{
					chartLowerLeftAlternate.SelectPreviousPoint();
				}
			} else {
				if (test.TestType == TestType.DpGram) {
					chartLowerRight.SelectPreviousPoint();
				}
				if (test.TestType == TestType.DpIo)
				{
					chartLowerRightAlternate.SelectPreviousPoint();
				}
			}
		}

		protected virtual void OnNormDataChanged(object sender, NormCategory category) {
			NormDataChanged?.Invoke(sender,category);
		}

		protected virtual void OnUpperPercentileChanged(object sender, NormDataPercentile percentile) {
			UpperPercentileChanged?.Invoke(this, percentile);
		}

		protected virtual void OnLowerPercentileChanged(object sender, NormDataPercentile percentile) {
			LowerPercentileChanged?.Invoke(this, percentile);
		}

		/// <summary>
		///     Updates the layout by updating all sizes of UI-components
		/// </summary>
		public void UpdateLayout() {
			int summaryViewWidth = 380;
			// Layout is suspended while the column and row sizes change, and resumed before
			// LayoutChanged is raised.
			tableLayoutPanel1.SuspendLayout();

			int summaryViewPercent = 0;

			// Column 0 holds the left ear, column 1 the right ear and column 2 the summary tables
			// at a fixed 380 pixels. The default branch also covers Undefined, the constructor's
			// value, so an unset side shows the right-ear layout. Both hides the summary column.
			switch (earSide) {
				case EarSide.Left:
					panelUpper.Visible = true;
					panelLower.Visible = true;
					panelUpperRight.Visible = false;
					panelLowerRight.Visible = false;
					if (showSummaryView) {
						tableLayoutPanel1.ColumnStyles[2].Width = summaryViewWidth;
						summaryViewPercent = 50; 
					} else {
						tableLayoutPanel1.ColumnStyles[2].Width = 0;
					}
					tableLayoutPanel1.ColumnStyles[0].Width = 100 - summaryViewPercent;
					tableLayoutPanel1.ColumnStyles[1].Width = 0;
					break;
				default:
					panelUpper.Visible = false;
					panelLower.Visible = false;
					panelUpperRight.Visible = true;
					panelLowerRight.Visible = true;
					if (showSummaryView) {
						tableLayoutPanel1.ColumnStyles[2].Width = summaryViewWidth;
						summaryViewPercent = 50;
					} else {
						tableLayoutPanel1.ColumnStyles[2].Width = 0;
					}
					tableLayoutPanel1.ColumnStyles[0].Width = 0;
					tableLayoutPanel1.ColumnStyles[1].Width = 100 - summaryViewPercent;
					break;
				case EarSide.Both:
					panelUpper.Visible = true;
					panelLower.Visible = true;
					panelUpperRight.Visible = true;
					panelLowerRight.Visible = true;
					tableLayoutPanel1.ColumnStyles[0].Width = 50;
					tableLayoutPanel1.ColumnStyles[1].Width = 50;
					tableLayoutPanel1.ColumnStyles[2].Width = 0;
					break;
			}


			// In the upper tables column 0 is the probe check and column 1 is the response. Hiding
			// both collapses the columns to zero width.
			if (showProbeCheck && showResponse) {
				tableLayoutPanelUpper.ColumnStyles[0].Width = 50;
				tableLayoutPanelUpper.ColumnStyles[1].Width = 50;
				tableLayoutPanelUpperRight.ColumnStyles[0].Width = 50;
				tableLayoutPanelUpperRight.ColumnStyles[1].Width = 50;
			} else if (showResponse) {
				tableLayoutPanelUpper.ColumnStyles[0].Width = 0;
				tableLayoutPanelUpper.ColumnStyles[1].Width = 100;
				tableLayoutPanelUpperRight.ColumnStyles[0].Width = 0;
				tableLayoutPanelUpperRight.ColumnStyles[1].Width = 100;
			} else if (showProbeCheck) {
				tableLayoutPanelUpper.ColumnStyles[0].Width = 100;
				tableLayoutPanelUpper.ColumnStyles[1].Width = 0;
				tableLayoutPanelUpperRight.ColumnStyles[0].Width = 100;
				tableLayoutPanelUpperRight.ColumnStyles[1].Width = 0;
			} else {
				tableLayoutPanelUpper.ColumnStyles[0].Width = 0;
				tableLayoutPanelUpper.ColumnStyles[1].Width = 0;
				tableLayoutPanelUpperRight.ColumnStyles[0].Width = 0;
				tableLayoutPanelUpperRight.ColumnStyles[1].Width = 0;
			}

			chartUpperLeft.Visible = showResponse;
			chartUpperRight.Visible = showResponse;
			chartUpperLeftAlternate.Visible = showProbeCheck;
			chartUpperRightAlternate.Visible = showProbeCheck;

			// Show DPGram or I/O graph, depending on the value of ShowDpGram. 
			tableLayoutPanelLower.ColumnStyles[0].Width = showDPGram ? 0 : 100;
			tableLayoutPanelLower.ColumnStyles[1].Width = showDPGram ? 100 : 0;
			tableLayoutPanelLowerRight.ColumnStyles[0].Width = showDPGram ? 0 : 100;
			tableLayoutPanelLowerRight.ColumnStyles[1].Width = showDPGram ? 100 : 0;
			chartLowerLeft.Visible = showDPGram;
			chartLowerRight.Visible = showDPGram;
			chartLowerLeftAlternate.Visible = !showDPGram;
			chartLowerRightAlternate.Visible = !showDPGram;

			// Update selected ear side.
			chartUpperRightAlternate.SelectedEarSide = chartUpperRight.SelectedEarSide = chartUpperLeft.SelectedEarSide = chartUpperLeftAlternate.SelectedEarSide = chartLowerRight.SelectedEarSide = chartLowerRightAlternate.SelectedEarSide = chartLowerLeftAlternate.SelectedEarSide= chartLowerLeft.SelectedEarSide =selectedEarSide;

			// Row 0, which holds the upper graphs, is a percent row. It collapses to 0 unless a
			// visible upper graph is also licensed, leaving the lower graphs the full height.
			bool logobarvisible = showResponse && DpSessionManager.LogicManager.GetLicense.HasLicenseToViewResponse ||
				showProbeCheck && DpSessionManager.LogicManager.GetLicense.HasLicenseToViewProbeCheckData;

			tableLayoutPanel1.RowStyles[0].Height = logobarvisible ? 40:0;

			tableLayoutPanel1.ResumeLayout(true);

			LayoutChanged?.Invoke(this, new EventArgs());
		}

		public void UpdateCurve() {
			// Curves are refreshed on all four lower charts before the parses are updated.
			chartLowerLeft.UpdateCurrentCurve();
			chartLowerRight.UpdateCurrentCurve();
			chartLowerLeftAlternate.UpdateCurrentCurve();
			chartLowerRightAlternate.UpdateCurrentCurve();

			chartLowerLeft.UpdateParses();
			chartLowerRight.UpdateParses();
			chartLowerLeftAlternate.UpdateParses();
			chartLowerRightAlternate.UpdateParses();
		}

		/// <summary>
		///     Set the data to this item
		/// </summary>
		/// <param name="testRecord">The data to show</param>
		public void SetData(TestRecord testRecord) {
			chartUpperLeft.SetData(testRecord);
			chartUpperRight.SetData(testRecord);
			chartUpperLeftAlternate.SetData(testRecord);
			chartUpperRightAlternate.SetData(testRecord);
			chartLowerLeft.SetData(testRecord);
			chartLowerLeftAlternate.SetData(testRecord);
			chartLowerRight.SetData(testRecord);
			chartLowerRightAlternate.SetData(testRecord);

			testSummaryTable1.SetData(testRecord);
			pointSummaryTable1.SetData(testRecord);
		}

		/// <summary>
		/// Adds the overlay.
		/// </summary>
		/// <param name="overlaysession">The session holding the overlay data.</param>
		/// <param name="index">The index position of the overlay.</param>
		/// <param name="col">The color of the overlay.</param>
		/// <param name="cts">The settings the overlay must be comparable to.</param>
		public void AddOverlay(Session overlaysession, int index, Color col, CommonSettings cts) {
			bool added = false;
			foreach (TestRecord testRecord in overlaysession.Test) {
				// Only the first record that produced an overlay is used. The loop exits at the
				// start of the next record.
				if (added)
					return;

				CommonSettings left, right;

				// A record with a single data entry uses the same settings for both sides. At
				// least one entry is expected.
				if (testRecord.Data.Count == 1) {
					left = right = testRecord.Data[0].Settings;
				} else {
					left = testRecord.Data[0].Settings;
					right = testRecord.Data[1].Settings;
				}

				foreach (RecordedData data in testRecord.Data) {
					if (cts.TestType == TestType.DpGram && cts.IsComparable(left)) {
						chartLowerRight.AddOverlay(data, col, index);
						added = true;
					}

					if (cts.TestType == TestType.DpGram && cts.IsComparable(right))
					{
						chartLowerLeft.AddOverlay(data, col, index);
						added = true;
					}

					if (cts.TestType == TestType.DpIo && cts.IsComparable(left)) {
						chartLowerRightAlternate.AddOverlay(data, col, index);
						added = true;
					}

					if (cts.TestType == TestType.DpIo && cts.IsComparable(right)) {
						chartLowerLeftAlternate.AddOverlay(data, col, index);
						added = true;
					}
				}
			}
		}


		/// <summary>
		/// Removes an overlay from all chart 
		/// </summary>
		/// <param name="index">The index position of the overlay</param>
		/// <returns>The color of the removed overlay, black on failure</returns>
		public Color RemoveOverlay(int index) {

			// Black doubles as the "not found" result. If several charts return a colour, the last
			// one checked wins, and an overlay drawn in black reads as a failure.
			Color color = Color.Black;

			Color chartColor;
			chartColor = chartLowerLeft.RemoveOverlay(index);
			if (chartColor != Color.Black) {
				color = chartColor;
			}
			chartColor = chartLowerRight.RemoveOverlay(index);
			if (chartColor != Color.Black) {
				color = chartColor;
			}
			chartColor = chartLowerRightAlternate.RemoveOverlay(index);
			if (chartColor != Color.Black) {
				color = chartColor;
			}
			chartColor = chartLowerLeftAlternate.RemoveOverlay(index);
			if (chartColor != Color.Black) {
				color = chartColor;
			}

			return color;
		}

		/// <summary>
		/// Clears all overlays on the graphs.
		/// </summary>
		public void ClearOverlay() {
			chartLowerLeft.ClearOverlay();
			chartLowerRight.ClearOverlay();
			chartLowerRightAlternate.ClearOverlay();
			chartLowerLeftAlternate.ClearOverlay();
		}

		/// <summary>
		///     Set the data for a given earside
		/// </summary>
		/// <param name="testRecord">The results</param>
		/// <param name="side">The earside</param>
		public void SetData(TestRecord testRecord, EarSide side) {
			if (side == EarSide.Left) {
				chartUpperLeft.SetData(testRecord);
				chartUpperLeftAlternate.SetData(testRecord);
				chartLowerLeft.SetData(testRecord);
				chartLowerLeftAlternate.SetData(testRecord);
			} else if (side == EarSide.Right) {
				chartUpperRight.SetData(testRecord);
				chartUpperRightAlternate.SetData(testRecord);
				chartLowerRight.SetData(testRecord);
				chartLowerRightAlternate.SetData(testRecord);
			}

			// The summary tables follow only the ear shown by EarSide. Passing Both or Undefined
			// updates no chart.
			if (side == EarSide) {
				testSummaryTable1.SetData(testRecord);
				pointSummaryTable1.SetData(testRecord);
			}
		}

		/// <summary>
		///     Associate the test item to this control
		/// </summary>
		/// <param name="testLogic">The item to associate</param>
		public void SetTest(IDpTest testLogic) {
			test = testLogic;

			// Each chart is cleared before it is bound, so nothing from the previous test remains.
			chartUpperLeft.ClearTest();
			chartUpperLeft.SetTest(testLogic);
			chartUpperRight.ClearTest();
			chartUpperRight.SetTest(testLogic);

			chartUpperLeftAlternate.ClearTest();
			chartUpperLeftAlternate.SetTest(testLogic);
			chartUpperRightAlternate.ClearTest();
			chartUpperRightAlternate.SetTest(testLogic);

			chartLowerLeft.ClearTest();
			chartLowerLeft.SetTest(testLogic);
			chartLowerLeftAlternate.ClearTest();
			chartLowerLeftAlternate.SetTest(testLogic);
			chartLowerRight.ClearTest();
			chartLowerRight.SetTest(testLogic);
			chartLowerRightAlternate.ClearTest();
			chartLowerRightAlternate.SetTest(testLogic);

			// Switching between a DP-gram test and an I/O test flips the lower charts through the
			// ShowDPGram setter.
			ShowDPGram = testLogic is DpGramTest;

		testSummaryTable1.SetTest(testLogic);
			pointSummaryTable1.SetTest(testLogic);
		}

		/// <summary>
		///     Associate the test item to this control for a specific earside
		/// </summary>
		/// <param name="testLogic">The item to associate</param>
		/// <param name="side">The earside to associate to</param>
		/// <param name="clear">Clear the graphs of that earside first</param>
		public void SetTest(IDpTest testLogic, EarSide side, bool clear) {
			test = testLogic;

			if (side == EarSide.Left) {
				if(clear) {
					chartUpperLeft.ClearTest();
					chartUpperLeftAlternate.ClearTest();
					chartLowerLeft.ClearTest();
					chartLowerLeftAlternate.ClearTest();
				}
				chartUpperLeft.SetTest(testLogic);
				chartUpperLeftAlternate.SetTest(testLogic);
				chartLowerLeft.SetTest(testLogic);
				chartLowerLeftAlternate.SetTest(testLogic);
			} else if (side == EarSide.Right) {
				if (clear) {
					chartUpperRight.ClearTest();
					chartUpperRightAlternate.ClearTest();
					chartLowerRight.ClearTest();
					chartLowerRightAlternate.ClearTest();
				}
				chartUpperRight.SetTest(testLogic);
				chartUpperRightAlternate.SetTest(testLogic);
				chartLowerRight.SetTest(testLogic);
				chartLowerRightAlternate.SetTest(testLogic);
			}

			ShowDPGram = testLogic is DpGramTest;

			// The summary tables are rebound only when side matches EarSide. ShowDPGram follows
			// the test type and relayouts when it changes.
			if (side == EarSide) {
				testSummaryTable1.SetTest(testLogic);
				pointSummaryTable1.SetTest(testLogic);
			}
		}

		/// <summary>
		/// Forcedstarts the specified earside.
		/// </summary>
		/// <param name="earsides">The earside.</param>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public void ForcedStart(bool value,EarSide earsides) {
			if (earsides == chartLowerLeft.EarSide) {
				chartLowerLeftAlternate.ForcedStart = value;
				chartLowerLeft.ForcedStart = value;
			}

			if (earsides == chartLowerRight.EarSide) {
				chartLowerRightAlternate.ForcedStart = value;
				chartLowerRight.ForcedStart = value;
			}

			// Both sets all four lower charts. All four are redrawn whatever side is passed.
			if (earsides == EarSide.Both) {
				chartLowerLeftAlternate.ForcedStart = value;
				chartLowerLeft.ForcedStart = value;
				chartLowerRightAlternate.ForcedStart = value;
				chartLowerRight.ForcedStart = value;
			}

			chartLowerLeftAlternate.Refresh();
			chartLowerLeft.Refresh();
			chartLowerRightAlternate.Refresh();
			chartLowerRight.Refresh();
		}

		/// <summary>
		///     Check if test is associated
		/// </summary>
		/// <returns>Yes or no</returns>
		public bool IsTestSet() {
			if (test == null)
				return false;

			return true;
		}

		/// <summary>
		/// Special case if extra measurepoint for test is added or result is loaded, don't remove it when new settings appear.
		/// </summary>
		private bool ExtraNoneTestedPointPresent {
			// True while any point added through the menu still has no data in the session.
			// Opening uses it to keep "measure only selected" disabled until the added points have
			// been measured.
			get {
				foreach (string guid in addedPointGuids) {
					if (!DpSessionManager.PointHasData(guid))
						return true;
				}
				return false;
			}
		}
		/// <summary>
		///     Clear the test from the graph
		/// </summary>
		public void ClearTest() {
			chartUpperLeft.ClearTest();
			chartUpperRight.ClearTest();
			chartUpperLeftAlternate.ClearTest();
			chartUpperRightAlternate.ClearTest();
			chartLowerLeft.ClearTest();
			chartLowerLeftAlternate.ClearTest();
			chartLowerRight.ClearTest();
			chartLowerRightAlternate.ClearTest();
			chartUpperLeftAlternate.SetProbeFitResult(0);
			chartUpperRightAlternate.SetProbeFitResult(0);
			testSummaryTable1.Clear();
			// Clears the point summary table. The test summary table is cleared by the line above.
			pointSummaryTable1.ClearData();
			// Forgetting the added guids makes ExtraNoneTestedPointPresent false again for the
			// next test.
			addedPointGuids.Clear();
		}

	}
}
