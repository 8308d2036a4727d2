namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// How a wideband test starts and stops.
    /// </summary>
    public enum StartStopMode
    {

        /// <summary>Manual.</summary>
        Manual,

        /// <summary>Automatic.</summary>
        Automatic
    }
}
