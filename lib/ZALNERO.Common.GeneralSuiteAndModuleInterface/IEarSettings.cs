namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// The ear the suite tests on, shared by all modules, and the ear a new client starts with.
    /// </summary>
    public interface IEarSettings
    {
        EarSide CurrentEarSide { get; set; }

        EarSide DefaultEarSide { get; set; }

        /// <summary>Raised when CurrentEarSide changes.</summary>
        event CurrentEarSideChangedDelegate CurrentEarSideChanged;

        /// <summary>Makes the other ear than the given one current.</summary>
        void ToggleEarSide(EarSide earSide);
    }
}
