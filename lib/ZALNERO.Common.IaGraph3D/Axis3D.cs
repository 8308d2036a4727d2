using System;
using System.Collections.Generic;

namespace ZALNERO.Common.IaGraph3D
{
    /// <summary>
    /// One axis of a 3D chart: its value range (Min above Max turns it round), linear or logarithmic
    /// scale, its labels and unit text.
    /// </summary>
    public class Axis3D
    {
        private readonly List<KeyValuePair<double, string>> labels = new List<KeyValuePair<double, string>>();

        public Axis3D()
        {
            Min = 0;
            Max = 1;
            UnitText = string.Empty;
            LabelFormat = "0.##";
        }

        public double Min { get; set; }

        public double Max { get; set; }

        public bool Logarithmic { get; set; }

        /// <summary>
        /// The text naming the axis quantity and unit, written beside the axis.
        /// </summary>
        public string UnitText { get; set; }

        /// <summary>
        /// The .NET number format for labels written from values; the custom labels keep their own text.
        /// </summary>
        public string LabelFormat { get; set; }

        /// <summary>
        /// How far the labels are shifted from the axis, in parts of the chart cube along X, Y and Z.
        /// </summary>
        internal double[] LabelOffset { get; private set; } = new double[3];

        /// <summary>
        /// Adds a label with its own text at a value.
        /// </summary>
        public void AddCustomLabel(double value, string text)
        {
            labels.Add(new KeyValuePair<double, string>(value, text ?? string.Empty));
        }

        /// <summary>
        /// Removes every label.
        /// </summary>
        public void ClearLabels()
        {
            labels.Clear();
        }

        /// <summary>
        /// Shifts the labels from the axis by parts of the chart cube along X, Y and Z.
        /// </summary>
        public void OffsetAxisLabel(double x, double y, double z)
        {
            LabelOffset = new[] { x, y, z };
        }

        internal List<KeyValuePair<double, string>> GetLabels()
        {
            return new List<KeyValuePair<double, string>>(labels);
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

        private double Scale(double value)
        {
            if (!Logarithmic)
            {
                return value;
            }
            return value > 0 ? Math.Log10(value) : double.NaN;
        }
    }
}
