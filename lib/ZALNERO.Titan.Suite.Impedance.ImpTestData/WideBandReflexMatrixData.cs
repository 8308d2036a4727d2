using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// One ear's wideband reflex results: a reflex matrix whose cells hold wideband reflex lines.
    /// </summary>
    public class WideBandReflexMatrixData : ReflexMatrixData
    {
        public WideBandReflexMatrixData(EarSide earSide)
            : base(earSide)
        {
        }

        protected override ReflexTestDataLine CreateDataLine()
        {
            return new WideBandReflexTestDataLine();
        }
    }
}
