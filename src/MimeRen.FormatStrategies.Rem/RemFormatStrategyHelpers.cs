/*
 * Supplies the REM action description: the fixed left or right default, prefixed by any session
 * comment and truncated by the shared factory.
 */
using System.Xml;

using SELDAVEX.Common.DatabaseInterface;

using MimeRen.SessionsFactories;

namespace MimeRen.FormatStrategies.Rem
{
    internal class RemFormatStrategyHelpers
    {
        internal static string GenerateDescription(EarSideId earSideId, XmlDocument ralviNor)
        {
            var defaultActionDescription = earSideId == EarSideId.Left ? "REM440 data left ear" : "REM440 data right ear";
            return ActionDescriptionFactory.GenerateDescription(ralviNor, defaultActionDescription);
        }
    }
}
