/*
 * Tone curve drawer variant that overrides LoadMarkers so that each symbol is requested with an
 * extra true flag in ThresholdInformation, and so that the unmasked symbol is drawn without
 * consulting any show-only-masked setting. Axis filtering, visibility, bone-conduction alignment
 * and dpi scaling follow the same pattern as the tone marker loading. New markers go into the
 * inherited bitmapMarkers list, so the inherited clean-up can later take them off the chart.
 */
using System;
using System.Linq;
using ZALNERO.AUD.AUDData.ThresholdInformation;
using ZALNERO.AUD.AUDData;
using System.Drawing;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.SymbolEditor.Data;
using ZALNERO.Common.IaGraph;
using ZALNERO.AUD.TestUI;

namespace ZALNERO.AUD.TestUI
{
    class ToneUILogicBSA : ToneUILogic
    {
        private readonly SymbolManager symbolManager = SymbolManager.Instance;

        /// <summary>
        /// Forwards the arguments to the base constructor with its last two flags fixed to false.
        /// </summary>
        public ToneUILogicBSA(ToneData toneData, CoordinateSystem coord, AUDChart c, Color AsColored, bool OffSetBC)
            : base(toneData, coord, c, AsColored, OffSetBC, false, false)
        {

        }

        /// <summary>
        /// Unlike the base version, the unmasked symbol is always drawn, whatever the "show only
        /// masked" setting says.
        /// </summary>
        protected override void LoadMarkers(int dpi)
        {
            this.dpi = dpi;
            foreach (TonePoint tp in data.Curve)
            {
                // Assumes ascending frequency order: the first point above the axis maximum ends
                // the loop.
                if (tp.Frequency > coordinateSystem.XAxis.Max)
                    break;
                if (tp.Frequency >= coordinateSystem.XAxis.Min && IsSymbolVisible(tp))
                {
                    ContentAlignment alignment = ContentAlignment.MiddleCenter;
                    if (data.Conduction == ConductionTypes.BC && bNotOffsetBC == false)
                        alignment = data.Earside == EarSide.Left ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                    if (tp.HasMaskedThreshold)
                    {
                        // Both symbol lookups pass true as the fourth ThresholdInformation
                        // argument; the third argument still chooses masked (true) or unmasked
                        // (false).
                        IASymbol symbol = symbolManager.GetSymbol(new ThresholdInformation(data, tp, true, true));
                        var bitmap = AsColored == Color.Empty
                          ? symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, dpi)
                          : symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, AsColored, dpi);
                        BitmapMarker bm = chart.NewBitmapMarker(bitmap, false, false, alignment);
                        bm.Position = new XYPoint((double)tp.Frequency, (double)tp.MaskedThersholdIntensity);
                        bm.Bitmap = (Bitmap)bitmap.Clone();
                        bm.CoordinateSystem = coordinateSystem;
                        bm.TransParentColor = Color.White;
                        // Marker scale is dpi/96; for example, 192 dpi gives 2.0.
                        bm.Scale = Convert.ToDouble(dpi) / 96d;
                        bitmapMarkers.Add(bm);
                        chart.AddMarker(bm);
                    }
                    // A point with both thresholds therefore always shows two markers here.
                    if (tp.HasUnmaskedThreshold)
                    {
                        IASymbol symbol = symbolManager.GetSymbol(new ThresholdInformation(data, tp, false, true));
                        var bitmap = AsColored == Color.Empty
                          ? symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, dpi)
                          : symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, AsColored, dpi);
                        BitmapMarker bm = chart.NewBitmapMarker(bitmap, false, false, alignment);
                        bm.Position = new XYPoint((double)tp.Frequency, (double)tp.UnmaskedIntensity);
                        bm.Bitmap = (Bitmap)bitmap.Clone();
                        bm.CoordinateSystem = coordinateSystem;
                        bm.TransParentColor = Color.White;
                        bm.Scale = Convert.ToDouble(dpi) / 96d;
                        bitmapMarkers.Add(bm);
                        chart.AddMarker(bm);
                    }
                }
            }
        }
    }
}
