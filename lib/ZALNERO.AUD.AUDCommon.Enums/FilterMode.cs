namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The audiometer's filter setting kept with the general settings. Read and written by name
    /// only; the first commit names none of its members.
    /// </summary>
    public enum FilterMode
    {
    }
}
