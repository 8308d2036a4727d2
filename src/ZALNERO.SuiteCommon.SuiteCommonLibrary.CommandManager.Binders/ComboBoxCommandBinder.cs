/*
 * Connects a command to a ZALNERO.Common.UI.ComboBox by adding the command's EventHandler to the
 * SelectionChangeCommitted event of the underlying WinForms combo box, and removes it again on
 * Unbind.
 */
using ZALNERO.Common.UI;
using System.Windows.Forms;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.CommandManager.Binders
{
    public class ComboBoxCommandBinder : CommandBinder<ZALNERO.Common.UI.ComboBox>
    {
        protected override void Bind(ICommand command, ZALNERO.Common.UI.ComboBox source)
        {
            ((System.Windows.Forms.ComboBox)source).SelectionChangeCommitted += command.EventHandler;
        }

        protected override void Unbind(ICommand command, ZALNERO.Common.UI.ComboBox source)
        {
            ((System.Windows.Forms.ComboBox)source).SelectionChangeCommitted -= command.EventHandler;
        }
    }
}
