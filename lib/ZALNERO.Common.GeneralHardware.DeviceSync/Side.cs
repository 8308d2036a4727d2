namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The sides a session holds data for.
    /// </summary>
    public enum Side
    {
        /// <summary>Left.</summary>
        Left,

        /// <summary>Right.</summary>
        Right
    }
}
