namespace ZALNERO.Common.ModuleControlInterface
{
    public interface IModuleSync
    {
    }
}
