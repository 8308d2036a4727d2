namespace ImpCommon.NormData
{
    /// <summary>
    /// The counts of one age group's research records, measured at ambient pressure and at the peak
    /// pressure, and the quality of the norm sets built from them.
    /// </summary>
    public struct ReportValues
    {
        public int Ambientcount;
        public int Tppcount;
        public int ambientquality;
        public int tppquality;
    }
}
