namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The panel that holds a module's menu groups, usually with rounded lower corners.
    /// </summary>
    public class MenuPanel : Panel
    {
    }
}
