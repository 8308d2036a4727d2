using System;
using System.Xml;
using ZALNERO.Common.CommonTools.CollectionTools;
using ZALNERO.Common.XmlTools;

namespace MimeRen.SessionsFactories
{
    internal static class ActionDescriptionFactory
    {
        private const int HimsaActionDescriptionMaxChar = 64;

        /// <summary>
        /// Starts from the default and, when the document has a root, prefixes the
        /// Session/Settings/NoahComment value. For example, "Recheck" with "REM440 data left ear"
        /// gives "Recheck, REM440 data left ear". Any exception while reading is swallowed and
        /// keeps the default. The result is cut to 64 characters, so a long comment can push the
        /// side text off the end. "N/A" is returned only when the result is empty.
        /// </summary>
        internal static string GenerateDescription(XmlDocument ralviNor, string defaultActionDescription)
        {
            string actionDescription = defaultActionDescription;
            try
            {
                if (ralviNor?.DocumentElement != null)
                {
                    string comment = XmlHelper.ReadValue(ralviNor.DocumentElement, "Session/Settings/NoahComment", string.Empty);
                    actionDescription = comment.IsNullOrEmpty() ? defaultActionDescription : comment + ", " + defaultActionDescription;
                }
            }
            catch (Exception)
            { }

            actionDescription = Truncate(actionDescription, HimsaActionDescriptionMaxChar);
            return actionDescription.IsNullOrEmpty() ? "N/A" : actionDescription;
        }

        /// <summary>
        /// Null or empty input yields an empty string; otherwise it returns at most the first
        /// length characters, e.g. 80 characters become 64.
        /// </summary>
        private static string Truncate(this string str, int length)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            else
            {
                return str.Substring(0, Math.Min(str.Length, length));
            }
        }
    }
}
