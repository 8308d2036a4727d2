namespace MimeRen.HimsaDataFormats.Rem.Format502.ProprietaryDataReaders
{
    /// <summary>
    /// A calculated real-ear curve: where it comes from and its test code (as "REIR").
    /// </summary>
    internal class Calculated
    {
        public DataOrigin DataOrigin { get; set; }

        public string TestType { get; set; }
    }
}
