using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// One axis of a coordinate system: its value range (Min above Max turns it round), linear or
    /// logarithmic scale, the labels and grid lines it shows, its unit text and where it is drawn.
    /// </summary>
    public class Axis
    {
        private readonly List<KeyValuePair<double, string>> customLabels = new List<KeyValuePair<double, string>>();
        private readonly List<double> labelValues = new List<double>();
        private readonly List<GridLine> autoGridLines = new List<GridLine>();
        private readonly List<GridLine> gridLines = new List<GridLine>();

        public Axis()
        {
            Min = 0;
            Max = 1;
            LabelFormat = "0.##";
            UnitText = string.Empty;
            UnitFactor = 1;
            UnitTextPosition = UnitTextPlacement.TopRight;
        }

        /// <summary>
        /// The value at the start of the axis (left or bottom).
        /// </summary>
        public double Min { get; set; }

        /// <summary>
        /// The value at the end of the axis (right or top).
        /// </summary>
        public double Max { get; set; }

        public bool Logarithmic { get; set; }

        /// <summary>
        /// The .NET number format of the labels made by AddLabels.
        /// </summary>
        public string LabelFormat { get; set; }

        /// <summary>
        /// Axes are drawn in rising order of this index; a later axis is drawn over an earlier one.
        /// </summary>
        public int OrderIndex { get; set; }

        /// <summary>
        /// Where the axis line is drawn: at a border of the plot or floating at FloatingAxisLocation.
        /// </summary>
        public Placement AxisPlacement { get; set; }

        /// <summary>
        /// The value on the other axis where a floating axis line is drawn.
        /// </summary>
        public double FloatingAxisLocation { get; set; }

        /// <summary>
        /// On which side of the axis line the labels are drawn.
        /// </summary>
        public Placement TextPlacement { get; set; }

        /// <summary>
        /// At which border(s) of the plot the labels are drawn; zero draws them at the axis line.
        /// </summary>
        public Placement TextPlacementSide { get; set; }

        public UnitTextPlacement UnitTextPosition { get; set; }

        /// <summary>
        /// The font of the labels and unit text; the chart's font where none is set.
        /// </summary>
        public Font NormalFont { get; set; }

        /// <summary>
        /// The unit text set by SetUnits.
        /// </summary>
        public string UnitText { get; private set; }

        /// <summary>
        /// The factor the values are multiplied by in the labels made by AddLabels.
        /// </summary>
        public double UnitFactor { get; private set; }

        /// <summary>
        /// Sets the unit text and the factor between the data values and the label values
        /// (0.001 shows data in ms as seconds).
        /// </summary>
        public void SetUnits(string unitText, double factor = 1.0)
        {
            UnitText = unitText ?? string.Empty;
            UnitFactor = factor;
        }

        /// <summary>
        /// Adds a label with its own text at a value.
        /// </summary>
        public void AddCustomLabel(double value, string text)
        {
            customLabels.Add(new KeyValuePair<double, string>(value, text ?? string.Empty));
        }

        /// <summary>
        /// Adds labels from start to end in the given number of equal steps, written in LabelFormat.
        /// </summary>
        public void AddLabels(double start, double end, double steps)
        {
            foreach (double value in Steps(start, end, steps))
            {
                labelValues.Add(value);
            }
        }

        /// <summary>
        /// Adds labels over the whole axis in the given number of equal steps, written in LabelFormat.
        /// </summary>
        public void AddLabels(int steps)
        {
            AddLabels(Min, Max, steps);
        }

        /// <summary>
        /// Removes every label.
        /// </summary>
        public void ClearLabels()
        {
            customLabels.Clear();
            labelValues.Clear();
        }

        /// <summary>
        /// Replaces the automatic grid by lines from start to end in the given number of equal steps.
        /// </summary>
        public void SetAutoGrid(double start, double end, double steps, LineStyle style = LineStyle.Auto)
        {
            SetAutoGrid(start, end, steps, style, 1);
        }

        /// <summary>
        /// Replaces the automatic grid by lines over the whole axis in the given number of equal steps.
        /// </summary>
        public void SetAutoGrid(int steps, LineStyle style)
        {
            SetAutoGrid(steps, style, 1);
        }

        /// <summary>
        /// Replaces the automatic grid by lines of the given pixel width over the whole axis in the given
        /// number of equal steps.
        /// </summary>
        public void SetAutoGrid(int steps, LineStyle style, float lineWidth)
        {
            SetAutoGrid(Math.Min(Min, Max), Math.Max(Min, Max), steps, style, lineWidth);
        }

        /// <summary>
        /// Adds grid lines at the given values.
        /// </summary>
        public void AddGridLines(LineStyle style, double[] values)
        {
            foreach (double value in values)
            {
                gridLines.Add(new GridLine(value, style, 1));
            }
        }

        /// <summary>
        /// Removes every grid line, automatic or added.
        /// </summary>
        public void ClearGridLines()
        {
            autoGridLines.Clear();
            gridLines.Clear();
        }

        /// <summary>
        /// The labels to draw: the custom ones and those made by AddLabels.
        /// </summary>
        internal List<KeyValuePair<double, string>> GetLabels()
        {
            var labels = new List<KeyValuePair<double, string>>(customLabels);
            foreach (double value in labelValues)
            {
                string text = (value * UnitFactor).ToString(LabelFormat, CultureInfo.CurrentCulture);
                labels.Add(new KeyValuePair<double, string>(value, text));
            }
            return labels;
        }

        /// <summary>
        /// The grid lines to draw, automatic and added.
        /// </summary>
        internal List<GridLine> GetGridLines()
        {
            var lines = new List<GridLine>(autoGridLines);
            lines.AddRange(gridLines);
            return lines;
        }

        /// <summary>
        /// The place of a value along the axis: 0 at Min, 1 at Max, NaN where a logarithmic axis has none.
        /// </summary>
        internal double ToFraction(double value)
        {
            double start = Scale(Min);
            double span = Scale(Max) - start;
            if (span == 0 || double.IsNaN(span))
            {
                return 0.5;
            }
            return (Scale(value) - start) / span;
        }

        /// <summary>
        /// The value at a place along the axis (0 at Min, 1 at Max).
        /// </summary>
        internal double FromFraction(double fraction)
        {
            double start = Scale(Min);
            double value = start + fraction * (Scale(Max) - start);
            return Logarithmic ? Math.Pow(10, value) : value;
        }

        /// <summary>
        /// Whether the value lies in the axis range.
        /// </summary>
        internal bool Contains(double value)
        {
            double fraction = ToFraction(value);
            return fraction >= -1e-9 && fraction <= 1 + 1e-9;
        }

        private void SetAutoGrid(double start, double end, double steps, LineStyle style, float lineWidth)
        {
            autoGridLines.Clear();
            foreach (double value in Steps(start, end, steps))
            {
                autoGridLines.Add(new GridLine(value, style, lineWidth));
            }
        }

        private double Scale(double value)
        {
            if (!Logarithmic)
            {
                return value;
            }
            return value > 0 ? Math.Log10(value) : double.NaN;
        }

        private static IEnumerable<double> Steps(double start, double end, double steps)
        {
            int count = (int)Math.Round(Math.Abs(steps));
            if (count == 0)
            {
                yield return start;
                yield break;
            }
            double step = (end - start) / count;
            for (int i = 0; i <= count; i++)
            {
                yield return start + i * step;
            }
        }
    }
}
