using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The result of a wideband reflex test, kept and saved as the other reflex tests are.
    /// </summary>
    public class WideBandReflexTestData : ReflexTestData
    {
        public WideBandReflexTestData()
            : base(TestType.WideBandReflex)
        {
        }

        protected override TestSettings CreateSettings(TestType type)
        {
            return new WideBandReflexSettings();
        }
    }
}
