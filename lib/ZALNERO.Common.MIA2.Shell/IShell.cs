namespace ZALNERO.Common.MIA2.Shell
{
    /// <summary>
    /// The shell a module of the newer interface runs in.
    /// </summary>
    public interface IShell
    {
        void ModuleClosed(IModule module);

        T GetInterface<T>() where T : class;
    }
}
