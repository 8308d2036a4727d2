namespace ZALNERO.Common.CommonSettings.BaseClasses
{
    /// <summary>
    /// Passes a newly measured pressure level (daPa) on, e.g. to the UI thread.
    /// </summary>
    public delegate void UpdatePressureLevelDelegate(int value);
}
