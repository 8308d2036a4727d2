namespace ZALNERO.Common.UI.CalibrationUi
{
    /// <summary>
    /// The base of the calibration tool's pages: a double buffered user control that can lie
    /// transparently on the window's gradient.
    /// </summary>
    public class UserControlBase : IaUserControl
    {
    }
}
