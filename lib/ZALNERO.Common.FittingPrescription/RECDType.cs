namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// The coupler the real-ear to coupler difference refers to. Read and written by name only;
    /// the first commit names none of its members.
    /// </summary>
    public enum RECDType
    {
    }
}
