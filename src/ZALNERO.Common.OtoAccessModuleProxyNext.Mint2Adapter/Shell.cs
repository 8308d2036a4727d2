/*
 * Stands in for a MIA2 shell on top of a MIA1 shell. It hides the host form when a module opens,
 * and when the module closes it shows the form again and finalizes the session on the database. It
 * also looks up interfaces among the MIA1 shell's modules.
 */
using ZALNERO.Common.MIA2;
using ZALNERO.Common.MIA2.Shell;

using System.Windows.Forms;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter
{
    /// <summary>
    /// Create dummy MIA2.Shell.Shell from MIA1.Shell.
    /// </summary>
    internal class Shell : OtoAccessModuleProxyNext.Common.EternalMarshalByRefObject, MIA2.Shell.IShell
    {
        private readonly Form miaForm;
        private readonly IMia miaDatabase;
        private readonly MIA.Shell.IShell mia1Shell;

        public Shell(Form miaForm, IMia miaDatabase, MIA.Shell.IShell shell)
        {
            this.miaForm = miaForm;
            this.miaDatabase = miaDatabase;
            this.mia1Shell = shell;
        }

        public void ModuleClosed(IModule module)
        {
            if (!this.miaForm.Visible)
            {
                this.miaForm.Show();
            }

            this.miaDatabase.SessionFinalized();
        }

		internal void ModuleOpened()
		{
			this.miaForm.Hide();
		}

        /// <summary>
        /// Returns the first MIA1 module, in shell order, that implements T, or null if none does.
        /// </summary>
        public T GetInterface<T>() where T : class
        {
            foreach (var module in this.mia1Shell.Modules)
            {
                var value = module as T;
                if (value != null)
                {
                    return value;
                }
            }

            return null;
        }
    }
}
