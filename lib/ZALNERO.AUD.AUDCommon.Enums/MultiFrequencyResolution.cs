namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The frequency resolution of the multi frequency test. Read and written by name only; the
    /// first commit names none of its members.
    /// </summary>
    public enum MultiFrequencyResolution
    {
    }
}
