/*
 * Draws one wide band tympanometry result as a 3D absorbance surface, with measurement labels, as
 * an element of a print layout. Sessions are filtered to the wideband module, and each test's XML
 * is loaded into a list of test data. The element's settings (ear side and a 1-based index) then
 * pick one data matrix, which is cached until that selection changes. InitializeChart rebuilds the
 * axes, colour map, surface, grid and slice lines from that matrix, then calls ResizeElements,
 * which sizes the chart, applies the stored viewing mode and fills the labels. Printing runs on
 * the control's thread: it resizes the control to the print rectangle, rebuilds the chart and
 * copies the chart image and the label texts onto the Graphics.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using ZALNERO.Common.IaGraph3D;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.UI;
using ZALNERO.Common.XmlTools;

using ZALNERO.IMP.ImpTestUIPrint.UI;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
using ZALNERO.Titan.Suite.Impedance.WBT;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    public class PrintUIWideBandTymp3D : PrintElementBase, Common.PrintWizard.IPrintable
    {
        #region === Constants
        /// <summary>
        /// Names of the entries offered in the print-type list; the PrintType setter switches on
        /// these strings, so each must stay distinct.
        /// </summary>
        private const string DefaultType = "default";

        private const string PrintElementName = "WBT3D";
        private const string SelectEarSide = "SelectEarSide";
        private const string SelectIndex = "SelectIndex";
        private const string SelectViewAngle = "SelectViewAngle";
        private const string RotateText = "Rotate";
        private const string Border = "Border";
        #endregion

        #region === Fields
        /// <summary>
        /// Cached ear side of the last data read. The cast -1 is no named ear side, so it marks
        /// "nothing read yet", and Print(Graphics, Rectangle) draws nothing while it holds.
        /// </summary>
        private Common.GeneralSuiteAndModuleInterface.EarSide chartEarSide = (Common.GeneralSuiteAndModuleInterface.EarSide)(-1);
        /// <summary>
        /// Cached 1-based index of the last data read, compared with ElementSettings.Index to
        /// decide whether the matrix must be looked up again.
        /// </summary>
        private int chartTestDataIndex = -1;
        private readonly Chart3dControl chart3dControl;

        /// <summary>
        /// Three-step colour maps for the surface when multicolour display is off: white to blue to
        /// black for the left ear, white to red to black for the right.
        /// </summary>
        private readonly Color[] leftColor;
        private readonly Color[] multiColors;
        private readonly Color[] rightColor;

        /// <summary>
        /// The single surface curve. It is reused by every rebuild, and its arrays are replaced
        /// each time data is present.
        /// </summary>
        private readonly SurfaceCurve curve3D;
        #endregion

        #region === Constructors
        public PrintUIWideBandTymp3D()
        {
            PrintName = PrintElementName;
            PrintDisplayName = ImpCommon.Properties.Resources.Wbt3d;

            SetPrintTypes = new Common.PrintWizard.PageElementTypeCollection(new Common.PrintWizard.PageElementType(DefaultType, ImpCommon.Properties.Resources.StringTymp, true),
                                                                     new Common.PrintWizard.PageElementType(SelectEarSide, ImpCommon.Properties.Resources.SelectEarSide),
                                                                     new Common.PrintWizard.PageElementType(SelectIndex, ImpCommon.Properties.Resources.SelectIndex),
                                                                     new Common.PrintWizard.PageElementType(SelectViewAngle, ImpCommon.Properties.Resources.SelectViewAngle),
                                                                     new Common.PrintWizard.PageElementType(Border, ImpCommon.Properties.Resources.ToggleBorder),
                                                                     new Common.PrintWizard.PageElementType(RotateText, ImpCommon.Properties.Resources.Rotate));

            // Starts on the first entry, the default type, which the PrintType setter treats as no
            // command.
            base.PrintType = GetPrintTypes[0];

            Dock = DockStyle.Fill;
            BackColor = Color.Transparent;

            multiColors = new[]
            {
                Color.Red,
                Color.Orange,
                Color.Yellow,
                Color.Green,
                Color.Blue,
                Color.Indigo,
                Color.Violet
            };

            leftColor = new[]
            {
                Color.White,
                Color.Blue,
                Color.Black
            };

            rightColor = new[]
            {
                Color.White,
                Color.Red,
                Color.Black
            };

            curve3D = new SurfaceCurve();

            chart3dControl = new Chart3dControl();
            chart3dControl.AddCurve(curve3D);
            // Marks the curve as attached so the first InitializeChart removes it before deciding
            // whether to add it back.
            surfaceCurveAdded = true;

            testDataList = new List<WideBandTympanometryTestData>();

            InitializeComponent();
            UpdateResources();
        }

        private void UpdateResources()
        {
        }

        /// <summary>
        /// Constructor for real use: loads the tests, keeps the layout in step with size changes
        /// and builds the chart once at creation.
        /// </summary>
        public PrintUIWideBandTymp3D(IEnumerable<SELDAVEX.Common.DatabaseInterface.ISession> sessions)
            : this()
        {
            PopulateSessions(sessions);
            // Every resize re-runs the layout, the view-mode setup and the label text.
            Resize += ResizeElements;

            InitializeChart();
        }
        #endregion

        #region === Properties
        /// <summary>
        /// True only when the ear volume is valid and the test stopped early; in that case the
        /// volume label shows the premature-stop text and the peak-pressure label is not printed.
        /// </summary>
        private bool PrematureStop => WbTestData?.IsValidVolume == true && (WbTestData?.PrematureStopped ?? false);

        private bool useShortText;

        private WideBandTympanometrySettings wbTestSettings;

        /// <summary>
        /// Each read first re-checks the selected ear and index; when neither changed,
        /// ReadDataAndSettings returns at once and the cached matrix is returned.
        /// </summary>
        private WideBandTympTestDataMatrix WbTestData
        {
            get
            {
                ReadDataAndSettings();

                return wbTestData;
            }
        }

        private WideBandTympTestDataMatrix wbTestData;

        /// <summary>
        /// Hides the base property. The setter never stores the value; it treats the choice as a
        /// command and leaves base.PrintType on the default entry.
        /// </summary>
        public new Common.PrintWizard.PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                if ( value != null)
                {
                    switch (value.Name)
                    {
                        case SelectEarSide:
                            DisplayEarSideSelector(false);
                            break;
                        case SelectIndex:
                            DisplayIndexSelector();
                            break;
                        case SelectViewAngle:
                            DisplayViewAngleSelector();
                            break;
                        case Border:
                            {
                                // Flips the border flag and rebuilds; the border itself is drawn
                                // last in Print, over the content.
                                ElementSettings.Border = !ElementSettings.Border;
                                SetData();
                            }
                            break;
                        case RotateText:
                            {
                                //Turn 90 degrees
                                ElementSettings.Rotation += 90;
                                // Cycles the rotation through 0, 90, 180 and 270; for example 270
                                // plus 90 gives 360, which is set back to 0.
                                if (ElementSettings.Rotation >= 360)
                                {
                                    ElementSettings.Rotation = 0;
                                }
                                SetData();
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the chosen ear and index to one data matrix. The cache keys are updated before
        /// the list is checked, so with an empty list the keys change but wbTestData keeps its
        /// previous value.
        /// </summary>
        private void ReadDataAndSettings()
        {
            if (chartTestDataIndex == ElementSettings.Index
                && chartEarSide == ElementSettings.EarSide)
            {
                return;
            }

            chartTestDataIndex = ElementSettings.Index;
            chartEarSide = ElementSettings.EarSide;

            if (testDataList.Count == 0)
            {
                return;
            }
            var testDataMatrixList = new List<WideBandTympTestDataMatrix>();

            foreach (WideBandTympanometryTestData tmpHelperData in testDataList)
            {
                // Only the first matrix for the chosen ear is taken from each test; tests with no
                // data for that ear are skipped, so the index counts only the tests that have that
                // ear.
                List<WideBandTympTestDataMatrix> matrixval = tmpHelperData.GetWideBandTestDataLine(ElementSettings.EarSide);

                if (matrixval != null && matrixval.Count > 0)
                {
                    testDataMatrixList.Add(matrixval[0]);
                }
            }
            // The index is 1-based: with three matching tests, index 2 picks
            // testDataMatrixList[1], while 0, negative values or 4 leave no data.
            if (chartTestDataIndex > 0 && chartTestDataIndex - 1 < testDataMatrixList.Count)
            {
                wbTestData = testDataMatrixList[chartTestDataIndex - 1];
            }
            else
            {
                wbTestData = null;
            }
        }
        #endregion

        #region === Privates
        /// <summary>
        /// Rebuilds the whole chart from the current selection and ends by laying out the control.
        /// useShortText comes from the last SetLabelText call, so the tick density follows the
        /// previous layout pass.
        /// </summary>
        private void InitializeChart()
        {
            chart3dControl.Dock = DockStyle.None;

            chart3dControl.XAxis.Min = 226.0;
            chart3dControl.XAxis.Max = 8000.0;
            chart3dControl.YAxis.Min = 300.0;
            // Min is set above Max, so the pressure axis runs from 300 down to -600.
            chart3dControl.YAxis.Max = -600;
            chart3dControl.ZAxis.Max = 1;
            chart3dControl.ZAxis.Min = 0;

            chart3dControl.XAxis.ClearLabels();
            chart3dControl.YAxis.ClearLabels();
            chart3dControl.ZAxis.ClearLabels();
            // The frequency axis is logarithmic over 226 to 8000 Hz, so the labels at 250 to 8000
            // are spaced evenly by octave.
            chart3dControl.XAxis.Logarithmic = true;
            if (useShortText)
            {
                chart3dControl.XAxis.AddCustomLabel(500.0, " .5 ");
                chart3dControl.XAxis.AddCustomLabel(2000.0, " 2 ");
                chart3dControl.XAxis.AddCustomLabel(8000.0, " 8 ");

                chart3dControl.YAxis.LabelFormat = "F0";
                chart3dControl.YAxis.AddCustomLabel(-600.0, " -600 ");
                chart3dControl.YAxis.AddCustomLabel(-200.0, " -200 ");
                chart3dControl.YAxis.AddCustomLabel(200.0, " 200 ");

                chart3dControl.ZAxis.AddCustomLabel(0, "0%");
                chart3dControl.ZAxis.AddCustomLabel(0.5, "50%");
                chart3dControl.ZAxis.AddCustomLabel(1, "100%");
            }
            else
            {
                chart3dControl.XAxis.AddCustomLabel(250.0, " .25 ");
                chart3dControl.XAxis.AddCustomLabel(500.0, " .5 ");
                chart3dControl.XAxis.AddCustomLabel(1000.0, " 1 ");
                chart3dControl.XAxis.AddCustomLabel(2000.0, " 2 ");
                chart3dControl.XAxis.AddCustomLabel(4000.0, " 4 ");
                chart3dControl.XAxis.AddCustomLabel(8000.0, " 8 ");

                chart3dControl.YAxis.LabelFormat = "F0";
                chart3dControl.YAxis.AddCustomLabel(-600.0, " -600 ");
                chart3dControl.YAxis.AddCustomLabel(-400.0, " -400 ");
                chart3dControl.YAxis.AddCustomLabel(-200.0, " -200 ");
                chart3dControl.YAxis.AddCustomLabel(0.0, " 0 ");
                chart3dControl.YAxis.AddCustomLabel(200.0, " 200 ");

                chart3dControl.ZAxis.AddCustomLabel(0, "0%");
                chart3dControl.ZAxis.AddCustomLabel(0.2, "20%");
                chart3dControl.ZAxis.AddCustomLabel(0.4, "40%");
                chart3dControl.ZAxis.AddCustomLabel(0.6, "60%");
                chart3dControl.ZAxis.AddCustomLabel(0.8, "80%");
                chart3dControl.ZAxis.AddCustomLabel(1, "100%");
            }

            chart3dControl.XAxis.UnitText = ImpCommon.Properties.Resources.stringFrequencykHz;
            chart3dControl.YAxis.UnitText = ImpCommon.Properties.Resources.stringPressuredaPa;
            chart3dControl.ZAxis.UnitText = ImpCommon.Properties.Resources.StringWBA;

            if (WbTestData != null)
            {
                if (chartEarSide == Common.GeneralSuiteAndModuleInterface.EarSide.Right)
                {

                    // wbTestSettings holds the settings of the last test loaded by Populate, not
                    // necessarily those of the selected test. It is set whenever any test was
                    // loaded, which is the only way WbTestData can be non-null.
                    chart3dControl.SetColorMapping((wbTestSettings.ShowWithMultiColor) ? multiColors : rightColor, curve3D);
                }
                else
                {
                    chart3dControl.SetColorMapping((wbTestSettings.ShowWithMultiColor) ? multiColors : leftColor, curve3D);
                }
            }
            else
            {
                // With no data the multicolour map is applied anyway.
                chart3dControl.SetColorMapping(multiColors, curve3D);
            }

            // Each curve is detached before any re-add, and the flags record what is attached, so
            // repeated rebuilds never stack duplicate curves in the chart.
            if (gridAdded)
            {
                chart3dControl.RemoveCurve(gridCurve);
                gridAdded = false;
            }
            if (surfaceCurveAdded)
            {
                chart3dControl.RemoveCurve(curve3D);
                surfaceCurveAdded = false;
            }
            if (surfaceLinesAdded)
            {
                chart3dControl.RemoveCurve(surfaceLineX);
                chart3dControl.RemoveCurve(surfaceLineY);
                surfaceLinesAdded = false;
                surfaceLineX.Visible = false;
                surfaceLineY.Visible = false;
            }

            // With no data, or no pressures, the surface stays detached and the chart shows only
            // its axes.
            if (WbTestData != null && WbTestData.Pressures.Count > 0)
            {
                chart3dControl.AddCurve(curve3D);
                surfaceCurveAdded = true;
                gridCurve = new GridCurve(curve3D);
                chart3dControl.AddCurve(gridCurve);
                gridAdded = true;

                // The three arrays are replaced while chart updates are suspended; the values are
                // filled in after ResumeUpdate.
                chart3dControl.SuspendUpdate();
                curve3D.XData = new double[WbTestData.Frequencies.Count];
                curve3D.Data = new double[WbTestData.Frequencies.Count, WbTestData.Pressures.Count];
                curve3D.YData = new double[WbTestData.Pressures.Count];
                chart3dControl.ResumeUpdate();

                for (int i = 0; i < WbTestData.Frequencies.Count; i++)
                {
                    curve3D.XData[i] = WbTestData.Frequencies[i];
                }

                for (int i = 0; i < WbTestData.Pressures.Count; i++)
                {
                    curve3D.YData[i] = WbTestData.Pressures[i];
                }

                for (int j = 0; j < WbTestData.Pressures.Count; j++)
                {
                    for (int i = 0; i < WbTestData.Frequencies.Count; i++)
                    {
                        // Data is indexed [frequency, pressure] while Absorbance takes (pressure,
                        // frequency); swapping either pair would transpose the surface.
                        curve3D.Data[i, j] = WbTestData.Absorbance(j, i);
                    }
                }

                // Picks 50 evenly spaced frequency columns for the grid. With 200 frequencies the
                // step is 4, giving 0, 4, up to 192, and the last entry is forced to 199 so the
                // far edge is always drawn. With fewer than 50 frequencies neighbouring entries
                // repeat.
                int numXindexes = 50;
                var xIndexes = new int[numXindexes];

                for (int index = 0; index < numXindexes - 1; index++)
                {
                    xIndexes[index] = Convert.ToInt32(
                        (double)WbTestData.Frequencies.Count / numXindexes * index);
                }
                xIndexes[numXindexes - 1] = (WbTestData.Frequencies.Count - 1);

                // Same for 25 pressure rows, but with truncation instead of Convert.ToInt32
                // rounding. For example, 100 pressures give 0, 4, up to 92, then 99.
                int numYindexes = 25;
                var yIndexes = new int[numYindexes];

                for (int index = 0; index < numYindexes - 1; index++)
                {
                    yIndexes[index] = (int)((double)WbTestData.Pressures.Count / numYindexes * index);
                }
                yIndexes[numYindexes - 1] = WbTestData.Pressures.Count - 1;

                gridCurve.XIndexes = xIndexes;
                gridCurve.YIndexes = yIndexes;
            }

            // Any ear side other than Right, including the -1 marker, is titled as left.
            labelTestName.Text = ImpCommon.Properties.Resources.Wbt1 + " - " + (chartEarSide == Common.GeneralSuiteAndModuleInterface.EarSide.Right
                                            ? ImpCommon.Properties.Resources.StringRight
                                            : ImpCommon.Properties.Resources.StringLeft);

            if (WbTestData != null
                && WbTestData.Pressures.Count > 0)
            {
                // The two slice lines are created anew on each rebuild with data. Their slice
                // positions and visibility are set later by ResizeElements from the stored
                // settings.
                surfaceLineX = new SurfaceLineCurve(curve3D, true) {Thickness = 5};
                surfaceLineY = new SurfaceLineCurve(curve3D, false) {Thickness = 5};
                chart3dControl.AddCurve(surfaceLineX);
                chart3dControl.AddCurve(surfaceLineY);
                surfaceLinesAdded = true;
                surfaceLineX.Visible = true;
                surfaceLineY.Visible = true;
            }

            // Dashes are placeholders; ResizeElements below overwrites them with the measured
            // values whenever data exists.
            SetLabelText("-", "-", "-", "-", "-");

            ResizeElements(null, null);
        }

        /// <summary>
        /// Only sessions of the wideband module are read, and within them only tests whose XML has
        /// a Settings/TypeSettings/WideBandTympanometry node. Other tests in such a session are
        /// skipped.
        /// </summary>
        private void PopulateSessions(IEnumerable<SELDAVEX.Common.DatabaseInterface.ISession> sessions)
        {
            if (sessions == null)
            {
                return;
            }

            foreach (SELDAVEX.Common.DatabaseInterface.ISession session in sessions.Where(x => x.ModuleId == SELDAVEX.Common.DatabaseInterface.ModuleId.WideBandTymp.ToGuid()))
            {
                var dataDocument = new XmlDocument();

                foreach (SELDAVEX.Common.DatabaseInterface.ITest test in session.Tests)
                {
                    var dataStream = new System.IO.MemoryStream(test.Data);
                    // One XmlDocument is reused; each Load replaces the previous test's content
                    // before its root element is read.
                    dataDocument.Load(dataStream);

                    XmlElement dataElement = dataDocument.DocumentElement;
                    if (XmlHelper.SelectSingleNode(dataElement, "Settings/TypeSettings/WideBandTympanometry") != null)
                    {
                        Populate(dataElement);
                    }
                }
            }
        }

        /// <summary>
        /// Appends one parsed test in load order. That order is what the 1-based index in
        /// ReadDataAndSettings counts through.
        /// </summary>
        private void Populate(XmlElement dataElement)
        {
            if (dataElement != null)
            {
                var wbTestData = new WideBandTympanometryTestData();
                wbTestData.LoadFromXML(dataElement);
                wbTestSettings = (WideBandTympanometrySettings)wbTestData.GetTestSettings();
                testDataList.Add(wbTestData);
            }
        }

        /// <summary>
        /// Lays out the title, chart and value labels for the current size. It is called from the
        /// Resize event and at the end of each InitializeChart, with null arguments.
        /// </summary>
        private void ResizeElements(object sender, EventArgs e)
        {
            SuspendLayout();
            // The chart control is attached here on first layout rather than in the constructor.
            if (!Controls.Contains(chart3dControl))
            {
                Controls.Add(chart3dControl);
            }

            // Too narrow to centre the title: layout is skipped, but ResumeLayout still runs so
            // the SuspendLayout above stays balanced.
            if (Width < labelTestName.Size.Width)
            {
                ResumeLayout();
                return;
            }

            labelTestName.Location = new Point((Width - labelTestName.Width) / 2, 4);

            // Keeps 40 pixels at the bottom for the two label rows and a 5:4 chart shape. Height
            // 440 and Width 600 give 500 by 400; Width 450 instead gives 450 by 360.
            int chartWidth = 5 * (Height - 40) / 4 < Width
                          ? 5 * (Height - 40) / 4
                          : Width;

            chart3dControl.Size = new Size(chartWidth, (int)(chartWidth / 1.25));
            // Because the size was just set to these same values, both offsets normally come out
            // as zero, placing the chart at the top-left.
            chart3dControl.Location = new Point((chart3dControl.Width - chartWidth) / 2
                                                , (chart3dControl.Height - (int)(chartWidth / 1.25)) / 2);

            if (wbTestSettings != null)
            {
                Common.GeneralSuiteAndModuleInterface.ViewingMode mode = wbTestSettings.ViewingMode;
                // The stored mode, spin, flip and zoom are applied first, so zoom is kept even
                // when Isometric then switches the mode.
                chart3dControl.SetViewingMode(mode, wbTestSettings.SpinAngle, wbTestSettings.FlipAngle, wbTestSettings.ZoomValue);
                // Screen keeps the view stored with the test; Isometric turns at once to the
                // default perspective, keeping the stored zoom.
                if (ElementSettings.ViewAngle == Data.ViewAngle.Isometric)
                {
                    mode = Common.GeneralSuiteAndModuleInterface.ViewingMode.Caricature;
                    chart3dControl.SetAnimationSteps(0);
                    chart3dControl.SetViewingMode(mode);
                }

                if (surfaceLineX != null)
                {
                    // Slice lines are hidden in front view; mode holds Caricature after an
                    // Isometric switch, so they stay visible then.
                    surfaceLineX.Visible = mode != Common.GeneralSuiteAndModuleInterface.ViewingMode.FrontView;
                    surfaceLineX.SliceValue = wbTestSettings.PressurelineFrequency;
                }
                if (surfaceLineY != null)
                {
                    surfaceLineY.Visible = mode != Common.GeneralSuiteAndModuleInterface.ViewingMode.FrontView;
                    surfaceLineY.SliceValue = wbTestSettings.AbsorbancelineFrequency;
                }
            }
            SetLabelText();

            labelVolume.Location = new Point(4, Height - 40);
            labelResonanceFrequency.Location = new Point(4, Height - 20);
            // The second column starts 20 pixels right of the resonance label, so its x position
            // follows that label's current width.
            labelPeakPressure.Location = new Point(labelResonanceFrequency.Width + 20, Height - 40);
            labelCompliance.Location = new Point(labelResonanceFrequency.Width + 20, Height - 20);

            ResumeLayout();
        }

        /// <summary>
        /// Builds the display strings from the current matrix; with no data the labels keep their
        /// existing text.
        /// </summary>
        private void SetLabelText()
        {
            if (WbTestData == null)
            {
                return;
            }
            string c226;
            string c1000;
            string vol;
            string res;
            string peak;

            // With an invalid volume only the volume is shown, as a lower bound with no decimals;
            // for example, 5.43 prints as ">5", and every other value is a dash.
            if (!WbTestData.IsValidVolume)
            {
                vol = ">" + WbTestData.EarVolume.ToString("F0");
                c226 = "-";
                c1000 = "-";
                res = "-";
                peak = "-";
            }
            else
            {
                vol = double.IsNaN(WbTestData.EarVolume)
                            ? "-"
                            : WbTestData.EarVolume.ToString("F1");
                c226 = double.IsNaN(WbTestData.WbtValues226Hz.Compliance)
                               ? "-"
                               : WbTestData.WbtValues226Hz.Compliance.ToString("F1");
                c1000 = double.IsNaN(WbTestData.WbtValues1000Hz.Compliance)
                               ? "-"
                               : WbTestData.WbtValues1000Hz.Compliance.ToString("F1");
                // Resonance frequency needs both a value and the WBA licence flag; otherwise it
                // shows a dash.
                if (double.IsNaN(WbTestData.ResonanceFrequency)
                    || !WbTestData.HasWBALicense)
                {
                    res = "-";
                }
                else
                {
                    res = WbTestData.ResonanceFrequency.ToString("F0");
                }

                peak = double.IsNaN(WbTestData.PeakPressure)
                             ? "-"
                             : WbTestData.PeakPressure.ToString("F0");
            }

            SetLabelText(c226, c1000, vol, peak, res);
        }

        /// <summary>
        /// Note the argument order: compliance 226 Hz, compliance 1000 Hz, volume, peak, then
        /// resonance. The long texts are set first and the labels' widths are then measured against
        /// half the control width.
        /// </summary>
        private void SetLabelText(string comp226, string comp1000, string vol, string peak, string resfreq)
        {
            labelCompliance.Text = string.Format(ImpCommon.Properties.Resources.Compliance226Hz1000Hz, comp226, comp1000);
            labelVolume.Text = (PrematureStop) ? ImpCommon.Properties.Resources.stringPrematureStoppedShort
                                    : ImpCommon.Properties.Resources.StringVolume + ": " + vol + " " + ImpCommon.Properties.Resources.StringMl;
            labelPeakPressure.Text = string.Format(ImpCommon.Properties.Resources.PeakPressure, peak);
            labelResonanceFrequency.Text = ImpCommon.Properties.Resources.ResonanceFrequency + ": " + resfreq + " " + ImpCommon.Properties.Resources.Hz;


            // if the text is too long we need short text
            useShortText = labelCompliance.Width > Width / 2 - 4
                || labelResonanceFrequency.Width > Width / 2 - 4
                || labelPeakPressure.Width > Width / 2 - 4
                || labelVolume.Width > Width / 2 - 4;

            if (useShortText)
            {
                labelVolume.Text = (PrematureStop) ? ImpCommon.Properties.Resources.stringPrematureStoppedShort
                                   : ImpCommon.Properties.Resources.StringVolumeShort + ": " + vol + " " + ImpCommon.Properties.Resources.StringMl;

                labelCompliance.Text = string.Format(ImpCommon.Properties.Resources.Compliance226Hz1000HzShort, comp226, comp1000);
                labelPeakPressure.Text = string.Format(ImpCommon.Properties.Resources.PeakPressureShort, peak);
                labelResonanceFrequency.Text = string.Format(ImpCommon.Properties.Resources.stringResonanceFrequencyShort, resfreq);
            }

            // Black text is forced so the printed labels stay readable on paper.
            labelCompliance.ForeColor = Color.Black;
            labelPeakPressure.ForeColor = Color.Black;
            labelVolume.ForeColor = Color.Black;
            labelResonanceFrequency.ForeColor = Color.Black;
        }

        /// <summary>
        /// Renders the element into rect. The control is first resized to the print rectangle and
        /// the chart rebuilt, so layout, tick density and label texts match the target size.
        /// </summary>
        private void Print(Graphics content, Rectangle rect)
        {
            if (chartEarSide == (Common.GeneralSuiteAndModuleInterface.EarSide)(-1))
            {
                return;
            }

            Size = new Size(rect.Width, rect.Height);

            InitializeChart();

            Point offset = labelTestName.Location;
            offset.Offset(rect.Location);
            labelTestName.ForeColor = Color.Black;

            // The chart's own location is relative to the control, so the print rectangle's origin
            // is added to place the image on the page.
            var chartlocation = new Rectangle(rect.Location.X + chart3dControl.Location.X, rect.Location.Y + chart3dControl.Location.Y, chart3dControl.Size.Width, chart3dControl.Size.Height);

            // Forces a repaint before Print() captures the chart image, so the rebuilt surface is
            // what gets drawn.
            chart3dControl.Invalidate();
            chart3dControl.Update();
            Shapes.DrawImage(content, chartlocation, chart3dControl.Print(), ContentAlignment.MiddleCenter);
            Shapes.DrawText(content,
               new Rectangle(offset, labelTestName.Size),
               labelTestName.Text,
               labelTestName.Font,
               labelTestName.TextAlign,
               labelTestName.ForeColor,
               HotkeyPrefix.Show,
               true);

            offset = labelCompliance.Location;
            offset.Offset(rect.Location);
            Shapes.DrawText(content,
               new Rectangle(offset, labelCompliance.Size),
               labelCompliance.Text,
               labelCompliance.Font,
               labelCompliance.TextAlign,
               labelCompliance.ForeColor,
               HotkeyPrefix.Show,
               true);

            offset = labelResonanceFrequency.Location;
            offset.Offset(rect.Location);
            Shapes.DrawText(content,
               new Rectangle(offset, labelResonanceFrequency.Size),
               labelResonanceFrequency.Text,
               labelResonanceFrequency.Font,
               labelResonanceFrequency.TextAlign,
               labelResonanceFrequency.ForeColor,
               HotkeyPrefix.Show,
               true);

            // The peak-pressure line is left out for a premature stop.
            if (!PrematureStop)
            {
                offset = labelPeakPressure.Location;
                offset.Offset(rect.Location);
                Shapes.DrawText(content,
                    new Rectangle(offset, labelPeakPressure.Size),
                    labelPeakPressure.Text,
                    labelPeakPressure.Font,
                    labelPeakPressure.TextAlign,
                    labelPeakPressure.ForeColor,
                    HotkeyPrefix.Show,
                    true);
            }

            offset = labelVolume.Location;
            offset.Offset(rect.Location);
            Shapes.DrawText(content,
               new Rectangle(offset, labelVolume.Size),
               labelVolume.Text,
               labelVolume.Font,
               labelVolume.TextAlign,
               labelVolume.ForeColor,
               HotkeyPrefix.Show,
               true);
        }

        /// <summary>
        /// In design mode no data is drawn, only the element's name centred in the rectangle as a
        /// placeholder.
        /// </summary>
        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            label3DGraph.Text = ImpCommon.Properties.Resources.Wbt3d;
            label3DGraph.Location = new Point((rect.Width - label3DGraph.Width) / 2,
                                              rect.Height / 2 - 10);
            Point offset = label3DGraph.Location;
            offset.Offset(rect.Location);
            label3DGraph.ForeColor = Color.Black;
            Shapes.DrawText(content,
                            new Rectangle(offset, label3DGraph.Size),
                            label3DGraph.Text,
                            label3DGraph.Font,
                            label3DGraph.TextAlign,
                            label3DGraph.ForeColor,
                            HotkeyPrefix.Show,
                            true);
        }

        private void DisplayViewAngleSelector()
        {
            var viewAngleForm = new ViewAngleSelector
            {
                ViewAngle = ElementSettings.ViewAngle
            };

            // Settings change only on OK; cancelling leaves the view angle and the chart
            // untouched.
            if (viewAngleForm.ShowDialog(this) == DialogResult.OK)
            {
                ElementSettings.ViewAngle = viewAngleForm.ViewAngle;
                SetData();
            }
        }
        #endregion

        #region === IPrintable Members
        public void Print(Graphics content, Common.PrintWizard.IControl controlRef, Common.PrintWizard.PrintMode printMode)
        {
            // Maps the wizard's print mode to a flag: only Design shows the placeholder.
            Print(content, controlRef, printMode == Common.PrintWizard.PrintMode.Design);
        }

        private void Print(Graphics content, Common.PrintWizard.IControl controlRef, bool designMode)
        {
            // Drawing touches controls, so a call from another thread re-enters this method on the
            // control's thread with the same arguments.
            if (InvokeRequired)
            {
                object[] args = { content, controlRef, designMode };
                Invoke(new PrintDelegate(Print), args);
            }
            else
            {
                content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                content.SmoothingMode = SmoothingMode.AntiAlias;

                // rect is passed by reference, so the rotation call may change the rectangle; all
                // drawing afterwards uses the value it leaves.
                var rect = Rectangle.Truncate(controlRef.PrintBounds);
                Shapes.Rotate(content, ref rect, ElementSettings.Rotation);


                if (designMode)
                {
                    PrintForDesignMode(content, rect);
                }
                else
                {
                    Print(content, rect);
                }

                // The border is drawn after the content so it sits on top.
                if (ElementSettings.Border)
                {
                    DrawBorder(content, rect);
                }
            }
        }
        #endregion

        /// <summary>
        /// Releases the designer container's components before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUIWideBandTymp3D));
            this.labelTestName = new ZALNERO.Common.UI.Label();
            this.label3DGraph = new ZALNERO.Common.UI.Label();
            this.labelResonanceFrequency = new ZALNERO.Common.UI.Label();
            this.labelPeakPressure = new ZALNERO.Common.UI.Label();
            this.labelCompliance = new ZALNERO.Common.UI.Label();
            this.labelVolume = new ZALNERO.Common.UI.Label();
            this.SuspendLayout();
            // 
            // labelTestName
            // 
            resources.ApplyResources(this.labelTestName, "labelTestName");
            this.labelTestName.Name = "labelTestName";
            this.labelTestName.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTestName.Trim = false;
            // 
            // label3DGraph
            // 
            resources.ApplyResources(this.label3DGraph, "label3DGraph");
            this.label3DGraph.Name = "label3DGraph";
            this.label3DGraph.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3DGraph.Trim = false;
            // 
            // labelResonanceFrequency
            // 
            resources.ApplyResources(this.labelResonanceFrequency, "labelResonanceFrequency");
            this.labelResonanceFrequency.Name = "labelResonanceFrequency";
            this.labelResonanceFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelResonanceFrequency.Trim = false;
            // 
            // labelPeakPressure
            // 
            resources.ApplyResources(this.labelPeakPressure, "labelPeakPressure");
            this.labelPeakPressure.Name = "labelPeakPressure";
            this.labelPeakPressure.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPeakPressure.Trim = false;
            // 
            // labelCompliance
            // 
            resources.ApplyResources(this.labelCompliance, "labelCompliance");
            this.labelCompliance.Name = "labelCompliance";
            this.labelCompliance.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelCompliance.Trim = false;
            // 
            // labelVolume
            // 
            resources.ApplyResources(this.labelVolume, "labelVolume");
            this.labelVolume.Name = "labelVolume";
            this.labelVolume.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelVolume.Trim = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelVolume);
            this.Controls.Add(this.labelCompliance);
            this.Controls.Add(this.labelPeakPressure);
            this.Controls.Add(this.labelResonanceFrequency);
            this.Controls.Add(this.label3DGraph);
            this.Controls.Add(this.labelTestName);
            this.Name = "PrintUIWideBandTymp3D";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private IContainer components;
        private Common.UI.Label labelTestName;
        private Common.UI.Label label3DGraph;
        private Common.UI.Label labelResonanceFrequency;
        private Common.UI.Label labelPeakPressure;
        private Common.UI.Label labelCompliance;
        private Common.UI.Label labelVolume;

        /// <summary>
        /// Slice lines along the two axes of the surface, recreated by each InitializeChart with
        /// data.
        /// </summary>
        private SurfaceLineCurve surfaceLineY;
        private SurfaceLineCurve surfaceLineX;
        private GridCurve gridCurve;
        /// <summary>
        /// Flags recording which curves are currently attached to the chart, so InitializeChart
        /// removes only those it added.
        /// </summary>
        private bool surfaceLinesAdded;
        private bool gridAdded;
        private bool surfaceCurveAdded;
        /// <summary>
        /// All loaded tests in load order, filled by Populate; ReadDataAndSettings picks from it by
        /// ear side and index.
        /// </summary>
        private readonly List<WideBandTympanometryTestData> testDataList;
    }
}
