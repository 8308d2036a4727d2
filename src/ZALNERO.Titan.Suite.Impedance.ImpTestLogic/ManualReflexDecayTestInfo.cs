/*
 * Holds the settings for a manual reflex decay test: a test duration that starts at 10, a reflex
 * value and a description, each read and written directly with no checks.
 */
namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic {
    public class ManualReflexDecayTestInfo {
        private int testDuration = 10;
        private int reflexValue;
        private string description;

        public int TestDuration {
            get => testDuration;
            set => testDuration = value;
        }

        public string Description {
            get => description;
            set => description = value;
        }

        public int ReflexValue {
            get => reflexValue;
            set => reflexValue = value;
        }

        public override string ToString() => "ManualReflexDecayTestInfo";
    }
}
