namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The commands that start, pause and stop a TEOAE test.
    /// </summary>
    public enum StartCommand
    {
    }
}
