/*
 * Places one bitmap symbol for each Weber point on an AUDChart, at the point's frequency and a
 * fixed level of -10. OnDataChanged removes every tracked marker, reloads them for the current
 * coordinate system and refreshes the chart. Assigning CurrentCoordinateSystem triggers that
 * rebuild. No lines are drawn, and nothing is shown while the coordinate system is null.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.SymbolEditor.Data;
using System.Drawing;
using ZALNERO.Common.IaGraph;
using ZALNERO.AUD.AUDData.ThresholdInformation;

namespace ZALNERO.AUD.TestUI
{
    /// <summary>
    /// AutoUILogic for Weber, modified version of AutoUILogic from Tone format
    /// </summary>
    class WeberUILogic
    {
        #region "Konstruktoren"

        protected System.Drawing.Color asColored;
        private ZALNERO.AUD.AUDData.WeberData data;
        private AUDChart chart;
        private CoordinateSystem coordinateSystem;
        private List<BitmapMarker> bitmapMarkers = new List<BitmapMarker>();

        private ZALNERO.Common.SymbolEditor.Data.SymbolManager symbolManager = ZALNERO.Common.SymbolEditor.Data.SymbolManager.Instance;

        public WeberUILogic(ZALNERO.AUD.AUDData.WeberData weberData, ZALNERO.Common.IaGraph.CoordinateSystem coord, AUDChart c, System.Drawing.Color AsColored)
        {
            this.data = weberData;
            this.coordinateSystem = coord;
            this.chart = c;
            this.asColored = AsColored;
        }

        public System.Drawing.Color AsColored
        {
            get { return asColored; }
        }

        #endregion

        #region "Properties"

        internal ZALNERO.AUD.AUDData.TestData Data
        {
            get { return this.data; }
        }

        public AUDChart CurrentChart
        {
            set { chart = value; }
            get { return chart; }
        }

        public CoordinateSystem CurrentCoordinateSystem
        {
            set
            {
                coordinateSystem = value;
                OnDataChanged();
            }

            get { return coordinateSystem; }
        }

        #endregion

        #region "Weberlogic"

        /// <summary>
        ///  Entferne alle angezeigten Symbole aus Chart
        /// </summary>
        private void RemoveAllMarkes()
        {
            foreach (ZALNERO.Common.IaGraph.Marker bm in bitmapMarkers)
            {
                chart.RemoveMarker(bm);
            }
            bitmapMarkers.Clear();
        }

        /// <summary>
        ///  Lade alle angezeigten Symbole auf Chart
        /// </summary>
        private void LoadMarkers()
        {
            // Relies on ascending frequency order: the first point above the axis maximum stops
            // the loop, while points below the minimum are skipped.
            foreach (ZALNERO.AUD.AUDData.WeberPoint tp in data.Curve)
            {

                if (tp.Frequency > coordinateSystem.XAxis.Max)
                    break;
                if (tp.Frequency >= coordinateSystem.XAxis.Min)
                {
                    // There is no visibility filter and no alignment offset here. The bitmap is
                    // requested at size 15 without a dpi argument, and the marker's Scale is never
                    // set.
                    ZALNERO.Common.SymbolEditor.Data.IASymbol symbol = symbolManager.GetSymbol(new ThresholdInformation(this.data, tp));

                    System.Drawing.Bitmap bitmap = null;
                    // An empty AsColored keeps the symbol's own colors; any other value is passed
                    // to GetBitmap along with the size.
                    if (this.AsColored == System.Drawing.Color.Empty)
                        bitmap = symbol.GetBitmap(15);
                    else
                        bitmap = symbol.GetBitmap(15, AsColored);
                    BitmapMarker bm = chart.NewBitmapMarker(bitmap, false, false, System.Drawing.ContentAlignment.MiddleCenter);
                    bm.Position = new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint((double)tp.Frequency, -10);
                    // The marker receives a new Bitmap copy rather than the bitmap returned by the
                    // symbol.
                    bm.Bitmap = new System.Drawing.Bitmap(bitmap);
                    bm.CoordinateSystem = coordinateSystem;
                    bm.TransParentColor = Color.White;
                    // Tracking the marker in bitmapMarkers is what lets RemoveAllMarkes take it
                    // off the chart on the next rebuild or ClearAll.
                    bitmapMarkers.Add(bm);
                    chart.AddMarker(bm);
                }
            }
        }

        internal void ClearAll()
        {
            RemoveAllMarkes();
        }

        internal void OnDataChanged()
        {
            if (coordinateSystem == null)
                return;
            RemoveAllMarkes();
            LoadMarkers();
            chart.UpdateUi();
        }


        #endregion


    }
}
