namespace ZALNERO.Common.ModuleControlInterface
{
    public interface IModuleCombined
    {
    }
}
