/*
 * Draws one tone threshold curve onto an AUDChart as bitmap symbol markers at the visible
 * thresholds and as line curves joining them. OnDataChanged is the redraw path: it removes and
 * disposes the previous markers and reloads them through LoadMarkers, refreshes the chart, then
 * removes the old lines and rebuilds them through LoadLines, BuildLineArray and
 * FeedLineArrayToChart. Every marker and curve added is kept in bitmapMarkers or lineCurve so that
 * the next redraw or ClearAll can take it off the chart. Whether unmasked symbols are hidden comes
 * from a print override or, failing that, from the protocol returned by the static
 * getCurrentProtocol event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.Data.ToneThresholdInformation;
using ZALNERO.AUD.TestSuite;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.AUDData;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.SymbolEditor.Data;
using ZALNERO.Common.UI;
using ZALNERO.AUD.AUDData.ThresholdInformation;
using ZALNERO.AUD.SettingsData;

namespace ZALNERO.AUD.TestUI
{
    public class ToneUILogic
	{
        public delegate Protocol GetCurentProtocol();
        /// <summary>
        /// Static, so all instances share one subscription; with several handlers the multicast
        /// call returns the last handler's protocol.
        /// </summary>
        public static event GetCurentProtocol getCurrentProtocol;

        /// <summary>
        /// Assigning true or false stores 1 or 0, which from then on overrides the protocol
        /// setting; this property cannot restore the unset state.
        /// </summary>
        public bool PrintSettingShowOnlyThresholdMarkers { set { printSettingShowOnlyThresholdMarkers = value ? 1 : 0; } }
        
        /// <summary>
        /// -1 means no print override, 1 hides unmasked symbols where a masked threshold exists, 0
        /// shows them.
        /// </summary>
        private int printSettingShowOnlyThresholdMarkers = -1;

        private bool showOnlyMaskedThreshold
        {
	        get
	        {
		        if (printSettingShowOnlyThresholdMarkers >= 0)
			        return printSettingShowOnlyThresholdMarkers != 0;
		        
                // Without a subscriber this is false, so unmasked symbols stay visible.
                return getCurrentProtocol != null && getCurrentProtocol().ToneSettings.ShowOnlyMaskedThresholdsToggel;
            }
        }

		/// <summary>
		/// Baseline for marker scaling: Scale is dpi / 96, so 96 gives 1.0 and 144 gives 1.5.
		/// </summary>
		protected int dpi = 96;
	
		private bool showMaskingCurve;
        private bool showMaskingIpsi;

		/// <summary>
		/// Static, so each constructor call overwrites it for every instance. Offsets apply only
		/// when it is exactly false; null, before any instance exists, counts as no offset.
		/// </summary>
		protected static bool? bNotOffsetBC;

		protected readonly ToneData data;

		/// <summary>
		/// The chart where the tone is drawn
		/// </summary>

		protected AUDChart chart;
		
		/// <summary>
		/// The coordinate system
		/// </summary>

		protected CoordinateSystem coordinateSystem;
		
		/// <summary>
		/// The symbolmanager
		/// </summary>
		
		private readonly SymbolManager symbolManager = SymbolManager.Instance;

		/// <summary>
		/// Keep track of the markers
		/// </summary>

		protected readonly List<BitmapMarker> bitmapMarkers = new List<BitmapMarker>();

		
		/// <summary>
		/// Keep track of the LineCurves
		/// </summary>

		protected readonly List<LineCurve> lineCurve = new List<LineCurve>();

		protected readonly ZALNERO.Common.UI.ToolTip tooltip = new ZALNERO.Common.UI.ToolTip();

		// To ask the tone to which color it should be drawn

		protected Color asColored;

		#region Konstruktoren 
		/// <summary>
		/// Leaves dpi at 96 and is otherwise the same as the dpi overload. Neither constructor
		/// draws; drawing starts with OnDataChanged.
		/// </summary>
		public ToneUILogic(ToneData toneData, CoordinateSystem coord, AUDChart c, Color AsColored, bool OffSetBC, bool showMaskingCurve, bool showMaskingIpsi)
		{
			data                   = toneData;
			coordinateSystem       = coord;
			chart                  = c;
			asColored              = AsColored;
			tooltip.Active         = true;
			tooltip.IsBalloon      = false;
			// Stored inverted, so passing OffSetBC as true enables the bone-conduction shift of
			// markers and lines.
			bNotOffsetBC           = !OffSetBC;
			this.showMaskingCurve  = showMaskingCurve;
            this.showMaskingIpsi   = showMaskingIpsi;
        }

		public ToneUILogic(ToneData toneData, CoordinateSystem coord, AUDChart c, Color AsColored, int dpi, bool OffSetBC, 
            bool showMaskingCurve, bool showMaskingIpsi)
		{
			this.dpi				= dpi;
			data					= toneData;
			coordinateSystem		= coord;
			chart					= c;
			asColored				= AsColored;
			tooltip.Active			= true;
			tooltip.IsBalloon		= false;
			bNotOffsetBC			= !OffSetBC;
			this.showMaskingCurve	= showMaskingCurve;
            this.showMaskingIpsi	= showMaskingIpsi;
		}
		#endregion
		internal TestData Data => data;

		/// <summary>
		/// Takes every tracked marker and line off the chart and disposes it, leaving both lists
		/// empty.
		/// </summary>
		public void ClearAll()
		{
			RemoveAllMarkes();
			RemoveAllLineCurves();
		}

		/// <summary>
		/// Attribute for the chart to which the tone will be drawn
		/// </summary>

		public AUDChart CurrentChart
		{
			get { return chart; }
			// Assigning a chart does not redraw anything.
			set { chart = value; }
		}

		/// <summary>
		/// Attribute for the coordinatesystem
		/// </summary>

		public CoordinateSystem CurrentCoordinateSystem
		{
			get	{ return coordinateSystem; }
			set
			{
				coordinateSystem = value;
				// Setting the coordinate system redraws everything at once.
				OnDataChanged();
			}
		}

		public Color AsColored { get { return asColored; } }

		private void m_MouseEnter(object sender, EventArgs e)
		{}


		/// <summary>
		/// Gets called to change the symbols when something changes at the model
		/// </summary>

		internal void OnDataChanged()
		{
			// Without a coordinate system nothing is removed or drawn, so previous markers and
			// lines stay as they are.
			if(coordinateSystem == null) return;
			RemoveAllMarkes();
			LoadMarkers(dpi);
			// The chart is refreshed after the markers are rebuilt but before the lines are.
			chart.UpdateUi();
			RemoveAllLineCurves();
			LoadLines();
		}

        #region Tonekurve Lines
     
		private void FeedLineArrayToChart(IEnumerable<Line> lineArray, List<IASymbol> symbolList)
		{                     
			int count = 0;

		    // Each element must be a LineTone, or the foreach cast throws.
		    foreach (LineTone line in lineArray)
			{
				// Symbols are paired by position: the n-th line uses symbolList[n], so lineArray
				// must not yield more lines than the curve has points.
				IASymbol symbol = symbolList[count];
				count++;
				
				// BuildLineArray produced screen positions, including the bone-conduction offset,
				// so they are converted back to data coordinates for the curve.
				XYPoint moveTo = coordinateSystem.FromScreen(line.MoveTo.GetCPoint());
				XYPoint lineTo = coordinateSystem.FromScreen(line.LineTo.GetCPoint());

			    // The return ends the whole loop, so no later line is drawn either. For example,
			    // with an axis maximum of 9000, the first line ending above 8000 stops drawing,
			    // matching the marker rule in IsSymbolVisible.
			    if (coordinateSystem.XAxis.Max > 8000 && coordinateSystem.XAxis.Max < 10000 && lineTo.X > 8000)
			    {
					return;
			    }
				
				LineCurve l = chart.NewCurve<LineCurve>();
				List<XYPoint> xyPoints = new List<XYPoint> {moveTo, lineTo};
				l.Color                = (asColored == Color.Empty) ? symbol.LineColor : asColored;
				l.LineStyle            = GetChartLineType(symbol.LineType);
				l.LineWidth            = (float)symbol.LineThickness;
				l.CoordinateSystem     = coordinateSystem;
				l.DataList             = xyPoints;
				lineCurve.Add(l);
				chart.AddCurve(l);
			}
		}

		/// <summary>
		/// Any line type not listed falls back to solid.
		/// </summary>
		private static LineStyle GetChartLineType(LineTypes lineTypes)
		{
			switch (lineTypes)
			{
				case LineTypes.solid:
                        return LineStyle.solid;
				case LineTypes.dashed:
                        return LineStyle.dashed;
				case LineTypes.dotted:
                        return LineStyle.dotted;
				case LineTypes.doubleDash:
                        return LineStyle.doubleDash;
                default:
					return LineStyle.solid;
			}
		}

		/// <summary>
		/// Adds all points in toneData.Curve to lineArray
		/// </summary>
		/// <param name="lineArray"></param>
		private void BuildLineArray(LineCalculationArray lineArray)
		{
			// Each included point yields one cloned LineTone: the first sets only MoveTo, a point
			// that may be joined to its predecessor sets only LineTo, and one that may not sets
			// MoveTo, which starts a new run. CreateToFromPoints and Convert then process the
			// collected array.
			Boolean isFirstPoint = true;
			LineTone segment = new LineTone();
            TonePoint lastTonepoint = null;
					
			// Horizontal shift in screen units, applied to bone-conduction points only.
			int offset = 0;

			//Calculating A smaller offset in case of dc to avoid overlaping of the markers
			if (data.Conduction == ConductionTypes.Bone 
				&& bNotOffsetBC == false)
			{
				// Integer division: with a print size of 15 the left ear moves by -7 and the right
				// ear by +7; any other ear side keeps 0.
				if (data.Earside == EarSide.left)
					offset = -1 * SymbolManager.StandardSymbolPrintSize / 2;
				if (data.Earside == EarSide.right)
					offset = 1 * SymbolManager.StandardSymbolPrintSize / 2;
			}

			foreach(TonePoint p in data.Curve)
			{
				// The first point above the axis maximum ends the loop, so points after it are not
				// considered.
				if(p.Frequency > coordinateSystem.XAxis.Max)
					break;

				// Skipped points do not update lastTonepoint, so the next comparison is made with
				// the last included point.
				if(p.Frequency < coordinateSystem.XAxis.Min)
					continue;
													
				// The vertical position is the masked threshold when one exists, otherwise the
				// unmasked one.
				PointEx point = new PointEx(coordinateSystem.ToScreen(new XYPoint(p.Frequency, p.HasMaskedThreshold ? p.MaskedThersholdIntensity : p.UnmaskedIntensity)), p.Frequency);
				point.x += offset;
				if(isFirstPoint)
				{						
					segment.MoveTo	= point;
					segment.MoveTo.Frequency = p.Frequency;
					isFirstPoint = false;
				}
				else
				{
					// lastTonepoint is set here, because the first included point always takes the
					// other branch.
					if (IsLineAllowed(p, lastTonepoint))
					{
						segment.LineTo	= point;
						segment.LineTo.Frequency = p.Frequency;
					}
					else
					{
						segment.MoveTo = point;
						segment.MoveTo.Frequency = p.Frequency;
                    }
				}
                
				lastTonepoint = p;
								
				// A clone is stored because segment is reset and reused for the next point.
				lineArray.Add((Line)(LineTone)segment.Clone());
				segment.Reset();
			}
			lineArray.CreateToFromPoints();
			lineArray.Convert(10);
			
		}

		/// <summary>
		/// Allows a line only if neither the current status nor the previous status is NoResponse.
		/// For each point, the masked status is used when that point has a masked threshold.
		/// </summary>
		private static bool IsLineAllowed(TonePoint currentPt, TonePoint lastPt)
		{
			if (lastPt == null) throw new Exception("lastPt is null");
            
            ThresholdStatus lastStatus = lastPt.HasMaskedThreshold 
									   ? lastPt.MaskedThresholdStatus
									   : lastPt.UmaskedThresholdStatus;

			if (currentPt.HasMaskedThreshold)
			{
				if (currentPt.MaskedThresholdStatus != ThresholdStatus.NoResponse &&
					lastStatus != ThresholdStatus.NoResponse)
					return true;
			}
			else
			{
				if (currentPt.UmaskedThresholdStatus != ThresholdStatus.NoResponse &&
					lastStatus != ThresholdStatus.NoResponse)
					return true;
			}
			// Example: a previous point marked NoResponse returns false, so the current point
			// starts a new run instead of being joined.
			return false;
		}

		/// <summary>
		/// removes all linecurves
		/// </summary>
		private void RemoveAllLineCurves()
		{
			// Each curve is removed from the chart before it is disposed, and the list is cleared
			// so the next load starts empty.
			foreach(LineCurve l in lineCurve)
			{
				chart.RemoveCurve(l);
				l.Dispose();
			}
			lineCurve.Clear();
		}
		#endregion


		/// <summary>
		/// removes the markers
		/// </summary>
		private void RemoveAllMarkes()
		{
			// The same remove, dispose and clear order as for the line curves.
			foreach(BitmapMarker m in bitmapMarkers)
			{
				chart.RemoveMarker(m);
				m.Dispose();
			}
			bitmapMarkers.Clear();
		}
		#region Tonekurve Marker

        #region Tonekurve Marker Load

		/// <summary>
		/// Loads all markers from tonedata
		/// </summary>

		protected virtual void LoadMarkers(int dpi)
		{
		    // The field receives the dpi, and the bitmaps and scales below use the parameter
		    // at full value.
		    this.dpi = dpi;
			// Läd die Symbolicons
			foreach(TonePoint p in data.Curve)
			{
				if(p.Frequency > coordinateSystem.XAxis.Max)
				{
					// This returns rather than continuing, so every point after the first one
					// above the axis maximum gets no marker.
					return;
				}
				if(p.Frequency < coordinateSystem.XAxis.Min)
					continue;
				if (!IsSymbolVisible(p))
					continue;

				ContentAlignment alignment = ContentAlignment.MiddleCenter;
				
				// Varibale für das BC Symbol, um es zu verrücken
				if(data.Conduction == ConductionTypes.Bone)
				{
					// With the offset enabled, left-ear bone symbols use MiddleRight alignment and
					// all other sides use MiddleLeft.
					if(bNotOffsetBC == false)
						alignment = (data.Earside == EarSide.left) ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
				}

				// Without the masking curve, a masked point gets a single masked symbol at its
				// masked threshold.
				if(p.HasMaskedThreshold && !showMaskingCurve)
				{
					IASymbol symbol              = symbolManager.GetSymbol(new ThresholdInformation(data, p, true));
					Bitmap b                     = (asColored == Color.Empty) ? symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, dpi) : symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, asColored, dpi);
					BitmapMarker m               = chart.NewBitmapMarker(b, false, false, alignment);
					m.Position                   = new XYPoint(p.Frequency, p.MaskedThersholdIntensity);
					m.Bitmap                     = (Bitmap) b.Clone();
					m.CoordinateSystem           = coordinateSystem;
					m.TransParentColor           = Color.White;
					m.Scale                      = (double) dpi/96;
					bitmapMarkers.Add(m);
					chart.AddMarker(m);
				}

				// With the masking curve, a point gets its symbol plus a second masking marker
				// placed at MaskedThresholdIntensityMasked.
				if(p.HasMaskedThreshold && showMaskingCurve)
				{
					IASymbol symbol              = symbolManager.GetSymbol(new ThresholdInformation(data, p, false, false, true));
					Bitmap b                     = (asColored == Color.Empty) ? symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, dpi) : symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, asColored, dpi);
					BitmapMarker m               = chart.NewBitmapMarker(b, false, false, alignment);
					m.Position                   = new XYPoint(p.Frequency, p.MaskedThersholdIntensity);
					m.Bitmap                     = (Bitmap) b.Clone();
					m.CoordinateSystem           = coordinateSystem;
					m.TransParentColor           = Color.White;
					m.Scale                      = (double) dpi/96;
					bitmapMarkers.Add(m);
					chart.AddMarker(m);

					XYPoint point                = new XYPoint(p.Frequency, p.MaskedThresholdIntensityMasked);
					// Red for the right ear, blue for the left ear, black otherwise, unless
					// asColored overrides it.
					Color color                  = data.Earside == EarSide.right ? Color.Red : (data.Earside == EarSide.left ? Color.Blue : Color.Black);
					if (asColored != Color.Empty) color = asColored;

					// Sized from the threshold bitmap: a 20×20 bitmap gives a height of 12 and a
					// width of 30. The last argument is 10 above 100 dpi and 5 otherwise.
					Bitmap mask                  = SymbolManager.GetSpecialGermanMaskingSymbol(color, data.Conduction == ConductionTypes.Bone, (int) (b.Height*.6), (int) (b.Width*1.5), (dpi > 100 ? 10 : 5));
					BitmapMarker m2              = chart.NewBitmapMarker(mask, false, false, ContentAlignment.MiddleCenter);
                    m2.Position                  = point;
					// This marker uses the chart's first coordinate system, not the instance's
					// coordinateSystem field.
					m2.CoordinateSystem          = chart.CoordinateSystems[0];
					m2.TransParentColor          = Color.White;
					m2.Scale                     = (double) dpi/96;
					chart.AddMarker(m2);
					bitmapMarkers.Add(m2);
				}

				// The unmasked symbol is drawn unless only masked thresholds are wanted and this
				// point has one.
				if(!showOnlyMaskedThreshold || !p.HasMaskedThreshold)
				{
					if(p.HasUnmaskedThreshold)
					{
						IASymbol symbol          = symbolManager.GetSymbol(new ThresholdInformation(data, p, false));
						Bitmap b                 = (asColored == Color.Empty) ? symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, dpi) : symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, asColored, dpi);
						BitmapMarker m           = chart.NewBitmapMarker(b, false, false, alignment);
						m.Position               = new XYPoint(p.Frequency, p.UnmaskedIntensity);
						m.Bitmap                 = (Bitmap) b.Clone();
						m.CoordinateSystem       = coordinateSystem;
						m.TransParentColor       = Color.White;
						m.Scale                  = (double) dpi/96;
						bitmapMarkers.Add(m);
						chart.AddMarker(m);
					}
				}
			}
		}
		/// <summary>
		/// Symbols are only displayed at certain frequencies
		/// </summary>

        protected bool IsSymbolVisible(TonePoint p)
        {
            // For an axis maximum strictly between 8000 and 10000, nothing above 8000 is shown.
            if (coordinateSystem != null && 
                coordinateSystem.XAxis.Max > 8000 && 
                coordinateSystem.XAxis.Max < 10000 &&
                p.Frequency > 8000)
            {
                return false;
            }
            //Prüfen ob eine Frequenz gültig ist
            if (p.Frequency == 125 ||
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
                p.Frequency == 20000)
            {
                return true;
            }

            // Any other frequency shows a symbol only when it belongs to the curve's last or first
            // point; for example, 3500 is shown only at either end.
            if (data.Curve[data.Curve.Count - 1].Frequency == p.Frequency)
                return true;

            if (data.Curve[0].Frequency == p.Frequency)
                return true;
            
            return false;
        }

		private void LoadLines()
		{
			// An empty curve draws no lines.
			if(data.Curve.Count <= 0)
				return;

			// Liste für die SymbolLinien
			List<IASymbol> symbolList = new List<IASymbol>();
			
			// Initialisierung der SymbolLinienliste
			for(Int32 i = 0 ; i < data.Curve.Count ; i ++)
			{
				// One symbol per curve point, in curve order, using the masked variant where that
				// point has a masked threshold.
				symbolList.Add(symbolManager.GetSymbol(new ThresholdInformation(data, data.Curve[i], data.Curve[i].HasMaskedThreshold)));
			}

			LineCalculationArray	lineArray;
		

			lineArray	= new LineCalculationArray();
			// The array is filled in screen coordinates before FeedLineArrayToChart converts the
			// lines back and adds them to the chart.
			BuildLineArray(lineArray);
			FeedLineArrayToChart(lineArray, symbolList);
		}
		#endregion

        #endregion

	}		   

}
