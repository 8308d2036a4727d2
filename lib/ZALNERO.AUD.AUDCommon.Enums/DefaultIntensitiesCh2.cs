namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The masking channel's start level of older settings files (now stored in dB).
    /// </summary>
    public enum DefaultIntensitiesCh2
    {
        NoMasking,
        Equal,
        StartAt5dBMasking,
        StartAt10dBMasking,
    }
}
