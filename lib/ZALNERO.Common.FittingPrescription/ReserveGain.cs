namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// The reserve gain a prescription allows for. Read and written by name only; the first commit
    /// names none of its members.
    /// </summary>
    public enum ReserveGain
    {
    }
}
