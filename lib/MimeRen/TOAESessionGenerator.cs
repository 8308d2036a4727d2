using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen
{
    /// <summary>
    /// The TEOAE sessions, saved and read through the Noah converters.
    /// </summary>
    internal class TOAESessionGenerator : ConverterSessionsGenerator
    {
        public TOAESessionGenerator(INoahXModuleInterface moduleServer)
            : base(moduleServer, ModuleId.TEOAE)
        {
        }
    }
}
