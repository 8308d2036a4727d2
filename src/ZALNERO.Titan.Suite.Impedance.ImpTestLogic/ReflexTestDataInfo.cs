/*
 * Holds one reflex result cell: the test id, its row and column position, ear, stimulus label and
 * level, detection state, curve deviation and area mean, plus one stimulus point and one reflex
 * point. Numeric results start as NaN, meaning "not yet measured". Callers fill the points with
 * SetStimulusXYPoint and SetReflexXYPoint and use Clone to take an independent copy of a cell.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic {
    public class ReflexTestDataInfo {
        public int RtTestId { get; set; }
        public int Row { get; set; }
        public int Col { get; set; }

        /// <summary>
        /// Marks the last cell of a sub-reflex run. It defaults to false, so only cells flagged
        /// explicitly end a run.
        /// </summary>
        public bool IsEndOfSubReflex { get; set; } = false;

        public double DeviationReflexCurve { get; set; }
        public ReflexLabalMode ReflexDetected { get; set; }

        public string level = "";
        /// <summary>
        /// Level reads and writes the public level field, so setting either one changes the other.
        /// </summary>
        public string Level {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// Stays NaN until a mean is stored, so consumers can tell "no area computed" apart from a
        /// mean of 0.
        /// </summary>
        public double MeanOfArea { get; set; } = double.NaN;

        public bool DisplayAsGraph { get; set; } = true;
        public string Stimulus { get; set; } = "";
        public EarSide Earside { get; set; } = EarSide.LeftEar;

        public bool IsFirstTime { get; set; } = true;

        /// <summary>
        /// The stimulus and reflex coordinates stay NaN until the matching Set...XYPoint call, so
        /// an unfilled point has no plottable value.
        /// </summary>
        public double StimulusXData { get; set; } = double.NaN;
        public double StimulusYData { get; set; } = double.NaN;

        public TestType TestType { get; set; } = TestType.Reflex;

        public double ReflexXData { get; set; } = double.NaN;
        public double ReflexYData { get; set; } = double.NaN;

        /// <summary>
        /// Copies all 17 members one by one into a new instance. All of them are value types or
        /// strings, so editing the copy leaves the original unchanged. Any member added later has
        /// to be added here too, or clones will silently carry its default value.
        /// </summary>
        public ReflexTestDataInfo Clone() {
            ReflexTestDataInfo data = new ReflexTestDataInfo() {
                Col = Col,
                Row = Row,
                DisplayAsGraph = DisplayAsGraph,
                Earside = Earside,
                RtTestId = RtTestId,
                TestType = TestType,
                ReflexXData = ReflexXData,
                ReflexYData = ReflexYData,
                StimulusXData = StimulusXData,
                StimulusYData = StimulusYData,
                IsFirstTime = IsFirstTime,
                ReflexDetected = ReflexDetected,
                Stimulus = Stimulus,
                level = level,
                DeviationReflexCurve = DeviationReflexCurve,
                MeanOfArea = MeanOfArea,
                IsEndOfSubReflex = IsEndOfSubReflex
            };
            return data;
        }

        public void SetReflexXYPoint(double x, double y)
        {
            ReflexXData = x;
            ReflexYData = y;
        }


        public void SetStimulusXYPoint(double x, double y)
        {
            StimulusXData = x;
            StimulusYData = y;
        }

        /// <summary>
        /// Returns only the test type name, so all cells of the same type print identically.
        /// </summary>
        public override string ToString()
        {
            return TestType.ToString();
        }
    }
}
