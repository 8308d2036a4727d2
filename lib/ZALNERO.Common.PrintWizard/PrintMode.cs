namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// What the print wizard does with a template, and how a print element is asked to draw
    /// itself. The callers name each mode under several names; the members are declared in
    /// ascending order of their numbers, each number's main name first.
    /// </summary>
    public enum PrintMode
    {
        SavePDF = Print,
        PRINTQUEUE = Print,
        QuickPrint = Print,
        /// <summary>Prints the pages (to the printer, or to a PDF file where printing to file is on).</summary>
        Print = 0,
        Visible = Print,

        /// <summary>Shows the pages in the print preview.</summary>
        Preview = 1,
        PREVIEW = Preview,
        DesignPrint = Design,

        /// <summary>An element draws itself on the wizard's design page.</summary>
        Design = 2,
        ModeDesign = Design,
        TermDoc = Design,
        Simulate = Template,
        Test = Template,

        /// <summary>Opens the wizard to choose, lay out and edit templates.</summary>
        Template = 3,
        TitanCustom = Template,
        TEContext = Template,
        EDIT_LAYOUT = Template,

        /// <summary>Renders the pages to an image file (the picture of a session).</summary>
        SaveToPNG = 4,
    }
}
