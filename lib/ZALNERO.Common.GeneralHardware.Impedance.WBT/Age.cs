namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The age groups of wideband norms.
    /// </summary>
    public enum Age
    {
    }
}
