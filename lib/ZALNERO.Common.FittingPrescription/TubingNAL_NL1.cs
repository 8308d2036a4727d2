namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// The NAL-NL1 tubing. Read and written by name only; the first commit names none of its
    /// members.
    /// </summary>
    public enum TubingNAL_NL1
    {
    }
}
