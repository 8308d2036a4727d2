namespace ZALNERO.Common.ModuleControlInterface
{
    /// <summary>
    /// A module's screen as the suite shows it in its main panel.
    /// </summary>
    public interface IModuleUi
    {
        /// <summary>The control the suite docks into its main panel.</summary>
        object GetControl();

        /// <summary>Whether the module's screen is the one shown.</summary>
        bool IsShown { get; set; }
    }
}
