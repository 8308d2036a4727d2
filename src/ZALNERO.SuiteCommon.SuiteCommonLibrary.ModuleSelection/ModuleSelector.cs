/*
 * Picks the module to start by asking selector actions in order and taking the first result that
 * is not null and has a ModuleId other than None; if none qualifies, an EmptyModule is returned.
 * SelectedStartupModuleSelectorAction is one such action: it returns the configured startup module
 * when that module is available and visible.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.ModuleSelection
{
    public class ModuleSelector : IModuleSelector
    {
        public ModuleSelector(IEnumerable<IModuleSelectorAction> selectors)
        {
            moduleSelectors = selectors;
        }

        public IModuleLogic Execute(ISuiteLogic suiteLogic)
        {
            foreach (var moduleSelector in moduleSelectors)
            {
                var action = moduleSelector.Execute(suiteLogic);
                if (action != null && action.ModuleId != SELDAVEX.Common.DatabaseInterface.ModuleId.None)
                {
                    return action;
                }
            }
            return new EmptyModule();
        }

        private readonly IEnumerable<IModuleSelectorAction> moduleSelectors;
    }

    public class SelectedStartupModuleSelectorAction : IModuleSelectorAction
    {
        public IModuleLogic Execute(ISuiteLogic suiteLogic)
        {
            if (suiteLogic.Configuration.AvailableModuleIds.Where(n => suiteLogic.SuiteSetting.GetModuleSetting(n).IsVisible).Any(n => n == suiteLogic.SuiteSetting.StartupModule)) // Checks to see that the set startup module is available and visible
            {
                // An id that passes the check but has no matching module object still yields an
                // EmptyModule rather than null.
                return suiteLogic.Modules.FirstOrDefault(n => n.ModuleId == suiteLogic.SuiteSetting.StartupModule) ?? new EmptyModule();
            }
            return new EmptyModule();
        }
    }
}
