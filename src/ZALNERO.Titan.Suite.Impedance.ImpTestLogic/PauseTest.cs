/*
 * Implements a pause step in a test sequence that measures nothing and reports itself as started
 * and finished as soon as it runs.
 */
using Enums = ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic {
    public class PauseTest : Test {
        private ImpSettingsData.PauseSettings testSettings;

        public PauseTest() { testType = Enums.TestType.Pause; }

        public override string ToString() => "Pause";

        /// <summary>
        /// The stored pause settings are handed to the new test data, so SetTestSettings should
        /// come first or null is passed.
        /// </summary>
        public override void SetTestData(ImpTestData.TestData td) {
            testData = td;
            testData.SetTestSettings(testSettings);
        }

        /// <summary>
        /// The cast throws if given settings of any other type.
        /// </summary>
        public override void SetTestSettings(ImpSettingsData.TestSettings ts) => testSettings = (ImpSettingsData.PauseSettings)ts;

        public override ImpSettingsData.TestSettings GetTestSettings() => testSettings;

        public override void InitTest() {
        }

        public override void Stop() {
            if (testObserver != null)
                testObserver.TestDone(testIndex, 0);
        }

        /// <summary>
        /// The start and done notifications are sent back to back, each with a 0 argument, and only
        /// when an observer is attached.
        /// </summary>
        public override void RunTest() {
            if (testObserver != null) {
                testObserver.StartTest(testIndex, 0);
                testObserver.TestDone(testIndex, 0);
            }
        }
    }
}
