namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The masked text box of the suite's screens.
    /// </summary>
    public class MaskedTextBox : System.Windows.Forms.MaskedTextBox
    {
    }
}
