namespace MimeRen.HimsaDataFormats.Rem.Format502.ProprietaryDataReaders
{
    /// <summary>
    /// The conditions of a measured real-ear curve: its input level in dB.
    /// </summary>
    internal class RemMeasurement
    {
        public int InputLevel { get; set; }
    }
}
