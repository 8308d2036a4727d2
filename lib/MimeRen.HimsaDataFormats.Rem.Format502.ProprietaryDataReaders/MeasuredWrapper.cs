namespace MimeRen.HimsaDataFormats.Rem.Format502.ProprietaryDataReaders
{
    /// <summary>
    /// A measured real-ear curve with the test it belongs to.
    /// </summary>
    internal class MeasuredWrapper
    {
        public TestType TestType { get; set; }

        public RemMeasurement Measured { get; set; }
    }
}
