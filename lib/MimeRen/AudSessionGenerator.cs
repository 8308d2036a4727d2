using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen
{
    /// <summary>
    /// The audiogram sessions, saved and read through the Noah converters.
    /// </summary>
    internal class AudSessionGenerator : ConverterSessionsGenerator
    {
        public AudSessionGenerator(INoahXModuleInterface moduleServer)
            : base(moduleServer, ModuleId.AUD)
        {
        }
    }
}
