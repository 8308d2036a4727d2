/*
 * Binds a command to a ToolStripItem, such as a menu or toolbar entry, by adding the command's
 * EventHandler to its Click event and removing it on Unbind.
 */
using System.Windows.Forms;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.CommandManager.Binders
{
    public class MenuItemCommandBinder : CommandBinder<ToolStripItem>
    {
        #region protected implementation

        protected override void Bind(ICommand command, ToolStripItem source)
        {
            source.Click += command.EventHandler;
        }
        
        protected override void Unbind(ICommand command, ToolStripItem source)
        {
            source.Click -= command.EventHandler;
        }
        #endregion
    }
}
