namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The state of the probe in the ear.
    /// </summary>
    public enum ProbeStatus
    {
    }
}
