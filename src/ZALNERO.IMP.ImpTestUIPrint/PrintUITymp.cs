/*
 * Renders one stored tympanometry test as a printable page element: a pressure/admittance chart
 * plus a strip of result labels. The sessions constructor parses every impedance test whose XML
 * holds tympanometry settings into testDataList, then builds the child controls and the chart.
 * InitializeChart picks the 1-based ElementSettings.Index entry and the selected ear, fills the
 * labels, adds the Y, G and B curves, the volume bar and the normative box, and calls ResizeGraph
 * to scale the Y axes. Print and PrintForDesignMode rebuild the chart when the ear or index has
 * changed since the last build, then draw the chart and labels into the page rectangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.UI;
using static ZALNERO.Common.UI.Colors;
using ZALNERO.Common.XmlTools;
using ZALNERO.IMP.ImpTestUIPrint.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

using SELDAVEX.Common.DatabaseInterface;

using ImpCommon.Properties;

using Math = System.Math;

namespace ZALNERO.IMP.ImpTestUIPrint {
    public sealed class PrintUITymp : PrintElementBase, IPrintable, IDisposable {
        #region constants

        /// <summary>
        /// Names of the page element types offered for this element; the PrintType setter switches
        /// on these names to run the matching menu action.
        /// </summary>
        private const string Border = "Border";
        private const string DefaultType = "default";
        private const string PrintElementName = "Tymp";
        private const string RotateText = "Rotate";
        private const string SelectEarSide = "SelectEarSide";
        private const string SelectIndex = "SelectIndex";
        private const string SelectGraphs = "SelectGraphs";
        private const string SetZoomfactor = "SetZoomFactor";

        #endregion constants

        #region members

        /// <summary>
        /// Chart control that hosts every curve; created in InitializeComponent and disposed in
        /// Dispose.
        /// </summary>
        private Chart chart;
        /// <summary>
        /// Coordinate system shared by the Y, G and B curves, the line curve and the normative box;
        /// the volume bar gets its own system.
        /// </summary>
        private CoordinateSystem coordinateSystem;
        private Curve volCurve;
        private Curve tympCurve;
        private LineCurve normativeBox;

        private PrintUITympLabels tympLables;

        private List<TympanometryTestData> testDataList;

        /// <summary>
        /// Test currently shown, picked from testDataList by the 1-based ElementSettings.Index.
        /// </summary>
        private TympanometryTestData testData;

        /// <summary>
        /// When true, the curve builders subtract the scaled ear canal volume from each Y value;
        /// InitializeChart always sets it to true.
        /// </summary>
        private bool showCompensated;

        /// <summary>
        /// Ear side used for the last chart build; the print methods compare it with
        /// ElementSettings.EarSide to decide whether to rebuild.
        /// </summary>
        private EarSide chartEarSide;

        /// <summary>
        /// Index used for the last chart build, compared with ElementSettings.Index in
        /// PrintForDesignMode.
        /// </summary>
        private int chartTestDataIndex;

        /// <summary>
        /// Set after the graph selection or zoom dialog runs so the next design print rebuilds the
        /// chart, then cleared there.
        /// </summary>
        private bool showenGraphsChanged;

        /// <summary>
        /// Largest plotted Y value since the last InitializeChart; reset to 0 there, raised by the
        /// curve builders and read by the Auto zoom in ResizeGraph.
        /// </summary>
        private double maxYvalue;

        /// <summary>
        /// Zoom factor used by ZoomFactor.Screen; taken from the stored data line, or 1 when no
        /// test is selected.
        /// </summary>
        private double screenZoomFactor;

        #endregion members

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintUITymp"/> class.
        /// </summary>
        public PrintUITymp() {
            // Registers the element under its internal name and its localized display name.
            PrintName = PrintElementName;
            PrintDisplayName = ImpCommon.Properties.Resources.StringTymp;
            // Only the first type is marked with true; the other six are menu actions handled by
            // the PrintType setter.
            SetPrintTypes = new PageElementTypeCollection(
                new PageElementType(DefaultType, ImpCommon.Properties.Resources.StringTymp, true),
                new PageElementType(SelectEarSide, ImpCommon.Properties.Resources.SelectEarSide, false),
                new PageElementType(SelectIndex, ImpCommon.Properties.Resources.SelectIndex, false),
                new PageElementType(SelectGraphs, ImpCommon.Properties.Resources.SelectGraphs, false),
                new PageElementType(SetZoomfactor, ImpCommon.Properties.Resources.SetZoomFactor, false),
                new PageElementType(Border, ImpCommon.Properties.Resources.ToggleBorder, false),
                new PageElementType(RotateText, ImpCommon.Properties.Resources.Rotate, false));
            // Assigned through base so the hiding PrintType setter, which would run menu actions,
            // is bypassed.
            base.PrintType = GetPrintTypes[0];

            // Empty until PopulateSessions fills it; InitializeChart treats an out-of-range index
            // as "no test".
            testDataList = new List<TympanometryTestData>();
            Dock = DockStyle.Fill;
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintUITymp" /> class.
        /// </summary>
        /// <param name="sessions">The sessions.</param>
        public PrintUITymp(IEnumerable<ISession> sessions)
            : this() {
            // Must run before InitializeComponent, because InitializeChart reads testDataList to
            // pick the test to draw.
            PopulateSessions(sessions);

            InitializeComponent();

            // Hooked only after the first build, so later size changes rescale the axes;
            // InitializeChart already calls ResizeGraph itself.
            Resize += ResizeGraph;
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent() {
            SuspendLayout();

            tympLables = new PrintUITympLabels {
                Dock = DockStyle.Bottom,
                VolumeUnit = ImpCommon.Properties.Resources.StringMl,
                PressureUnit = ImpCommon.Properties.Resources.StringDapa
            };
            Controls.Add(tympLables);

            chart = new Chart();
            Controls.Add(chart);
            InitializeChart();
            ResumeLayout(false);
        }

        /// <summary>
        /// Initializes the chart.
        /// </summary>
        private void InitializeChart() {
            // Resets the running maximum so Auto zoom reflects only the curves added in this
            // build.
            maxYvalue = 0;

            // Clears previous curves because this method runs again whenever the print methods
            // detect a changed ear side or index.
            chart.ClearAll();

            chartEarSide = ElementSettings.EarSide;
            chartTestDataIndex = ElementSettings.Index;

            showCompensated = true;

            // first, create the graphs that will compose the chart:
            volCurve = chart.NewCurve<BarCurve>();
            // The line curve is created and bound to the shared coordinate system, but is never
            // added to the chart or filled with points.
            tympCurve = chart.NewCurve<LineCurve>();
            normativeBox = chart.NewCurve<LineCurve>();
            normativeBox.LineStyle = LineStyle.MEDIUM_DASHES;

            // second, create a coordinate system for the charts:
            coordinateSystem = chart.NewCoordinateSystem();

            // finally, adjust the charts to their assigned coordinate systems
            // graph
            tympCurve.CoordinateSystem = coordinateSystem;
            // The volume bar gets a separate coordinate system so its Y labels can be capped at 3
            // independently of the main axis.
            volCurve.CoordinateSystem = chart.NewCoordinateSystem();
            normativeBox.CoordinateSystem = coordinateSystem;
            // chart
            chart.BackColor = Color.Transparent;
            chart.Location = new Point(0, 0);
            chart.Name = "Tymp Chart";
            chart.ShowCoordinateSystems = true;
            chart.TabIndex = 0;
            chart.Dock = DockStyle.Top;
            chart.CurvesInFront = true;
            chart.TitleTextColor = Color.Black;

            // graph
            var xAxis = coordinateSystem.XAxis;
            // Pressure range -600 to 450 daPa; labels at -600, -300 and 300 and a grid across
            // -600..300 are added explicitly.
            xAxis.Min = -600;
            xAxis.Max = 450;
            xAxis.SetUnits(ImpCommon.Properties.Resources.StringDapa, 1);
            xAxis.Logarithmic = false;
            xAxis.LabelFormat = "0";
            xAxis.AddCustomLabel(-600, "-600");
            xAxis.AddCustomLabel(-300, "-300");
            xAxis.AddCustomLabel(300, "300");
            xAxis.SetAutoGrid(-600, 300, 3, LineStyle.SHORT_DASHES);
            xAxis.OrderIndex = -1;
            xAxis.AxisPlacement = Placement.FLOATING;
            xAxis.FloatingAxisLocation = 0;
            // graph
            var yAxis = coordinateSystem.YAxis;
            // The main Y axis puts its text on the outer side, while the volume bar axis below
            // puts its text on the inner side.
            yAxis.TextPlacement = Placement.OUTER;
            yAxis.TextPlacementSide = Placement.OUTER;
            yAxis.LabelFormat = "0";
            yAxis.AxisPlacement = Placement.FLOATING;
            yAxis.FloatingAxisLocation = 0;
            yAxis.SetUnits(ImpCommon.Properties.Resources.StringMl, 1);
            // volcurve
            ((BarCurve)volCurve).BarWidth = 10;
            // Right ear is drawn in red and left ear in blue, here and in each curve builder.
            if (ElementSettings.EarSide == EarSide.Right) {
                volCurve.Color = Color.Red;
            } else {
                volCurve.Color = Color.Blue;
            }
            volCurve.CoordinateSystem.YAxis.SetUnits(ImpCommon.Properties.Resources.StringMl, 1);
            var yAxis2 = volCurve.CoordinateSystem.YAxis;
            yAxis2.TextPlacement = Placement.INNER;
            yAxis2.TextPlacementSide = Placement.INNER;
            yAxis2.LabelFormat = "0";
            yAxis2.SetUnits(ImpCommon.Properties.Resources.StringMl, 1);
            yAxis2.AxisPlacement = Placement.FLOATING;
            // Initial labels for the bar axis; ResizeGraph clears and replaces them on every
            // resize.
            yAxis2.AddLabels(0, 3, 3);

            var xAxis2 = volCurve.CoordinateSystem.XAxis;
            xAxis2.Min = -600;
            xAxis2.Max = 450;
            xAxis2.AxisPlacement = Placement.FLOATING;

            TympanometryTestDataLine testDataLineCurve;
            TympanometrySettings settings;
            // ElementSettings.Index is 1-based; 0 or a value above the list count falls to the
            // else branch, so index 1 maps to testDataList[0].
            if (chartTestDataIndex > 0 && chartTestDataIndex <= testDataList.Count) {
                testData = testDataList[chartTestDataIndex - 1];
                testDataLineCurve = (TympanometryTestDataLine)testData.GetTestDataLineEarSide(ElementSettings.EarSide);
                // A test without data for the selected ear gets an empty data line, so the code
                // below never needs to null-check it.
                if (testDataLineCurve == null) {
                    testDataLineCurve = new TympanometryTestDataLine {
                        earSide = ElementSettings.EarSide
                    };
                } else {
                    screenZoomFactor = testDataLineCurve.ZoomFactor;
                }

                // Settings come from the same test, so the probe tone, view term, gradient and
                // normative box all match the plotted data.
                settings = (TympanometrySettings)testData.GetTestSettings();
            } else {
                // With no test selected, a blank data line and default settings at 226 Hz with a
                // zoom factor of 1 still produce an empty, labelled chart.
                testDataLineCurve = new TympanometryTestDataLine {
                    earSide = ElementSettings.EarSide
                };
                settings = new TympanometrySettings();
                settings.ProbeToneFrequency = 226;
                screenZoomFactor = 1;
            }

            // The title uses the data line's ear side, which for a freshly created line equals
            // ElementSettings.EarSide.
            if (testDataLineCurve.earSide == EarSide.Right) {
                chart.TitleText = ImpCommon.Properties.Resources.StringTymp + " " + settings.ProbeToneFrequency + " " + ImpCommon.Properties.Resources.StringHz + " " + ImpCommon.Properties.Resources.StringRight;
            } else {
                chart.TitleText = ImpCommon.Properties.Resources.StringTymp + " " + settings.ProbeToneFrequency + " " + ImpCommon.Properties.Resources.StringHz + " " + ImpCommon.Properties.Resources.StringLeft;
            }

            tympLables.SetTympTerminoligy(settings.TympViewTerm);

            // Only a 226 Hz probe tone viewed as static admittance is labelled in ml; every other
            // combination uses mmho for the Y axis, compliance and volume gradient.
            if (settings.ProbeToneFrequency == 226 && settings.TympViewTerm == TympViewTerm.AdmittanceStatic) {
                coordinateSystem.YAxis.SetUnits(ImpCommon.Properties.Resources.StringMl, 1);
                tympLables.ComplianceUnit = ImpCommon.Properties.Resources.StringMl;
                if (settings.Gradient == Gradient.Volume) {
                    tympLables.GradientUnit = ImpCommon.Properties.Resources.StringMl;
                } else if (settings.Gradient == Gradient.Pressure) {
                    tympLables.GradientUnit = ImpCommon.Properties.Resources.StringDapa;
                } else {
                    tympLables.GradientUnit = "";
                }
            } else {
                coordinateSystem.YAxis.SetUnits(ImpCommon.Properties.Resources.StringMmho, 1);
                tympLables.ComplianceUnit = ImpCommon.Properties.Resources.StringMmho;
                if (settings.Gradient == Gradient.Volume) {
                    tympLables.GradientUnit = ImpCommon.Properties.Resources.StringMmho;
                } else if (settings.Gradient == Gradient.Pressure) {
                    tympLables.GradientUnit = ImpCommon.Properties.Resources.StringDapa;
                } else {
                    tympLables.GradientUnit = "";
                }
            }

            // For an invalid volume, every label except volume shows "-".
            if (!testDataLineCurve.IsValidVolume) {
                // Near-zero volume shows "-"; otherwise the value is prefixed with "> " and
                // rounded by probe tone: 2.46 gives "> 2" at 226 Hz and "> 2.5" at 1000 Hz.
                if (testDataLineCurve.EarChannelVolume < 0.0001) {
                    tympLables.VolumeValue = "-";
                } else {
                    var volumeString = settings.ProbeToneFrequency < 700 ? "0" : "0.0";
                    tympLables.VolumeValue = "> " + testDataLineCurve.EarChannelVolume.ToString(volumeString);
                }

                tympLables.PressureValue = "-";
                tympLables.ComplianceValue = "-";
                tympLables.GradientValue = "-";
            } else {
                tympLables.VolumeValue = testDataLineCurve.EarChannelVolume.ToString("0.00");

                // A NaN value, or one that truncates to 32700, is shown as "-" instead of a
                // number; the same check guards compliance and gradient.
                if (!double.IsNaN(testDataLineCurve.PeakPressure) && (int)testDataLineCurve.PeakPressure != 32700) {
                    tympLables.PressureValue = testDataLineCurve.PeakPressure.ToString("0");
                } else {
                    tympLables.PressureValue = "-";
                }

                if (!double.IsNaN(testDataLineCurve.PeakCompliance) && (int)testDataLineCurve.PeakCompliance != 32700) {
                    tympLables.ComplianceValue = testDataLineCurve.PeakCompliance.ToString("0.00");
                } else {
                    tympLables.ComplianceValue = "-";
                }

                // A gradient value is written only when VolumeGradient passes the check;
                // settings.Gradient then decides whether the volume, pressure or ratio gradient is
                // shown.
                if (!double.IsNaN(testDataLineCurve.VolumeGradient) && (int)testDataLineCurve.VolumeGradient != 32700) {
                    if (settings.Gradient == Gradient.Volume) {
                        tympLables.GradientValue = testDataLineCurve.VolumeGradient.ToString("0.00");
                    } else if (settings.Gradient == Gradient.Pressure) {
                        tympLables.GradientValue = testDataLineCurve.PressureGradient.ToString("0");
                    } else {
                        tympLables.GradientValue = testDataLineCurve.RatioGradient.ToString("0.00");
                    }
                }
            }

            // add the graphs to the chart

            if (ElementSettings.ShowY) {
                // Each selected curve builder also raises maxYvalue, which ResizeGraph reads for
                // Auto zoom.
                chart.AddCurve(100, CreateCurveY(testDataLineCurve));
            }

            if (ElementSettings.ShowG) {
                chart.AddCurve(101, CreateCurveG(testDataLineCurve));
            }

            if (ElementSettings.ShowB) {
                chart.AddCurve(102, CreateCurveB(testDataLineCurve));
            }

            // The ear canal volume is drawn as a single bar at pressure 350, inside the bar axis
            // range of -600 to 450.
            volCurve.DataList.Add(new XYPoint(350, testDataLineCurve.EarChannelVolume));
            chart.AddCurve(75, volCurve);

            // The normative box is drawn only at 226 Hz, because the check requires both
            // visibility and that frequency.
            if (settings.NormativeBoxVisable && settings.ProbeToneFrequency == 226) {
                normativeBox.DataList.Clear();
                // Five corners trace a closed rectangle: top-left, top-right, bottom-right,
                // bottom-left, and back to top-left.
                normativeBox.DataList.Add(new XYPoint(settings.NormativeBoxMinPRessure, settings.NormativeBoxMaxVolume));
                normativeBox.DataList.Add(new XYPoint(settings.NormativeBoxMaxPressure, settings.NormativeBoxMaxVolume));
                normativeBox.DataList.Add(new XYPoint(settings.NormativeBoxMaxPressure, settings.NormativeBoxMinVolume));
                normativeBox.DataList.Add(new XYPoint(settings.NormativeBoxMinPRessure, settings.NormativeBoxMinVolume));
                normativeBox.DataList.Add(new XYPoint(settings.NormativeBoxMinPRessure, settings.NormativeBoxMaxVolume));
                chart.AddCurve(50, normativeBox);
            }

            // Called after all curves are added so the Auto zoom sees the final maxYvalue.
            ResizeGraph(null, null);
        }

        /// <summary>
        /// Populates the sessions.
        /// </summary>
        /// <param name="isessions">The isessions.</param>
        private void PopulateSessions(IEnumerable<ISession> isessions) {
            // A null sequence leaves the list empty; only sessions whose ModuleId matches the
            // impedance module are read.
            if (isessions != null) {
                foreach (var session in isessions) {
                    if (session.ModuleId == ModuleId.Impedance.ToGuid()) {
                        // A single document is reused for every test of a session; each Load
                        // replaces its content. With XmlResolver set to null, external resources
                        // referenced by the XML are not resolved.
                        var doc = new XmlDocument();
                        doc.XmlResolver = null;
                        foreach (var m_Test in session.Tests) {
                            var btStream = new MemoryStream(m_Test.Data);
                            doc.Load(btStream);
                            var dataElement = doc.DocumentElement;
                            // check if test/tymp
                            if (XmlHelper.SelectSingleNode(dataElement, "Settings/TypeSettings/Tympanometry") != null) {
                                Populate(dataElement);
                            }
                        }
                    }
                }
            }

            // Same 1-based mapping as InitializeChart: index 2 selects the second tympanometry
            // test found.
            if (ElementSettings.Index > 0 && ElementSettings.Index <= testDataList.Count) {
                testData = testDataList[ElementSettings.Index - 1];
            }
        }

        /// <summary>
        /// Populates the specified data element.
        /// </summary>
        /// <param name="dataElement">The data element.</param>
        private void Populate(XmlElement dataElement) {
            // A null element is skipped, so no blank entry is added to the list.
            if (dataElement != null) {
                var tympData = new TympanometryTestData();
                tympData.LoadFromXML(dataElement);
                testDataList.Add(tympData);
            }
        }

        /// <summary>
        /// Resizes the graph.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ResizeGraph(object sender, EventArgs e) {
            // Recomputes the chart height and both Y ranges from the current control size and zoom
            // setting; it runs on every Resize and at the end of InitializeChart.
            SuspendLayout();

            var size = Size;
            // The chart leaves 40 pixels at the bottom for the labels, but only when the control
            // is taller than 41 pixels: a height of 275 gives a chart height of 235.
            if (Height > 41) { size.Height -= 40; }
            chart.Size = size;

            var width = Width;
            var height = Height - 35; //// Usefull Height of PanelPreview2
            double max;
            switch (ElementSettings.ZoomFactor) {
                case ZoomFactor.Undefined:
                case ZoomFactor.None:
                    // Base Y maximum from the usable area; width 380 and height 275 give height
                    // 240, so max = 210 / (350 * 0.2857142857142857) = 2.1.
                    max = (height - 30) / ((width - 30) * 0.2857142857142857);
                    break;
                case ZoomFactor.Auto:
                    max = (height - 30) / ((width - 30) * 0.2857142857142857);
                    // Auto halves the base when the data peak is under half of it, quadruples it
                    // when over twice, and doubles it when merely above: with a base of 2.1 and a
                    // peak of 0.8, max becomes 1.05.
                    max = maxYvalue < 0.5 * max ? max *= 0.5 : maxYvalue > 2 * max ? max *= 4 : maxYvalue > max ? max *= 2 : max;
                    break;
                case ZoomFactor.Screen:
                    // The Screen and Fixed cases multiply the same base by a factor: Fixed0_5
                    // turns 2.1 into 1.05 and Fixed4 turns it into 8.4.
                    max = screenZoomFactor * (height - 30) / ((width - 30) * 0.2857142857142857);
                    break;
                case ZoomFactor.Fixed0_1:
                    max = 0.1 * (height - 30) / ((width - 30) * 0.2857142857142857);
                    break;
                case ZoomFactor.Fixed0_2:
                    max = 0.2 * (height - 30) / ((width - 30) * 0.2857142857142857);
                    break;
                case ZoomFactor.Fixed0_3:
                    max = 0.3 * (height - 30) / ((width - 30) * 0.2857142857142857);
                    break;
                case ZoomFactor.Fixed0_4:
                    max = 0.4 * (height - 30) / ((width - 30) * 0.2857142857142857);
                    break;
                case ZoomFactor.Fixed0_5:
                    max = 0.5 * (height - 30) / ((width - 30) * 0.2857142857142857);
                    break;
                case ZoomFactor.Fixed2:
                    max = 2 * (height - 30) / ((width - 30) * 0.2857142857142857);
                    break;
                case ZoomFactor.Fixed4:
                    max = 4 * (height - 30) / ((width - 30) * 0.2857142857142857);
                    break;
                default:
                    max = (height - 30) / ((width - 30) * 0.2857142857142857);
                    break;
            }

            // The maximum is capped at 20, and the minimum sits 15% of it below zero, so for max
            // 1.05 the range runs from -0.1575 to 1.05.
            if (max > 20) { max = 20; }
            var min = -max * 0.15;

            // The label and grid step count is the truncated maximum, so 1.05 gives 1 and 8.4
            // gives 8.
            var scale = (int)max;
            // A non-positive maximum from a very small control is raised to 0.1; min and scale
            // keep the values computed before this step.
            if (max <= 0) {
                max = 0.1;
            }

            // graph
            var yAxis1 = coordinateSystem.YAxis;
            yAxis1.Max = max;
            yAxis1.Min = min;
            yAxis1.ClearLabels();
            yAxis1.AddLabels(0, scale, scale);
            yAxis1.SetAutoGrid(0, scale, scale, LineStyle.SHORT_DASHES);

            // The bar axis uses at most three label steps, so a scale of 8 becomes 3 there.
            scale = Math.Min(scale, 3);
            // volcurve
            var yAxis2 = volCurve.CoordinateSystem.YAxis;
            // Both Y axes share the same range, so the volume bar lines up with the admittance
            // curves.
            yAxis2.Max = max;
            yAxis2.Min = min;
            yAxis2.ClearLabels();
            yAxis2.AddLabels(0, scale, scale);

            ResumeLayout();
        }

        /// <summary>
        /// Creates the curveY.
        /// </summary>
        /// <param name="testDataLine">The test data line.</param>
        /// <returns></returns>
        private LineCurve CreateCurveY(TympanometryTestDataLine testDataLine) {
            // Builds the admittance magnitude curve from the stored points, keeping their X
            // pressures.
            var lineCurve = chart.NewCurve<LineCurve>();
            var values = new List<XYPoint>();

            var resultData = testDataLine.ResultData;
            // Compensation scales the ear volume by the probe tone relative to 226 Hz: 1.2 stays
            // 1.2 at 226 Hz and becomes 3.6 at 678 Hz.
            var correctionFactor = testDataLine.EarChannelVolume * (testDataLine.ProbeFrequcncy / 226d);

            for (int i = 0; i < resultData.DataList.Count; i++) {
                if (showCompensated) {
                    var newY = resultData.GetY(i) - correctionFactor;
                    values.Add(new XYPoint(resultData.GetX(i), newY));
                    // Each plotted Y value raises maxYvalue, so Auto zoom covers the curve.
                    maxYvalue = Math.Max(maxYvalue, newY);
                } else {
                    values.Add(new XYPoint(resultData.GetX(i), resultData.GetY(i)));
                    maxYvalue = Math.Max(maxYvalue, resultData.GetY(i));
                }
            }

            // The curve is created by the chart but becomes visible only when InitializeChart
            // passes it to AddCurve.
            lineCurve.DataList = values;
            lineCurve.CoordinateSystem = coordinateSystem;
            if (ElementSettings.EarSide == EarSide.Right) {
                lineCurve.Color = Color.Red;
            } else {
                lineCurve.Color = Color.Blue;
            }

            return lineCurve;
        }

        /// <summary>
        /// Creates the curveG.
        /// </summary>
        /// <param name="testDataLine">The test data line.</param>
        /// <returns></returns>
        private LineCurve CreateCurveG(TympanometryTestDataLine testDataLine) {
            // Builds the conductance curve, drawn in medium dashes, by projecting each magnitude
            // onto the cosine of its phase.
            var lineCurve = chart.NewCurve<LineCurve>();
            lineCurve.LineStyle = LineStyle.MEDIUM_DASHES;
            var values = new List<XYPoint>();

            var resultData = testDataLine.ResultData;
            var correctionFactor = testDataLine.EarChannelVolume * (testDataLine.ProbeFrequcncy / 226d);

            for (int i = 0; i < resultData.DataList.Count; i++) {
                if (showCompensated) {
                    // The phase is converted from degrees to radians: a compensated magnitude of
                    // 2.0 at 60° gives 2.0 * 0.5 = 1.0.
                    var newY = (resultData.GetY(i) - correctionFactor) * Math.Cos(resultData.GetPhase(i) * (Math.PI / 180));
                    values.Add(new XYPoint(resultData.GetX(i), newY));
                    maxYvalue = Math.Max(maxYvalue, newY);
                } else {
                    var newY = resultData.GetY(i) * Math.Cos(resultData.GetPhase(i) * (Math.PI / 180));
                    values.Add(new XYPoint(resultData.GetX(i), newY));
                    maxYvalue = Math.Max(maxYvalue, newY);
                }
            }

            lineCurve.DataList = values;
            lineCurve.CoordinateSystem = coordinateSystem;
            if (ElementSettings.EarSide == EarSide.Right) {
                lineCurve.Color = Color.Red;
            } else {
                lineCurve.Color = Color.Blue;
            }

            return lineCurve;
        }

        /// <summary>
        /// Creates the curveB.
        /// </summary>
        /// <param name="testDataLine">The test data line.</param>
        /// <returns></returns>
        private LineCurve CreateCurveB(TympanometryTestDataLine testDataLine) {
            // Builds the susceptance curve, drawn in longer dashes, using the sine of the phase: a
            // magnitude of 2.0 at 30° gives 1.0.
            var lineCurve = chart.NewCurve<LineCurve>();
            lineCurve.LineStyle = LineStyle.LONGER_DASHES;
            var values = new List<XYPoint>();

            var resultData = testDataLine.ResultData;
            var correctionFactor = testDataLine.EarChannelVolume * (testDataLine.ProbeFrequcncy / 226d);

            for (int i = 0; i < resultData.DataList.Count; i++) {
                if (showCompensated) {
                    var newY = (resultData.GetY(i) - correctionFactor) * Math.Sin(resultData.GetPhase(i) * (Math.PI / 180));
                    values.Add(new XYPoint(resultData.GetX(i), newY));
                    maxYvalue = Math.Max(maxYvalue, newY);
                } else {
                    var newY = resultData.GetY(i) * Math.Sin(resultData.GetPhase(i) * (Math.PI / 180));
                    values.Add(new XYPoint(resultData.GetX(i), newY));
                    maxYvalue = Math.Max(maxYvalue, newY);
                }
            }

            lineCurve.DataList = values;
            lineCurve.CoordinateSystem = coordinateSystem;
            if (ElementSettings.EarSide == EarSide.Right) {
                lineCurve.Color = Color.Red;
            } else {
                lineCurve.Color = Color.Blue;
            }

            return lineCurve;
        }

        /// <summary>
        /// Print path for final output; setting Size raises Resize, so ResizeGraph updates
        /// chart.Size before it is used for the rectangle.
        /// </summary>
        private void Print(Graphics content, Rectangle rect) {
            Size = new Size(rect.Width, rect.Height);

            var printRectangle = new Rectangle(rect.Location, chart.Size);
            // The chart is rebuilt when the ear changed or any test index is set, so the picked
            // test's data is reloaded before rendering.
            if (chartEarSide != ElementSettings.EarSide || ElementSettings.Index != 0) {
                InitializeChart();
            }

            chart.RenderForPrint(content, printRectangle);

            // Labels are drawn by the label control into the full element rectangle, separately
            // from the chart.
            tympLables.DrawLabels(content, rect);
        }

        /// <summary>
        /// Design-mode print path; it rebuilds only when the ear, the index, or the graph and zoom
        /// choices changed since the last build.
        /// </summary>
        private void PrintForDesignMode(Graphics content, Rectangle rect) {
            // Controls[0] is the label control, added first in InitializeComponent; it is
            // invalidated along with its children so the preview repaints it.
            Controls[0].Invalidate(true);
            Size = new Size(rect.Width, rect.Height);

            var printRectangle = new Rectangle(rect.Location, chart.Size);
            if (chartEarSide != ElementSettings.EarSide || ElementSettings.Index != chartTestDataIndex || showenGraphsChanged) {
                InitializeChart();
                // Cleared after the rebuild so later previews reuse the chart until another dialog
                // changes something.
                showenGraphsChanged = false;
            }

            chart.RenderForPrint(content, printRectangle);

            tympLables.DrawLabels(content, rect);
        }

        /// <summary>
        /// Gets or sets the type of the print. (The description of the selected item)
        /// </summary>       
        public new PageElementType PrintType {
            // Reading returns the base value; writing does not store anything and only runs the
            // action named by the chosen type.
            get => base.PrintType;
            set {
                if (value != null) {
                    switch (value.Name) {
                        case SelectEarSide:
                            DisplayEarSideSelector(false);
                            break;
                        case SelectIndex:
                            DisplayIndexSelector();
                            break;
                        case SelectGraphs: {
                                var selector = new YBGGraphSelector {
                                    ShowY = ElementSettings.ShowY,
                                    ShowB = ElementSettings.ShowB,
                                    ShowG = ElementSettings.ShowG
                                };
                                // Settings change only when the dialog returns OK; cancelling
                                // leaves ElementSettings and the chart untouched.
                                if (selector.ShowDialog(this) == DialogResult.OK) {
                                    ElementSettings.ShowY = selector.ShowY;
                                    ElementSettings.ShowB = selector.ShowB;
                                    ElementSettings.ShowG = selector.ShowG;
                                    SetData();
                                    showenGraphsChanged = true;
                                }
                            }
                            break;
                        case SetZoomfactor:
                            DisplaySetZoomFactor();
                            // Set even if the zoom dialog is cancelled, so the next design print
                            // rebuilds regardless.
                            showenGraphsChanged = true;
                            break;
                        case Border:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case RotateText:
                            // Rotation steps through 0, 90, 180 and 270, then wraps from 360 back
                            // to 0.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360) {
                                ElementSettings.Rotation = 0;
                            }

                            SetData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Prints yourself on the specified ground zero point and rotation.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="controlRef">The control ref.</param>
        /// <param name="printMode">The print mode.</param>
        public void Print(Graphics content, IControl controlRef, PrintMode printMode) {
            // Called from a non-UI thread, the call is re-run on the control's thread through
            // Invoke, since it resizes and rebuilds child controls.
            if (InvokeRequired) {
                Invoke(new PrintDelegate(Print), content, controlRef, printMode);
            } else {
                content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                content.SmoothingMode = SmoothingMode.AntiAlias;

                // The bounds are truncated to whole pixels and passed by ref to Shapes.Rotate with
                // the current rotation; drawing uses the rectangle that call leaves.
                var printRectangle = Rectangle.Truncate(controlRef.PrintBounds);
                Shapes.Rotate(content, ref printRectangle, ElementSettings.Rotation);
                if (printMode == PrintMode.DesignPrint) {
                    PrintForDesignMode(content, printRectangle);
                } else {
                    Print(content, printRectangle);
                }

                // The border is drawn after the content so it sits on top of the chart and labels.
                if (ElementSettings.Border) {
                    DrawBorder(content, printRectangle);
                }
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="PrintUITymp"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing) {
            // The chart is set to null after disposal so a second Dispose call skips it.
            if (chart != null) {
                chart.Dispose();
                chart = null;
            }

            base.Dispose(disposing);
        }
    }
}
