namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The vertical scale of the wideband reflex graphs.
    /// </summary>
    public enum WBRScale
    {
        dB_100 = None,
        None = 0,
        mPa_50 = 1,
        mPa_100 = 2,
        mPa_150 = 3,
        mPa_200 = 4,
        AutoScaleAll = 5,
        AutoScaleSingle = 6,
    }
}
