using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.DPOAE.Data.DPTestData;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    /// <summary>
    /// The probe check: the spectrum the probe microphone records of the probe's check signal in
    /// the ear (live while the probe is checked, or stored with a result), with the probe fit the
    /// instrument reported.
    /// </summary>
    public class TestUIProbeCheck : TestUI
    {
        private readonly LineCurve spectrum;
        private readonly TextMarker fitMarker;
        private List<XYPoint> liveData = new List<XYPoint>();
        private List<XYPoint> historicData;

        public TestUIProbeCheck()
        {
            spectrum = Chart.NewCurve<LineCurve>();
            spectrum.CoordinateSystem = CoordinateSystem;
            Chart.AddCurve(1, spectrum);
            fitMarker = new TextMarker { CoordinateSystem = CoordinateSystem, Hidden = true, Color = Color.Black, Alignment = ContentAlignment.TopLeft };
            Chart.AddMarker(fitMarker);
            Curve = spectrum;
            Axis x = CoordinateSystem.XAxis;
            x.SetUnits("Hz");
            x.AddLabels(0, 6000, 3);
            x.LabelFormat = "0";
            Axis y = CoordinateSystem.YAxis;
            y.SetUnits("dB");
            y.AddLabels(-20, 100, 6);
            y.SetAutoGrid(-20, 100, 6, LineStyle.Dot);
            SetRange(0, 6000, -20, 100);
            fitMarker.Position = new XYPoint(0, 100);
            ShowProbeCheck = true;
        }

        /// <summary>
        /// Whether probe checks arriving from the test are drawn.
        /// </summary>
        public bool ShowProbeCheck { get; set; }

        /// <summary>
        /// Shows the probe fit (0 shows none).
        /// </summary>
        public void SetProbeFitResult(int probeCorrelation)
        {
            fitMarker.Hidden = probeCorrelation == 0;
            fitMarker.Text = "Fit " + probeCorrelation;
            Chart.UpdateUi();
        }

        /// <summary>
        /// Shows a stored probe check instead of the live one (null shows the live one).
        /// </summary>
        public void SetHistoricProbeData(List<XYPoint> data)
        {
            historicData = data != null && data.Count > 0 ? data : null;
            Redraw();
        }

        /// <summary>
        /// Removes the drawn spectrum.
        /// </summary>
        public void Clear()
        {
            liveData = new List<XYPoint>();
            historicData = null;
            Redraw();
        }

        protected override void ClearData()
        {
            liveData = new List<XYPoint>();
        }

        protected override void OnProbeCheckArrived(TestData data)
        {
            if (!ShowProbeCheck)
            {
                return;
            }

            liveData = data.DataSet.FirstOrDefault()?.MeasurementData.ToList() ?? new List<XYPoint>();
            Redraw();
        }

        protected override void Redraw()
        {
            spectrum.Color = EarColor;
            spectrum.DataList = historicData ?? liveData;
            Chart.UpdateUi();
        }
    }
}
