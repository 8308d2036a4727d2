namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The order in which actions registered for a booted DSP run.
    /// </summary>
    public enum BootPriority
    {
    }
}
