/*
 * Two plain result holders: MenieresData records a pair of curve points with their origin, index,
 * frequency and ear side, and WideBandTympTestResult carries the values CalculateWbtValues fills
 * in.
 */
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using System;

namespace ZALNERO.Titan.Suite.Impedance.WBT
{
    public class MenieresData
    {
        public XYPoint Point1 { get; set; }
        public XYPoint Point2 { get; set; }
        public TympCurveType Origin { get; set; }
        public int Index { get; set; }
        public int Frequency { get; set; }
        public EarSide EarSide { get; set; }

        /// <summary>
        /// Copies all six properties into a new instance.
        /// </summary>
        public MenieresData Copy() => new MenieresData()
        {
            EarSide = EarSide,
            Index = Index,
            Origin = Origin,
            Frequency = Frequency,
            Point1 = this.Point1,
            Point2 = this.Point2
        };

        public void Reset()
        {
            // NaN coordinates mark both points as unset, alongside NONE and zero for the other
            // properties.
            Point1 = new XYPoint(double.NaN, double.NaN);
            Point2 = new XYPoint(double.NaN, double.NaN);
           
            Origin = TympCurveType.NONE;
            Index = 0;
            Frequency = 0;
            EarSide = EarSide.NONE;
        }

    }

    public class WideBandTympTestResult
    {
        /// <summary>
        /// Each value stays NaN, and IsValidVolume false, unless CalculateWbtValues gets
        /// equal-length lists of at least two entries.
        /// </summary>
        public Double Compliance = Double.NaN;
        public Gradient Gradient = Gradient.NotCalculated;
        public Double PressureGradient = Double.NaN;
        public Double TympPeakPressure = Double.NaN;
        public Double Volume = Double.NaN;
        public Double VolumeGradient = Double.NaN;
        public Double RatioGradient = Double.NaN;
        public bool IsValidVolume;
    }

}
