namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The levels of the hearing aid simulation's channels. Read and written by name only; the
    /// first commit names none of its members.
    /// </summary>
    public enum MHALevels
    {
    }
}
