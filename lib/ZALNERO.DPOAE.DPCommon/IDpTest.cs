using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPSettings;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// A DP test as its graphs and tables see it: its kind, ear and settings, whether it runs, and
    /// the data it sends while it runs.
    /// </summary>
    public interface IDpTest
    {
        TestType TestType { get; }

        EarSide EarSide { get; set; }

        /// <summary>
        /// The test's position in its protocol.
        /// </summary>
        int TestId { get; set; }

        TestSettings TestSettings { get; }

        TestSettings GetTestSettings();

        bool IsRunning();

        /// <summary>
        /// A point line arrived.
        /// </summary>
        event DataHandler DataReady;

        /// <summary>
        /// A probe check arrived.
        /// </summary>
        event DataHandler ProbeCheckDataReady;
    }
}
