/*
 * Pairs a test name with its DWTestType. Lists of these are handed to
 * IDockingControl.LoadedByDisplayWizard.
 */
namespace ZALNERO.Common.DisplayWizard.HelperClasses
{
    public class TestEntry
    {
        public string testName = null;
        public DWTestType testType;
    }

    public enum DWTestType
    {
        /// <summary>
        /// The values are set explicitly and skip 2, so casting 2 gives an unnamed value.
        /// </summary>
        Undefined = -1,
        Tympanometry = 0,
        ReflexFixedIntensity = 1,
        ReflexGrowth = 3,
        ReflexDecay = 4,
        ReflexLatency = 5,
        Etf1 = 6,
        Etf2 = 7,
        Etf3 = 8,
        SweptProbeTone = 9,
        Pause = 10,
        WideBandTympanometry = 11,
        WideBandAbsorbance = 12,
        WideBandReflex = 13,
        WideBandPredictors = 14,
        WideBandResearchMode = 15,
    }
}
