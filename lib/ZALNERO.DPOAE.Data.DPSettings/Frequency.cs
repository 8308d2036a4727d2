using System;
using System.Xml.Serialization;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    /// <summary>
    /// One F2 frequency of a DP test with the criteria its DP must meet there: the signal to noise
    /// ratio, the minimum DP level, the residual noise the noise floor must fall to, the noise
    /// stability, and whether the point is mandatory for a pass. Frequencies sort by their value.
    /// </summary>
    public class Frequency : IComparable<Frequency>, ICloneable
    {
        public Frequency()
        {
            Guid = System.Guid.NewGuid().ToString();
            SignalNoiseRelation = 6;
            MinimumLevel = -10;
            ResidualNoise = -10;
            Stability = DPStability.Off;
            Mandatory = true;
        }

        /// <summary>
        /// The F2 frequency in Hz.
        /// </summary>
        [XmlAttribute]
        public int Value { get; set; }

        /// <summary>
        /// Identifies the point in the measured data.
        /// </summary>
        [XmlAttribute]
        public string Guid { get; set; }

        /// <summary>
        /// The DP must exceed the noise floor by this many dB (SNR criterion).
        /// </summary>
        public int SignalNoiseRelation { get; set; }

        /// <summary>
        /// The DP must reach this level (dB SPL).
        /// </summary>
        public int MinimumLevel { get; set; }

        /// <summary>
        /// The noise floor the point measures down to (dB SPL) when residual noise stops a point.
        /// </summary>
        public int ResidualNoise { get; set; }

        /// <summary>
        /// The noise stability the point must reach.
        /// </summary>
        public DPStability Stability { get; set; }

        /// <summary>
        /// Whether the point counts among the points a pass requires.
        /// </summary>
        public bool Mandatory { get; set; }

        /// <summary>
        /// Set on a point the user added to the test (or chose to measure again) after the run.
        /// </summary>
        public bool ManuallyAdded { get; set; }

        /// <summary>
        /// Takes the criteria of a point added between others from its neighbours: their mean when
        /// it has two, the one neighbour's otherwise. Mandatory and stability come from the lower
        /// neighbour where there is one.
        /// </summary>
        public void InterpolateValues(Frequency previous, Frequency next)
        {
            if (previous == null && next == null)
            {
                return;
            }

            Frequency a = previous ?? next;
            Frequency b = next ?? previous;
            SignalNoiseRelation = (int)Math.Round((a.SignalNoiseRelation + b.SignalNoiseRelation) / 2.0);
            MinimumLevel = (int)Math.Round((a.MinimumLevel + b.MinimumLevel) / 2.0);
            ResidualNoise = (int)Math.Round((a.ResidualNoise + b.ResidualNoise) / 2.0);
            Stability = a.Stability;
            Mandatory = a.Mandatory;
        }

        public int CompareTo(Frequency other)
        {
            return other == null ? 1 : Value.CompareTo(other.Value);
        }

        /// <summary>
        /// A copy with the same Guid.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Equal to another frequency with the same value, or to that value as a number.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is int value)
            {
                return Value == value;
            }

            return obj is Frequency other && other.Value == Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value + " Hz";
        }
    }
}
