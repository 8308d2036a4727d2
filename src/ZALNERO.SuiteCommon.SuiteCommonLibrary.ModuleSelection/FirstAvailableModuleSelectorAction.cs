/*
 * Picks the first configured module whose setting is visible and returns that module's logic. It
 * returns an EmptyModule if the suite holds no module with the chosen id.
 */
using System.Linq;
using System.Collections.Generic;

using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.ModuleSelection
{
    public class FirstAvailableModuleSelectorAction : IModuleSelectorAction
    {
        public IModuleLogic Execute(ISuiteLogic suiteLogic)
        {
            /* Select Module1 as default. */
            ModuleId moduleIdToSelect = ModuleId.Module_1;
            List<ModuleId> moduleIds = suiteLogic.Configuration.AvailableModuleIds.ToList();
            for (int i = 0; i < moduleIds.Count; i++)
            {
                // The first configured id is kept as a fallback for when no setting is visible. If
                // the list is empty, Module_1 stays selected. For example, with ids [A, B] where
                // only B is visible, B is chosen.
                if (i == 0)
                {
                    moduleIdToSelect = moduleIds[i];
                }
                IModuleSetting moduleSetting = suiteLogic.SuiteSetting.GetModuleSetting(moduleIds[i]);
                if (moduleSetting.IsVisible)
                {
                    // The id is taken from the setting rather than from the list entry.
                    moduleIdToSelect = moduleSetting.ModuleId;
                    break;
                }
            }

            return suiteLogic.Modules.FirstOrDefault(m => m.ModuleId == moduleIdToSelect) ?? new EmptyModule();
        }
    }
}
