using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// One ear's reflex results: the reflex lines measured for that ear and the settings of the test
    /// they belong to.
    /// </summary>
    public class ReflexMatrixData
    {
        private readonly List<ReflexTestDataLine> testDataLines = new List<ReflexTestDataLine>();
        private TestSettings testSettings;

        public ReflexMatrixData(EarSide earSide)
        {
            EarSide = earSide;
        }

        public EarSide EarSide { get; }

        /// <summary>
        /// The lines themselves, not a copy.
        /// </summary>
        public List<ReflexTestDataLine> TestDataLines
        {
            get { return testDataLines; }
        }

        public TestSettings GetTestSettings()
        {
            return testSettings;
        }

        public void SetTestSettings(TestSettings settings)
        {
            testSettings = settings;
        }
    }
}
