namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    public interface IThresholdInfo
    {
    }
}
