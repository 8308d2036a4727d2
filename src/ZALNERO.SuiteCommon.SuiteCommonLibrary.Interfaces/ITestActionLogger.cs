/*
 * Collects ITestLogger sources, each raising a test summary event.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface ITestActionLogger
    {
        void AddLogger(ITestLogger logger);
    }
}
