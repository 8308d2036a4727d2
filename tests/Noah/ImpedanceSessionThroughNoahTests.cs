using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using HIMSA.Admittance.Format501;
using NoahStandIn;
using SELDAVEX.Common.DatabaseInterface;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Settings;

namespace Tests.Noah
{
    /// <summary>
    /// An impedance session measured by the module's logic on the simulated instrument and saved by
    /// the module into the suite's Noah database becomes the measured ear's action (its admittance
    /// record as public data) and is read back by the module with the same measurements.
    /// </summary>
    [Collection("Remoting")]
    public class ImpedanceSessionThroughNoahTests
    {
        [Fact]
        public void AnImpedanceSessionComesBackWithItsTympanogramAndReflexes()
        {
            IPatient client = SuiteNoah.Client();
            Assert.Equal("Ann", client.FirstName);
            using (var impedance = new Tests.Impedance.SimulatedImpedance())
            {
                var protocol = new ProtocolSettings { Name = "Tymp and reflex" };
                protocol.AddTest(TestType.Tympanometry).AutoRun = true;
                var reflex = (StandardReflexSettings)protocol.AddTest(TestType.ReflexFixedIntensity);
                reflex.AutoRun = true;
                reflex.SubReflexSettingsList.Clear();
                reflex.SubReflexSettingsList.Add(new SubReflexSettings(true) { AutoRun = true, Stimulus = Stimulus._1_kHz, Output = Output.Ipsi, StartLevel = 80, StopLevel = 95 });
                impedance.Run(protocol, EarSide.Right);
                var tymp = (TympanometryTestDataLine)impedance.Data<TympanometryTestData>(0).GetTestDataLine(EarSide.Right);
                ReflexMatrixData matrix = impedance.Data<ReflexTestData>(1).GetReflexMatrixData(EarSide.Right);
                // The module stores the points to four decimals.
                var measuredTymp = tymp.ResultData.DataList.Select(point => (Math.Round(point.X, 4), Math.Round(point.Y, 4))).ToList();
                double peak = tymp.PeakPressure;
                var measuredReflex = Enumerable.Range(0, matrix.GetColumnsLevelList().Count).Select(column => matrix.GetTestData(0, column).GetLastDataLine().ResultData.DataList.Select(point => (Math.Round(point.X, 4), Math.Round(point.Y, 4))).ToList()).ToList();
                ISession session = client.GetInstance<ISession>();
                impedance.Logic.Save(session, null, false);
                session.Save(true);

                Assert.Equal(new short[] { 16 }, SuiteNoah.MeasurementDataTypes());
                var standard = (HIMSAAdmittanceStandard)new XmlSerializer(typeof(HIMSAAdmittanceStandard)).Deserialize(new MemoryStream((byte[])NoahHost.Actions.First().PublicData));
                Assert.Equal(peak, Assert.Single(standard.TympanogramTest).Pressure, 0);
                Assert.Equal(measuredReflex.Count(curve => curve.Count > 0), standard.ReflexTest.Length);
                ISession read = Assert.Single(SuiteNoah.Client(false).Sessions);
                Assert.Equal(session.CreateDate, read.CreateDate);
                impedance.Logic.Load(read);
                var readTymp = (TympanometryTestDataLine)impedance.Data<TympanometryTestData>(0).GetTestDataLine(EarSide.Right);
                ReflexMatrixData readMatrix = impedance.Data<ReflexTestData>(1).GetReflexMatrixData(EarSide.Right);
                Assert.Equal(peak, readTymp.PeakPressure);
                Assert.Equal(measuredTymp, readTymp.ResultData.DataList.Select(point => (point.X, point.Y)).ToList());
                Assert.Equal(measuredReflex, Enumerable.Range(0, readMatrix.GetColumnsLevelList().Count).Select(column => readMatrix.GetTestData(0, column).GetLastDataLine().ResultData.DataList.Select(point => (point.X, point.Y)).ToList()).ToList());
            }
        }
    }
}
