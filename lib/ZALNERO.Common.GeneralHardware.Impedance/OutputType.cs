namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The side the reflex stimulus is given on.
    /// </summary>
    public enum OutputType
    {
    }
}
