namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// The group a list of print elements is shown under in the wizard.
    /// </summary>
    public enum Category
    {
        /// <summary>Elements that print on any report (text, dates, hardware).</summary>
        General,

        /// <summary>Elements that print a module's session data.</summary>
        Session,
    }
}
