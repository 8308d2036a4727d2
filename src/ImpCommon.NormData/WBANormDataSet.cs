/*
 * Holds one age and pressure group's norm curves. Level10/Level90 and Level05/Level95 are
 * index-aligned low/high pairs, filled point by point from each FrequencyData element.
 */
using System.Collections.Generic;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ImpCommon.NormData
{
    public sealed class WBANormDataSet
    {
        public AgeCategory Age;
        public PressureCategory Pressure;
        
        public List<XYPoint> Level10 = new List<XYPoint>();
        public List<XYPoint> Level05 = new List<XYPoint>();
        public List<XYPoint> Level90 = new List<XYPoint>();
        public List<XYPoint> Level95 = new List<XYPoint>();
    }
}
