namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// The client's age a prescription takes into account. Read and written by name only; the
    /// first commit names none of its members.
    /// </summary>
    public enum Age
    {
    }
}
