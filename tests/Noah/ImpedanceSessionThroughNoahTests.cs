/*
 * Measures tympanometry and one ipsilateral fixed-intensity reflex on the right ear, saves through
 * a freshly set up Noah database, then reloads and compares. Measured points, rounded to four
 * decimals, and the tympanogram peak pressure are captured before saving. The saved action's
 * public data is deserialized as the admittance standard and checked against the peak and the
 * count of non-empty reflex curves. The session is then read back through a reopened database, and
 * the tympanogram and every reflex column must match exactly.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using HIMSA.Admittance.Format501;
using NoahStandIn;
using SELDAVEX.Common.DatabaseInterface;
using Tests.Impedance;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Settings;

namespace Tests.Noah
{
    /// <summary>
    /// An impedance session measured on the module's screen on the suite in simulation mode and saved
    /// by the module into the suite's Noah database becomes the measured ear's action (its admittance
    /// record as public data) and is read back by the module with the same measurements; in a domain
    /// of its own on the suite's settings folder, which is left as found.
    /// </summary>
    [Collection("Remoting")]
    public class ImpedanceSessionThroughNoahTests
    {
        [Fact]
        public void AnImpedanceSessionComesBackWithItsTympanogramAndReflexes()
        {
            using (new SettingsFolder())
            {
                // SaveAndRead is found by name, so nameof keeps this call in step with a rename.
                ProgramDomain.Run(typeof(ImpedanceSessionThroughNoahTests), nameof(SaveAndRead));
            }
        }

        private static void SaveAndRead()
        {
            var protocol = new ProtocolSettings { Name = "Tymp and reflex" };
            protocol.AddTest(TestType.Tympanometry).AutoRun = true;
            var reflex = (StandardReflexSettings)protocol.AddTest(TestType.ReflexFixedIntensity);
            reflex.AutoRun = true;
            // The defaults are cleared so the matrix holds just the one 1 kHz ipsi row added next,
            // read as row 0 below.
            reflex.SubReflexSettingsList.Clear();
            reflex.SubReflexSettingsList.Add(new SubReflexSettings(true) { AutoRun = true, Stimulus = Stimulus._1_kHz, Output = Output.Ipsi, StartLevel = 80, StopLevel = 95 });
            // Database() resets the Noah host and adds one client, Ann, so she is the selected
            // patient.
            IDatabase noah = SuiteNoah.Database();
            Assert.Equal("Ann", noah.SelectedPatient.FirstName);
            IMPMainUITests.OnScreen(protocol, EarSide.Right, (module, suite) =>
            {
                // The casts in Data rely on tympanometry at index 0 and the reflex at index 1, the
                // order the tests were added.
                var tymp = (TympanometryTestDataLine)Data<TympanometryTestData>(0).GetTestDataLine(EarSide.Right);
                ReflexMatrixData matrix = Data<ReflexTestData>(1).GetReflexMatrixData(EarSide.Right);
                // The module stores the points to four decimals.
                var measuredTymp = tymp.ResultData.DataList.Select(point => (Math.Round(point.X, 4), Math.Round(point.Y, 4))).ToList();
                double peak = tymp.PeakPressure;
                // For each level column of row 0, the last data line's points are rounded like the
                // tympanogram; empty columns stay in the list.
                var measuredReflex = Enumerable.Range(0, matrix.GetColumnsLevelList().Count).Select(column => matrix.GetTestData(0, column).GetLastDataLine().ResultData.DataList.Select(point => (Math.Round(point.X, 4), Math.Round(point.Y, 4))).ToList()).ToList();
                module.SaveToDatabase();

                // Journal entries (code 256) are filtered out, so exactly one measurement action
                // must exist.
                Assert.Equal(new short[] { 16 }, SuiteNoah.MeasurementDataTypes());
                var standard = (HIMSAAdmittanceStandard)new XmlSerializer(typeof(HIMSAAdmittanceStandard)).Deserialize(new MemoryStream((byte[])NoahHost.Actions.First().PublicData));
                // Precision 0 rounds both sides to whole numbers: a peak of -12.4 passes against a
                // stored -12.
                Assert.Equal(peak, Assert.Single(standard.TympanogramTest).Pressure, 0);
                Assert.Equal(measuredReflex.Count(curve => curve.Count > 0), standard.ReflexTest.Length);
                // Client(false) reopens the database on what Noah holds without a reset; the reads
                // after rely on Load refilling the same test data indexes.
                LogicManager.Instance().Load(Assert.Single(SuiteNoah.Client(false).Sessions));
                var readTymp = (TympanometryTestDataLine)Data<TympanometryTestData>(0).GetTestDataLine(EarSide.Right);
                ReflexMatrixData readMatrix = Data<ReflexTestData>(1).GetReflexMatrixData(EarSide.Right);
                Assert.Equal(peak, readTymp.PeakPressure);
                // Compared without rounding, since the stored values already have four decimals.
                Assert.Equal(measuredTymp, readTymp.ResultData.DataList.Select(point => (point.X, point.Y)).ToList());
                Assert.Equal(measuredReflex, Enumerable.Range(0, readMatrix.GetColumnsLevelList().Count).Select(column => readMatrix.GetTestData(0, column).GetLastDataLine().ResultData.DataList.Select(point => (point.X, point.Y)).ToList()).ToList());
            }, database: noah);
        }

        /// <summary>
        /// Fetches the test data at an index and casts it; a wrong type throws
        /// InvalidCastException.
        /// </summary>
        private static T Data<T>(int index) where T : TestData
        {
            return (T)TestDataManager.Instance().GetTestData(index);
        }
    }
}
