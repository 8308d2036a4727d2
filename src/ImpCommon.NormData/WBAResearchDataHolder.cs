/*
 * Builds absorbance norm curves for each age and pressure from a folder of research recordings,
 * and reports how many recordings fed each curve. ReadResearchFiles passes each .m file to one
 * shared WBAResearchDataReader and copies its ambient and TPP series into wbaDataList as separate
 * records. It then calls CreateNormdataFromResearch for every age and pressure, which turns the
 * matching records into 5th, 10th, 90th and 95th percentile curves. Finally GetResearchReport
 * counts the records per combination and sets a quality figure for each combination that produced
 * a curve. The record list and the frequency axis are instance state, so they carry over between
 * calls on the same holder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpCommon.NormData
{
    public class WBAResearchDataHolder
    {
        /// <summary>
        /// Upper bound on the quality figure that GetQuality reports.
        /// </summary>
        const int dataQualityLimit = 100;

        /// <summary>
        /// One reader is reused for every file, and each ReadFile call resets its parse state, so
        /// its properties always describe the file read last.
        /// </summary>
        readonly WBAResearchDataReader wbaDataReader = new WBAResearchDataReader();
        /// <summary>
        /// Every accepted recording, with one entry per pressure series. The list is never cleared,
        /// so repeated ReadResearchFiles calls on one holder add to the records already collected.
        /// </summary>
        readonly List<WBAData> wbaDataList = new List<WBAData>();
        /// <summary>
        /// Frequency axis shared by all curves. CreateNormdataFromResearch pairs its entries with
        /// absorbance positions by index.
        /// </summary>
        List<double> frequencies = new List<double>();


        /// <summary>
        /// Returns null with an empty report when the folder does not exist. Otherwise it returns
        /// the curves that had data, which is an empty list when no record exists at all.
        /// </summary>
        public List<WBANormDataSet> ReadResearchFiles(string path, out WBANormDataReport report)
        {
            report = new WBANormDataReport();
            if (!System.IO.Directory.Exists(path))
                return null;

            // Only files directly in the folder are scanned, and only names ending in .m are read.
            foreach (string file in System.IO.Directory.GetFiles(path))
            {
                if (file.EndsWith(".m"))
                {
                    // A file that throws is skipped silently. ReadFile resets the stage before
                    // reading, so a failed read never reaches Done and HasValidData is false.
                    try { wbaDataReader.ReadFile(file); }
                    catch (Exception) { }
                    if (wbaDataReader.HasValidData)
                    {
                        // The reader returns an empty list for a pressure the recording lacks, and
                        // these checks keep such lists out. One file can yield an ambient record,
                        // a TPP record, both, or none.
                        if (wbaDataReader.AmbientAbsorbances != null && wbaDataReader.AmbientAbsorbances.Count > 0)
                            wbaDataList.Add(new WBAData { Age = wbaDataReader.Age, IsAmbient = true, Absorbances = wbaDataReader.AmbientAbsorbances });
                        if (wbaDataReader.TPPAbsorbances != null && wbaDataReader.TPPAbsorbances.Count > 0)
                            wbaDataList.Add(new WBAData { Age = wbaDataReader.Age, IsAmbient = false, Absorbances = wbaDataReader.TPPAbsorbances });
                        // Only the first valid file sets the axis, and later files' frequencies
                        // are ignored. ReadFile assigns a fresh list each time, so the kept
                        // reference is not overwritten by the next file.
                        if (frequencies.Count == 0)
                            frequencies = wbaDataReader.Frequencies;
                    }
                }
            }
            // The order of these calls fixes the list order: ages from newborns to adults, with
            // ambient before TPP for each. AddData drops combinations without records, so a
            // curve's position in the list does not identify its age.
            var newnormdata = new List<WBANormDataSet>();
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

            // Replaces the empty report created at the top, so callers only get counts when the
            // folder existed.
            report = GetResearchReport(newnormdata);
            return newnormdata;
        }



        /// <summary>
        /// Fills one report row per age, at fixed indexes: 0 newborns, 1 _1_2_Month_To_2_months, 2
        /// two to six months, 3 six months to three years, 4 three to eleven years, 5 eleven to
        /// sixteen years, 6 adults.
        /// </summary>
        private WBANormDataReport GetResearchReport(List<WBANormDataSet> newnormdata)
        {
            // Each accumulator starts from its default, so its counts and qualities stay zero
            // unless set below.
            ReportValues newbornValues = default(ReportValues), halfTo2MonthValues = default(ReportValues), twoTo6MonthValues = default(ReportValues), sixMonthTo3YearValues = default(ReportValues), threeTo11YearValues = default(ReportValues), adultValues = default(ReportValues), elevenTo16YearValues = default(ReportValues);

            // First pass counts the records per age and pressure, each record adding one to either
            // the ambient count or the TPP count. Ages outside these seven categories are not
            // counted.
            foreach (var data in wbaDataList)
            {
                if (data.Age == AgeCategory.Newborns)
                {
                    newbornValues.Ambientcount += data.IsAmbient ? 1 : 0;
                    newbornValues.Tppcount += data.IsAmbient ? 0 : 1;
                }
                if (data.Age == AgeCategory._1_2_Month_To_2_months)
                {
                    halfTo2MonthValues.Ambientcount += data.IsAmbient ? 1 : 0;
                    halfTo2MonthValues.Tppcount += data.IsAmbient ? 0 : 1;
                }
                if (data.Age == AgeCategory._2_Months_To_6_months)
                {
                    twoTo6MonthValues.Ambientcount += data.IsAmbient ? 1 : 0;
                    twoTo6MonthValues.Tppcount += data.IsAmbient ? 0 : 1;
                }
                if (data.Age == AgeCategory._6_months_To_3_years)
                {
                    sixMonthTo3YearValues.Ambientcount += data.IsAmbient ? 1 : 0;
                    sixMonthTo3YearValues.Tppcount += data.IsAmbient ? 0 : 1;
                }
                if (data.Age == AgeCategory._3_To_11_years)
                {
                    threeTo11YearValues.Ambientcount += data.IsAmbient ? 1 : 0;
                    threeTo11YearValues.Tppcount += data.IsAmbient ? 0 : 1;
                }
                if (data.Age == AgeCategory._11_To_16years)
                {
                    elevenTo16YearValues.Ambientcount += data.IsAmbient ? 1 : 0;
                    elevenTo16YearValues.Tppcount += data.IsAmbient ? 0 : 1;
                }
                if (data.Age == AgeCategory.Adults)
                {
                    adultValues.Ambientcount += data.IsAmbient ? 1 : 0;
                    adultValues.Tppcount += data.IsAmbient ? 0 : 1;
                }
            }

            // Second pass sets a quality only for combinations that produced a curve, so the
            // others keep quality 0.
            foreach (var data in newnormdata)
            {
                if (data.Age == AgeCategory.Newborns)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        newbornValues.ambientquality = GetQuality(newbornValues.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        newbornValues.tppquality = GetQuality(newbornValues.Tppcount);
                }
                if (data.Age == AgeCategory._1_2_Month_To_2_months)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        halfTo2MonthValues.ambientquality = GetQuality(halfTo2MonthValues.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        halfTo2MonthValues.tppquality = GetQuality(halfTo2MonthValues.Tppcount);
                }
                if (data.Age == AgeCategory._2_Months_To_6_months)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        twoTo6MonthValues.ambientquality = GetQuality(twoTo6MonthValues.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        twoTo6MonthValues.tppquality = GetQuality(twoTo6MonthValues.Tppcount);
                }
                if (data.Age == AgeCategory._6_months_To_3_years)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        sixMonthTo3YearValues.ambientquality = GetQuality(sixMonthTo3YearValues.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        sixMonthTo3YearValues.tppquality = GetQuality(sixMonthTo3YearValues.Tppcount);
                }
                if (data.Age == AgeCategory._3_To_11_years)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        threeTo11YearValues.ambientquality = GetQuality(threeTo11YearValues.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        threeTo11YearValues.tppquality = GetQuality(threeTo11YearValues.Tppcount);
                }
                if (data.Age == AgeCategory._11_To_16years)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        elevenTo16YearValues.ambientquality = GetQuality(elevenTo16YearValues.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        elevenTo16YearValues.tppquality = GetQuality(elevenTo16YearValues.Tppcount);
                }
                if (data.Age == AgeCategory.Adults)
                {
                    if (data.Pressure == PressureCategory.Ambient)
                        adultValues.ambientquality = GetQuality(adultValues.Ambientcount);
                    if (data.Pressure == PressureCategory.TPP)
                        adultValues.tppquality = GetQuality(adultValues.Tppcount);
                }
            }

            // Copies the accumulators into the report rows in the fixed age order given in the
            // method comment.
            WBANormDataReport report = new WBANormDataReport();
            report.ReportEntries[0].AmbientCount = newbornValues.Ambientcount;
            report.ReportEntries[0].AmbientQuality = newbornValues.ambientquality;
            report.ReportEntries[0].TPPCount = newbornValues.Tppcount;
            report.ReportEntries[0].TPPQuality = newbornValues.tppquality;
            report.ReportEntries[1].AmbientCount = halfTo2MonthValues.Ambientcount;
            report.ReportEntries[1].AmbientQuality = halfTo2MonthValues.ambientquality;
            report.ReportEntries[1].TPPCount = halfTo2MonthValues.Tppcount;
            report.ReportEntries[1].TPPQuality = halfTo2MonthValues.tppquality;
            report.ReportEntries[2].AmbientCount = twoTo6MonthValues.Ambientcount;
            report.ReportEntries[2].AmbientQuality = twoTo6MonthValues.ambientquality;
            report.ReportEntries[2].TPPCount = twoTo6MonthValues.Tppcount;
            report.ReportEntries[2].TPPQuality = twoTo6MonthValues.tppquality;
            report.ReportEntries[3].AmbientCount = sixMonthTo3YearValues.Ambientcount;
            report.ReportEntries[3].AmbientQuality = sixMonthTo3YearValues.ambientquality;
            report.ReportEntries[3].TPPCount = sixMonthTo3YearValues.Tppcount;
            report.ReportEntries[3].TPPQuality = sixMonthTo3YearValues.tppquality;
            report.ReportEntries[4].AmbientCount = threeTo11YearValues.Ambientcount;
            report.ReportEntries[4].AmbientQuality = threeTo11YearValues.ambientquality;
            report.ReportEntries[4].TPPCount = threeTo11YearValues.Tppcount;
            report.ReportEntries[4].TPPQuality = threeTo11YearValues.tppquality;
            report.ReportEntries[5].AmbientCount = elevenTo16YearValues.Ambientcount;
            report.ReportEntries[5].AmbientQuality = elevenTo16YearValues.ambientquality;
            report.ReportEntries[5].TPPCount = elevenTo16YearValues.Tppcount;
            report.ReportEntries[5].TPPQuality = elevenTo16YearValues.tppquality;
            report.ReportEntries[6].AmbientCount = adultValues.Ambientcount;
            report.ReportEntries[6].AmbientQuality = adultValues.ambientquality;
            report.ReportEntries[6].TPPCount = adultValues.Tppcount;
            report.ReportEntries[6].TPPQuality = adultValues.tppquality;
            return report;
        }

        /// <summary>
        /// Multiplying and then dividing by the same limit leaves count unchanged, so the result is
        /// the record count capped at 100: 37 records give 37, and 250 give 100.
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

            // Transposes the matching records, so that abs[j] collects the absorbance at frequency
            // position j from every record for this age and pressure.
            var abs = new List<List<double>>();
            for (int j = 0; j < freqCount; ++j)
            {
                abs.Add(new List<double>());
                for (int i = 0; i < wbaDataList.Count; ++i)
                {
                    if (age == wbaDataList[i].Age && wbaDataList[i].IsAmbient == ambient)
                        abs[j].Add(wbaDataList[i].Absorbances[j]);
                }
            }
            var data = new WBANormDataSet
            {
                Age = age,
                Pressure = ambient ? PressureCategory.Ambient : PressureCategory.TPP,
            };
            // Each level gets one point per frequency. The x value is freq[j], and the y value is
            // the 5th, 10th, 90th or 95th percentile of abs[j], computed with MathNet. The four
            // curves therefore share one frequency axis.
            for (int j = 0; j < freqCount; ++j)
            {
                data.Level05.Add(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(freq[j], MathNet.Numerics.Statistics.Statistics.Percentile(abs[j], 5)));
                data.Level10.Add(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(freq[j], MathNet.Numerics.Statistics.Statistics.Percentile(abs[j], 10)));
                data.Level90.Add(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(freq[j], MathNet.Numerics.Statistics.Statistics.Percentile(abs[j], 90)));
                data.Level95.Add(new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(freq[j], MathNet.Numerics.Statistics.Statistics.Percentile(abs[j], 95)));
            }

            return data;
        }

        /// <summary>
        /// Drops the null that CreateNormdataFromResearch returns for combinations without records.
        /// </summary>
        private void AddData(List<WBANormDataSet> newnormdata, WBANormDataSet data)
        {
            if (data != null)
            {
                newnormdata.Add(data);
            }
        }

        /// <summary>
        /// One recording's absorbance series at one pressure, with one value per entry of the
        /// shared frequency axis.
        /// </summary>
        struct WBAData
        {
            public AgeCategory Age;
            public bool IsAmbient;
            public List<double> Absorbances;
        }
    }
}
