/*
 * The abstract base for printed absorbance elements, with ElementSettings holding the ear, border
 * and turn that both the actions and the drawing read. The constructor registers one default type
 * and four action types. Setting PrintType to an action's type opens a selector, toggles the
 * border or adds a quarter turn, and the last two then call SetData. Print turns the graphics to
 * the stored rotation and draws either the display name on the design page or the subclass's
 * DrawCharts output, then the border. Subclasses draw each chart with DrawAbsorbanceChart, passing
 * AbsorbanceCurve objects.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.UI;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// The base of the printed wideband absorbance elements: their actions (ear, test index,
    /// border, turn), the absorbance charts (0-100 % over 226-8000 Hz, logarithmic) and the
    /// drawing of the element, which the elements fill with their charts.
    /// </summary>
    public abstract class PrintUIAbsorbanceBase : PrintElementBase, IPrintable
    {
        /// <summary>
        /// Names of the page element types, matched by the PrintType setter's switch; DefaultType
        /// has no case there, so selecting it does nothing.
        /// </summary>
        private const string DefaultType = "default";
        private const string SelectEarSide = "SelectEarSide";
        private const string SelectIndex = "SelectIndex";
        private const string BorderType = "Border";
        private const string RotateText = "Rotate";

        /// <summary>
        /// Pixels reserved above each chart for its title; the chart gets the remaining height.
        /// </summary>
        private const int TitleHeight = 18;

        protected PrintUIAbsorbanceBase(string printName, string displayName)
        {
            PrintName = printName;
            PrintDisplayName = displayName;
            SetPrintTypes = new PageElementTypeCollection(new[]
            {
                new PageElementType(DefaultType, displayName, true),
                new PageElementType(SelectEarSide, Resources.SelectEarSide, false),
                new PageElementType(SelectIndex, Resources.SelectIndex, false),
                new PageElementType(BorderType, Resources.ToggleBorder, false),
                new PageElementType(RotateText, Resources.Rotate, false)
            });
            // Assigns through base, not this class's override, so building the element runs no
            // action.
            base.PrintType = GetPrintTypes[0];
            BackColor = Color.Transparent;
        }

        /// <summary>The current type; setting an action type runs the action.</summary>
        public override PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {
                // A null type is ignored.
                if (value == null)
                {
                    return;
                }

                switch (value.Name)
                {
                    case SelectEarSide:
                        DisplayEarSideSelector(false);
                        break;
                    case SelectIndex:
                        DisplayIndexSelector();
                        break;
                    case BorderType:
                        // Border and rotation are stored in ElementSettings and redrawn through
                        // SetData; the ear and index cases leave that to their selectors.
                        ElementSettings.Border = !ElementSettings.Border;
                        SetData();
                        break;
                    case RotateText:
                        // Rotation steps 0, 90, 180, 270 and back to 0; for example 270 + 90 = 360
                        // resets to 0.
                        ElementSettings.Rotation += 90;
                        if (ElementSettings.Rotation >= 360)
                        {
                            ElementSettings.Rotation = 0;
                        }

                        SetData();
                        break;
                }
            }
        }

        /// <summary>
        /// Draws the element into the control's bounds, turned as set: its name on the design
        /// page, otherwise its charts; then the border where it is on.
        /// </summary>
        public new void Print(Graphics content, IControl controlRef, PrintMode printMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            // Shapes.Rotate takes the bounds by ref, so everything below draws in the bounds it
            // leaves after turning the graphics.
            Rectangle bounds = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref bounds, ElementSettings.Rotation);
            if (printMode == PrintMode.Design)
            {
                Shapes.DrawText(content, bounds, PrintDisplayName, Fonts.Normal, HorizontalAlignment.Center, Color.Black, HotkeyPrefix.None);
            }
            else
            {
                DrawCharts(content, bounds);
            }

            // Drawn last so the border lies over the charts.
            if (ElementSettings.Border)
            {
                DrawBorder(content, bounds);
            }
        }

        /// <summary>Draws the element's charts within <paramref name="bounds"/>.</summary>
        protected abstract void DrawCharts(Graphics content, Rectangle bounds);

        /// <summary>The colour of the ear printed: blue for the left, red otherwise.</summary>
        protected Color EarColor
        {
            get { return ElementSettings.EarSide == EarSide.Left ? Color.Blue : Color.Red; }
        }

        /// <summary>The ear printed, by name.</summary>
        protected string EarText
        {
            get { return ElementSettings.EarSide == EarSide.Left ? Resources.StringLeft : Resources.StringRight; }
        }

        /// <summary>
        /// Draws <paramref name="title"/> over an absorbance chart of the curves given (each drawn
        /// in its colour and line style, an empty one left out) within <paramref name="bounds"/>.
        /// </summary>
        protected static void DrawAbsorbanceChart(Graphics content, Rectangle bounds, string title, IEnumerable<AbsorbanceCurve> curves)
        {
            Shapes.DrawText(content, new Rectangle(bounds.X, bounds.Y, bounds.Width, TitleHeight), title, Fonts.Header5,
                ContentAlignment.MiddleCenter, Color.Black, HotkeyPrefix.None, false);
            // The chart area starts under the title; for bounds 200 x 150 it is 200 x 132.
            Rectangle chartBounds = new Rectangle(bounds.X, bounds.Y + TitleHeight, bounds.Width, bounds.Height - TitleHeight);
            // Too small to hold a chart, so only the title is drawn; for example, a height of 35
            // leaves 17 after the title.
            if (chartBounds.Width < 20 || chartBounds.Height < 20)
            {
                return;
            }

            // A fresh chart is built for each call and disposed after rendering, so no curves
            // carry over between charts.
            using (Chart chart = new Chart())
            {
                CoordinateSystem coordinates = chart.NewCoordinateSystem();
                coordinates.YAxis.Min = 0.0;
                coordinates.YAxis.Max = 1.0;
                coordinates.YAxis.AddCustomLabel(0.0, "0%");
                coordinates.YAxis.AddCustomLabel(0.5, "50%");
                coordinates.YAxis.AddCustomLabel(1.0, "100%");
                // Absorbance is plotted as a fraction from 0 to 1, labelled as percent.
                coordinates.YAxis.SetAutoGrid(4, LineStyle.Solid, 1);
                coordinates.XAxis.Min = 226;
                coordinates.XAxis.Max = 8000;
                // The frequency axis is logarithmic from 226 to 8000 Hz, with labels and grid
                // lines at octaves from 250 Hz, written in kHz.
                coordinates.XAxis.Logarithmic = true;
                coordinates.XAxis.AddCustomLabel(250, ".25");
                coordinates.XAxis.AddCustomLabel(500, ".5");
                coordinates.XAxis.AddCustomLabel(1000, "1");
                coordinates.XAxis.AddCustomLabel(2000, "2");
                coordinates.XAxis.AddCustomLabel(4000, "4");
                coordinates.XAxis.AddCustomLabel(8000, "8");
                coordinates.XAxis.SetUnits("kHz", 1);
                coordinates.XAxis.AddGridLines(LineStyle.Solid, new double[] { 250, 500, 1000, 2000, 4000, 8000 });
                chart.Size = chartBounds.Size;
                foreach (AbsorbanceCurve data in curves)
                {
                    // Curves without points are skipped, so a missing measurement leaves no line.
                    if (data.Points.Count == 0)
                    {
                        continue;
                    }

                    LineCurve curve = chart.NewCurve<LineCurve>();
                    curve.CoordinateSystem = coordinates;
                    curve.Color = data.Color;
                    curve.LineStyle = data.LineStyle;
                    curve.LineWidth = 2;
                    foreach (XYPoint point in data.Points)
                    {
                        // Each Y value is clamped to 0-1 and copied into a new point, leaving the
                        // caller's list unchanged; 1.2 draws at 1.0 and -0.1 at 0.
                        curve.DataList.Add(new XYPoint(point.X, System.Math.Max(0.0, System.Math.Min(1.0, point.Y))));
                    }

                    chart.AddCurve(curve);
                }

                chart.RenderForPrint(content, chartBounds);
            }
        }

        /// <summary>
        /// One curve of an absorbance chart: its points (frequency in Hz, absorbance 0-1), colour
        /// and line style.
        /// </summary>
        protected sealed class AbsorbanceCurve
        {
            public AbsorbanceCurve(IList<XYPoint> points, Color color, LineStyle lineStyle)
            {
                // Null points become an empty list, so the Count check in DrawAbsorbanceChart
                // never meets null.
                Points = points ?? new List<XYPoint>();
                Color = color;
                LineStyle = lineStyle;
            }

            public IList<XYPoint> Points { get; }

            public Color Color { get; }

            public LineStyle LineStyle { get; }
        }
    }
}
