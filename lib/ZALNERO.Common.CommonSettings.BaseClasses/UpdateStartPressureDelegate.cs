namespace ZALNERO.Common.CommonSettings.BaseClasses
{
    /// <summary>
    /// Passes the pressure level (daPa) measured at the start of a test on, e.g. to the UI thread.
    /// </summary>
    public delegate void UpdateStartPressureDelegate(int value);
}
