using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen
{
    /// <summary>
    /// The video otoscopy sessions, saved and read through the Noah converters.
    /// </summary>
    internal class VoSessionGenerator : ConverterSessionsGenerator
    {
        public VoSessionGenerator(INoahXModuleInterface moduleServer)
            : base(moduleServer, ModuleId.VO)
        {
        }
    }
}
