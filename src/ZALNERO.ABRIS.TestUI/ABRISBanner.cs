using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISLogic;
using ZALNERO.ABRIS.ABRISTestData;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;

namespace ZALNERO.ABRIS.TestUI
{
    /// <summary>
    /// Class for top banner area of main GUI.
    /// </summary>
    public partial class ABRISBanner : UserControl
    {
        /// <summary>
        /// Number of samples drawn per EEG curve; 0 means SetNewEEGVal has not yet read it from
        /// testManager and will do so on its next call.
        /// </summary>
        public int RawDataSize = 0;

        /// <summary>
        /// Curve on chartEEGLeft; it receives data for the left ear and for Both.
        /// </summary>
        private readonly LineCurve eegCurve1;
        /// <summary>
        /// Curve on chartEEGRight; it receives data for the right ear and for Both.
        /// </summary>
        private readonly LineCurve eegCurve2;
        /// <summary>
        /// Last DPI seen in Paint; it starts at 0, so the first paint with a nonzero DPI recomputes
        /// the scale factors.
        /// </summary>
        private float dpiX;
        private float dpiY;
        readonly TestManager testManager;

        /// <summary>
        /// Left-ear electrode statuses taken from a loaded session; testManager_onEarChange
        /// re-shows them only while stateL1 is not Off.
        /// </summary>
        private ElectrodeStatus stateL1 = ElectrodeStatus.Off;
        private ElectrodeStatus stateL2 = ElectrodeStatus.Off;
        private ElectrodeStatus stateL3 = ElectrodeStatus.Off;

        /// <summary>
        /// Right-ear electrode statuses from a loaded session; testManager_onEarChange checks only
        /// stateR1 when deciding whether to re-show them.
        /// </summary>
        private ElectrodeStatus stateR1 = ElectrodeStatus.Off;
        private ElectrodeStatus stateR2 = ElectrodeStatus.Off;
        private ElectrodeStatus stateR3 = ElectrodeStatus.Off;

