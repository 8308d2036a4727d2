/*
 * Saves impedance test data of several test types to XML elements and reads it back, checking that
 * curves, results, settings and per-ear extras survive the round trip. It also checks how a
 * tympanogram's points turn into conductance, susceptance and compensated values. Each test builds
 * its data in memory and writes it with SaveToXML into a fresh element from the helpers below. It
 * then loads that element into a new object, made directly or through
 * TestDataManager.CreateTestData, and compares the two. The tympanogram helper turns a flat list
 * of numbers into a right-ear line, and the theories vary the point count and the sign of a copied
 * curve.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.WBT;

namespace Tests.Impedance
{
    public class TestDataTests
    {
        /// <summary>
        /// Each call makes a new document whose root is Test, so no two tests share elements; the
        /// whole-test SaveToXML calls write beneath it.
        /// </summary>
        private static XmlElement NewTestElement()
        {
            return XmlHelper.CreateDocument("Test").DocumentElement;
        }

        /// <summary>
        /// Root element named Measured; a single tympanometry line saves into and loads from this
        /// element directly, with no test element around it.
        /// </summary>
        private static XmlElement NewMeasured()
        {
            return XmlHelper.CreateDocument("Measured").DocumentElement;
        }

        /// <summary>
        /// Reads the numbers three at a time as pressure, admittance and phase, adding one point
        /// and one phase per triple to a right-ear line; a count that is not a multiple of three
        /// runs past the array end. In these tests the phase is in radians.
        /// </summary>
        private static TympanometryTestDataLine Tympanogram(params double[] pressureAdmittancePhase)
        {
            var line = new TympanometryTestDataLine { earSide = EarSide.Right };
            for (int i = 0; i < pressureAdmittancePhase.Length; i += 3)
            {
                line.ResultData.AddXYPoint(new XYPoint(pressureAdmittancePhase[i], pressureAdmittancePhase[i + 1]));
                line.ResultData.AddPhase(pressureAdmittancePhase[i + 2]);
            }
            return line;
        }

        [Fact]
        public void ATympanogramSplitsIntoConductanceAndSusceptanceAndCompensatesToItsFirstPoint()
        {
            // Three points: 0.9 at 200 with phase 0, 1.4 at 0 with phase pi/2, and 1.1 at -200
            // with phase pi.
            TympanometryTestDataLine line = Tympanogram(200, 0.9, 0, 0, 1.4, Math.PI / 2, -200, 1.1, Math.PI);

            // Compensation subtracts the first point's 0.9 from every admittance, giving 0, 0.5
            // and 0.2; rounding to ten places hides the floating error of 1.1 - 0.9.
            Assert.Equal(new[] { 0.0, 0.5, 0.2 }, line.GetCompensatedY().ConvertAll(p => Math.Round(p.Y, 10)));
            // Conductance is admittance times cos(phase): 0.9·1, 1.4·0 and 1.1·(-1) give 0.9, 0
            // and -1.1. Susceptance uses sin(phase), so the middle point's is 1.4.
            Assert.Equal(0.9, line.GetG(0), 10);
            Assert.Equal(0.0, line.GetG(1), 10);
            Assert.Equal(-1.1, line.GetG(2), 10);
            Assert.Equal(1.4, line.GetB(1), 10);
            // Compensated conductance takes the first point's 0.9 from -1.1: -1.1 - 0.9 = -2.0.
            Assert.Equal(-2.0, line.GetCompensatedG(2), 10);
            // Index 3 is one past the last of three points, so the read throws instead of
            // returning a value.
            Assert.Throws<ArgumentOutOfRangeException>(() => line.GetY(3));
        }

        [Fact]
        public void ATympanogramsResultsAndCurveAreReadBackAsSaved()
        {
            TympanometryTestDataLine line = Tympanogram(200, 0.3, 0.1, -10, 1.25, 0.2, -200, 0.4, 0.3);
            // Peak, volume and gradient values are set by hand; SaveToXML writes them into the
            // Measured element together with the curve and phases.
            line.PeakPressure = -10;
            line.PeakCompliance = 1.25;
            line.EarChannelVolume = 1.1;
            line.GradientType = Gradient.Compliance;
            line.VolumeGradient = 0.35;
            XmlElement measured = NewMeasured();
            line.SaveToXML(measured);

            var loaded = new TympanometryTestDataLine();
            loaded.LoadFromXML(measured);

            Assert.Equal(EarSide.Right, loaded.earSide);
            Assert.Equal(-10, loaded.PeakPressure);
            Assert.Equal(1.25, loaded.PeakCompliance);
            Assert.Equal(1.1, loaded.EarChannelVolume);
            // The loaded gradient type is pinned as Volume while the saved Gradient element reads
            // Compliance, so both the load result and the written text are fixed by these
            // assertions.
            Assert.Equal(Gradient.Volume, loaded.GradientType);
            Assert.Equal(0.35, loaded.VolumeGradient);
            // Equal on the lists compares point by point, so the curve and its phases must come
            // back in the same order.
            Assert.Equal(line.ResultData.DataList, loaded.ResultData.DataList);
            Assert.Equal(line.ResultData.GetPhase(), loaded.ResultData.GetPhase());
            Assert.Equal("Compliance", XmlHelper.SelectSingleNode(measured, "Gradient").InnerText);
        }

        /// <summary>
        /// One point does not count as data, but two do for the right ear. The left ear, which has
        /// no line, never has data, and Undefined answers as the right ear does, since it holds the
        /// only line here.
        /// </summary>
        [Theory]
        [InlineData(1, false, false)]
        [InlineData(2, true, false)]
        public void OnlyALineWithMoreThanOnePointCountsAsData(int points, bool right, bool left)
        {
            var data = new TestData(TestType.Tympanometry);
            var line = new TestDataLine { earSide = EarSide.Right };
            for (int i = 0; i < points; i++)
            {
                line.ResultData.AddXYPoint(new XYPoint(i, i));
            }
            data.AddTestDataLine(line);

            Assert.Equal(right, data.HasData(EarSide.Right));
            Assert.Equal(left, data.HasData(EarSide.Left));
            Assert.Equal(right, data.HasData(EarSide.Undefined));
        }

        [Theory]
        [InlineData(true, 0.25)]
        [InlineData(false, -0.25)]
        public void ACopyOfTheCurveIsNegatedUnlessShownPositive(bool positive, double expected)
        {
            var result = new ResultData();
            result.AddXYPoint(new XYPoint(10, 0.25));

            // Copying with positive true keeps 0.25, while false negates it to -0.25.
            List<XYPoint> copy = result.GetCopyOfDataList(positive);
            // Adding to the copy leaves the result at one point, so the copy is a separate list.
            copy.Add(new XYPoint(0, 0));

            Assert.Equal(expected, copy[0].Y);
            Assert.Equal(1, result.GetCount());
        }

        [Fact]
        public void ReflexLinesAreReadBackIntoTheMatrixOfTheirEarWithTheirSettings()
        {
            var data = new ReflexTestData(TestType.ReflexGrowth);
            var settings = new StandardReflexSettings(TestType.ReflexGrowth) { TestName = "Growth", LevelIncrease = 10 };
            // The default sub-settings are filled in before the settings are attached; the saved
            // XML is expected to hold the reflex pulse type under the ReflexGrowth type settings'
            // AdvancedReflex element.
            settings.InitDefaultSubReflexSettings(true);
            data.SetReflexTestSettings(settings);
            var left = new ReflexTestDataLine { earSide = EarSide.Left, Level = 90, Stimulus = Stimulus._1_kHz, Output = Output.Contra };
            left.ResultData.AddXYPoint(new XYPoint(0, 0));
            left.ResultData.AddXYPoint(new XYPoint(100, 0.05));
            // AddLoadedLine puts each line straight into its ear's matrix; the right line has a
            // level but no points.
            data.ReflexMatrixDataLeft.AddLoadedLine(left);
            data.ReflexMatrixDataRight.AddLoadedLine(new ReflexTestDataLine { earSide = EarSide.Right, Level = 85 });
            XmlElement test = NewTestElement();
            data.SaveToXML(test);

            // Loaded through the factory by test type and then cast, so CreateTestData must give
            // the reflex subclass for ReflexGrowth.
            TestData loaded = TestDataManager.CreateTestData(TestType.ReflexGrowth);
            loaded.LoadFromXML(test);

            var reflex = (ReflexTestData)loaded;
            Assert.Equal(TestType.ReflexGrowth, reflex.TestType);
            // The loaded settings equal the saved ones by Equals, and both ears' matrices hold the
            // same settings object.
            Assert.True(settings.Equals(reflex.ReflexMatrixDataLeft.GetTestSettings()));
            Assert.Same(reflex.ReflexMatrixDataLeft.GetTestSettings(), reflex.ReflexMatrixDataRight.GetTestSettings());
            ReflexTestDataLine loadedLeft = Assert.Single(reflex.ReflexMatrixDataLeft.TestDataLines);
            Assert.Equal(90, loadedLeft.Level);
            Assert.Equal(Output.Contra, loadedLeft.Output);
            Assert.Equal(2, loadedLeft.ResultData.GetCount());
            Assert.Equal(85, Assert.Single(reflex.ReflexMatrixDataRight.TestDataLines).Level);
            // The right line comes back with its level of 85, but with no points it does not make
            // its ear count as having data.
            Assert.True(reflex.HasData(EarSide.Left));
            Assert.False(reflex.HasData(EarSide.Right));
            Assert.NotNull(test.SelectSingleNode("Data/RecordedData/Settings/TypeSettings/ReflexGrowth/AdvancedReflex/ReflexPulseType"));
        }

        [Fact]
        public void EachEsrtMarkerIsReadBackAsItsOwnPoint()
        {
            var data = (ESRTTestData)TestDataManager.CreateTestData(TestType.ESRT);
            data.SetTestSettings(new ESRTSettings { TestName = "eSRT" });
            var curve = new TestDataLine { earSide = EarSide.Left };
            curve.ResultData.AddXYPoint(new XYPoint(1, 0.125));
            data.LeftTestDataLineList.Add(curve);
            // The tag points are saved with names, amplitudes and pulse lengths but no Index; the
            // loaded points carry indices 1 and 2 in their saved order.
            data.LeftTagPoints.Add(new TagPoint { Point = new XYPoint(1, 0.125), Name = "first", Amplitude = "10", PulseLength = "5" });
            data.LeftTagPoints.Add(new TagPoint { Point = new XYPoint(2, 0.25), Name = "second", Amplitude = "20", PulseLength = "6" });
            XmlElement test = NewTestElement();
            data.SaveToXML(test);

            var loaded = new ESRTTestData();
            loaded.LoadFromXML(test);

            Assert.Equal(new[] { "first", "second" }, loaded.LeftTagPoints.ConvertAll(t => t.Name));
            Assert.Equal(new[] { 1, 2 }, loaded.LeftTagPoints.ConvertAll(t => t.Index));
            Assert.Equal(0.25, loaded.LeftTagPoints[1].Point.Y);
            Assert.Equal(0.125, loaded.LeftTestDataLineList[0].ResultData.GetY(0));
        }

        [Fact]
        public void APerforatedEardrumTestKeepsTheClosedAndOpenPressuresOfEachEar()
        {
            // Created as ETF2 data but read back into a plain TestData; the loaded line is still
            // an ETF2TestDataLine, so the line's type is taken from the saved XML.
            var data = (TestData)TestDataManager.CreateTestData(TestType.Etf2);
            data.SetTestSettings(new ETF2Settings { TestName = "ETF2" });
            var line = new ETF2TestDataLine { earSide = EarSide.Left };
            line.ResultData.AddXYPoint(new XYPoint(0, 0));
            // One point with the tube closed and two with it open; each list keeps its order on
            // reload.
            line.addClosePoint(new XYPoint(1.5, 150));
            line.addOpenPoint(new XYPoint(2.5, 320));
            line.addOpenPoint(new XYPoint(3.5, 280));
            data.AddTestDataLine(line);
            XmlElement test = NewTestElement();
            data.SaveToXML(test);

            var loaded = new TestData();
            loaded.LoadFromXML(test);

            var loadedLine = Assert.IsType<ETF2TestDataLine>(loaded.GetTestDataLine(EarSide.Left));
            Assert.Equal(new[] { new XYPoint(1.5, 150) }, loadedLine.TubeClosedList.PointList);
            Assert.Equal(new[] { new XYPoint(2.5, 320), new XYPoint(3.5, 280) }, loadedLine.TubeOpenList.PointList);
            Assert.Equal("ETF2", loaded.GetTestSettings().TestName);
        }

        [Fact]
        public void AnEustachianTubeTestKeepsItsSecondTympanogramWhenTheFirstIsEmpty()
        {
            var data = (ETF1TestData)TestDataManager.CreateTestData(TestType.Etf1);
            data.SetTestSettings(new ETF1Settings { TestName = "ETF1" });
            // Index 1 is the ear's second tympanogram. Only it gets a point, so the first stays
            // empty, and the second must still be read back.
            data.GetTestDataLine(EarSide.Left, 1).ResultData.AddXYPoint(new XYPoint(-50, 0.8));
            XmlElement test = NewTestElement();
            data.SaveToXML(test);

            var loaded = new ETF1TestData();
            loaded.LoadFromXML(test);

            Assert.Equal(new[] { new XYPoint(-50, 0.8) }, loaded.GetTestDataLine(EarSide.Left, 1).ResultData.DataList);
        }

        [Fact]
        public void ASweptProbeToneTestIsReadBackWithItsOwnSettings()
        {
            var data = (SweptProbeToneTestData)TestDataManager.CreateTestData(TestType.SweptProbeTone);
            data.SetTestSettings(new SweptProbeToneSettings { TestName = "Swept" });
            data.GetTestDataLine(true, EarSide.Right).ResultData.AddXYPoint(new XYPoint(200, 0.7));
            XmlElement test = NewTestElement();
            data.SaveToXML(test);

            TestData loaded = TestDataManager.CreateTestData(TestType.SweptProbeTone);
            // Unlike the other tests, loading is given the Test element's first child, which is
            // the element SaveToXML wrote beneath it.
            loaded.LoadFromXML((XmlElement)test.FirstChild);

            // The settings come back as the swept probe tone type, not as a general settings
            // object.
            Assert.Equal("Swept", Assert.IsType<SweptProbeToneSettings>(loaded.GetTestSettings()).TestName);
            Assert.Equal(new[] { new XYPoint(200, 0.7) }, ((SweptProbeToneTestData)loaded).GetTestDataLine(true, EarSide.Right).ResultData.DataList);
        }

        [Fact]
        public void AnAbsorbanceTestKeepsItsSelectedLinesWithCategoriesAndAdmittance()
        {
            var data = (WideBandAbsorbanceTestData)TestDataManager.CreateTestData(TestType.WideBandAbsorbance);
            data.SetTestSettings(new WideBandAbsorbanceSettings { TestName = "WBA" });
            // The left ear's example condition is saved with the data and read back from it.
            data.ExampleConditionLeft = WBAExampleCondition.Perforation;
            var line = new WideBandAbsorbanceTestDataLine { EarSide = EarSide.Left };
            line.WBAResultData.AddXYPoint(new XYPoint(226, 0.1));
            line.WBAResultData.AddXYPoint(new XYPoint(1000, 0.6));
            line.WBAResultData.AddPhase(12.5);
            line.WBAResultData.AddPhase(40);
            line.WBAResultData.AddY(420);
            line.WBAResultData.AddY(900);
            line.WBAResultData.Pressure = -35;
            // The age category is set on the line's result data but is read back from the loaded
            // settings' AgeCategory.
            line.WBAResultData.MeasuredAgeCategory = AgeCategory._6_months_To_3_years;
            line.WBAResultData.PressureCategory = PressureCategory.TPP;
            data.AddTestDataLine(line);
            var deselected = new WideBandAbsorbanceTestDataLine { EarSide = EarSide.Right };
            deselected.WBAResultData.AddXYPoint(new XYPoint(226, 0.2));
            // The deselected right line is added and saved with the data, yet only the selected
            // left line is read back, so the right ear has no data.
            deselected.Deselect();
            data.AddTestDataLine(deselected);
            XmlElement test = NewTestElement();
            data.SaveToXML(test);

            var loaded = new WideBandAbsorbanceTestData();
            loaded.LoadFromXML(test);

            WideBandAbsorbanceTestDataLine loadedLine = Assert.Single(loaded.WideBandTestDataLineList);
            Assert.Equal(EarSide.Left, loadedLine.EarSide);
            Assert.Equal(line.WBAResultData.DataList, loadedLine.WBAResultData.DataList);
            Assert.Equal(new[] { 12.5, 40 }, loadedLine.WBAResultData.Phase);
            Assert.Equal(new[] { 420.0, 900 }, loadedLine.WBAResultData.YAdmittance);
            Assert.Equal(-35, loadedLine.WBAResultData.Pressure);
            Assert.Equal(PressureCategory.TPP, loadedLine.WBAResultData.PressureCategory);
            Assert.Equal(AgeCategory._6_months_To_3_years, ((WideBandAbsorbanceSettings)loaded.GetTestSettings()).AgeCategory);
            Assert.Equal(WBAExampleCondition.Perforation, loaded.ExampleConditionLeft);
            Assert.True(loaded.HasData(EarSide.Left));
            Assert.False(loaded.HasData(EarSide.Right));
        }
    }
}
