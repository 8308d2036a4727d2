using System;
using System.IO;
using System.Linq;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.Titan.Common.TitanHardware;

namespace Tests.DPOAE
{
    /// <summary>
    /// The DPOAE module's logic as its screen sets it up: the protocols (the factory ones, in a
    /// fresh data folder), the logic manager with a current session for the right ear, and the
    /// protocol's tests loaded, auto-run and the first one current.
    /// </summary>
    internal static class DpModule
    {
        private static readonly string DataPath = Path.Combine(Path.GetTempPath(), "DpoaeTests" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        private static IGeneralHardware simulatedInstrument;

        public static ProtocolSettingsCollection Protocols { get; private set; }

        /// <summary>
        /// The simulated instrument, made and connected once, as the suite keeps one for the
        /// whole run.
        /// </summary>
        public static IGeneralHardware SimulatedInstrument
        {
            get
            {
                if (simulatedInstrument == null)
                {
                    TitanHwCreator.DataPath = DataPath;
                    simulatedInstrument = TitanHwCreator.CreateSimulatedHardware();
                    simulatedInstrument.Connect(0);
                }

                return simulatedInstrument;
            }
        }

        public static LogicManager Logic { get; private set; }

        public static DpSessionManager Sessions { get; private set; }

        /// <summary>
        /// Loads the protocol named for the right ear on the instrument, in a new current session.
        /// </summary>
        public static void Load(string protocolName, IGeneralHardware instrument, Action<CommonSettings> change = null)
        {
            DpSettingsDefaultValues.ModuleDataPath = DataPath;
            Protocols = ProtocolSettingsCollection.Instance(SuiteID.SuiteTitan);
            Logic = LogicManager.Instance(Protocols);
            Sessions = DpSessionManager.Instance(Logic);
            ProtocolSettings protocol = (ProtocolSettings)Protocols.GetNamedProtocolSettings(protocolName).Clone();
            foreach (TestSettings test in protocol.Tests)
            {
                change?.Invoke(test.CommonSettings);
            }

            Protocols.SetProtocolSettings(protocol, EarSide.Both);
            Sessions.SessionList.Clear();
            var session = new Session("Tests") { IsCurrent = true };
            Sessions.SessionList.Add(session);
            Sessions.SetSelectedSession(session);
            Logic.Hardware = instrument;
            Logic.EarSide = EarSide.Right;
            Logic.LoadProtocolToTestManager(protocol);
            Sessions.CreateTestRecords(Protocols);
            foreach (Test test in Logic.GetTestManager)
            {
                test.AutoRun = test.TestSettings.CommonSettings.AutoRun;
            }

            Logic.GetTestManager.CurrentTest = Logic.GetTestManager.First();
        }

        /// <summary>
        /// The right ear's result of the test.
        /// </summary>
        public static RecordedData Result(string testName)
        {
            return Sessions.GetTestRecordByName(testName).GetData(EarSide.Right);
        }
    }
}
