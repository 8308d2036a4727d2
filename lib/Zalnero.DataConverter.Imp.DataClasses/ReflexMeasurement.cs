using System.Collections.Generic;

namespace Zalnero.DataConverter.Imp.DataClasses
{
    /// <summary>
    /// One legacy reflex measurement: test type code, stimulus frequency (Hz) and level (dB), ear canal
    /// pressure, ear (1 left, 0 right), stimulus on and off time (ms), result and samples.
    /// </summary>
    internal class ReflexMeasurement
    {
        public int Type { get; set; }

        public int Frequency { get; set; }

        public int Level { get; set; }

        public int Pressure { get; set; }

        public int Ear { get; set; }

        public int Testid { get; set; }

        public int OnTime { get; set; }

        public int OffTime { get; set; }

        public bool ReflexDetected { get; set; }

        public List<ReflexPoint> ReflexPoints { get; } = new List<ReflexPoint>();
    }
}
