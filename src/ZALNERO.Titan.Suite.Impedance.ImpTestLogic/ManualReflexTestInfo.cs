/*
 * Holds the settings for one manual reflex test: start and stop levels, ear side, whether it runs
 * automatically, a row and column position, a stimulus, an output and a task description. Every
 * property reads and writes its field directly, with no range or null checks.
 */
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic {
    public class ManualReflexTestInfo {
        /// <summary>
        /// Start and stop levels both default to 70, and auto-run is on and the right ear is chosen
        /// until a caller changes them.
        /// </summary>
        private int startLevel = 70;
        private int stopLevel = 70;
        private bool autoRun = true;
        private EarSide manualEarSide = EarSide.Right;
        /// <summary>
        /// Row and column default to 0; nothing here ties them to a grid size.
        /// </summary>
        private int row;
        private int col;
        private Stimulus stim;
        private Output manualOutput;
        private string taskDescriptions;

        public ManualReflexTestInfo() { }

        public EarSide ManualEarSide {
            get => manualEarSide;
            set => manualEarSide = value;
        }

        public bool AutoRun {
            get => autoRun;
            set => autoRun = value;
        }

        public string TaskDescriptions {
            get => taskDescriptions;
            set => taskDescriptions = value;
        }

        public int StopLevel {
            get => stopLevel;
            set => stopLevel = value;
        }

        public int StartLevel {
            get => startLevel;
            set => startLevel = value;
        }

        public Output ManualOutput {
            get => manualOutput;
            set => manualOutput = value;
        }

        public Stimulus Stim {
            get => stim;
            set => stim = value;
        }

        public int Col {
            get => col;
            set => col = value;
        }

        public int Row {
            get => row;
            set => row = value;
        }

        public override string ToString() => "ManualReflexTestInfo";
    }
}
