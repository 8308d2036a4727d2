namespace ZALNERO.Common.MIA.Shell
{
    /// <summary>
    /// A module the host loads, initializes with its shell and activates.
    /// </summary>
    public interface IModule
    {
        bool ModuleEnabled { get; }

        string ModuleName { get; }

        void Initialize(IShell shell);

        void Finalizer();

        void Activate();

        void Deactivate();
    }
}
