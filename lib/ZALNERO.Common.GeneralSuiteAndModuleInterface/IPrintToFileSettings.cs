namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    public interface IPrintToFileSettings
    {
    }
}
