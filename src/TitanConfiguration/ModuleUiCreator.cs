/*
 * Supplies a module's UI by reusing the logic object the suite already holds, because each main UI
 * class serves as both logic and UI. An `as` cast returns null instead of throwing when the stored
 * object has another type, so callers can receive null.
 */
using System;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.ABRIS.MainUI;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.TEOAE.TEMainUI;
using ZALNERO.Titan.Suite.Impedance;

namespace TitanConfiguration
{
	public class ModuleUiCreator : IModuleUiCreator
	{
		public IModuleUi CreateModuleUi(ModuleId moduleId, ISuiteLogic suiteLogic, ISuiteUi suiteUi)
		{
			var module = suiteLogic.GetModuleLogic(moduleId);
			switch (moduleId)
			{
				case ModuleId.Impedance:
					return module as IMPMainUI;
				case ModuleId.Dp:
					return module as DPMainUI;
				case ModuleId.Te:
					return module as TEMainUI;
				case ModuleId.ABRIS:
					return module as ABRISMainUI;
				// GetModuleLogic has already been called by this point, so an unknown id is looked
				// up first and only then rejected.
				default:
					throw new ArgumentException($"{moduleId } is unknown module");
			}
		}
	}
}
