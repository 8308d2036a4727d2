namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The percentile band of a norm set: 10th to 90th or 5th to 95th percentile.
    /// </summary>
    public enum WBANormDataRange
    {
        _90_10 = 0,
        _95_5 = 1,
    }
}
