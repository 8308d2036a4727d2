namespace ZALNERO.Common.GeneralHardware.Common
{
    /// <summary>
    /// The curves of a wideband calibration.
    /// </summary>
    public enum CurveType
    {
        /// <summary>Incident.</summary>
        Incident,

        /// <summary>Reflectance.</summary>
        Reflectance
    }
}
