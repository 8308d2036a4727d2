namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// The NAL-NL1 output limit. Read and written by name only; the first commit names none of its
    /// members.
    /// </summary>
    public enum LimitNAL_NL1
    {
    }
}
