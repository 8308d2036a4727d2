using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The result of a wideband reflex test, kept and saved as the other reflex tests are, its
    /// cells holding wideband reflex lines.
    /// </summary>
    public class WideBandReflexTestData : ReflexTestData
    {
        public WideBandReflexTestData()
            : base(TestType.WideBandReflex)
        {
        }

        /// <summary>
        /// The left ear's matrix.
        /// </summary>
        public new WideBandReflexMatrixData ReflexMatrixDataLeft
        {
            get { return (WideBandReflexMatrixData)base.ReflexMatrixDataLeft; }
        }

        /// <summary>
        /// The right ear's matrix.
        /// </summary>
        public new WideBandReflexMatrixData ReflexMatrixDataRight
        {
            get { return (WideBandReflexMatrixData)base.ReflexMatrixDataRight; }
        }

        protected override ReflexMatrixData CreateMatrix(EarSide side)
        {
            return new WideBandReflexMatrixData(side);
        }

        protected override ReflexTestDataLine CreateLine(TestType type)
        {
            return new WideBandReflexTestDataLine();
        }

        protected override TestSettings CreateSettings(TestType type)
        {
            return new WideBandReflexSettings();
        }
    }
}