        private bool advanced = true;
        /// <summary>
        /// Recomputed by UpdateRejectionEnabled and copied onto the decrease (right-click) side of
        /// every gain button.
        /// </summary>
        private bool decreaseRejectionEnabled = true;
        private bool increaseRejectionEnabled = true;
        private AbrisSession loadedSession = null;
        /// <summary>
        /// Layout scale factors used by ABRISBanner_Resize; they stay 1 until the first Paint
        /// supplies a DPI.
        /// </summary>
        private double xFactor = 1;
        private double yFactor = 1;
        public ABRISBanner()
        {
            // The designer texts are replaced straight away by the resource strings.
            InitializeComponent();
            UpdateResources();

            testManager = TestManager.Instance();

            // All handlers are attached before the curves exist, so an event raised during
            // construction could reach eegCurve1 or eegCurve2 while they are still null.
            testManager.OnClose += tm_onClose;
            testManager.OnEarChange += testManager_onEarChange;
            testManager.OnElectrodeValue += testManager_onElectrodeValue;
            testManager.OnElectrodeStatus += testManager_onElectrodeStatus;
            testManager.OnClearGraphs += testManager_onClearGraphs;
            testManager.OnLoadSession += testManager_onLoadSession;
            testManager.OnRawData += testManager_onRawData;

            eegCurve1 = chartEEGLeft.NewCurve<LineCurve>();
            eegCurve2 = chartEEGRight.NewCurve<LineCurve>();

            // Clears both curves and sets both meters to 0; it only touches DataList, so it can
            // run before the coordinate systems are assigned below.
            ResetNoiseGraph();

            eegCurve1.CoordinateSystem = chartEEGLeft.NewCoordinateSystem();
            eegCurve1.CoordinateSystem.XAxis.AxisPlacement = Placement.Inside;
            eegCurve1.CoordinateSystem.XAxis.Min = 0;
            // The Y range of ±33000 matches the VU meters' LevelMax of 33000 set in the designer.
            eegCurve1.CoordinateSystem.YAxis.Min = -33000;
            eegCurve1.CoordinateSystem.YAxis.Max = 33000;
            eegCurve1.Color = Color.Green;
            eegCurve1.TextMarkerVisible = false;
            eegCurve1.CoordinateSystem.XAxis.SetUnits("", 0.0);
            eegCurve1.CoordinateSystem.YAxis.SetUnits("", 0.0);

            eegCurve2.CoordinateSystem = chartEEGRight.NewCoordinateSystem();
            eegCurve2.CoordinateSystem.XAxis.AxisPlacement = Placement.Inside;
            eegCurve2.CoordinateSystem.XAxis.Min = 0;
            eegCurve2.CoordinateSystem.YAxis.Min = -33000;
            eegCurve2.CoordinateSystem.YAxis.Max = 33000;
            eegCurve2.Color = Color.Green;
            chartEEGRight.AddCurve(eegCurve2);

            chartEEGLeft.AddCurve(eegCurve1);

            // Each meter is made as wide as the panel, so the centring offsets computed in
            // ABRISBanner_Resize start at 0.
            vuMeterLeft.Width = panelLeftVU.Width;
            vuMeterLeft.Location = new Point(0, 20 - 10);
            vuMeterRight.Width = panelLeftVU.Width;
            vuMeterRight.Location = new Point(0, 20 - 10);

            // The second table row gets zero height, so only the first row, which the Advanced
            // setter fills, takes space.
            tableLayoutPanel1.RowStyles[0].Height = 120;
            tableLayoutPanel1.RowStyles[1].Height = 0;

            // Puts the graph panels in row 0 and takes the VU panels out of the table.
            Advanced = true;

            blackDisplay1.SetElectrodeStatus(ElectrodeStatus.NotFitted, ElectrodeStatus.NotFitted, ElectrodeStatus.NotFitted, ElectrodeStatus.NotFitted);

            // Lays out the controls once with both scale factors still at 1; Paint repeats this
            // once it knows the DPI.
            ABRISBanner_Resize(null, null);
        }

        /// <summary>
        /// Sets the titles and gain captions from the shared resource strings. UpdateSettings later
        /// overwrites the gain captions with the actual rejection level.
        /// </summary>
        void UpdateResources()
        {
            labelRightVUTitel.Text = ABRISCommon.Properties.Resources.LabelPatientNoise;
            labelLeftVUTitel.Text = ABRISCommon.Properties.Resources.LabelPatientNoise;

            labelGainRightVU.Text = ABRISCommon.Properties.Resources.String_PlusMinusmVolt;
            labelGainLeftVU.Text = ABRISCommon.Properties.Resources.String_PlusMinusmVolt;

            labelRightGraphTitel.Text = ABRISCommon.Properties.Resources.String_EEG;
            labelLeftGraphTitel.Text = ABRISCommon.Properties.Resources.String_EEG;

            labelGainRightGraph.Text = ABRISCommon.Properties.Resources.String_PlusMinusmVolt;
            labelGainLeftGraph.Text = ABRISCommon.Properties.Resources.String_PlusMinusmVolt;

        }

        /// <summary>
        /// Write-only switch that shows or hides all four noise panels together, whichever of them
        /// is currently in the table.
        /// </summary>
        public bool NoiseControlsVisible
        {
            set
            {
                panelLeftGraph.Visible = value;
                panelLeftVU.Visible = value;
                panelRightGraph.Visible = value;
                panelRightVU.Visible = value;
            }
        }

