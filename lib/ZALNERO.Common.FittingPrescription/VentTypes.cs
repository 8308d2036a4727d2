namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// The vent of the hearing aid's earmould. Read and written by name only; the first commit
    /// names none of its members.
    /// </summary>
    public enum VentTypes
    {
    }
}
