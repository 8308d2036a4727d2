namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// How a tympanogram was recorded: sweep speed (daPa/s, 0 when not given), recording mode and
    /// probe tone.
    /// </summary>
    public class TympanogramMeasurementConditions_Type
    {
        public int SweepSpeed { get; set; }

        public RecordingMode_Type RecordMode { get; set; }

        public TympanogramMeasurementConditions_TypeProbeFrequency ProbeFrequency { get; set; }
    }
}
