namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The list box of the suite's screens.
    /// </summary>
    public class ListBox : System.Windows.Forms.ListBox
    {
    }
}
