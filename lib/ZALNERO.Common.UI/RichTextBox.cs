namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The rich text box of the suite's screens.
    /// </summary>
    public class RichTextBox : System.Windows.Forms.RichTextBox
    {
    }
}
