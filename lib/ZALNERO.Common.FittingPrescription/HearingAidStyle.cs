namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// The style of the hearing aid a prescription is for. Read and written by name only; the
    /// first commit names none of its members.
    /// </summary>
    public enum HearingAidStyle
    {
    }
}
