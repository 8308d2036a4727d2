namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// The kind of file the print wizard writes when printing to a file.
    /// </summary>
    public enum FileType
    {
        Pdf = PDF,
        /// <summary>A PDF document, one PDF page a printed page.</summary>
        PDF = 0,

        /// <summary>A JPEG picture with the pages one below the other.</summary>
        JPEG = 1,
    }
}
