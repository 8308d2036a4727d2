/*
 * Draws one tone threshold curve onto an AUDChart as a bitmap symbol for each visible masked or
 * unmasked threshold, plus line segments joining consecutive points that both have a response.
 * OnDataChanged is the rebuild path: it removes everything this object previously added, reloads
 * markers at the current dpi, refreshes the chart and rebuilds the lines. Setting
 * CurrentCoordinateSystem triggers that rebuild, and while the coordinate system is null nothing
 * is drawn. Bone-conduction points can be shifted half a symbol to the left or right by ear, and
 * markers and lines apply that shift consistently.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.AUDData.ThresholdInformation;
using ZALNERO.AUD.SettingsData;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.SymbolEditor.Data;
using ZALNERO.Common.UI;

namespace ZALNERO.AUD.TestUI
{
    public class AutoUILogic
    {
        public delegate Protocol GetCurentProtocol();
        /// <summary>
        /// Read only while no print setting has been applied. Being static, one subscriber serves
        /// every instance, and when several are attached the value returned by the last one is
        /// used.
        /// </summary>
        public static event GetCurentProtocol getCurrentProtocol;
        /// <summary>
        /// Once set, 1 or 0 is stored in the backing field and this instance no longer reads the
        /// protocol toggle.
        /// </summary>
        public bool PrintSettingShowOnlyThresholdMarkers { set => printSettingShowOnlyThresholdMarkers = value ? 1 : 0; }
        private bool showOnlyMaskedThreshold
        {
            get
            {
                // -1 is the initial "unset" value, so the protocol's toggle decides; with no
                // subscriber the result is false.
                if (printSettingShowOnlyThresholdMarkers >= 0)
                    return printSettingShowOnlyThresholdMarkers == 0 ? false : true;
                else
                    return getCurrentProtocol != null && getCurrentProtocol().ToneSettings.ShowOnlyMaskedThresholdsToggel;
            }
        }
        /// <summary>
        /// Static, so every constructor call overwrites it for all instances. Only false enables
        /// the bone-conduction offset; null or true keeps points centered.
        /// </summary>
        protected static bool? bNotOffsetBC;
        protected Color asColored;
        protected readonly ToneData data;
        protected AUDChart chart;
        protected CoordinateSystem coordinateSystem;
        protected int dpi = 96;
        private readonly SymbolManager symbolManager = SymbolManager.Instance;
        private int printSettingShowOnlyThresholdMarkers = -1;
        protected readonly List<BitmapMarker> bitmapMarkers = new List<BitmapMarker>();
        protected readonly List<LineCurve> lineCurve = new List<LineCurve>();
        protected readonly ToolTip tooltip = new ToolTip();

        public AutoUILogic(ToneData toneData, CoordinateSystem coord, AUDChart c, Color AsColored, bool OffSetBC)
        {
            data = toneData;
            coordinateSystem = coord;
            chart = c;
            asColored = AsColored;
            tooltip.Active = true;
            tooltip.IsBalloon = false;
            bNotOffsetBC = !OffSetBC;
        }

        public AutoUILogic(ToneData toneData, CoordinateSystem coord, AUDChart c, Color AsColored, int dpi, bool OffSetBC)
        {
            this.dpi = dpi;
            data = toneData;
            coordinateSystem = coord;
            chart = c;
            asColored = AsColored;
            tooltip.Active = true;
            tooltip.IsBalloon = false;
            bNotOffsetBC = !OffSetBC;
        }

        internal TestData Data => data;

        public void ClearAll()
        {
            RemoveAllMarkes();
            RemoveAllLineCurves();
        }

        public AUDChart CurrentChart
        {
            set => chart = value;
            get => chart;
        }

        public CoordinateSystem CurrentCoordinateSystem
        {
            set
            {
                coordinateSystem = value;
                OnDataChanged();
            }
            get => coordinateSystem;
        }

        public Color AsColored => asColored;

        /// <summary>
        /// Without the two removals each call would stack duplicate markers and curves on the
        /// chart.
        /// </summary>
        internal void OnDataChanged()
        {
            if (coordinateSystem == null)
                return;
            RemoveAllMarkes();
            LoadMarkers(dpi);
            chart.UpdateUi();
            RemoveAllLineCurves();
            LoadLines();
        }

        /// <summary>
        /// Pairs each calculated line with the symbol at the same position in symbolList to take
        /// its color and thickness. Lines were built in screen pixels, including any
        /// bone-conduction offset, so their end points are converted back to data coordinates for
        /// the curve.
        /// </summary>
        private void FeedLineArrayToChart(IEnumerable<Line> lineArray, List<IASymbol> symbolList)
        {
            var iCounter = 0;
            foreach (LineTone lineTone in lineArray)
            {
                var symbol = symbolList[iCounter];
                iCounter++;
                var xyPt1 = coordinateSystem.FromScreen(lineTone.MoveTo.GetCPoint());
                var xyPt2 = coordinateSystem.FromScreen(lineTone.LineTo.GetCPoint());
                // Same cut-off as IsSymbolVisible: on an axis whose maximum lies strictly between
                // 8000 and 10000, the first segment ending above 8000 Hz stops the loop, and all
                // later segments are dropped too.
                if (coordinateSystem.XAxis.Max > 8000.0 &&
                    coordinateSystem.XAxis.Max < 10000.0 &&
                    xyPt2.X > 8000.0)
                    break;
                var lc = chart.NewCurve<LineCurve>();
                var plist = new List<XYPoint>
        {
          xyPt1,
          xyPt2
        };
                lc.Color = AsColored == Color.Empty ? symbol.LineColor : AsColored;
                // Only continuous presentation gets visible solid lines; any other pulse type
                // still adds the curve, but with both line parts switched off.
                lc.LineStyle = data.PresentationType == PulseType.Continuous ? LineStyle.Line0Solid | LineStyle.Line1Solid : LineStyle.Line0Off | LineStyle.Line1Off;
                lc.LineWidth = (float)symbol.LineThickness;
                lc.CoordinateSystem = coordinateSystem;
                lc.DataList = plist;
                lineCurve.Add(lc);
                chart.AddCurve((Curve)lc);
            }
        }

        /// <summary>
        /// Converts each in-range threshold to screen pixels, using the masked intensity when
        /// present and the unmasked one otherwise, and appends one LineTone per point. The first
        /// point only sets MoveTo. Later points set LineTo when IsLineAllowed accepts them together
        /// with the previous point; otherwise they start again with a new MoveTo. Each entry is
        /// cloned because new_line is reset and reused.
        /// </summary>
        private void BuildLineArray(LineCalculationArray lineArray)
        {
            var isFirstPoint = true;
            LineTone new_line = new LineTone();
            TonePoint lastThreshPt = null;
            int nOffset = 0;
            // The offset is half of StandardSymbolPrintSize in pixels, using integer division. It
            // is negative for the left ear and positive for the right, which pairs with the
            // MiddleRight and MiddleLeft alignments in LoadMarkers. Air conduction and other ear
            // sides stay at 0.
            if (data.Conduction == ConductionTypes.BC && bNotOffsetBC == false)
            {
                if (data.Earside == EarSide.Left)
                    nOffset = -1 * SymbolManager.StandardSymbolPrintSize / 2;
                if (data.Earside == EarSide.Right)
                    nOffset = 1 * SymbolManager.StandardSymbolPrintSize / 2;

            }
            foreach (TonePoint curveThreshold in data.Curve)
            {
                // Break rather than skip: this relies on the curve being sorted by ascending
                // frequency.
                if (curveThreshold.Frequency > coordinateSystem.XAxis.Max)
                    break;
                if (curveThreshold.Frequency >= coordinateSystem.XAxis.Min)
                {
                    var from = new PointEx(coordinateSystem.ToScreen(new XYPoint(curveThreshold.Frequency, curveThreshold.HasMaskedThreshold ? curveThreshold.MaskedThersholdIntensity : curveThreshold.UnmaskedIntensity)), curveThreshold.Frequency);
                    from.x += nOffset;
                    if (isFirstPoint)
                    {
                        new_line.MoveTo = from;
                        new_line.MoveTo.Frequency = curveThreshold.Frequency;
                        isFirstPoint = false;
                    }
                    else if (IsLineAllowed(curveThreshold, lastThreshPt))
                    {
                        new_line.LineTo = from;
                        new_line.LineTo.Frequency = curveThreshold.Frequency;
                    }
                    else
                    {
                        new_line.MoveTo = from;
                        new_line.MoveTo.Frequency = curveThreshold.Frequency;
                    }
                    lastThreshPt = curveThreshold;
                    lineArray.Add((Line)((LineTone)new_line.Clone()));
                    new_line.Reset();
                }
            }
            lineArray.CreateToFromPoints();
            lineArray.Convert(10);
        }

        /// <summary>
        /// A segment is allowed only when neither end is NoResponse. Each point's masked status is
        /// read when it has a masked threshold, and its unmasked status otherwise. Example: if the
        /// previous point is unmasked Heard and the current point is masked NoResponse, the result
        /// is false and the next entry starts a fresh MoveTo.
        /// </summary>
        private static bool IsLineAllowed(TonePoint currentPt, TonePoint lastPt)
        {
            if (lastPt == null)
                throw new Exception("lastPt is null");
            ThresholdStatus heardStatus = lastPt.HasMaskedThreshold ? lastPt.MaskedThresholdStatus : lastPt.UmaskedThresholdStatus;
            if (currentPt.HasMaskedThreshold)
            {
                if (currentPt.MaskedThresholdStatus != ThresholdStatus.NoResponse && heardStatus != ThresholdStatus.NoResponse)
                    return true;
            }
            else if (currentPt.UmaskedThresholdStatus != ThresholdStatus.NoResponse && heardStatus != ThresholdStatus.NoResponse)
                return true;
            return false;
        }

        private void RemoveAllLineCurves()
        {
            foreach (LineCurve lc in lineCurve)
            {
                chart.RemoveCurve(lc);
                // Curves are disposed as well as removed because this object created them through
                // NewCurve; markers are only removed.
                lc.Dispose();
            }
            lineCurve.Clear();
        }

        private void RemoveAllMarkes()
        {
            foreach (BitmapMarker bitmapMarker in bitmapMarkers)
                chart.RemoveMarker(bitmapMarker);
            bitmapMarkers.Clear();
        }

        /// <summary>
        /// The dpi field is set to the incoming value, and the bitmaps and the scale below use
        /// the parameter itself.
        /// </summary>
        protected virtual void LoadMarkers(int dpi)
        {
            this.dpi = dpi;
            foreach (TonePoint tp in data.Curve)
            {
                if (tp.Frequency > coordinateSystem.XAxis.Max)
                    break;
                if (tp.Frequency >= coordinateSystem.XAxis.Min && IsSymbolVisible(tp))
                {
                    ContentAlignment alignment = ContentAlignment.MiddleCenter;
                    // Offset bone conduction uses MiddleRight for the left ear and MiddleLeft
                    // otherwise. Air conduction and unoffset bone conduction stay centered.
                    if (data.Conduction == ConductionTypes.BC && bNotOffsetBC == false)
                        alignment = data.Earside == EarSide.Left ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                    if (tp.HasMaskedThreshold)
                    {
                        IASymbol symbol = symbolManager.GetSymbol(new ThresholdInformation(data, tp, true));
                        var bitmap = AsColored == Color.Empty
                          ? symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, dpi)
                          : symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, AsColored, dpi);
                        BitmapMarker bm = chart.NewBitmapMarker(bitmap, false, false, alignment);
                        bm.Position = new XYPoint((double)tp.Frequency, (double)tp.MaskedThersholdIntensity);
                        bm.Bitmap = (Bitmap)bitmap.Clone();
                        bm.CoordinateSystem = coordinateSystem;
                        bm.TransParentColor = Color.White;
                        // Scale is dpi/96, so a 144 dpi print draws at 1.5 and the default 96
                        // draws at 1.0.
                        bm.Scale = Convert.ToDouble(dpi) / 96.0;
                        bitmapMarkers.Add(bm);
                        chart.AddMarker(bm);
                    }
                    // The unmasked symbol is skipped only when show-only-masked is on and this
                    // point has a masked threshold; otherwise a point with both thresholds gets
                    // two markers.
                    if (!showOnlyMaskedThreshold || !tp.HasMaskedThreshold)
                    {
                        if (tp.HasUnmaskedThreshold)
                        {
                            IASymbol symbol = symbolManager.GetSymbol(new ThresholdInformation(data, tp, false));
                            var bitmap = AsColored == Color.Empty
                              ? symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, dpi)
                              : symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, AsColored, dpi);
                            BitmapMarker bm = chart.NewBitmapMarker(bitmap, false, false, alignment);
                            bm.Position = new XYPoint((double)tp.Frequency, (double)tp.UnmaskedIntensity);
                            bm.Bitmap = (Bitmap)bitmap.Clone();
                            bm.CoordinateSystem = coordinateSystem;
                            bm.TransParentColor = Color.White;
                            bm.Scale = Convert.ToDouble(dpi) / 96.0;
                            bitmapMarkers.Add(bm);
                            chart.AddMarker(bm);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides points above 8000 Hz when the axis maximum lies strictly between 8000 and 10000.
        /// Otherwise it shows a fixed list of frequencies plus the first and last curve points,
        /// whatever their frequency. It indexes data.Curve directly, which is only safe because
        /// callers reach it from inside a loop over a non-empty curve.
        /// </summary>
        protected bool IsSymbolVisible(TonePoint p)
        {
            if (coordinateSystem != null && coordinateSystem.XAxis.Max > 8000.0 && coordinateSystem.XAxis.Max < 10000.0 &&
                p.Frequency > 8000.0)
                return false;
            return p.Frequency == 125 ||
                   p.Frequency == 250 ||
                   p.Frequency == 500 ||
                   p.Frequency == 750 ||
                   p.Frequency == 1000 ||
                   p.Frequency == 1500 ||
                   p.Frequency == 2000 ||
                   p.Frequency == 3000 ||
                   p.Frequency == 4000 ||
                   p.Frequency == 6000 ||
                   p.Frequency == 8000 ||
                   p.Frequency == 9000 ||
                   p.Frequency == 10000 ||
                   p.Frequency == 11200 ||
                   p.Frequency == 12000 ||
                   p.Frequency == 12500 ||
                   p.Frequency == 14000 ||
                   p.Frequency == 16000 ||
                   p.Frequency == 18000 ||
                   p.Frequency == 20000 ||
                   data.Curve[data.Curve.Count - 1].Frequency == p.Frequency ||
                   data.Curve[0].Frequency == p.Frequency;
        }

        private void LoadLines()
        {
            if (data.Curve.Count <= 0)
                return;
            // Builds one symbol per curve point, in curve order and including points outside the
            // axis range. FeedLineArrayToChart reads these by position.
            List<IASymbol> symbolList = new List<IASymbol>();
            for (var index = 0; index < data.Curve.Count; ++index)
                symbolList.Add(symbolManager.GetSymbol(new ThresholdInformation(data, data.Curve[index], data.Curve[index].HasMaskedThreshold)));
            LineCalculationArray lineArray = new LineCalculationArray();
            BuildLineArray(lineArray);
            FeedLineArrayToChart(lineArray, symbolList);
        }
    }
}
