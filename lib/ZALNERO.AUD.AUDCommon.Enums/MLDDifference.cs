namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// How the masking level difference test states its result. Read and written by name only; the
    /// first commit names none of its members.
    /// </summary>
    public enum MLDDifference
    {
    }
}
