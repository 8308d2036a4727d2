namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The combo box of the suite's screens.
    /// </summary>
    public class ComboBox : System.Windows.Forms.ComboBox
    {
    }
}
