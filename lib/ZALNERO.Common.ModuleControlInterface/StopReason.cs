namespace ZALNERO.Common.ModuleControlInterface
{
    /// <summary>
    /// Why a module's test ended.
    /// </summary>
    public enum StopReason
    {
        TestCompletion,
    }
}
