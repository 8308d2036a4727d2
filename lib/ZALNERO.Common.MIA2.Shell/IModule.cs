namespace ZALNERO.Common.MIA2.Shell
{
    /// <summary>
    /// A module of the newer interface: initialized with the shell and the database, then activated.
    /// </summary>
    public interface IModule
    {
        bool ModuleEnabled { get; }

        string ModuleName { get; }

        void Initialize(IShell shell, IMia database);

        void Finalizer();

        void Activate();

        void Deactivate();
    }
}