        /// <summary>
        /// Handles a loaded session. It pushes the session's protocol settings and transducers to
        /// blackDisplay1 and restores the electrode readings from the right ear first, falling back
        /// to the left ear.
        /// </summary>
        private void testManager_onLoadSession(AbrisSession session)
        {
            loadedSession = session;

            var ps = session.GetProtocolSettings();
            var st = session.GetTransducer(EarSide.LeftEar, false);
            var dt = session.GetTransducer(EarSide.RightEar, false);

            blackDisplay1.UpdateSettings(ps);

            var settings = testManager.SettingHolderObj.GeneralSettings;
            var left = settings.GetTransducerObj(st, EarSide.LeftEar);
            var right = settings.GetTransducerObj(dt, EarSide.RightEar);

            // When both ears use ABRIsLtp, the left side is shown as Unspecified.
            if (st == TransducerType.ABRIsLtp && st == dt)
                left = settings.GetTransducerObj(TransducerType.Unspecified, EarSide.LeftEar);

            // When the two ears differ and one uses Boneclick, Headphones or Air, the other side
            // shows that type. If both do, the two swap: with st=Air and dt=Boneclick, right shows
            // Air and left shows Boneclick.
            if (st == TransducerType.Boneclick || st == TransducerType.Headphones || st == TransducerType.Air)
                if (st != dt)
                    right = settings.GetTransducerObj(st, EarSide.RightEar);

            if (dt == TransducerType.Boneclick || dt == TransducerType.Headphones || dt == TransducerType.Air)
                if(st != dt)
                    left = settings.GetTransducerObj(dt, EarSide.LeftEar);

            blackDisplay1.UpdateTransducer(left, right);

            // Stored statuses are cleared first, so an ear with no valid readings leaves them Off.
            stateR1 = stateR2 = stateR3 = ElectrodeStatus.Off;
            stateL1 = stateL2 = stateL3 = ElectrodeStatus.Off;
            var el = session.GetElectrodes(EarSide.RightEar, false);
            // A negative value in any of the first three slots means that ear has no usable
            // readings.
            if (el[0] >= 0 && el[1] >= 0 && el[2] >= 0)
            {
                stateR1 = AbrisSession.GetElecStatus(el[0]);
                stateR2 = AbrisSession.GetElecStatus(el[1]);
                stateR3 = AbrisSession.GetElecStatus(el[2]);
            }
            else
            {
                el = session.GetElectrodes(EarSide.LeftEar, false);
                if (el[0] >= 0 && el[1] >= 0 && el[2] >= 0)
                {
                    stateL1 = AbrisSession.GetElecStatus(el[0]);
                    stateL2 = AbrisSession.GetElecStatus(el[1]);
                    stateL3 = AbrisSession.GetElecStatus(el[2]);
                }
            }

            // el holds the right-ear readings if they were valid, otherwise the left-ear array,
            // even when that one was also rejected.
            blackDisplay1.SetElectrodeValue(el[0], el[1], el[2], 0);

            // Right-ear statuses take precedence; if neither ear had valid readings, the display
            // keeps whatever status it showed before.
            if (stateR1 != ElectrodeStatus.Off)
                blackDisplay1.SetElectrodeStatus(stateR1, stateR2, stateR3, ElectrodeStatus.Off);
            else if (stateL1 != ElectrodeStatus.Off)
                blackDisplay1.SetElectrodeStatus(stateL1, stateL2, stateL3, ElectrodeStatus.Off);
        }

        /// <summary>
        /// Empties both EEG curves and redraws the charts; unlike ResetNoiseGraph it leaves the VU
        /// meters alone.
        /// </summary>
        private void testManager_onClearGraphs()
        {
            eegCurve1.DataList.Clear();
            eegCurve2.DataList.Clear();

            chartEEGLeft.UpdateUi();
            chartEEGRight.UpdateUi();
        }

        /// <summary>
        /// Forwards live electrode readings to blackDisplay1 without changing the stored session
        /// statuses.
        /// </summary>
        private void testManager_onElectrodeValue(int v1, int v2, int v3, int v4)
        {
            blackDisplay1.SetElectrodeValue(v1,v2,v3,v4);
        }


        /// <summary>
        /// Shows live electrode statuses on blackDisplay1.
        /// </summary>
        private void testManager_onElectrodeStatus(ElectrodeStatus state1, ElectrodeStatus state2, ElectrodeStatus state3, ElectrodeStatus state4)
        {
            blackDisplay1.SetElectrodeStatus(state1, state2, state3, state4);

            // stateR1 and stateL1 end up Off, so a later ear change no longer brings back the
            // statuses from the loaded session.
            stateR1 = stateR2 = stateL3 = ElectrodeStatus.Off;
            stateL1 = stateL2 = stateL3 = ElectrodeStatus.Off;
        }

