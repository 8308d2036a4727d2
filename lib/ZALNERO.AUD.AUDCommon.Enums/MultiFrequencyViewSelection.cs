namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The frequency range a multi frequency view shows. Stored by name.
    /// </summary>
    public enum MultiFrequencyViewSelection
    {
        ExtendedHighFrequency,
    }
}
