/*
 * Fills itself with Target curves from a session document. Load finds each RecordedData that has a
 * Calculated child whose DataOrigin is TargetData. It then parses the name of the first child
 * under Settings/TypeSettings as the top-level REMTestType. Each matching Calculated element is
 * loaded into a Target with that type, and only Targets whose Load returns true are added. Calling
 * Load again appends to the existing entries.
 */
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace MimeRen.HimsaDataFormats.Rem.ProprietaryTargetReaders
{
    internal class TargetCurves : TargetList
    {
        internal void Load(XmlDocument ralviNor)
        {
            ReadingTopLevelTestType(ralviNor);
        }

        private void ReadingTopLevelTestType(XmlDocument ralviNor)
        {
            XmlNodeList topLevelNodes = XmlHelper.SelectNodes(ralviNor?.DocumentElement, @"Session/Test/Data/RecordedData[./Calculated/DataOrigin='TargetData']");

            foreach (XmlElement session in topLevelNodes)
            {
                // When TypeSettings or its first child is missing, the name is null. When the name
                // is not an REMTestType value, Enum.Parse throws. Nothing here catches that
                // exception, so Load stops and the targets added so far remain.
                var subNodeString = XmlHelper.SelectSingleNode(session, @"Settings/TypeSettings")?.FirstChild?.Name;

                REMTestType topLevel = (REMTestType)System.Enum.Parse(typeof(REMTestType), subNodeString);

                var nodeList = XmlHelper.SelectNodes(session, @"Calculated[./DataOrigin='TargetData']");

                foreach (XmlElement innerRecordedData in nodeList)
                {
                    Target target = new Target(topLevel);
                    if (target.Load(innerRecordedData))
                    {
                        this.Add(target);
                    }
                }
            }
        }

        /// <summary>
        /// Skips the parent type lookup and builds every Target with Undef. TestType therefore
        /// comes only from each element's own TestType node.
        /// </summary>
        private void ReadingInnerTestType(XmlDocument ralviNor)
        {
            XmlNodeList nodeList = XmlHelper.SelectNodes(ralviNor?.DocumentElement, @"Session/Test/Data/RecordedData/Calculated[./DataOrigin='TargetData']");

            foreach (XmlElement innerRecordedData in nodeList)
            {
                Target target = new Target(REMTestType.Undef);
                if (target.Load(innerRecordedData))
                {
                    this.Add(target);
                }
            }
        }
    }
}
