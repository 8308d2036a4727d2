namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    public interface IPasswordProtection
    {
    }
}