        /// <summary>
        /// Signature used to re-post testManager_onRawData to the UI thread.
        /// </summary>
        private delegate void OnRawDataDelegate(EarSide side, double[] raw, int peak, NoiseState state);

        /// <summary>
        /// Can be raised off the UI thread; it then re-queues itself with BeginInvoke and returns
        /// at once.
        /// </summary>
        private void testManager_onRawData(EarSide side, double[] raw, int peak, NoiseState state)
        {
            if (this.InvokeRequired)
            {
                OnRawDataDelegate del = testManager_onRawData;
                BeginInvoke(del, side,raw,peak,state);
                return;
            }

            // Raw data only marks the three electrodes as NotRefreshed here; plotting is done
            // through SetNewEEGVal.
            blackDisplay1.SetElectrodeStatus(ElectrodeStatus.NotRefreshed, ElectrodeStatus.NotRefreshed, ElectrodeStatus.NotRefreshed, ElectrodeStatus.Off);
        }

        /// <summary>
        /// Clears both curves, redraws the charts and sets both meters to 0 through SetNoise with
        /// EarSide.Both.
        /// </summary>
        public void ResetNoiseGraph()
        {
            eegCurve1.DataList.Clear();
            eegCurve2.DataList.Clear();

            chartEEGLeft.UpdateUi();
            chartEEGRight.UpdateUi();

            SetNoise(EarSide.Both, 0);
        }



        /// <summary>
        /// Runs when the test ear changes. It clears the curve of the ear that is no longer shown,
        /// re-shows the stored electrode data, and refreshes the settings and gain-button
        /// visibility.
        /// </summary>
        private void testManager_onEarChange()
        {
            EarSide ear = testManager.EarSide;

            // Outside historic mode the electrode values stay four zeros; in historic mode they
            // are read from the session passed to testManager_onLoadSession.
            int[] el = new int[4];
            if (testManager.IsHistoricMode)
                el = loadedSession.GetElectrodes(ear, false);

            // Only RightEar enters here: the left chart is cleared and the right-ear readings and
            // statuses are shown.
            if (ear != EarSide.LeftEar && ear != EarSide.Both)
            {
                eegCurve1.DataList.Clear();
                blackDisplay1.SetElectrodeValue(el[0], el[1], el[2], 0);
                if(stateR1 != ElectrodeStatus.Off)
                    blackDisplay1.SetElectrodeStatus(stateR1, stateR2, stateR3, ElectrodeStatus.Off);
            }
            // Only LeftEar enters here. The right chart is cleared, and electrode values are not
            // rewritten in this branch.
            if (ear != EarSide.RightEar && ear != EarSide.Both)
            {
                eegCurve2.DataList.Clear();
                if (stateL1 != ElectrodeStatus.Off)
                    blackDisplay1.SetElectrodeStatus(stateL1, stateL2, stateL3, ElectrodeStatus.Off);
            }

            // Update pretty settings in UI.
            if (testManager.Hardware?.ConnectionType == ConnectionType.UsbDevice)
                UpdateSettings(testManager.SettingHolderObj.ProtocolSettings, testManager.SettingHolderObj.GeneralSettings);

            // Redraw after either branch, and also for Both, where nothing was cleared.
            chartEEGLeft.UpdateUi();
            chartEEGRight.UpdateUi();

            // The visible gain button follows the new ear.
            UpdateRejectionButtonVisabillity();
        }

        /// <summary>
        /// Recomputes the layout factors when the drawing DPI changes. At 96 DPI, xFactor = 86/96 ≈
        /// 0.896; the layout is then redone.
        /// </summary>
        private void ABRISBanner_Paint(object sender, PaintEventArgs e)
        {
            if (e.Graphics.DpiX != dpiX)
            {
                dpiX = e.Graphics.DpiX;
                dpiY = e.Graphics.DpiY;
                xFactor = 86.0 / dpiX;
                yFactor = 86.0 / dpiY;

                ABRISBanner_Resize(null, null);
            }
        }

