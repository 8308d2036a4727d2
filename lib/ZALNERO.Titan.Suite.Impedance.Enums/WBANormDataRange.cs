namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The percentile band of a norm set: 10th to 90th or 5th to 95th percentile.
    /// </summary>
    public enum WBANormDataRange
    {
        NormalRange = _90_10,
        BetweenNormals = _90_10,
        _90_10 = 0,
        TYMP800_2000 = _90_10,
        _95_5 = 1,
        NormalAndBorderline = _95_5,
    }
}
