/*
 * Pairs a module's WinForms control with its logic object, and gives it a name that ToString
 * returns, defaulting to the module ID.
 */
using System.Windows.Forms;

using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.Titan.Suite.UI
{
	public class ModuleWrapper
	{
		public readonly Control Ui;
		public readonly IModuleLogic Module;
		
		readonly string name;

		/// <summary>
		/// Reads module.ModuleId before any body runs, so a null module throws here.
		/// </summary>
		public ModuleWrapper(Control moduleUi, IModuleLogic module) : this(moduleUi, module, module.ModuleId.ToString())
		{
		}
		public ModuleWrapper(Control moduleUi, IModuleLogic module, string name)
		{
			Ui = moduleUi;
			Module = module;
			this.name = name;
		}

		public override string ToString() => name;
	}
}
