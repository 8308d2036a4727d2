namespace ZALNERO.DPOAE.DataStorage
{
    /// <summary>
    /// The DPOAE screen names this type (in an alias) and takes nothing from it; DPOAE sessions
    /// are stored by the DPTestLogic session manager.
    /// </summary>
    public static class DataStorageFactory
    {
    }
}
