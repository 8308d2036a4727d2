namespace ZALNERO.Common.GeneralHardware.Common
{
    /// <summary>
    /// The curves of a wideband calibration.
    /// </summary>
    public enum CurveType
    {
    }
}
