/*
 * Formats a Noah action as one log line. A null action prints "null"; otherwise the line shows the
 * same group, data type name, format and format extension fields as the ActionDTO version.
 */
using SELDAVEX.Database.NoahDatabaseNext;
using Syrora.HimsaConverters.Core.Data;
using MimeRen.SessionsFactoryEx.EnumEx;

namespace MimeRen.SessionsFactoryEx.Helpers
{
    static class ActionExtension
    {
        internal static string ToLogInfo(this INoahXAction action)
        {
            if (action == null)
            {
                return "null";
            }

            return $"GroupId={action?.ActionGroup}, {(HimsaDataTypeForLogging) action?.DataType?.Code}, Format={action?.DataType?.Format}, FormatExt={action?.DataType?.FormatExt}";
        }
    }
}
