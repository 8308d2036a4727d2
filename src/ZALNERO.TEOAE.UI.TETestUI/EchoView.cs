/*
 * Runs a UserControl that shows one or two ears of a test as FFT response charts (top row) or band
 * bar views (bottom row). Initialize must be called once with the TestManager before any other
 * public member. It subscribes to the manager's events, builds the four curves and applies the
 * stored norm-data choices. Bulk, running, end-of-test and session events then push data into the
 * per-ear charts and bar views. The context menu switches view mode, octave band resolution, norm
 * category and percentile limits, and it can extend a stopped test. The manager's EchoViewType,
 * bandSelection and overlaySession decide which menu items are visible, checked or enabled.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.UI;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TECommon.Properties;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TETestUIPrint.UI;
using LicenseManager = ZALNERO.TEOAE.TECommon.LicenseManager;

namespace ZALNERO.TEOAE.UI.TETestUI
{
    public partial class EchoView : UserControl
    {
        /// <summary>
        /// Setting the side also marks which response chart is the selected ear. Only Left and
        /// Right change the charts; any other value is stored without touching them.
        /// </summary>
        public EarSide EarSide
        {
            get { return earside; }
            set { earside = value; if (earside == EarSide.Right) { teChartFFTResponceLeft.IsSelectedEar = false; teChartFFTResponceRight.IsSelectedEar = true; } if (earside == EarSide.Left) { teChartFFTResponceLeft.IsSelectedEar = true; teChartFFTResponceRight.IsSelectedEar = false; } }
        }

        /// <summary>
        /// The value lives in the TestManager, not in this control, so every view built on the same
        /// manager shares it.
        /// </summary>
        public EchoViewType ViewType
        {
            get { return tm.EchoViewType; }
            set
            {
                if (!tm.IsHistoric && !tm.HasLicense(LicenseType.Fft)&& value == EchoViewType.FFTView) //just incase
                {
                    tm.EchoViewType = EchoViewType.OriginalBar;
                }
                // On a live session without the AdvancedDisplay license, a request for
                // AdvancedBandView is stored as OriginalBar. Historic sessions keep the requested
                // mode whatever the license.
                if (!tm.IsHistoric && !tm.HasLicense(LicenseType.AdvancedDisplay)&& value == EchoViewType.AdvancedBandView)//just incase
                {
                    tm.EchoViewType = EchoViewType.OriginalBar;
                }
                else
                {
                    tm.EchoViewType = value;
                }
                // Both bar views are given whatever mode the manager ended up with, not the raw
                // value passed in.
                echoFFTBarViewRight.ViewType = tm.EchoViewType;
                echoFFTBarViewLeft.ViewType = tm.EchoViewType;
            }
        }

        /// <summary>
        /// Activating forced start and setting coresponding ear side
        /// </summary>
        public bool ForcedStart
        {
            // The getter reports the left bar view only, even when only the right side was forced.
            get { return echoFFTBarViewLeft.ForcedStart; }
            set
            {
                // Both sides start together only in dual view, when both views' settings allow
                // forced start and neither side is active yet. Otherwise only the view for the
                // current earside is started. If earside is neither Left nor Right, nothing
                // happens.
                if (value)
                {
                    // if forced start enabled from both sides -> doable in GUI mode
                    if (DualView && echoFFTBarViewLeft.TestSettings.ForcedStart && echoFFTBarViewRight.TestSettings.ForcedStart
                        && !echoFFTBarViewLeft.ForcedStart && !echoFFTBarViewRight.ForcedStart)
                    {
                        echoFFTBarViewRight.ForcedStart = true;
                        echoFFTBarViewLeft.ForcedStart = true;
                    }
                    else if (earside == EarSide.Right)
                    {
                        echoFFTBarViewRight.ForcedStart = true;
                    }
                    else if (earside == EarSide.Left)
                    {
                        echoFFTBarViewLeft.ForcedStart = true;
                    }
                }
                // if forced start is disabling, we need to have 2 different cases
                // it means forced start should work on just side for a single hardware port
                else
                {
                    // Disabling stops only the current side's view, so a forced start still
                    // running on the other ear is left as it is.
                    if (earside == EarSide.Left)
                    {
                        echoFFTBarViewLeft.ForcedStart = false;
                    }
                    if (earside == EarSide.Right)
                    {
                        echoFFTBarViewRight.ForcedStart = false;
                    }
                }
            }
        }
        /// <summary>
        /// Wires this control to the manager and prepares the charts. tm is assigned first because
        /// InitializeContextMenu reads the general settings through it. Calling this twice would
        /// subscribe the handlers a second time, so every event would then be handled twice.
        /// </summary>
        public void Initialize(TestManager testManager)
        {
            tm = testManager;
            tm.OnBulkData += tm_onBulkData;
            tm.OnTestIndexChange += tm_TestIndexChange;
            tm.OnEndTest += tm_onEndTest;
            tm.OnTmSessionLoaded += tm_onSessionLoaded;
            tm.OnRunningData += tm_onRunningData;

            // Applies the stored norm category and upper and lower limits to all four displays and
            // to the menu check marks.
            InitializeContextMenu();

            noiseCurveLeft = teChartFFTResponceLeft.NewCurve<FilledCurve>();
            noiseCurveRight = teChartFFTResponceLeft.NewCurve<FilledCurve>();
            oaeCurveLeft = teChartFFTResponceLeft.NewCurve<FilledCurve>();
            oaeCurveRight = teChartFFTResponceLeft.NewCurve<FilledCurve>();

            // Each curve is bound to the coordinate system of the chart for its own ear, which is
            // the chart it is added to below.
            noiseCurveLeft.CoordinateSystem = teChartFFTResponceLeft.CoordinateSystem;
            noiseCurveRight.CoordinateSystem = teChartFFTResponceRight.CoordinateSystem;
            oaeCurveLeft.CoordinateSystem = teChartFFTResponceLeft.CoordinateSystem;
            oaeCurveRight.CoordinateSystem = teChartFFTResponceRight.CoordinateSystem;

            noiseCurveLeft.Color = System.Drawing.Color.Gray;
            noiseCurveRight.Color = System.Drawing.Color.Gray;
            oaeCurveLeft.Color = Colors.Blue;
            oaeCurveRight.Color = Colors.Red;

            // OAE curves are added before noise curves on each chart.
            teChartFFTResponceLeft.AddCurve(oaeCurveLeft);
            teChartFFTResponceLeft.AddCurve(noiseCurveLeft);
            teChartFFTResponceRight.AddCurve(oaeCurveRight);
            teChartFFTResponceRight.AddCurve(noiseCurveRight);

            // Prepares each chart's norm-data display before any data or norm collection arrives.
            teChartFFTResponceLeft.InitNormData();
            teChartFFTResponceRight.InitNormData();

            // Replaces the designer placeholder titles with the localized response title.
            teChartFFTResponceLeft.TitleText = Resources.TEResponse;
            teChartFFTResponceRight.TitleText = Resources.TEResponse;

            echoFFTBarViewLeft.Title = Resources.TEResponse;
            echoFFTBarViewRight.Title = Resources.TEResponse;
        }
        /// <summary>
        /// Defaults to true, so both ears are laid out side by side until a caller turns it off.
        /// </summary>
        public bool DualView { get; set; } = true;

        public EchoView()
        {
            // These styles are set before InitializeComponent so painting is double buffered and
            // the transparent BackColor set by the designer is accepted.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            InitializeComponent();

            // Overwrites the designer menu captions with localized strings.
            UpdateResources();
        }

        /// <summary>
        /// Sets every visible caption of the context menu from Resources. The three None entries
        /// (category, upper and lower) share one string.
        /// </summary>
        private void UpdateResources()
        {
            toolStripViews.Text = Resources.TEGraphMenuViews;
            ExtendToolStripMenuItem.Text = Resources.TEGraphMenuExtend;
            normDataToolStripMenuItem.Text = Resources.TeoaeNormData;
            FftNewToolStripMenuItem.Text = Resources.TEGraphMenuFFT;
            OriginalToolStripMenuItem.Text = Resources.TEGraphMenuOriginal;
            _1OctToolStripMenuItem.Text = Resources.TEGraphMenu1_1Octave;
            _2OctToolStripMenuItem.Text = Resources.TEGraphMenu1_2Octave;
            _3OctToolStripMenuItem.Text = Resources.TEGraphMenu1_3Octave;
            _6OctToolStripMenuItem.Text = Resources.TEGraphMenu1_6Octave;
            _12OctToolStripMenuItem.Text = Resources.TEGraphMenu1_12Octave;
            maleToolStripMenuItem.Text = Resources.TEGraphMenuMale;
            femaleToolStripMenuItem.Text = Resources.TEGraphMenuFemale;
            newbornToolStripMenuItem.Text = Resources.TEGraphMenuNewborn;
            noneToolStripMenuItem.Text = Resources.TEGraphMenuNone;
            toolStripUpperPctMenuItem.Text = Resources.TEGraphMenuUpperpercentile;
            toolStripLowerPctMenuItem.Text = Resources.TEGraphMenuLowerPercentile;
            toolStripUpper99MenuItem.Text = Resources.TEGraphMenu99;
            toolStripUpper95MenuItem.Text = Resources.TEGraphMenu95;
            toolStripUpper90MenuItem1.Text = Resources.TEGraphMenu90;
            toolStripUpperNoneMenuItem.Text = Resources.TEGraphMenuNone;
            toolStripLower10MenuItem.Text = Resources.TEGraphMenu10;
            toolStripLower5MenuItem.Text = Resources.TEGraphMenu5;
            toolStripLower1MenuItem.Text = Resources.TEGraphMenu1;
            toolStripLowerNoneMenuItem.Text = Resources.TEGraphMenuNone;
        }
        //Curves
        private FilledCurve noiseCurveLeft;
        /// <summary>
        /// Together with noiseCurveLeft, these hold the current test's data. Their DataList is
        /// replaced, not appended to, on each update.
        /// </summary>
        private FilledCurve noiseCurveRight;
        private FilledCurve oaeCurveLeft;
        private FilledCurve oaeCurveRight;

        //Logic
        TestManager tm;
        /// <summary>
        /// Last band resolution chosen from the menu. GetBandSetting uses it to build test lines,
        /// and the opening handler uses it to check the matching item.
        /// </summary>
        BandSelection bandSelection;
        EarSide earside;
        /// <summary>
        /// Set by the Extend menu item and reset whenever the test index changes. It is passed to
        /// the bar views on each bulk update so they can handle the extended run.
        /// </summary>
        bool extendtest;
        //OV
        TeSession overlaySession;

        /// <summary>
        /// On a new session, the screener status of both bar views is reset. The context menu is
        /// detached from all four displays in OriginalBar mode, so right-clicking shows nothing
        /// there, and attached in any other mode.
        /// </summary>
        private void tm_onSessionLoaded(bool iscurrent)
        {
            echoFFTBarViewRight.ScreenerStatus = ScreenerStatus.NotAvailable;
            echoFFTBarViewLeft.ScreenerStatus = ScreenerStatus.NotAvailable;

            if (tm.EchoViewType == EchoViewType.OriginalBar)
            {
                teChartFFTResponceRight.ContextMenuStrip = null;
                teChartFFTResponceLeft.ContextMenuStrip = null;
                echoFFTBarViewRight.ContextMenuStrip = null;
                echoFFTBarViewLeft.ContextMenuStrip = null;
            }
            else
            {
                teChartFFTResponceRight.ContextMenuStrip = contextMenuStrip1;
                teChartFFTResponceLeft.ContextMenuStrip = contextMenuStrip1;
                echoFFTBarViewRight.ContextMenuStrip = contextMenuStrip1;
                echoFFTBarViewLeft.ContextMenuStrip = contextMenuStrip1;
            }
        }

        /// <summary>
        /// Only the bar view for the manager's current ear is told that the test ended. The chart
        /// curves are not touched here.
        /// </summary>
        private void tm_onEndTest(EndTestData passresult)
        {
            if (tm.EarSide == EarSide.Left)
            {
                echoFFTBarViewLeft.EndTest(EarSide.Left, tm.TestStatus);
            }
            if (tm.EarSide == EarSide.Right)
            {
                echoFFTBarViewRight.EndTest(EarSide.Right, tm.TestStatus);
            }
        }

        /// <summary>
        /// A new test index always starts without the extend flag. keepUISettings is ignored.
        /// </summary>
        private void tm_TestIndexChange(int index, bool keepUISettings)
        {
            extendtest = false;
        }

        /// <summary>
        /// Takes the test at testIndex from the loaded session when historic, otherwise from the
        /// current session. While a test is running, only the ear being measured is refreshed. In
        /// any other status both ears are refreshed, so a finished test shows left and right data.
        /// </summary>
        private void tm_onBulkData(int testIndex)
        {
            TETest tetest = tm.IsHistoric ? tm.DataManagerObj.LoadedSession.Tests[testIndex] : tm.DataManagerObj.CurrentSession.Tests[testIndex];

            if (tm.EarSide == EarSide.Left || (tm.TestStatus != TestStatus.Running))
            {
                // The point lists are copied into new lists so the curves keep their own snapshot,
                // separate from the test's lists.
                noiseCurveLeft.DataList = new List<XYPoint>(tetest.LeftNoiseData);
                oaeCurveLeft.DataList = new List<XYPoint>(tetest.LeftOaeData);
                echoFFTBarViewLeft.UpdateRunningTest(tetest, tm.TestStatus, tm.IsHistoric, this.extendtest);
                teChartFFTResponceLeft.UpdateUi();
            }
            if (tm.EarSide == EarSide.Right || (tm.TestStatus != TestStatus.Running))
            {
                noiseCurveRight.DataList = new List<XYPoint>(tetest.RightNoiseData);
                oaeCurveRight.DataList = new List<XYPoint>(tetest.RightOaeData);
                echoFFTBarViewRight.UpdateRunningTest(tetest, tm.TestStatus, tm.IsHistoric, this.extendtest);
                teChartFFTResponceRight.UpdateUi();
            }
        }
        /// <summary>
        /// Running data goes to the bar view of this control's earside, not the manager's. If
        /// earside is neither Left nor Right, the data is dropped.
        /// </summary>
        private void tm_onRunningData(RunningData rData)
        {
            if (earside == EarSide.Right)
            {
                echoFFTBarViewRight.OnRunningData(rData);
            }
            if (earside == EarSide.Left)
            {
                echoFFTBarViewLeft.OnRunningData(rData);
            }
        }

        /// <summary>
        /// Clears bar views only; the chart curves keep their data. Left clears the left view,
        /// Right clears the right view, and any other side value clears both.
        /// </summary>
        public void Clear(EarSide side)
        {
            if (side != EarSide.Left)
            {
                echoFFTBarViewRight.Clear(true);
            }
            if (side != EarSide.Right)
            {
                echoFFTBarViewLeft.Clear(true);
            }
        }

        /// <summary>
        /// A null settings object leaves everything unchanged. Needs tm, so Initialize must run
        /// first. Both bar views receive the same settings instance. The context menu is attached
        /// or detached by the same OriginalBar rule as on session load, but here it goes by
        /// ts.EchoViewType.
        /// </summary>
        public void LoadSettings(TestSettings ts)
        {
            if (ts == null)
            {
                return;
            }

            echoFFTBarViewRight.HasNormDataLicense = echoFFTBarViewLeft.HasNormDataLicense = tm.HasLicense(LicenseType.NormData);
            echoFFTBarViewRight.TestSettings = ts;
            echoFFTBarViewLeft.TestSettings = ts;

            if (ts.EchoViewType == EchoViewType.OriginalBar)
            {
                teChartFFTResponceRight.ContextMenuStrip = null;
                teChartFFTResponceLeft.ContextMenuStrip = null;
                echoFFTBarViewRight.ContextMenuStrip = null;
                echoFFTBarViewLeft.ContextMenuStrip = null;
            }
            else
            {
                teChartFFTResponceRight.ContextMenuStrip = contextMenuStrip1;
                teChartFFTResponceLeft.ContextMenuStrip = contextMenuStrip1;
                echoFFTBarViewRight.ContextMenuStrip = contextMenuStrip1;
                echoFFTBarViewLeft.ContextMenuStrip = contextMenuStrip1;
            }
        }

        /// <summary>
        /// Column 0 holds the right-ear panels and column 1 the left-ear panels. Row 0 holds the
        /// response charts and row 1 the bar views. Dual view splits the columns 50/50. Single view
        /// gives 100 to the earside column and 0 to the other. FFTView shows only row 0, and every
        /// other mode only row 1. If DualView is false and earside is neither side, the column
        /// widths stay as they were.
        /// </summary>
        public void SetTableLayout()
        {
            tableLayoutPanelEchoView.SuspendLayout();

            if (DualView)
            {
                tableLayoutPanelEchoView.ColumnStyles[0].Width = 50;
                tableLayoutPanelEchoView.ColumnStyles[1].Width = 50;
            }
            else if (earside == EarSide.Right)
            {
                tableLayoutPanelEchoView.ColumnStyles[0].Width = 100;
                tableLayoutPanelEchoView.ColumnStyles[1].Width = 0;
            }
            else if (earside == EarSide.Left)
            {
                tableLayoutPanelEchoView.ColumnStyles[0].Width = 0;
                tableLayoutPanelEchoView.ColumnStyles[1].Width = 100;
            }

            if (tm.EchoViewType != EchoViewType.FFTView)
            {
                tableLayoutPanelEchoView.RowStyles[0].Height = 0;
                tableLayoutPanelEchoView.RowStyles[1].Height = 100;
            }
            else
            {
                tableLayoutPanelEchoView.RowStyles[0].Height = 100;
                tableLayoutPanelEchoView.RowStyles[1].Height = 0;
            }

            tableLayoutPanelEchoView.ResumeLayout();
        }

        /// <summary>
        /// Returns without changes when the current index is past the loaded session's tests
        /// (historic) or when the current session has no tests yet. Otherwise both bar views and
        /// all four curves are reloaded from that one test.
        /// </summary>
        public void UpdateTest()
        {
            TETest tetest;
            if (tm.IsHistoric)
            {
                if (tm.CurrentTestIndex >= tm.DataManagerObj.LoadedSession.Tests.Count)
                {
                    return;
                }
                tetest = tm.DataManagerObj.LoadedSession.Tests[tm.CurrentTestIndex];
            }
            else
            {
                if (tm.DataManagerObj.CurrentSession.Tests.Count == 0)
                {
                    return;
                }
                tetest = tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex];
            }
            echoFFTBarViewLeft.UpdateTest(tetest, tm.TestStatus, tm.IsHistoric);
            echoFFTBarViewRight.UpdateTest(tetest, tm.TestStatus, tm.IsHistoric);
            noiseCurveLeft.DataList = new List<XYPoint>(tetest.LeftNoiseData);
            oaeCurveLeft.DataList = new List<XYPoint>(tetest.LeftOaeData);
            noiseCurveRight.DataList = new List<XYPoint>(tetest.RightNoiseData);
            oaeCurveRight.DataList = new List<XYPoint>(tetest.RightOaeData);

            // When pass/refer screening is on, both charts use a top margin of 62 and show each
            // ear's screener result.
            if (tetest.Settings.PassReferEnable)
            {
                //increasing the top margin of left and right screener chart so that the screener result is shown OUTSIDE the chart
                var m = teChartFFTResponceLeft.CustomMargin;
                teChartFFTResponceLeft.CustomMargin = new System.Windows.Forms.Padding(m.Left, 62, m.Right, m.Bottom);
                teChartFFTResponceRight.CustomMargin = new System.Windows.Forms.Padding(m.Left, 62, m.Right, m.Bottom);
                teChartFFTResponceLeft.ScreenerStatus = tetest.GetScreenerResult(EarSide.Left);
                teChartFFTResponceRight.ScreenerStatus = tetest.GetScreenerResult(EarSide.Right);
            }
            else
            {
                //setting the top margin to normal value
                var m = teChartFFTResponceLeft.CustomMargin;
                // Without screening, the top margin becomes 78 - 35 = 43 and the screener status
                // is cleared. Left, right and bottom margins are taken from the left chart for
                // both charts.
                var defaultMargin = new System.Windows.Forms.Padding(-1, 78, 62, 20); // the default margin respectively left,top,right,bottom
                teChartFFTResponceLeft.CustomMargin = teChartFFTResponceRight.CustomMargin = 
                                           new System.Windows.Forms.Padding(m.Left, defaultMargin.Top - 35, m.Right, m.Bottom);
                teChartFFTResponceLeft.ScreenerStatus = teChartFFTResponceRight.ScreenerStatus = ScreenerStatus.NotAvailable;
            }
        }

        /// <summary>
        /// Passing null removes any overlay from both bar views.
        /// </summary>
        public void UpdateOverlay(TeSession session)
        {
            // Overlay add no support for FFT
            if (session != null)
            {
                // A non-null session first switches to the original bar band view, through the
                // same handler the menu uses.
                toolStripMenuItemBAND_Click(OriginalToolStripMenuItem, null);
            }
            //Store data
            overlaySession = session;

            // No current test (index out of range, or no tests yet) leaves currenttest null, so no
            // overlay test can match.
            TETest currenttest = null;
            if (tm.IsHistoric)
            {
                if(tm.CurrentTestIndex < tm.DataManagerObj.LoadedSession.Tests.Count)
                    currenttest = tm.DataManagerObj.LoadedSession.Tests[tm.CurrentTestIndex];
            }
            else
            {
                if(tm.DataManagerObj.CurrentSession.Tests.Count > 0)
                    currenttest = tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex];
            }

            //find out tests with same parameters
            TETest overlaytest = null;
            if (session != null)
            {

                // The first test in the overlay session that the current test accepts as
                // overlayable is used. Later matches are ignored.
                foreach (TETest t in session.Tests)
                {
                    if (currenttest != null && currenttest.IsOverlayable(t))
                    {
                        overlaytest = t;
                        break;
                    }
                }
            }

            echoFFTBarViewLeft.UpdateOverlay(overlaytest);
            echoFFTBarViewRight.UpdateOverlay(overlaytest);
        }

        /// <summary>
        /// Refreshes only the bar views whose column is visible. Column 0 is the right ear and
        /// column 1 the left ear, so this depends on SetTableLayout having run first.
        /// </summary>
        public void UpdateBarView()
        {
            if (tableLayoutPanelEchoView.ColumnStyles[0].Width > 0)
                echoFFTBarViewRight.UpdateUI();

            if (tableLayoutPanelEchoView.ColumnStyles[1].Width > 0)
                echoFFTBarViewLeft.UpdateUI();
        }

        /// <summary>
        /// Runs before each display of the context menu and brings the view mode into line with the
        /// licenses before the items are built. Without the FFT license, the FFT item is hidden and
        /// an FFTView mode falls back to OriginalBar. Without AdvancedDisplay, AdvancedBandView
        /// falls back to OriginalBar. These changes write straight to tm, not through ViewType, so
        /// the bar views are not updated here.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e) //Context menu for graph
        {

            if (!LicenseManager.Instance().FFTView)
            {
                FftNewToolStripMenuItem.Visible = false;
                if (tm.EchoViewType == EchoViewType.FFTView)
                {
                    tm.EchoViewType = EchoViewType.OriginalBar;
                }
            }
            else
            {
                FftNewToolStripMenuItem.Visible = true;
            }

            if (!LicenseManager.Instance().AdvancedDisplay && tm.EchoViewType == EchoViewType.AdvancedBandView)
            {
                tm.EchoViewType = EchoViewType.OriginalBar;
            }

            // All view check marks are cleared so exactly the item for the current mode and band
            // can be set below.
            UncheckAllToolStripMenuItems();

            //Modes
            switch (tm.EchoViewType)
            {
                case EchoViewType.OriginalBar:
                    FftNewToolStripMenuItem.Visible = false;
                    break;
                case EchoViewType.FFTView:
                    FftNewToolStripMenuItem.Visible = true;
                    FftNewToolStripMenuItem.Checked = true;
                    break;
                case EchoViewType.AdvancedBandView:

                    // In band view, FFT is offered only with the FFT license and while no overlay
                    // session is shown.
                    FftNewToolStripMenuItem.Visible = tm.HasLicense(LicenseType.Fft) && overlaySession == null; //No fft for archived tests
                    //Choosing band view
                    switch (bandSelection)
                    {
                        case BandSelection.OriginalBars:
                            OriginalToolStripMenuItem.Checked = true;
                            break;
                        case BandSelection.OneOctave:
                            _1OctToolStripMenuItem.Checked = true;
                            break;
                        case BandSelection.TwoOctave:
                            _2OctToolStripMenuItem.Checked = true;
                            break;
                        case BandSelection.ThirdOctave:
                            _3OctToolStripMenuItem.Checked = true;
                            break;
                        case BandSelection.SixthOctave:
                            _6OctToolStripMenuItem.Checked = true;
                            break;
                        case BandSelection.TwelfthOctave:
                            _12OctToolStripMenuItem.Checked = true;
                            break;
                        // None and Clinical have no menu item, so no view item stays checked.
                        case BandSelection.None:
                            break;
                        case BandSelection.Clinical:
                            break;
                    }

                    //Disable octave options if overlay
                    _1OctToolStripMenuItem.Enabled = overlaySession == null;
                    // While an overlay is shown, only the original bars item stays enabled.
                    _2OctToolStripMenuItem.Enabled = overlaySession == null;
                    _3OctToolStripMenuItem.Enabled = overlaySession == null;
                    _6OctToolStripMenuItem.Enabled = overlaySession == null;
                    _12OctToolStripMenuItem.Enabled = overlaySession == null;

                    break;
            }

            //ExtendTest
            ExtendToolStripMenuItem.Enabled = false;
            // Extend starts disabled and is enabled only for a stopped, live, non-screening test
            // with data on the clicked ear.
            if (tm.TestStatus == TestStatus.Stopped && LicenseManager.Instance().ExtendTesting)
            {
                // Only a menu opened on the left bar view counts as the left ear. Every other
                // source control, including the left chart, counts as right.
                var side = sender is ContextMenuStrip && ((ContextMenuStrip)sender).SourceControl == echoFFTBarViewLeft 
                                                                                        ? EarSide.Left : EarSide.Right; 
                // Requires a valid current index. The test is always read from the current
                // session, which is why historic sessions are excluded first.
                if (tm.CurrentTestIndex > -1 && !tm.IsHistoric && 
                 tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex].HasData(side) && 
                 !tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex].Settings.PassReferEnable)
                {
                    ExtendToolStripMenuItem.Enabled = true;
                }

                //Norm data options
                normDataToolStripMenuItem.Enabled = tm.NormDataCollections.Count > 0;
            }
        }

        /// <summary>
        /// Clears only the view-mode marks. Norm category and limit marks are handled by their own
        /// setters.
        /// </summary>
        private void UncheckAllToolStripMenuItems()
        {
            //Viewing modes
            OriginalToolStripMenuItem.Checked = false;
            _1OctToolStripMenuItem.Checked = false;
            _2OctToolStripMenuItem.Checked = false;
            _3OctToolStripMenuItem.Checked = false;
            _6OctToolStripMenuItem.Checked = false;
            _12OctToolStripMenuItem.Checked = false;
            FftNewToolStripMenuItem.Checked = false;
        }

        //FFT new button 
        private void FFTToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The mode is set before UpdateTest and SetTableLayout because both read it to decide
            // what to show.
            UncheckAllToolStripMenuItems();
            FftNewToolStripMenuItem.Checked = true;
            ViewType = EchoViewType.FFTView;
            UpdateTest();
            SetTableLayout();
            Invalidate();
        }

        //AdvancedBandView Views 
        private void toolStripMenuItemBAND_Click(object sender, System.EventArgs e)
        {
            // Every band item first switches the mode to AdvancedBandView, including when original
            // bars are chosen.
            UncheckAllToolStripMenuItems();
            ViewType = EchoViewType.AdvancedBandView;
            // Octave resolutions draw band lines in the bar views. Original bars set this to
            // false.
            bool showlines = true;
            if (sender == OriginalToolStripMenuItem)
            {
                if (OriginalToolStripMenuItem.Checked)
                {
                    return;
                }
                bandSelection = BandSelection.OriginalBars;
                OriginalToolStripMenuItem.Checked = true;
                showlines = false;
            }
            if (sender == _1OctToolStripMenuItem)
            {
                bandSelection = BandSelection.OneOctave;
                if (_1OctToolStripMenuItem != null) _1OctToolStripMenuItem.Checked = true;
            }
            if (sender == _2OctToolStripMenuItem)
            {
                bandSelection = BandSelection.TwoOctave;
                if (_2OctToolStripMenuItem != null) _2OctToolStripMenuItem.Checked = true;
            }
            if (sender == _3OctToolStripMenuItem)
            {
                bandSelection = BandSelection.ThirdOctave;
                if (_3OctToolStripMenuItem != null) _3OctToolStripMenuItem.Checked = true;
            }
            if (sender == _6OctToolStripMenuItem)
            {
                bandSelection = BandSelection.SixthOctave;
                if (_6OctToolStripMenuItem != null) _6OctToolStripMenuItem.Checked = true;
            }
            if (sender == _12OctToolStripMenuItem)
            {
                bandSelection = BandSelection.TwelfthOctave;
                if (_12OctToolStripMenuItem != null) _12OctToolStripMenuItem.Checked = true;
            }

            // Builds settings for the chosen resolution and gives the same instance to both bar
            // views, so both ears share one set of test lines.
            TestSettings newSettings = GetBandSetting();
            newSettings.OctavBandView = showlines;
            echoFFTBarViewRight.TestSettings = newSettings;
            echoFFTBarViewLeft.TestSettings = newSettings;

            // SetTableLayout runs before UpdateBarView because UpdateBarView only refreshes
            // columns whose width is above zero.
            SetTableLayout();
            UpdateTest();
            UpdateBarView();
            Refresh();
        }

        /// <summary>
        /// Needs a valid CurrentTestIndex in the active session; the list is indexed without a
        /// range check. For original bars, the test's own settings object is changed in place and
        /// returned. For any other resolution, a copy is returned with its test lines rebuilt from
        /// the octave frequency lists.
        /// </summary>
        public TestSettings GetBandSetting()
        {
            TestSettings ts;
            if (tm.IsHistoric)
            {
                ts = tm.DataManagerObj.LoadedSession.Tests[tm.CurrentTestIndex].Settings;
            }
            else
            {
                ts = tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex].Settings;
            }

            if (bandSelection == BandSelection.OriginalBars)
            {
                ts.BandSelection = bandSelection; //Setting before return
                return ts;
            }

            Resolution bandres = bandSelection;
            TestSettings newts = ts.Copy;
            newts.TestLineData.Clear();
            OctaveFrequencies oct = OctaveFrequencies.Instance;
            LicenseManager license = LicenseManager.Instance();
            //Lists for bandview
            List<int> exactStartList = new List<int>();
            List<int> exactEndList = new List<int>();
            // Fills the two lists with band start and end frequencies between the licensed minimum
            // and maximum frequency.
            oct.GetList(license.MinFrequency, license.MaxFrequency, bandres, ref exactStartList, ref exactEndList);

            //Setting testlines according to bandview
            int start = 0;
            int exactStart = 0;
            // Each line spans from the previous start entry to the current one, so n entries give
            // at most n - 1 lines. Example: starts [1000, 2000, 4000] and ends [1100, 2100, 4100].
            // i = 0 adds nothing. i = 1 adds 1000–2000 with exact 1100–2100. i = 2 adds 2000–4000
            // with exact 2100–4100. A first start of 0 also skips the following step.
            for (int i = 0; i < exactStartList.Count; ++i)
            {
                if (start > 0)
                {
                    TestLineSetting tls = new TestLineSetting
                    {
                        MinSNR = 100,
                        StartFrequency = start,
                        EndFrequency = exactStartList[i],
                        ExactStartFrequency = exactStart,
                        ExactEndFrequency = exactEndList[i]
                    };
                    newts.TestLineData.Add(tls);
                }
                start = exactStartList[i];
                exactStart = exactEndList[i];
            }

            // The copy records which resolution produced its test lines.
            newts.BandSelection = bandSelection; //Setting before return

            return newts;
        }

        //Extend test
        private void ExtendToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The flag is set before ExtendTest so the bulk updates that follow pass it to the bar
            // views. The test is marked as an extended run and not manually stopped.
            this.extendtest = true;
            tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex].ExtendedRun = true;
            tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex].ManualStop = false;
            tm.ExtendTest();
        }

        /// <summary>
        /// The same collection goes to all four displays so charts and bar views compare against
        /// identical norms.
        /// </summary>
        public void SetNormData(ITENormDataCollection iTeNormDataCollection)
        {
            echoFFTBarViewRight.SetNormData(iTeNormDataCollection);
            echoFFTBarViewLeft.SetNormData(iTeNormDataCollection);
            teChartFFTResponceRight.SetNormData(iTeNormDataCollection);
            teChartFFTResponceLeft.SetNormData(iTeNormDataCollection);
        }

        private void InitializeContextMenu()
        {
            // Reads the persisted general settings. The setters below write each value back to the
            // same settings object.
            GeneralSettings gs = tm.SettingHolderObj.GeneralSettings;
            SetNormCategory(gs.NormCategory);
            SetUpperLimit(gs.UpperNormDataLimit);
            SetLowerLimit(gs.LowerNormDataLimit);
        }

        /// <summary>
        /// Clears every lower-limit mark and then checks the one matching the value. Values other
        /// than the three percentiles check None but are still passed unchanged to all four
        /// displays and saved.
        /// </summary>
        private void SetLowerLimit(NormDataSettings lowerLimitSettings)
        {
            toolStripLower1MenuItem.Checked = false;
            toolStripLower5MenuItem.Checked = false;
            toolStripLower10MenuItem.Checked = false;
            toolStripLowerNoneMenuItem.Checked = false;

            switch (lowerLimitSettings)
            {
                case NormDataSettings.LowerPercentile1:
                    toolStripLower1MenuItem.Checked = true;
                    break;
                case NormDataSettings.LowerPercentile5:
                    toolStripLower5MenuItem.Checked = true;
                    break;
                case NormDataSettings.LowerPercentile10:
                    toolStripLower10MenuItem.Checked = true;
                    break;
                default:
                    toolStripLowerNoneMenuItem.Checked = true;
                    break;
            }

            echoFFTBarViewRight.LowerNormDataLimit = echoFFTBarViewLeft.LowerNormDataLimit = teChartFFTResponceRight.LowerNormDataLimit = teChartFFTResponceLeft.LowerNormDataLimit = lowerLimitSettings;
            tm.SettingHolderObj.GeneralSettings.LowerNormDataLimit = lowerLimitSettings;

        }

        /// <summary>
        /// Works like SetLowerLimit for the upper percentiles. Unknown values check the None item
        /// but are still stored as given.
        /// </summary>
        private void SetUpperLimit(NormDataSettings upperLimitSettings)
        {
            toolStripUpper99MenuItem.Checked = false;
            toolStripUpper95MenuItem.Checked = false;
            toolStripUpper90MenuItem1.Checked = false;
            toolStripUpperNoneMenuItem.Checked = false;

            switch (upperLimitSettings)
            {
                case NormDataSettings.UpperPercentile99:
                    toolStripUpper99MenuItem.Checked = true;
                    break;
                case NormDataSettings.UpperPercentile95:
                    toolStripUpper95MenuItem.Checked = true;
                    break;
                case NormDataSettings.UpperPercentile90:
                    toolStripUpper90MenuItem1.Checked = true;
                    break;
                default:
                    toolStripUpperNoneMenuItem.Checked = true;
                    break;
            }

            echoFFTBarViewRight.UpperNormDataLimit = echoFFTBarViewLeft.UpperNormDataLimit = teChartFFTResponceRight.UpperNormDataLimit = teChartFFTResponceLeft.UpperNormDataLimit = upperLimitSettings;
            tm.SettingHolderObj.GeneralSettings.UpperNormDataLimit = upperLimitSettings;
        }

        /// <summary>
        /// Applies the upper limit first, then the lower, updating the menu, all displays and the
        /// saved settings.
        /// </summary>
        public void SetLimits(NormDataSettings lowerNormDataLimit ,NormDataSettings upperNormDataLimit)
        {
            SetUpperLimit(upperNormDataLimit);
            SetLowerLimit(lowerNormDataLimit);
        }

        /// <summary>
        /// The category goes to all four displays, and exactly one category item is checked;
        /// unlisted values check None. The saved setting is read back from the left bar view.
        /// </summary>
        public void SetNormCategory(NormCategory normCategory)
        {
            echoFFTBarViewRight.NormCategory = echoFFTBarViewLeft.NormCategory = teChartFFTResponceRight.NormCategory = teChartFFTResponceLeft.NormCategory = normCategory;

            maleToolStripMenuItem.Checked = femaleToolStripMenuItem.Checked = newbornToolStripMenuItem.Checked = noneToolStripMenuItem.Checked = false;

            switch (normCategory)
            {
                case NormCategory.Male:
                    maleToolStripMenuItem.Checked = true;
                    break;
                case NormCategory.Female:
                    femaleToolStripMenuItem.Checked = true;
                    break;
                case NormCategory.Newborn:
                    newbornToolStripMenuItem.Checked = true;
                    break;
                default:
                    noneToolStripMenuItem.Checked = true;
                    break;
            }

            tm.SettingHolderObj.GeneralSettings.NormCategory = echoFFTBarViewLeft.NormCategory;
        }

        /// <summary>
        /// Each norm category item passes its fixed category to SetNormCategory, which also saves
        /// it.
        /// </summary>
        private void maleToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SetNormCategory(NormCategory.Male);
        }

        private void femaleToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SetNormCategory(NormCategory.Female);
        }

        private void noneToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SetNormCategory(NormCategory.None);
        }

        private void newbornToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SetNormCategory(NormCategory.Newborn);
        }

        /// <summary>
        /// Each upper-limit item passes its fixed percentile to SetUpperLimit.
        /// </summary>
        private void toolStripUpper90MenuItem1_Click(object sender, System.EventArgs e)
        {
            SetUpperLimit(NormDataSettings.UpperPercentile90);
        }

        private void toolStripUpper95MenuItem_Click(object sender, System.EventArgs e)
        {
            SetUpperLimit(NormDataSettings.UpperPercentile95);
        }

        private void toolStripUpper99MenuItem_Click(object sender, System.EventArgs e)
        {
            SetUpperLimit(NormDataSettings.UpperPercentile99);
        }

        private void toolStripUpperNoneMenuItem_Click(object sender, System.EventArgs e)
        {
            SetUpperLimit(NormDataSettings.None);
        }

        /// <summary>
        /// Each lower-limit item passes its fixed percentile to SetLowerLimit.
        /// </summary>
        private void toolStripLower1MenuItem_Click(object sender, System.EventArgs e)
        {
            SetLowerLimit(NormDataSettings.LowerPercentile1);
        }

        private void toolStripLower5MenuItem_Click(object sender, System.EventArgs e)
        {
            SetLowerLimit(NormDataSettings.LowerPercentile5);
        }

        private void toolStripLower10MenuItem_Click(object sender, System.EventArgs e)
        {
            SetLowerLimit(NormDataSettings.LowerPercentile10);
        }

        private void toolStripLowerNoneMenuItem_Click(object sender, System.EventArgs e)
        {
            SetLowerLimit(NormDataSettings.None);
        }
    }
}