        /// <summary>
        /// Places the meters, gain buttons, captions, titles and charts. It is called with null
        /// arguments from the constructor and from Paint, so it must not use sender or e.
        /// </summary>
        private void ABRISBanner_Resize(object sender, EventArgs e)
        {
            // leftMeterX and rightMeterX centre each meter in its panel. All gain buttons and labels
            // use the right panel's rightMeterX.
            int leftMeterX = (panelLeftVU.Width - vuMeterLeft.Width) / 2;
            int rightMeterX = (panelRightVU.Width - vuMeterRight.Width) / 2;

            // With the meters as wide as their panels both offsets are 0, so the scaling leaves
            // them at 0.
            leftMeterX = (int)(xFactor * leftMeterX);
            rightMeterX = (int)(xFactor * rightMeterX);

            // The vertical offset is scaled by xFactor, while the button and caption offsets below
            // use yFactor.
            vuMeterLeft.Location = new Point(leftMeterX, (int)(xFactor * 20f));
            vuMeterRight.Location = new Point(rightMeterX, (int)(xFactor * 20f));

            // All four gain buttons share one position, because each panel has its own copy and
            // only one panel per side is in the table.
            gainLeftVU.Location = new Point(rightMeterX, (int)(yFactor * 85f));
            gainRightVU.Location = new Point(rightMeterX, (int)(yFactor * 85f));
            gainLeftGraph.Location = new Point(rightMeterX, (int)(yFactor * 85f));
            gainRightGraph.Location = new Point(rightMeterX, (int)(yFactor * 85f));

            gainLeftVU.Size = new Size((int)(xFactor * 60.0), (int)(yFactor * 37.0));
            gainRightVU.Size = new Size((int)(xFactor * 60.0), (int)(yFactor * 37.0));
            gainLeftGraph.Size = new Size((int)(xFactor * 60.0), (int)(yFactor * 37.0));
            gainRightGraph.Size = new Size((int)(xFactor * 60.0), (int)(yFactor * 37.0));

            labelGainRightGraph.Location = new Point(rightMeterX + 55, (int)(yFactor * 95.0));
            labelGainLeftGraph.Location = new Point(rightMeterX + 55, (int)(yFactor * 95.0));
            labelGainRightVU.Location = new Point(rightMeterX + 55, (int)(yFactor * 95.0));
            labelGainLeftVU.Location = new Point(rightMeterX + 55, (int)(yFactor * 95.0));

            labelRightVUTitel.Location = new Point(panelRightVU.Width / 2 - labelRightVUTitel.Width / 2, -4);
            labelLeftVUTitel.Location = new Point(panelLeftVU.Width / 2 - labelLeftVUTitel.Width / 2, -4);

            labelLeftGraphTitel.Location = new Point((int)(xFactor * 95.0), -4);
            labelRightGraphTitel.Location = new Point((int)(xFactor * 95.0), -4);

            // For a 176×128 panel the chart is 264×113 and starts at x = -32, so its left edge and
            // part of its width fall outside the panel.
            int chartHeight = panelLeftGraph.Height - 15;
            int chartWidth = (int)(1.5 * panelLeftGraph.Width);

            chartEEGLeft.Size = new Size(chartWidth, chartHeight);
            chartEEGLeft.Location = new Point(-32, 0);

            chartEEGRight.Size = new Size(chartWidth, chartHeight);
            chartEEGRight.Location = new Point(-32, 0);

            // For a 176-pixel panel this gives 68. These final graph-title positions replace the
            // ones set a few lines above.
            int value = panelRightVU.Width / 2 - 20;

            labelLeftGraphTitel.Location = new Point(value, 0);
            labelRightGraphTitel.Location = new Point(value, 0);
            // Keeps the meters above the gain controls that overlap them.
            vuMeterLeft.BringToFront();
            vuMeterRight.BringToFront();
        }

