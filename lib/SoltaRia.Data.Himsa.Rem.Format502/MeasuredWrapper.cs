using SoltaRia.Data.Himsa.Rem.ProprietaryDataReaders;

namespace SoltaRia.Data.Himsa.Rem.Format502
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
