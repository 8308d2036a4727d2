/*
 * Builds the logic object for one of four test modules, giving each the shared configuration and
 * action logger. Any other id throws ArgumentException. This includes ModuleId.None, even though
 * TitanConfiguration lists None among the available modules.
 */
using System;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.ABRIS.MainUI;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.TEOAE.TEMainUI;
using ZALNERO.Titan.Suite.Impedance;

namespace TitanConfiguration
{
	public class ModuleCreator : IModuleCreator
	{
		public IModuleLogic CreateModule(ModuleId moduleId, IConfiguration config, ITestActionLogger logger)
		{
			switch (moduleId)
			{
				case ModuleId.Impedance:
					return new IMPMainUI(config, logger);
				case ModuleId.Dp:
					return new DPMainUI(config, logger);
				case ModuleId.Te:
					return new TEMainUI(config, logger);
				case ModuleId.ABRIS:
					return new ABRISMainUI(config, logger);
				default:
					throw new ArgumentException($"{moduleId} is unknown module");
			}
		}
	}
}
