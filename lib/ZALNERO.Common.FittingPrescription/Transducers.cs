namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// The transducer the thresholds behind a prescription were measured with. Read and written by
    /// name only; the first commit names none of its members.
    /// </summary>
    public enum Transducers
    {
    }
}
