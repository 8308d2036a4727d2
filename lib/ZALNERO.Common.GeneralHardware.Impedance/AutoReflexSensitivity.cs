namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// How sensitive the automatic reflex detection is.
    /// </summary>
    public enum AutoReflexSensitivity
    {
    }
}
