namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// How the pressure after a measurement is given.
    /// </summary>
    public enum PressureValueType
    {
    }
}
