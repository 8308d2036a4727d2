/*
 * Binds a command to any WinForms Control by adding the command's EventHandler to the control's
 * Click event, and removes that same handler on Unbind.
 */
using System.Windows.Forms;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.CommandManager.Binders
{
    public class ControlCommandBinder : CommandBinder<Control>
    {
        #region protected implementation

        protected override void Bind(ICommand command, Control source)
        {
            source.Click += command.EventHandler;
        }
        
        protected override void Unbind(ICommand command, Control source)
        {
            source.Click -= command.EventHandler;
        }
        #endregion
    }
}
