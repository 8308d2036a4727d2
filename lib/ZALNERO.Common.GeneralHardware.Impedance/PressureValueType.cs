namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// How the pressure after a measurement is given.
    /// </summary>
    public enum PressureValueType
    {
        /// <summary>Absolute Pressure.</summary>
        AbsolutePressure,

        /// <summary>Pressure Value.</summary>
        PressureValue,

        /// <summary>Manual.</summary>
        Manual
    }
}
