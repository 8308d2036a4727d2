namespace ZALNERO.Common.MIA2.Shell
{
    /// <summary>
    /// Something that holds a module of the newer interface.
    /// </summary>
    public interface IModuleContainer
    {
        IModule Module { get; }
    }
}
