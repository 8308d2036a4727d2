/*
 * Keeps research counts and quality values for seven age groups in a fixed order, and saves or
 * loads them as ResearchData/Group0 to Group6 attributes. The group number is the list index, so
 * the order in Reset defines which age category each GroupN element belongs to. LoadFromXml always
 * resets first, so groups absent from the XML read as zero.
 */
using System.Collections.Generic;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpCommon.NormData
{
    public class WBANormDataReport
    {
        /// <summary>
        /// Reset fills this list with exactly seven entries, and both SaveElement and LoadElement
        /// index into it by position.
        /// </summary>
        public List<WBAReportEntry> ReportEntries = new List<WBAReportEntry>();

        public WBANormDataReport()
        {
            Reset();
        }

        /// <summary>
        /// Rebuilds the entries with zero counts. Group0 maps to Newborns and Group6 maps to
        /// Adults.
        /// </summary>
        private void Reset()
        {
            ReportEntries.Clear();
            ReportEntries.Add(new WBAReportEntry(AgeCategory.Newborns));
            ReportEntries.Add(new WBAReportEntry(AgeCategory._1_2_Month_To_2_months));
            ReportEntries.Add(new WBAReportEntry(AgeCategory._2_Months_To_6_months));
            ReportEntries.Add(new WBAReportEntry(AgeCategory._6_months_To_3_years));
            ReportEntries.Add(new WBAReportEntry(AgeCategory._3_To_11_years));
            ReportEntries.Add(new WBAReportEntry(AgeCategory._11_To_16years));
            ReportEntries.Add(new WBAReportEntry(AgeCategory.Adults));
        }

        private void SaveElement(XmlElement parent, string name, int index)
        {
            var ele = XmlHelper.AddElement(parent, name);
            // The Str properties format the ints with the current culture.
            XmlHelper.AddAttribute(ele, "Ambient", ReportEntries[index].AmbientCountStr);
            XmlHelper.AddAttribute(ele, "TPP", ReportEntries[index].TPPCountStr);
            XmlHelper.AddAttribute(ele, "AmbientQuality", ReportEntries[index].AmbientQualityStr);
            XmlHelper.AddAttribute(ele, "TPPQuality", ReportEntries[index].TPPQualityStr);
        }

        private void LoadElement(XmlElement parent, string name, int index)
        {
            var ele = XmlHelper.SelectSingleNode(parent, name);
            // A missing attribute reads as 0.
            ReportEntries[index].AmbientCount = XmlHelper.ReadAttribute<int>(ele, "Ambient", 0);
            ReportEntries[index].TPPCount = XmlHelper.ReadAttribute<int>(ele, "TPP", 0);
            ReportEntries[index].AmbientQuality = XmlHelper.ReadAttribute<int>(ele, "AmbientQuality", 0);
            ReportEntries[index].TPPQuality = XmlHelper.ReadAttribute<int>(ele, "TPPQuality", 0);
        }

        public void SaveToXml(XmlElement parent)
        {
            var ele = XmlHelper.AddElement(parent, "ResearchData");
            SaveElement(ele, "Group0", 0);
            SaveElement(ele, "Group1", 1);
            SaveElement(ele, "Group2", 2);
            SaveElement(ele, "Group3", 3);
            SaveElement(ele, "Group4", 4);
            SaveElement(ele, "Group5", 5);
            SaveElement(ele, "Group6", 6);
        }

        /// <summary>
        /// A source without a ResearchData child leaves all seven entries at zero after the Reset.
        /// </summary>
        public void LoadFromXml(XmlElement element)
        {
            Reset();
            var ele = XmlHelper.SelectSingleNode(element, "ResearchData");
            if (ele == null)
            {
                return;
            }
            LoadElement(ele, "Group0", 0);
            LoadElement(ele, "Group1", 1);
            LoadElement(ele, "Group2", 2);
            LoadElement(ele, "Group3", 3);
            LoadElement(ele, "Group4", 4);
            LoadElement(ele, "Group5", 5);
            LoadElement(ele, "Group6", 6);
        }
    }

    /// <summary>
    /// One age group's figures. Each Str property is simply the matching int turned into text for
    /// the XML attributes.
    /// </summary>
    public class WBAReportEntry
    {
        public AgeCategory Age;
        public int AmbientCount;
        public int TPPCount;
        public int AmbientQuality;
        public int TPPQuality;

        public WBAReportEntry(AgeCategory age)
        {
            Age = age;
        }

        public string AmbientCountStr { get { return AmbientCount.ToString(); }}
        public string AmbientQualityStr { get { return AmbientQuality.ToString(); } }
        public string TPPCountStr { get { return TPPCount.ToString(); } }
        public string TPPQualityStr { get { return TPPQuality.ToString(); } }

    }

}
