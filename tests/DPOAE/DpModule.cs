using System;
using System.IO;
using System.Linq;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPTestLogic;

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

        public static ProtocolSettingsCollection Protocols { get; private set; }

        public static LogicManager Logic { get; private set; }

        public static DpSessionManager Sessions { get; private set; }

        /// <summary>
        /// Loads the protocol named for the right ear on the instrument, in a new current session.
        /// </summary>
        public static void Load(string protocolName, FakeDpInstrument instrument, Action<CommonSettings> change = null)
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
            Logic.EarSide = EarSide.Right;
            Logic.Hardware = instrument;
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
