/*
 * Checks how the wideband absorbance norm data holder reads, looks up and writes its XML, and the
 * helpers beside it: the age group a birth date falls in on a test day, the octave frequency
 * tables, and the predictor's answer for one age and condition. Each test that needs a file writes
 * its XML to a temp file with a unique name and loads it into the singleton holder, and Dispose
 * deletes that file afterwards. The smoothing test also pins down how the raw levels are weighted
 * and that the first frequency is reported at 226.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ImpCommon;
using ImpCommon.NormData;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace Tests.Impedance
{
    public class NormDataTests : IDisposable
    {
        /// <summary>
        /// A new Guid per test instance keeps tests that run at the same time from writing to one
        /// file.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "WBANorm-" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            File.Delete(file);
        }

        /// <summary>
        /// Takes frequency, low, high triples: Range("_90_10", 250, 0.1, 0.5) gives a Range with
        /// that Percent holding one FrequencyData for 250 with levels 0.1 and 0.5.
        /// </summary>
        private static string Range(string percent, params double[] frequencyLowHigh)
        {
            string range = "<Range Percent=\"" + percent + "\">";
            for (int i = 0; i < frequencyLowHigh.Length; i += 3)
            {
                range += "<FrequencyData><Frequency>" + frequencyLowHigh[i] + "</Frequency><LowLevel>" + frequencyLowHigh[i + 1]
                    + "</LowLevel><HighLevel>" + frequencyLowHigh[i + 2] + "</HighLevel></FrequencyData>";
            }
            return range + "</Range>";
        }

        /// <summary>
        /// Wraps the content in a WBANormDataList root, writes it to this test's file and loads it
        /// into the shared holder, which is returned for the lookups.
        /// </summary>
        private WBANormDataHolder Load(string content)
        {
            File.WriteAllText(file, "<WBANormDataList>" + content + "</WBANormDataList>");
            WBANormDataHolder holder = WBANormDataHolder.Instance();
            holder.LoadFromXMlFile(file, null);
            return holder;
        }

        [Fact]
        public void NormCurvesAreSmoothedWithWeights5_12_15_12_5AndStartAt226Hz()
        {
            WBANormDataHolder holder = Load("<AgeCategory Category=\"Adults\"><PressureCategory Category=\"TPP\">"
                + Range("_90_10", 250, 0.1, 0.5, 500, 0.2, 0.6, 1000, 0.4, 0.9)
                + "</PressureCategory></AgeCategory>");

            // The low and high lists come from the LowLevel and HighLevel values of the same
            // range.
            List<XYPoint> low = holder.GetNormDataLowList(AgeCategory.Adults, WBANormDataRange._90_10, PressureCategory.TPP);
            List<XYPoint> high = holder.GetNormDataHighList(AgeCategory.Adults, WBANormDataRange._90_10, PressureCategory.TPP);

            // The weights are centred on each point (the first point averages points 0..2 with
            // weights 15, 12, 5), and every point is smoothed from the raw values.
            double low0 = (0.1 * 15 + 0.2 * 12 + 0.4 * 5) / 32.0;
            // The middle point has one neighbour on each side and none two away, so the weights of
            // 5 drop out and the divisor is 12 + 15 + 12 = 39: 9.0 / 39 is about 0.2308.
            double low1 = (0.1 * 12 + 0.2 * 15 + 0.4 * 12) / 39.0;
            double low2 = (0.1 * 5 + 0.2 * 12 + 0.4 * 15) / 32.0;
            // The first frequency is written as 250 but read back at 226; the others keep their
            // values.
            Assert.Equal(new[] { 226.0, 500, 1000 }, new[] { low[0].X, low[1].X, low[2].X });
            Assert.Equal(low0, low[0].Y, 10);
            Assert.Equal(low1, low[1].Y, 10);
            Assert.Equal(low2, low[2].Y, 10);
            // High levels are smoothed the same way: 7.5 + 7.2 + 4.5 is 19.2, and 19.2 / 32 is
            // 0.6.
            Assert.Equal((0.5 * 15 + 0.6 * 12 + 0.9 * 5) / 32.0, high[0].Y, 10);
        }

        [Fact]
        public void LookupsFindTheSetOfTheAgePressureAndRangeAndNothingElse()
        {
            WBANormDataHolder holder = Load("<AgeCategory Category=\"Newborns\"><PressureCategory Category=\"Ambient\">"
                + Range("_95_5", 226, 0.05, 0.7)
                + "</PressureCategory></AgeCategory>"
                + "<AgeCategory Category=\"MonthsTo6Months\"><PressureCategory Category=\"TPP\">"
                + Range("_90_10", 226, 0.3, 0.8)
                + "</PressureCategory></AgeCategory>");

            // The category names in the XML map onto the enum, and the next line expects
            // AgeCategory.NewBorn to reach the same set as Newborns.
            Assert.Equal(0.05, holder.GetNormDataLowList(AgeCategory.Newborns, WBANormDataRange._95_5, PressureCategory.Ambient)[0].Y, 10);
            Assert.Equal(0.7, holder.GetNormDataHighList(AgeCategory.NewBorn, WBANormDataRange._95_5, PressureCategory.Ambient)[0].Y, 10);
            // MonthsTo6Months in the file is found as _2_Months_To_6_months.
            Assert.Equal(0.3, holder.GetNormDataLowList(AgeCategory._2_Months_To_6_months, WBANormDataRange._90_10, PressureCategory.TPP)[0].Y, 10);
            // A lookup that misses on range, pressure or age gives null, not an empty list.
            Assert.Null(holder.GetNormDataLowList(AgeCategory.Newborns, WBANormDataRange._90_10, PressureCategory.Ambient));
            Assert.Null(holder.GetNormDataLowList(AgeCategory.Newborns, WBANormDataRange._95_5, PressureCategory.TPP));
            Assert.Null(holder.GetNormDataHighList(AgeCategory.Adults, WBANormDataRange._95_5, PressureCategory.Ambient));
        }

        [Fact]
        public void SavedNormDataReadsBackToTheSameCurves()
        {
            // Level05 is saved as the low curve and Level95 as the high curve of the _95_5 range,
            // which the lookups below read back.
            var set = new WBANormDataSet { Age = AgeCategory._3_To_11_years, Pressure = PressureCategory.Ambient };
            set.Level05.Add(new XYPoint(226, 0.01));
            set.Level95.Add(new XYPoint(226, 0.6));
            // The document SaveToXml returns is written to this test's temp file and then reloaded
            // through LoadFromXMlFile.
            WBANormDataHolder.Instance().SaveToXml(new List<WBANormDataSet> { set }).Save(file);

            WBANormDataHolder holder = WBANormDataHolder.Instance();
            holder.LoadFromXMlFile(file, null);

            Assert.Equal(0.01, holder.GetNormDataLowList(AgeCategory._3_To_11_years, WBANormDataRange._95_5, PressureCategory.Ambient)[0].Y, 10);
            Assert.Equal(0.6, holder.GetNormDataHighList(AgeCategory._3_To_11_years, WBANormDataRange._95_5, PressureCategory.Ambient)[0].Y, 10);
        }

        [Theory]
        [InlineData(0, 0, 10, AgeCategory.Newborns)]
        [InlineData(0, 0, 20, AgeCategory._1_2_Month_To_2_months)]
        [InlineData(0, 1, 0, AgeCategory._1_2_Month_To_2_months)]
        [InlineData(0, 3, 0, AgeCategory._2_Months_To_6_months)]
        [InlineData(0, 6, 0, AgeCategory._6_months_To_3_years)]
        [InlineData(2, 11, 0, AgeCategory._6_months_To_3_years)]
        [InlineData(3, 0, 0, AgeCategory._3_To_11_years)]
        [InlineData(11, 0, 0, AgeCategory._11_To_16years)]
        [InlineData(16, 0, 0, AgeCategory.Adults)]
        public void TheWidebandAgeGroupFollowsTheAgeOnTheTestDay(int years, int months, int days, AgeCategory expected)
        {
            // A fixed test day keeps the age exact; the birth date goes back by years, then
            // months, then days.
            var testDay = new DateTime(2024, 3, 15);
            DateTime birth = testDay.AddYears(-years).AddMonths(-months).AddDays(-days);

            // The cases sit at group edges: 10 days is still Newborns but 20 days is the next
            // group, and 2 years 11 months is still under 3 years.
            Assert.Equal(expected, new Age(birth, testDay).AgeCategory);
        }

        [Theory]
        [InlineData(250, 1000, RecordingMethod.Octave_1_3, new double[] { 250, 315, 400, 500, 630, 800, 1000 })]
        [InlineData(1000, 2000, RecordingMethod.Octave_1_6, new double[] { 1000, 1120, 1250, 1410, 1600, 1780, 2000 })]
        [InlineData(16000, 20000, RecordingMethod.Octave_1_3, new double[] { 16000, 20000 })]
        public void ValidFrequenciesStepThroughTheOctaveTable(int start, int stop, RecordingMethod method, double[] expected)
        {
            // At one third octave, 250 to 1000 gives seven standard steps; at one sixth, 1000 to
            // 2000 passes through 1120, 1250 and so on; 16000 to 20000 yields only its two ends.
            Assert.Equal(expected, OctaveFrequencyList.GetValidFrequencies(start, stop, method));
        }

        [Fact]
        public void APredictionWithoutStatisticsForTheAgeAndConditionIsUndefined()
        {
            // A single point with one value in each list is enough, and for Adults with
            // Otosclerosis the result is Undefined.
            PredictorResult result = WBAPredictorDataHolder.Instance().CalculatePrediction(
                new List<XYPoint> { new XYPoint(1000, 0.5) }, new List<double> { 10 }, new List<double> { 500 }, AgeCategory.Adults, WBCondition.Otosclerosis);

            Assert.Equal(PredictorResult.Undefined, result);
        }
    }
}
