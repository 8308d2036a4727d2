using System.IO;
using SELDAVEX.Common.DatabaseInterface;

namespace SeldavexDiagnostics.Common.DatabaseInterface
{
    /// <summary>
    /// A database that makes sessions for export and writes a session out as a document.
    /// </summary>
    public interface IExportHelpers
    {
        /// <summary>A new session of the module for the database's selected client.</summary>
        ISession NewSession(ModuleId moduleId);

        /// <summary>The session and its client written as a document, read from the start.</summary>
        Stream ExportCurrentSession(ISession session);
    }
}
