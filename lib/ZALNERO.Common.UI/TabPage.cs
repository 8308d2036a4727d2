namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A page of a <see cref="TabControl"/>.
    /// </summary>
    public class TabPage : System.Windows.Forms.TabPage
    {
    }
}
