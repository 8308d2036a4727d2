using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen.FormatStrategies.Rem
{
    internal static class RemActionFormatStrategyFactory
    {
        /// <summary>
        /// First Noah version (times 100) that reads HIMSA's real-ear standard (format 502); older
        /// versions get the format 200 record with the standard in the private data.
        /// </summary>
        internal const int FirstFormat502Version = 400;

        /// <summary>
        /// The real-ear format strategy for the installed Noah.
        /// </summary>
        internal static IActionFormatStrategy Create(SessionsGenerator sessionsGenerator)
        {
            if (VersionInfoFactory.Create().Simple >= FirstFormat502Version)
            {
                return new RemFormat502Strategy(sessionsGenerator);
            }

            return new RemFormat200With502InPrivateStrategy(sessionsGenerator);
        }
    }
}
