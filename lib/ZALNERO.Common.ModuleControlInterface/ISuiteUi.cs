namespace ZALNERO.Common.ModuleControlInterface
{
    public interface ISuiteUi
    {
    }
}
