namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Tells that the settings were loaded again.
    /// </summary>
    public delegate void ReloadedDelegate();
}
