namespace SoltaRia.Data.Himsa.Rem.Format502
{
    /// <summary>
    /// The conditions of a measured real-ear curve: its input level in dB.
    /// </summary>
    internal class RemMeasurement
    {
        public int InputLevel { get; set; }
    }
}
