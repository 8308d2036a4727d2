namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// How the probe state is checked.
    /// </summary>
    public enum ProbeStatusType
    {
    }
}
