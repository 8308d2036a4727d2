/*
 * Returns the module whose id matches the module id stored on the selected patient's selected
 * session, or an EmptyModule when no patient or no session is selected.
 */
using System.Linq;

using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.ModuleSelection
{
    public class DatabaseModuleSelectorAction : IModuleSelectorAction
    {
        public IModuleLogic Execute(ISuiteLogic suiteLogic)
        {
            if (suiteLogic.Database.SelectedPatient == null ||
                suiteLogic.Database.SelectedPatient.SelectedSession == null)
            {
                return new EmptyModule();
            }

            // Each module id is converted with ToGuid before comparing; if no module matches,
            // FirstOrDefault returns null, not an EmptyModule.
            return suiteLogic.Modules.FirstOrDefault(
                n => n.ModuleId.ToGuid() == suiteLogic.Database.SelectedPatient.SelectedSession.ModuleId);
        }
    }
}
