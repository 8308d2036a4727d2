/*
 * Builds or updates the report action of a measurement from the base64 text at
 * Session/Settings/Report in a RalviNor XmlDocument. The decoded text becomes the action's public
 * data through Encoding.Default. When no report text is found, CreateReportAction returns null and
 * UpdateReport leaves the action untouched.
 */
using System.Text;
using System.Xml;
using SELDAVEX.Database.NoahDatabaseNext;
using ZALNERO.Common.CommonTools.CollectionTools;
using ZALNERO.Common.XmlTools;

namespace MimeRen
{
    internal static class ReportActionFactory
    {
        internal static INoahXAction CreateReportAction(XmlDocument ralviNor, System.DateTime groupId,
            FormatExtModuleIdTypes formatExtModuleIdTypes, INoahXModuleInterface moduleServer)
        {
            var base64String = XmlHelper.SelectSingleNode(ralviNor?.DocumentElement, "Session/Settings/Report")?.InnerText;

            if (base64String.IsNullOrEmpty())
            {
                return null;
            }

            var reportString = XmlHelper.Base64Decode(base64String);
            var action = moduleServer.CreateAction();
            action.Description = "Report associated with measurement";
            // The new action is typed as an XML report that carries the given module's format
            // extension, and it is tied to the measurement by setting ActionGroup to groupId.
            action.DataType.Code = (short) DataType.Report;
            action.DataType.Format = (short) DataTypeFormat.Xml;
            action.DataType.FormatExt = (short) formatExtModuleIdTypes;
            action.PublicData = Encoding.Default.GetBytes(reportString);
            action.PrivateData = null;
            action.ActionGroup = groupId;

            return action;
        }

        public static void UpdateReport(INoahXAction action, XmlDocument ralviNor)
        {
            var base64String = XmlHelper.SelectSingleNode(ralviNor?.DocumentElement, "Session/Settings/Report")?.InnerText;

            if (base64String.IsNullOrEmpty())
            {
                return ;
            }

            var reportString = XmlHelper.Base64Decode(base64String);

            // Only Description and PublicData change; the data type and group keep their earlier
            // values.
            action.Description = "Report associated with measurement";
            action.PublicData = Encoding.Default.GetBytes(reportString);
        }

    }
}
