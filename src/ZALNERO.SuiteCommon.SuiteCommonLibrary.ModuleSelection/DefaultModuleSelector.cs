/*
 * Builds a ModuleSelector from three selector actions, passed in this fixed order: database
 * session, selected startup module, then first available module.
 */
using System.Collections.Generic;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.ModuleSelection
{
    public class DefaultModuleSelector : ModuleSelector
    {
        public DefaultModuleSelector()
            : base(new List<IModuleSelectorAction>()
            {
                new DatabaseModuleSelectorAction(),
                new SelectedStartupModuleSelectorAction(),
                new FirstAvailableModuleSelectorAction()
            })
        {
        }
    }
}