        /// <summary>
        /// Denote if this user control should be advanced or basic.
        /// </summary>
        public bool Advanced
        {
            get
            {
                return advanced;
            }
            set
            {
                advanced = value;

                if (advanced)
                {
                    tableLayoutPanel1.Controls.Remove(panelLeftVU);
                    tableLayoutPanel1.Controls.Remove(panelRightVU);
                    tableLayoutPanel1.Controls.Add(panelLeftGraph, 4, 0);
                    tableLayoutPanel1.Controls.Add(panelRightGraph, 0, 0);
                }
                else
                {
                    tableLayoutPanel1.Controls.Remove(panelLeftGraph);
                    tableLayoutPanel1.Controls.Remove(panelRightGraph);
                    tableLayoutPanel1.Controls.Add(panelLeftVU, 4, 0);
                    tableLayoutPanel1.Controls.Add(panelRightVU, 0, 0);
                }
            }
        }

        /// <summary>
        /// Give the objet a new noise value to work with.
        /// </summary>
        public void SetNoise(EarSide side, float value)
        {
            // A call from another thread is re-posted with BeginInvoke, so the update runs later
            // on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate
                                                  {
                                                      SetNoise(side, value);
                                                  }));
                return;
            }

            if (side != EarSide.RightEar)
                vuMeterLeft.Level = (int) value;

            if (side != EarSide.LeftEar)
                vuMeterRight.Level = (int) value;

            // Forces an immediate repaint of the invalidated meter areas.
            Update();
        }

        /// <summary>
        /// Draws one frame of raw EEG. Samples are plotted as (index, value), in green when the
        /// state is OK and red otherwise.
        /// </summary>
        public void SetNewEEGVal(EarSide side, double[] raw, NoiseState state)
        {
            // If testManager still reports 0, RawDataSize stays 0 and this is tried again on the
            // next call.
            if (RawDataSize == 0)
            {
                RawDataSize = testManager.RawDataSize;

                eegCurve1.CoordinateSystem.XAxis.Max = RawDataSize;
                eegCurve2.CoordinateSystem.XAxis.Max = RawDataSize;
                chartEEGLeft.UpdateUi();
                chartEEGRight.UpdateUi();
            }

            // Shorter frames are dropped; longer ones are cut to the first RawDataSize samples.
            if (raw.Length < RawDataSize)
                return;

            // A frame for one ear is ignored while the test is on the other ear; a frame marked
            // Both is ignored unless the test is on Both.
            if (testManager.EarSide != EarSide.Both && testManager.EarSide != side)
                return;

            Color color = Color.Green;
            if(state != NoiseState.OK)
                color = Color.Red;

            if (side != EarSide.RightEar)
            {
                eegCurve1.Color = color;
                eegCurve1.DataList.Clear();
                for (int i = 0; i < RawDataSize; i++)
                    eegCurve1.DataList.Add(new XYPoint(i, raw[i]));

                chartEEGLeft.UpdateUi();
            }

            if (side != EarSide.LeftEar)
            {
                eegCurve2.Color = color;
                eegCurve2.DataList.Clear();
                for (int i = 0; i < RawDataSize; i++)
                    eegCurve2.DataList.Add(new XYPoint(i, raw[i]));

                chartEEGRight.UpdateUi();
            }
        }

        /// <summary>
        /// Zeroes the electrode readings. Their statuses become Off on a USB connection and
        /// NotRefreshed otherwise; the fourth is Off in both cases.
        /// </summary>
        public void ResetElectrodes()
        {
            blackDisplay1.SetElectrodeValue(0, 0, 0, 0);
            if (testManager.Hardware?.ConnectionType == ConnectionType.UsbDevice)
                blackDisplay1.SetElectrodeStatus(ElectrodeStatus.Off, ElectrodeStatus.Off, ElectrodeStatus.Off, ElectrodeStatus.Off);
            else
                blackDisplay1.SetElectrodeStatus(ElectrodeStatus.NotRefreshed, ElectrodeStatus.NotRefreshed, ElectrodeStatus.NotRefreshed, ElectrodeStatus.Off);
        }


        /// <summary>
        /// Refreshes the display and gain controls from the protocol settings. A null ps returns
        /// with nothing changed. It also resets the noise graphs and meters.
        /// </summary>
        public void UpdateSettings(IAbrisProtocolSettings ps, GeneralSettings gs)
        {
            if (ps == null)
                return;

            blackDisplay1.UpdateGeneralSettings(gs);
            blackDisplay1.UpdateSettings(ps);

            string prefix = ABRISCommon.Properties.Resources.String_PlusMinus;
            string postfix = ABRISCommon.Properties.Resources.String_mVolt;

            // The caption is the prefix, the level and the postfix joined; a level of 40 puts "40"
            // between the two resource strings.
            labelGainLeftGraph.Text = prefix + ps.RejectionLevel + postfix;
            labelGainLeftVU.Text = prefix + ps.RejectionLevel + postfix;
            labelGainRightGraph.Text = prefix + ps.RejectionLevel + postfix;
            labelGainRightVU.Text = prefix + ps.RejectionLevel + postfix;

            UpdateRejectionEnabled();
            ResetNoiseGraph();
            UpdateRejectionButtonVisabillity();

            // In historic mode the gain buttons are disabled after the other updates, whatever
            // EnableButtons set before.
            if (testManager.IsHistoricMode)
            {
                gainLeftGraph.Enabled = false;
                gainLeftVU.Enabled = false;
                gainRightGraph.Enabled = false;
                gainRightVU.Enabled = false;
            }
        }

        /// <summary>
        /// Attached to OnClose but does nothing.
        /// </summary>
        private void tm_onClose()
        {
        }

        /// <summary>
        /// A right click on any gain button lowers the rejection level.
        /// </summary>
        private void gainLeftGraph_ButtonRightClick(object sender, MouseEventArgs e)
        {
            AdjustRejectionLevel(false);
        }

        private void gainRightVU_ButtonRightClick(object sender, MouseEventArgs e)
        {
            AdjustRejectionLevel(false);
        }

        private void gainRightGraph_ButtonRightClick(object sender, MouseEventArgs e)
        {
            AdjustRejectionLevel(false);
        }

        private void gainLeftVU_ButtonRightClick(object sender, MouseEventArgs e)
        {
            AdjustRejectionLevel(false);
        }

        /// <summary>
        /// A left click on any gain button raises the rejection level.
        /// </summary>
        private void gainRightVU_ButtonLeftClick(object sender, MouseEventArgs e)
        {
            AdjustRejectionLevel(true);
        }

        private void gainRightGraph_ButtonLeftClick(object sender, MouseEventArgs e)
        {
            AdjustRejectionLevel(true);
        }

        private void gainLeftVU_ButtonLeftClick(object sender, MouseEventArgs e)
        {
            AdjustRejectionLevel(true);
        }

        private void gainLeftGraph_ButtonLeftClick(object sender, MouseEventArgs e)
        {
            AdjustRejectionLevel(true);
        }

        /// <summary>
        /// Moves the protocol's rejection level one step along RejectionLevelChoices, then applies
        /// it through testManager and refreshes the UI through UpdateSettings.
        /// </summary>
        private void AdjustRejectionLevel(bool increase)
        {
            int dir = 1;

            if (!increase)
                dir = -1;

            var protSettings = testManager.SettingHolderObj.ProtocolSettings;

            // With choices {20, 40, 80} and level 40, raising gives 80 and lowering gives 20. At
            // either end, or if the level is not in the list, it stays unchanged.
            for (int i = 0; i < protSettings.RejectionLevelChoices.Length; i++)
            {
                if (protSettings.RejectionLevel == protSettings.RejectionLevelChoices[i])
                {
                    if ((i > 0 && !increase) || (increase && i < protSettings.RejectionLevelChoices.Length - 1))
                    {
                        protSettings.RejectionLevel = protSettings.RejectionLevelChoices[i + dir];
                        break;
                    }
                }
            }

            // This runs even when no step was taken, resending the current level.
            testManager.SetRejectionLevel(protSettings.RejectionLevel);

            // Update pretty settings in UI.
            UpdateSettings(testManager.SettingHolderObj.ProtocolSettings, testManager.SettingHolderObj.GeneralSettings);
        }



        /// <summary>
        /// Shows the gain button and caption only for the active ear, or hides them all when the
        /// protocol does not allow changing the level. It re-posts itself from other threads.
        /// </summary>
        private void UpdateRejectionButtonVisabillity()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateRejectionButtonVisabillity));
                return;
            }

            var protSettings = testManager.SettingHolderObj.ProtocolSettings;

            // Buttons are off
            if (!protSettings.AllowRejectionLevelChange)
            {
                gainLeftGraph.Visible = false;
                gainLeftVU.Visible = false;
                gainRightGraph.Visible = false;
                gainRightVU.Visible = false;

                labelGainLeftGraph.Visible = false;
                labelGainLeftVU.Visible = false;
                labelGainRightGraph.Visible = false;
                labelGainRightVU.Visible = false;
            }
            else // button are on.
            {
                // RightEar shows the right-side controls; LeftEar and Both both show the left-side
                // ones.
                if (testManager.EarSide == EarSide.RightEar)
                {
                    gainRightGraph.Visible = true;
                    gainRightVU.Visible = true;

                    gainLeftGraph.Visible = false;
                    gainLeftVU.Visible = false;

                    labelGainRightGraph.Visible = true;
                    labelGainRightVU.Visible = true;

                    labelGainLeftGraph.Visible = false;
                    labelGainLeftVU.Visible = false;
                }
                else
                {
                    gainRightGraph.Visible = false;
                    gainRightVU.Visible = false;

                    gainLeftGraph.Visible = true;
                    gainLeftVU.Visible = true;

                    labelGainRightGraph.Visible = false;
                    labelGainRightVU.Visible = false;

                    labelGainLeftGraph.Visible = true;
                    labelGainLeftVU.Visible = true;

                }
            }
        }

        /// <summary>
        /// Turns off increase at the last choice and decrease at the first; with a single choice
        /// both are off. It needs at least one entry in RejectionLevelChoices.
        /// </summary>
        private void UpdateRejectionEnabled()
        {
            var prot = testManager.SettingHolderObj.ProtocolSettings;
            increaseRejectionEnabled = true;
            decreaseRejectionEnabled = true;

            if (prot.RejectionLevel == prot.RejectionLevelChoices[0])
                decreaseRejectionEnabled = false;

            if (prot.RejectionLevel == prot.RejectionLevelChoices[prot.RejectionLevelChoices.Length - 1])
                increaseRejectionEnabled = false;

            gainLeftGraph.ButtonLeftEnabled = increaseRejectionEnabled;
            gainLeftGraph.ButtonRightEnabled = decreaseRejectionEnabled;
            gainRightGraph.ButtonLeftEnabled = increaseRejectionEnabled;
            gainRightGraph.ButtonRightEnabled = decreaseRejectionEnabled;
            gainLeftVU.ButtonLeftEnabled = increaseRejectionEnabled;
            gainLeftVU.ButtonRightEnabled = decreaseRejectionEnabled;
            gainRightVU.ButtonLeftEnabled = increaseRejectionEnabled;
            gainRightVU.ButtonRightEnabled = decreaseRejectionEnabled;
        }

        /// <summary>
        /// Write-only switch for all four gain buttons, which the designer creates disabled.
        /// </summary>
        public bool EnableButtons
        {
            set
            {
                gainRightVU.Enabled = value;
                gainLeftVU.Enabled = value;
                gainRightGraph.Enabled = value;
                gainLeftGraph.Enabled = value;
            }
        }

    }
}
