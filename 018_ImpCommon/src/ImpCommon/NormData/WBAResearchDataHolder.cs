using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpCommon.NormData
{
    /// <summary>
    /// Collects absorbance records from research ".m" files and turns them into percentile norm
    /// curves per age group and pressure. The record list is never cleared, so a second call to
    /// ReadResearchFiles adds to the records of the first.
    /// </summary>
    public class WBAResearchDataHolder
    {
        const int dataQualityLimit = 100;

        readonly WBAResearchDataReader wbaDataReader = new WBAResearchDataReader();
        readonly List<WBAData> wbaDataList = new List<WBAData>();
        List<double> frequencies = new List<double>();


        /// <summary>
        /// Returns null, with an empty report, when the folder does not exist. Otherwise every age
        /// group and pressure that has no records is left out of the returned list.
        /// </summary>
        public List<WBANormDataSet> ReadResearchFiles(string path, out WBANormDataReport report)
        {
            report = new WBANormDataReport();
            if (!System.IO.Directory.Exists(path))
                return null;

            foreach (string file in System.IO.Directory.GetFiles(path))
            {
                if (file.EndsWith(".m"))
                {
                    // A file that throws while being read is skipped. HasValidData then decides
                    // from whatever state the reader was left in.
                    try { wbaDataReader.ReadFile(file); }
                    catch (Exception) { }
                    if (wbaDataReader.HasValidData)
                    {
                        if (wbaDataReader.AmbientAbsorbances != null && wbaDataReader.AmbientAbsorbances.Count > 0)
                            wbaDataList.Add(new WBAData { Age = wbaDataReader.Age, IsAmbient = true, Absorbances = wbaDataReader.AmbientAbsorbances });
                        if (wbaDataReader.TPPAbsorbances != null && wbaDataReader.TPPAbsorbances.Count > 0)
                            wbaDataList.Add(new WBAData { Age = wbaDataReader.Age, IsAmbient = false, Absorbances = wbaDataReader.TPPAbsorbances });
                        // The frequency axis is taken from the first valid file only. Every later
                        // file is assumed to use the same frequencies in the same order.
                        if (frequencies.Count == 0)
                            frequencies = wbaDataReader.Frequencies;
                    }
                }
            }
            var newnormdata = new List<WBANormDataSet>();
            // The pairs are added in a fixed order, youngest group first and ambient before peak
            // pressure within each group.
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory.Newborns, true, frequencies));
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory.Newborns, false, frequencies));
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory._1_2_Month_To_2_months, true, frequencies));
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory._1_2_Month_To_2_months, false, frequencies));
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory._2_Months_To_6_months, true, frequencies));
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory._2_Months_To_6_months, false, frequencies));
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory._6_months_To_3_years, true, frequencies));
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory._6_months_To_3_years, false, frequencies));
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory._3_To_11_years, true, frequencies));
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory._3_To_11_years, false, frequencies));
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory._11_To_16years, true, frequencies));
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory._11_To_16years, false, frequencies));
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory.Adults, true, frequencies));
            AddData(newnormdata, CreateNormdataFromResearch(AgeCategory.Adults, false, frequencies));

            report = GetResearchReport(newnormdata);
            return newnormdata;
        }



        /// <summary>
        /// Counts the ambient and peak-pressure records for each age group. A quality value is set
        /// only for combinations that produced a norm set; the rest keep the default of zero.
        /// </summary>
        private WBANormDataReport GetResearchReport(List<WBANormDataSet> newnormdata)
        {
            ReportValues newText = default(ReportValues), textInf1 = default(ReportValues), textAd1 = default(ReportValues), textChild = default(ReportValues), textChild2 = default(ReportValues), textAdult = default(ReportValues), textInf2 = default(ReportValues);

            foreach (var data in wbaDataList)
            {
                if (data.Age == AgeCategory.Newborns)
                {
                    newText.Ambientcount += data.IsAmbient ? 1 : 0;
                    newText.Tppcount += data.IsAmbient ? 0 : 1;
                }
                if (data.Age == AgeCategory._1_2_Month_To_2_months)
                {
                    textInf1.Ambientcount += data.IsAmbient ? 1 : 0;
                    textInf1.Tppcount += data.IsAmbient ? 0 : 1;
                }
                if (data.Age == AgeCategory._2_Months_To_6_months)
                {
                    textAd1.Ambientcount += data.IsAmbient ? 1 : 0;
                    textAd1.Tppcount += data.IsAmbient ? 0 : 1;
                }
                if (data.Age == AgeCategory._6_months_To_3_years)
                {
                    textChild.Ambientcount += data.IsAmbient ? 1 : 0;
                    textChild.Tppcount += data.IsAmbient ? 0 : 1;
                }
                if (data.Age == AgeCategory._3_To_11_years)
                {
                    textChild2.Ambientcount += data.IsAmbient ? 1 : 0;
                    textChild2.Tppcount += data.IsAmbient ? 0 : 1;
                }
                if (data.Age == AgeCategory._11_To_16years)
                {
                    textInf2.Ambientcount += data.IsAmbient ? 1 : 0;
                    textInf2.Tppcount += data.IsAmbient ? 0 : 1;
                }
                if (data.Age == AgeCategory.Adults)
                {
                    textAdult.Ambientcount += data.IsAmbient ? 1 : 0;
                    textAdult.Tppcount += data.IsAmbient ? 0 : 1;
                }
            }

            foreach (var data in newnormdata)
            {
                if (data.Age == AgeCategory.Newborns)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        newText.ambientquality = GetQuality(newText.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        newText.tppquality = GetQuality(newText.Tppcount);
                }
                if (data.Age == AgeCategory._1_2_Month_To_2_months)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        textInf1.ambientquality = GetQuality(textInf1.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        textInf1.tppquality = GetQuality(textInf1.Tppcount);
                }
                if (data.Age == AgeCategory._2_Months_To_6_months)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        textAd1.ambientquality = GetQuality(textAd1.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        textAd1.tppquality = GetQuality(textAd1.Tppcount);
                }
                if (data.Age == AgeCategory._6_months_To_3_years)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        textChild.ambientquality = GetQuality(textChild.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        textChild.tppquality = GetQuality(textChild.Tppcount);
                }
                if (data.Age == AgeCategory._3_To_11_years)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        textChild2.ambientquality = GetQuality(textChild2.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        textChild2.tppquality = GetQuality(textChild2.Tppcount);
                }
                if (data.Age == AgeCategory._11_To_16years)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        textInf2.ambientquality = GetQuality(textInf2.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        textInf2.tppquality = GetQuality(textInf2.Tppcount);
                }
                if (data.Age == AgeCategory.Adults)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        textAdult.ambientquality = GetQuality(textAdult.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        textAdult.tppquality = GetQuality(textAdult.Tppcount);
                }
            }

            WBANormDataReport report = new WBANormDataReport();
            // Report entries 0 to 6 run from newborns to adults, in the same order the norm sets
            // are built.
            report.ReportEntries[0].AmbientCount = newText.Ambientcount;
            report.ReportEntries[0].AmbientQuality = newText.ambientquality;
            report.ReportEntries[0].TPPCount = newText.Tppcount;
            report.ReportEntries[0].TPPQuality = newText.tppquality;
            report.ReportEntries[1].AmbientCount = textInf1.Ambientcount;
            report.ReportEntries[1].AmbientQuality = textInf1.ambientquality;
            report.ReportEntries[1].TPPCount = textInf1.Tppcount;
            report.ReportEntries[1].TPPQuality = textInf1.tppquality;
            report.ReportEntries[2].AmbientCount = textAd1.Ambientcount;
            report.ReportEntries[2].AmbientQuality = textAd1.ambientquality;
            report.ReportEntries[2].TPPCount = textAd1.Tppcount;
            report.ReportEntries[2].TPPQuality = textAd1.tppquality;
            report.ReportEntries[3].AmbientCount = textChild.Ambientcount;
            report.ReportEntries[3].AmbientQuality = textChild.ambientquality;
            report.ReportEntries[3].TPPCount = textChild.Tppcount;
            report.ReportEntries[3].TPPQuality = textChild.tppquality;
            report.ReportEntries[4].AmbientCount = textChild2.Ambientcount;
            report.ReportEntries[4].AmbientQuality = textChild2.ambientquality;
            report.ReportEntries[4].TPPCount = textChild2.Tppcount;
            report.ReportEntries[4].TPPQuality = textChild2.tppquality;
            report.ReportEntries[5].AmbientCount = textInf2.Ambientcount;
            report.ReportEntries[5].AmbientQuality = textInf2.ambientquality;
            report.ReportEntries[5].TPPCount = textInf2.Tppcount;
            report.ReportEntries[5].TPPQuality = textInf2.tppquality;
            report.ReportEntries[6].AmbientCount = textAdult.Ambientcount;
            report.ReportEntries[6].AmbientQuality = textAdult.ambientquality;
            report.ReportEntries[6].TPPCount = textAdult.Tppcount;
            report.ReportEntries[6].TPPQuality = textAdult.tppquality;
            return report;
        }

        /// <summary>
        /// Multiplying and then dividing by the same limit leaves the count unchanged, so the
        /// quality equals the record count capped at 100. For example, 37 records give 37 and 250
        /// records give 100.
        /// </summary>
        private int GetQuality(int count)
        {
            return Math.Min(dataQualityLimit, (count * dataQualityLimit) / dataQualityLimit);
        }

        /// <summary>
        /// Returns null when there are no records at all, or none for this age and pressure. The
        /// per-frequency length comes from the first record, so every record must have at least
        /// that many values and freq must have at least that many entries.
        /// </summary>
        public WBANormDataSet CreateNormdataFromResearch(AgeCategory age, bool ambient, List<double> freq)
        {
            if (wbaDataList.Count == 0)
                return null;
            int freqCount = wbaDataList[0].Absorbances.Count;

            // An age that has records only at the other pressure also returns null here, so no
            // percentiles are taken over empty frequency lists.
            if (wbaDataList.All((x) => x.Age != age || x.IsAmbient != ambient))
                return null;

            var abs = new List<List<double>>();
            for (int j = 0; j < freqCount; ++j)
            {
                abs.Add(new List<double>());
                for (int i = 0; i < wbaDataList.Count; ++i)
                {
                    // The records are regrouped by frequency, so abs[j] holds the value at
                    // frequency j from every record matching this age and pressure.
                    if (age == wbaDataList[i].Age && wbaDataList[i].IsAmbient == ambient)
                        abs[j].Add(wbaDataList[i].Absorbances[j]);
                }
            }
            var data = new WBANormDataSet
            {
                Age = age,
                Pressure = ambient ? PressureCategory.Ambient : PressureCategory.TPP,
            };
            for (int j = 0; j < freqCount; ++j)
            {
                // Each curve point pairs a frequency with the 5th, 10th, 90th or 95th percentile
                // of the absorbances measured at that frequency.
                data.Level05.Add(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(freq[j], MathNet.Numerics.Statistics.Statistics.Percentile(abs[j], 5)));
                data.Level10.Add(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(freq[j], MathNet.Numerics.Statistics.Statistics.Percentile(abs[j], 10)));
                data.Level90.Add(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(freq[j], MathNet.Numerics.Statistics.Statistics.Percentile(abs[j], 90)));
                data.Level95.Add(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(freq[j], MathNet.Numerics.Statistics.Statistics.Percentile(abs[j], 95)));
            }

            return data;
        }

        private void AddData(List<WBANormDataSet> newnormdata, WBANormDataSet data)
        {
            if (data != null)
            {
                newnormdata.Add(data);
            }
        }

        struct WBAData
        {
            public AgeCategory Age;
            public bool IsAmbient;
            public List<double> Absorbances;
        }
    }
}
