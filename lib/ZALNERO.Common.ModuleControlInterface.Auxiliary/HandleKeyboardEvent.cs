using System.Windows.Forms;

namespace ZALNERO.Common.ModuleControlInterface.Auxiliary
{
    /// <summary>
    /// Handles a key the suite window received; true when the key was used.
    /// </summary>
    public delegate bool HandleKeyboardEvent(Keys key);
}
