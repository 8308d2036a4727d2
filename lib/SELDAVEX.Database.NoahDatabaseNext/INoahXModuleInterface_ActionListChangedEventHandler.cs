/*
 * Handler type for ActionListChanged, receiving a session index and an action index.
 */
namespace SELDAVEX.Database.NoahDatabaseNext
{
    public delegate void INoahXModuleInterface_ActionListChangedEventHandler(int SessionIndex, int ActionIndex);
}
