using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen
{
    /// <summary>
    /// The DPOAE sessions, saved and read through the Noah converters.
    /// </summary>
    internal class DPOAESessionGenerator : ConverterSessionsGenerator
    {
        public DPOAESessionGenerator(INoahXModuleInterface moduleServer)
            : base(moduleServer, ModuleId.DPOAE)
        {
        }
    }
}
