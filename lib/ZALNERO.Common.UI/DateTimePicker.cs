namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The date picker of the suite's screens.
    /// </summary>
    public class DateTimePicker : System.Windows.Forms.DateTimePicker
    {
    }
}
