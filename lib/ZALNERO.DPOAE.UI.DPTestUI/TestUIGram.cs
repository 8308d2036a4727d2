using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    /// <summary>
    /// The DP-gram: the DP level and noise floor over the F2 frequency (logarithmic, 500 Hz to
    /// 10 kHz), with the norm data band between the chosen lower and upper percentiles of the
    /// chosen group of ears.
    /// </summary>
    public class TestUIGram : TestUIPoints
    {
        private readonly FilledCurve normCurve;
        private IDPNormDataCollection normData;
        private NormCategory selectedNormCategory;
        private NormDataPercentile upperNormDataPercentile = NormDataPercentile.P95;
        private NormDataPercentile lowerNormDataPercentile = NormDataPercentile.P5;

        public TestUIGram()
        {
            normCurve = Chart.NewCurve<FilledCurve>();
            normCurve.CoordinateSystem = CoordinateSystem;
            normCurve.Color = Color.FromArgb(190, 225, 190);
            normCurve.Color2 = Color.FromArgb(190, 225, 190);
            Chart.AddCurve(0, normCurve);

            Axis x = CoordinateSystem.XAxis;
            x.Logarithmic = true;
            x.SetUnits("Hz");
            foreach (int frequency in new[] { 500, 1000, 2000, 4000, 8000 })
            {
                x.AddCustomLabel(frequency, frequency < 1000 ? frequency.ToString() : (frequency / 1000) + "k");
            }

            x.AddGridLines(LineStyle.Dot, new double[] { 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 });
            Axis y = CoordinateSystem.YAxis;
            y.SetUnits("dB SPL");
            y.AddLabels(-20, 40, 6);
            y.SetAutoGrid(-20, 40, 6, LineStyle.Dot);
            SetRange(500, 10000, -20, 40);
        }

        /// <summary>
        /// The group of ears whose norm data is drawn (None draws none).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NormCategory SelectedNormCategory
        {
            get => selectedNormCategory;
            set
            {
                selectedNormCategory = value;
                UpdateParses();
            }
        }

        /// <summary>
        /// The group of ears whose norm data is drawn.
        /// </summary>
        public NormCategory NormCategory
        {
            get => SelectedNormCategory;
            set => SelectedNormCategory = value;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDPNormDataCollection NormData
        {
            get => normData;
            set
            {
                normData = value;
                UpdateParses();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NormDataPercentile UpperNormDataPercentile
        {
            get => upperNormDataPercentile;
            set
            {
                upperNormDataPercentile = value;
                UpdateParses();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NormDataPercentile LowerNormDataPercentile
        {
            get => lowerNormDataPercentile;
            set
            {
                lowerNormDataPercentile = value;
                UpdateParses();
            }
        }

        /// <summary>
        /// Marks a frequency the user added to the test.
        /// </summary>
        public void AddFrequency(Frequency frequency)
        {
            AddPointMarker(frequency.Value);
            Redraw();
        }

        /// <summary>
        /// Draws the norm band anew: between the lower percentile (or the graph's bottom when it is
        /// off) and the upper percentile, where both are set and the set has the group.
        /// </summary>
        public override void UpdateParses()
        {
            IList<XYPoint> upper = normData == null || selectedNormCategory == NormCategory.None
                ? new List<XYPoint>()
                : normData.GetPercentileCurve(selectedNormCategory, upperNormDataPercentile);
            IList<XYPoint> lower = normData == null || selectedNormCategory == NormCategory.None
                ? new List<XYPoint>()
                : normData.GetPercentileCurve(selectedNormCategory, lowerNormDataPercentile);
            normCurve.DataList = upper;
            normCurve.DataList2 = lower.Count > 0 ? lower : null;
            Chart.UpdateUi();
        }

        protected override double X(DPTestLine line)
        {
            return line.F2;
        }

        protected override IEnumerable<KeyValuePair<double, string>> PlannedPoints(CommonSettings settings)
        {
            return settings.Frequencies.Select(frequency => new KeyValuePair<double, string>(frequency.Value, frequency.Guid));
        }

        protected override string PointGuid(DPTestLine line)
        {
            return line.FrequencyGuid;
        }
    }
}
