namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The commands that start, pause and stop a TEOAE test.
    /// </summary>
    public enum StartCommand
    {
        /// <summary>Continue.</summary>
        Continue,

        /// <summary>Extend.</summary>
        Extend,

        /// <summary>Pause.</summary>
        Pause,

        /// <summary>Resume.</summary>
        Resume,

        /// <summary>Stop.</summary>
        Stop
    }
}
