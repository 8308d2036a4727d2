/*
 * Handler signature for IModuleCombined.TestEnded, carrying why the test stopped.
 */
namespace ZALNERO.Common.ModuleControlInterface
{
    public delegate void TestEndedDelegate(StopReason reason);
}
