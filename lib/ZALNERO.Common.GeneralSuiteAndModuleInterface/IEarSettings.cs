namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    public interface IEarSettings
    {
    }
}
