/*
 * Builds a TE, an ABRIS and a DP-Gram session with each module's own classes, saves each into a
 * freshly set up Noah database and reads it back. Each test resets Noah through SuiteNoah and
 * checks the single measurement action's data type code. It then reloads through a reopened
 * database and compares the measured values, the result and that the left ear stayed empty. The
 * DP-Gram case runs in the helper used by the simulated DP tests and measures on screen rather
 * than building data by hand.
 */
using System;
using System.Linq;
using SELDAVEX.Common.DatabaseInterface;
using Tests.DPOAE;
using Tests.Suite;
using Xunit;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISLogic;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;
using AbrisProtocol = ZALNERO.ABRIS.ABRISTestData.ProtocolSettings;
using TeProtocol = ZALNERO.TEOAE.TETestData.ProtocolSettings;

namespace Tests.Noah
{
    /// <summary>
    /// A session of each module, made and saved by the module's own classes into the suite's Noah
    /// database (the stand-in Noah), becomes Noah actions per ear measured and is read back by the
    /// module with the same measurements.
    /// </summary>
    [Collection("Remoting")]
    public class ModuleSessionsThroughNoahTests
    {
        [Fact]
        public void ATeSessionComesBackWithItsBandsAndResult()
        {
            IPatient client = SuiteNoah.Client();
            var configuration = new TitanConfiguration.TitanConfiguration();
            var protocol = new TeProtocol(false) { Name = "Screening" };
            // Pass/refer is on with three bands needed, so the Pass checked below depends on how
            // many of the five bands the module counts.
            var settings = new TestSettings(false) { Name = "TE", PassReferEnable = true, MinNumberBandsToPass = 3 };
            settings.CreateDefault();
            protocol.Tests.Add(settings);
            var session = new TeSession(null, configuration, client, protocol);
            TETest test = session.Tests[0];
            double[] signals = { 12, 11, 10, 3, 2 };
            // Band numbers run 1 to 5, while GetBand below is read by index 0 to 4.
            for (int i = 0; i < signals.Length; i++)
            {
                test.SetBandData(EarSide.Right, new BandData { band = i + 1, signal = signals[i], noise = 1.5 });
            }

            test.SetEndData(EarSide.Right, new EndTestData { acceptedSweeps = 240, reproducability = 88, totalOAEResponse = 9.5 });
            // GetISession fills a new ISession of the client from the TE session; Save(true)
            // writes it into Noah.
            TeSession.GetISession(client.GetInstance<ISession>(), session, configuration).Save(true);

            Assert.Equal(new short[] { 12 }, SuiteNoah.MeasurementDataTypes());
            // Client(false) reopens the database without resetting Noah, so only the session just
            // saved is there.
            ISession readSession = Assert.Single(SuiteNoah.Client(false).Sessions);
            // the TE module lists its sessions by its module id
            Assert.Equal(ModuleId.TEOAE.ToGuid(), readSession.ModuleId);
            var read = new TeSession(readSession);
            TETest readTest = Assert.Single(read.Tests);
            Assert.Equal("Screening", read.ProtocolSettings.Name);
            // Compares the SNR of each band as the written test reports it with the read one.
            Assert.Equal(Enumerable.Range(0, 5).Select(i => test.GetBand(EarSide.Right, i).SNR), Enumerable.Range(0, 5).Select(i => readTest.GetBand(EarSide.Right, i).SNR));
            Assert.Equal(240, readTest.GetEar(EarSide.Right).AcceptedSweeps);
            Assert.Equal(ScreenerStatus.Pass, readTest.GetScreenerResult(EarSide.Right));
            // Only the right ear was given data.
            Assert.False(readTest.HasData(EarSide.Left));
        }

        [Fact]
        public void AnAbrisSessionComesBackWithItsCurveAndResult()
        {
            IPatient client = SuiteNoah.Client();
            TestManager manager = TestManager.Instance();
            // TestManager is a singleton, so its current session is cleared first to keep earlier
            // state out.
            manager.ClearCurrentSession();
            var session = manager.CurrentSession;
            session.SetProtocolSettings(new AbrisProtocol { Name = "Screening" }, EarSide.Right);
            // These electrodes are read back at the end with the same ear and flag.
            session.SetElectrodes(EarSide.Right, true, 3, 4, 5, -1);
            // Two points, X 0 and 1, that come back as the right high curve's Y values.
            session.AddPoint(0, 12.5, false, EarSide.Right);
            session.AddPoint(1, 99.9, false, EarSide.Right);
            session.SetResult(new ABRISTestResult { Hi_or_both = TestResult.PASS, Lo = TestResult.NOT_USED }, EarSide.Right);
            manager.SaveCurrentSession(client.GetInstance<ISession>()).Save(true);
            // Cleared again so the singleton holds no session after the save, and the read below
            // comes only from Noah.
            manager.ClearCurrentSession();

            Assert.Equal(new short[] { 8 }, SuiteNoah.MeasurementDataTypes());
            var read = TestManager.LoadSession(Assert.Single(SuiteNoah.Client(false).Sessions));
            Assert.Equal(TestResult.PASS, read.RightResult.Hi_or_both);
            Assert.Equal(new[] { 12.5, 99.9 }, read.DataRightHi.Select(point => point.Y));
            Assert.Equal(new[] { 3, 4, 5, -1 }, read.GetElectrodes(EarSide.Right, true));
            Assert.False(read.HasData(EarSide.Left));
        }

        [Fact]
        public void ADpGramSessionComesBackWithItsPoints()
        {
            // Runs DpGram by name in the DP helper's setup.
            DpSimulatedInstrumentTests.Run(GetType(), nameof(DpGram));
        }

        /// <summary>Measured on the module's screen on the suite in simulation mode, on the Noah database.</summary>
        private static void DpGram()
        {
            // SuiteOnScreen opens the suite on a reset Noah database and is disposed when the
            // block ends.
            using (var suite = new SuiteOnScreen(SuiteNoah.Database()))
            {
                var module = suite.Show<DPMainUI>(ModuleId.Dp);
                // The screen lists the client's sessions when it opens, and again after a save.
                Assert.Empty(suite.Client.Sessions);
                RecordedData measured = DpSimulatedInstrumentTests.Measure(module, "DPOAE 1.5-6 kHz", EarSide.Right, "DP-Gram");
                Assert.NotEmpty(measured.Measured.TestLines);
                module.SaveToDatabase();

                Assert.Equal(new short[] { 14 }, SuiteNoah.MeasurementDataTypes());
                // The manager is a singleton over the DP LogicManager; LoadSessions fills its list
                // from the reopened client.
                var sessions = ZALNERO.DPOAE.DPTestLogic.DpSessionManager.Instance(ZALNERO.DPOAE.DPTestLogic.LogicManager.Instance());
                sessions.LoadSessions(SuiteNoah.Client(false).Sessions);
                // The open session is also listed, so the read one is the single session that is
                // not current.
                Session read = sessions.SessionList.Single(session => !session.IsCurrent);
                RecordedData readResult = read.Test.Single(record => record.TestName == "DP-Gram").GetData(EarSide.Right);
                // Frequency, DP level and noise are compared line by line in order.
                Assert.Equal(measured.Measured.TestLines.Select(line => (line.F2, line.DpLevel, line.Noise)), readResult.Measured.TestLines.Select(line => (line.F2, line.DpLevel, line.Noise)));
                Assert.Equal(measured.Measured.TestStatus, readResult.Measured.TestStatus);
            }
        }
    }
}
