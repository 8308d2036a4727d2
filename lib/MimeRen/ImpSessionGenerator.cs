using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen
{
    /// <summary>
    /// The impedance sessions, saved and read through the Noah converters.
    /// </summary>
    internal class ImpSessionGenerator : ConverterSessionsGenerator
    {
        public ImpSessionGenerator(INoahXModuleInterface moduleServer)
            : base(moduleServer, ModuleId.IMP)
        {
        }
    }
}
