namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// Whether one or two hearing aids are fitted. Read and written by name only; the first commit
    /// names none of its members.
    /// </summary>
    public enum HearingAidNumbers
    {
    }
}
