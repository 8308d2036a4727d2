namespace ZALNERO.Common.UI.CalibrationUi
{
    /// <summary>
    /// Tells that a calibration value was changed and not yet saved.
    /// </summary>
    public delegate void ValuesChangedDelegate();
}
