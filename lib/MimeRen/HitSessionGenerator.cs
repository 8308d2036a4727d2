using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen
{
    /// <summary>
    /// The hearing instrument test sessions, saved and read through the Noah converters.
    /// </summary>
    internal class HitSessionGenerator : ConverterSessionsGenerator
    {
        public HitSessionGenerator(INoahXModuleInterface moduleServer)
            : base(moduleServer, ModuleId.HIT)
        {
        }
    }
}
