namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// The kind of client a prescription takes into account. Read and written by name only; the
    /// first commit names none of its members.
    /// </summary>
    public enum ClientType
    {
    }
}
