using System.Collections.Generic;

namespace Zalnero.DataConverter.Imp.DataClasses
{
    /// <summary>
    /// One legacy tympanogram. Ear is 1 for the left ear, 0 for the right; volume, compliance and
    /// admittances are in hundredths (ml, mmho), pressures in daPa.
    /// </summary>
    internal class TympMeasurement
    {
        public int Ear { get; set; }

        public int Gradient { get; set; }

        public int GradientUnit { get; set; }

        public int NumberOfPoints { get; set; }

        public int Pressure { get; set; }

        public int ProbeToneFrequency { get; set; }

        public int StartPressure { get; set; }

        public int StopPressure { get; set; }

        public int Volume { get; set; }

        public int Compliance { get; set; }

        public List<TympPoint> TympPoints { get; } = new List<TympPoint>();
    }
}
