using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace Tests.Impedance
{
    /// <summary>
    /// Each kind of impedance test run by the module's own logic on the simulated instrument.
    /// </summary>
    public class ImpedanceRunTests : IDisposable
    {
        private readonly SimulatedImpedance impedance = new SimulatedImpedance();

        public void Dispose()
        {
            impedance.Dispose();
        }

        private static ProtocolSettings Protocol(params TestType[] tests)
        {
            var protocol = new ProtocolSettings { Name = "Run " + string.Join(" ", tests) };
            foreach (TestType test in tests)
            {
                protocol.AddTest(test).AutoRun = true;
            }

            return protocol;
        }

        [Fact]
        public void ATympanogramRecordsTheSweepAndItsPeakBecomesTheEarsNeutralPressure()
        {
            impedance.Run(Protocol(TestType.Tympanometry), EarSide.Left);

            var line = (TympanometryTestDataLine)impedance.Data<TympanometryTestData>(0).GetTestDataLine(EarSide.Left);
            List<XYPoint> points = line.ResultData.DataList;
            Assert.True(points.Count > 20, "only " + points.Count + " points");
            Assert.InRange(points.First().X, 190, 200);
            Assert.InRange(points.Last().X, -400, -390);
            double maximum = points.Max(point => point.Y);
            Assert.Equal(points.First(point => point.Y == maximum).X, line.PeakPressure, 0);
            Assert.Equal(line.PeakPressure, impedance.Logic.NeutralTympLeft);
            Assert.Equal(0, impedance.Logic.NeutralTympRight);
        }
    }
}
