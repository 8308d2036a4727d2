using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen.FormatStrategies.Rem
{
    internal static class QaActionFormatStrategyFactory
    {
        /// <summary>
        /// The strategy writing the module's quality assurance entry.
        /// </summary>
        internal static IActionFormatStrategy Create(SessionsGenerator sessionsGenerator, FormatExtModuleIdTypes formatExt)
        {
            return new QaFormatStrategy(sessionsGenerator, formatExt);
        }
    }
}
