namespace ZALNERO.Common.ModuleControlInterface
{
    /// <summary>
    /// The suite's screen, handed to the module screens when they are made.
    /// </summary>
    public interface ISuiteUi
    {
    }
}
