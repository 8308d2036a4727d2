namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    /// <summary>
    /// Chooses the module to use, by asking the user or by rules.
    /// </summary>
    public interface IModuleSelector
    {
        /// <summary>
        /// May return null when no module is chosen.
        /// </summary>
        IModuleLogic Execute(ISuiteLogic suiteLogic);
    }
}
