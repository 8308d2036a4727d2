namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    /// <summary>
    /// One selection step used when choosing a module.
    /// </summary>
    public interface IModuleSelectorAction
    {
        /// <summary>
        /// May return null when this step chooses no module.
        /// </summary>
        IModuleLogic Execute(ISuiteLogic suiteLogic);
    }
}
