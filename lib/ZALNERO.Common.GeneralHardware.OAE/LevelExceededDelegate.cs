namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// Tells that the stimulus level was exceeded.
    /// </summary>
    public delegate void LevelExceededDelegate();
}
