using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    /// <summary>
    /// A view of DP tests' results (the advanced graphs or the basic view): the test whose data it
    /// shows live, the stored results it shows, and the ears it shows.
    /// </summary>
    public interface IGraph
    {
        /// <summary>
        /// The ears shown: Left, Right or Both.
        /// </summary>
        EarSide EarSide { get; set; }

        /// <summary>
        /// The ear being measured.
        /// </summary>
        EarSide SelectedEarSide { get; set; }

        bool ShowSummaryView { get; set; }

        /// <summary>
        /// Shows the test's data as it arrives, in both ears' views.
        /// </summary>
        void SetTest(IDpTest test);

        /// <summary>
        /// Shows the test's data as it arrives in the ear's view; with clear, that view is emptied
        /// first.
        /// </summary>
        void SetTest(IDpTest test, EarSide side, bool clear);

        /// <summary>
        /// Shows the stored results.
        /// </summary>
        void SetData(TestRecord testRecord);

        /// <summary>
        /// Shows nothing.
        /// </summary>
        void ClearTest();
    }
}
