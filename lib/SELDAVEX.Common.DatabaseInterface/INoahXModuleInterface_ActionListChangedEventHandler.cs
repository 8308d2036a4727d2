namespace SELDAVEX.Common.DatabaseInterface
{
    public delegate void INoahXModuleInterface_ActionListChangedEventHandler(int SessionIndex, int ActionIndex);
}
