namespace ZALNERO.Common.ModuleControlInterface
{
    public interface IModuleUi
    {
    }
}
