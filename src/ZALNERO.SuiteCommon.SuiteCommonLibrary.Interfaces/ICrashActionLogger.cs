/*
 * Collects ICrashLogger sources, each raising an event that carries an Exception.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface  ICrashActionLogger
    {
        void AddLogger(ICrashLogger logger);
    }
}
