using System;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.SuiteCommon.SuiteLogic.Tester
{
    /// <summary>
    /// Writes a tester the way TesterManager and Tester read it back.
    /// </summary>
    internal static class TesterExtensions
    {
        /// <summary>
        /// Adds a Tester element (initials, key, database type) to the Testers element, with a
        /// Module element per module holding that module's tester settings.
        /// </summary>
        public static void Save(this Tester tester, XmlElement testers)
        {
            XmlElement element = testers.AddElement("Tester");
            element.SetAttribute("Initials", tester.Initials);
            element.SetAttribute("Key", tester.Key);
            element.SetAttribute("DbType", tester.DbType.ToString());
            foreach (ModuleId moduleId in Enum.GetValues(typeof(ModuleId)).Cast<ModuleId>().Distinct())
            {
                ITesterSettings[] settings = tester.GetTesterSettings(moduleId).ToArray();
                if (settings.Length == 0)
                {
                    continue;
                }

                XmlElement moduleElement = element.AddElement("Module");
                moduleElement.SetAttribute("Id", moduleId.ToString());
                foreach (ITesterSettings setting in settings)
                {
                    setting.Save(moduleElement);
                }
            }
        }
    }
}
