using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    /// <summary>
    /// The settings of one DP test: its kind, stimulus (L1, the L1-L2 relation, the F2/F1 ratio),
    /// its points (F2 frequencies of a DP-gram, levels of an I/O), how the instrument stops each
    /// point and the test, the pass/refer rule, the pressure it is measured at, and how the screen
    /// shows it.
    /// </summary>
    public class CommonSettings
    {
        /// <summary>
        /// The reliabilities (percent) the instrument has a stopping factor for.
        /// </summary>
        private static readonly float[] SupportedReliabilities = { 98f, 99f, 99.9f, 99.99f };

        public CommonSettings()
        {
            AutoRun = true;
            Level = new Level { Value = 65 };
            Levels = new List<Level>();
            Frequency = new Frequency { Value = 2000 };
            Frequencies = new List<Frequency>();
            LevelRelation = 10;
            FrequencyRatio = 1.22;
            RejectionLevel = 50;
            MaxPointTestTime = 20;
            StopCondition = StopCondition.DpCondition;
            Reliability = 98f;
            Tolerance = 3;
            DpPressureType = EarPressureType.Ambient;
            SingleView = true;
            AdvancedView = true;
            ResponseVisible = true;
        }

        public TestType TestType { get; set; }

        /// <summary>
        /// Whether the test runs when the protocol is started.
        /// </summary>
        public bool AutoRun { get; set; }

        /// <summary>
        /// L1 of a DP-gram (dB SPL).
        /// </summary>
        public Level Level { get; set; }

        /// <summary>
        /// The L1 levels of a DP I/O.
        /// </summary>
        public List<Level> Levels { get; set; }

        /// <summary>
        /// F2 of a DP I/O, with the DP criteria at that frequency.
        /// </summary>
        public Frequency Frequency { get; set; }

        /// <summary>
        /// The F2 frequencies of a DP-gram, with the DP criteria of each.
        /// </summary>
        public List<Frequency> Frequencies { get; set; }

        /// <summary>
        /// L1 - L2 in dB: L2 is this much below L1.
        /// </summary>
        public int LevelRelation { get; set; }

        /// <summary>
        /// F2 / F1.
        /// </summary>
        public double FrequencyRatio { get; set; }

        /// <summary>
        /// Blocks whose noise exceeds this level (dB SPL) are rejected.
        /// </summary>
        public int RejectionLevel { get; set; }

        public bool RejectionLevelOff { get; set; }

        /// <summary>
        /// The longest the whole test may run (seconds, 0 unlimited).
        /// </summary>
        public int MaxTestTime { get; set; }

        /// <summary>
        /// MaxTestTime before the user switched the test timer off.
        /// </summary>
        public int PreviousMaxTestTime { get; set; }

        /// <summary>
        /// The longest one point may be measured (seconds, 0 unlimited).
        /// </summary>
        public int MaxPointTestTime { get; set; }

        /// <summary>
        /// What ends a point besides its time: the DP criteria met, the residual noise reached.
        /// </summary>
        public StopCondition StopCondition { get; set; }

        /// <summary>
        /// The noise stability a point must reach before it may stop.
        /// </summary>
        [XmlIgnore]
        public StabilityStopCriteria NoiseStopCondition { get; set; }

        /// <summary>
        /// NoiseStopCondition as its number, as stored.
        /// </summary>
        [XmlElement("NoiseStopCondition")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int NoiseStopConditionValue
        {
            get => (int)NoiseStopCondition;
            set => NoiseStopCondition = (StabilityStopCriteria)value;
        }

        /// <summary>
        /// The points are measured round after round until the test time ends.
        /// </summary>
        public bool RunInLoops { get; set; }

        /// <summary>
        /// The points are measured from the highest down.
        /// </summary>
        public bool RunDescending { get; set; }

        /// <summary>
        /// How many points must pass for the test to pass.
        /// </summary>
        public int MinPasses { get; set; }

        /// <summary>
        /// The statistical reliability (percent) a DP must be found with.
        /// </summary>
        public float Reliability { get; set; }

        /// <summary>
        /// The reliability the instrument works with: the set one where the instrument supports it,
        /// else the lowest supported one (98 %).
        /// </summary>
        [XmlIgnore]
        public float RealReliability
        {
            get
            {
                foreach (float supported in SupportedReliabilities)
                {
                    if (Math.Abs(supported - Reliability) < 0.001f)
                    {
                        return supported;
                    }
                }

                return SupportedReliabilities[0];
            }
        }

        /// <summary>
        /// RealReliability as text, e.g. "99.9 %".
        /// </summary>
        [XmlIgnore]
        public string ReliabilityString => RealReliability.ToString(CultureInfo.CurrentCulture) + " %";

        /// <summary>
        /// How far (dB) the stimulus levels may miss their targets.
        /// </summary>
        public int Tolerance { get; set; }

        /// <summary>
        /// The test ends with pass or refer after MinPasses points passed or can no longer pass.
        /// </summary>
        public bool EnablePassRefer { get; set; }

        public EarPressureType DpPressureType { get; set; }

        public bool DisableMicrophoneCompensation { get; set; }

        /// <summary>
        /// The test starts without waiting for the probe to be in the ear.
        /// </summary>
        public bool ForcedStart { get; set; }

        /// <summary>
        /// The advanced view (spectra and tables) rather than the basic one.
        /// </summary>
        public bool AdvancedView { get; set; }

        /// <summary>
        /// One ear is shown rather than both.
        /// </summary>
        public bool SingleView { get; set; }

        public bool SummaryView { get; set; }

        public bool ProbeCheckVisible { get; set; }

        public bool ResponseVisible { get; set; }

        /// <summary>
        /// Points were added to (or chosen again in) the test after its run; only those are
        /// measured next.
        /// </summary>
        public bool PointsAdded { get; set; }

        /// <summary>
        /// A deep copy of these settings.
        /// </summary>
        [XmlIgnore]
        public CommonSettings Copy
        {
            get
            {
                var copy = (CommonSettings)MemberwiseClone();
                copy.Level = (Level)Level?.Clone();
                copy.Frequency = (Frequency)Frequency?.Clone();
                copy.Levels = Levels?.Select(level => (Level)level.Clone()).ToList();
                copy.Frequencies = Frequencies?.Select(frequency => (Frequency)frequency.Clone()).ToList();
                return copy;
            }
        }

        /// <summary>
        /// Whether results measured with the other settings can be drawn over results of these: the
        /// same kind of test with the same stimulus (ratio, level relation, and L1 of a DP-gram or
        /// F2 of an I/O).
        /// </summary>
        public bool IsComparable(CommonSettings other)
        {
            if (other == null || other.TestType != TestType)
            {
                return false;
            }

            if (other.LevelRelation != LevelRelation || Math.Abs(other.FrequencyRatio - FrequencyRatio) > 0.005)
            {
                return false;
            }

            if (TestType == TestType.DpIo)
            {
                return other.Frequency?.Value == Frequency?.Value;
            }

            return other.Level?.Value == Level?.Value;
        }

        /// <summary>
        /// These settings as XML.
        /// </summary>
        internal string ToXml()
        {
            var serializer = new XmlSerializer(typeof(CommonSettings));
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }
    }
}
