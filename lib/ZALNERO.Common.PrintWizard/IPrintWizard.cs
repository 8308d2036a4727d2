using System.Collections.Generic;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// Prints the sessions on the pages of a template, and lets the user choose and lay out
    /// templates.
    /// </summary>
    public interface IPrintWizard
    {
        /// <summary>The sessions the elements print.</summary>
        IEnumerable<ISession> CurrentSessionsList { get; set; }

        /// <summary>The template to print; the template chosen in the wizard afterwards.</summary>
        string TemplateId { get; set; }

        /// <summary>The template's XML text; empty when there is no template with that id.</summary>
        string GetTemplate(string templateId);

        /// <summary>Stores a template's XML text (as GetTemplate gave it) under its own id.</summary>
        void AddTemplate(string template);

        /// <summary>Prints, previews or opens the wizard, as <paramref name="mode"/> says.</summary>
        void Print(PrintMode mode);

        /// <summary>
        /// Writes the pages to a file in <paramref name="path"/> (a picture for the session goes to
        /// the temporary folder) and returns the file's path; empty when nothing was written.
        /// </summary>
        string PrintToFile(string path, string fileName, FileType fileType, PrintMode mode, bool buildTemplatesFolder);
    }
}
