using System;
using System.Xml.Serialization;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    /// <summary>
    /// One stimulus level (L1, dB SPL) of a DP test. Levels sort by their value.
    /// </summary>
    public class Level : IComparable<Level>, ICloneable
    {
        public Level()
        {
            Guid = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The level in dB SPL.
        /// </summary>
        [XmlAttribute]
        public int Value { get; set; }

        /// <summary>
        /// Identifies the point in the measured data.
        /// </summary>
        [XmlAttribute]
        public string Guid { get; set; }

        /// <summary>
        /// Set on a level the user added to the test (or chose to measure again) after the run.
        /// </summary>
        public bool ManuallyAdded { get; set; }

        public int CompareTo(Level other)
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
        /// Equal to another level with the same value, or to that value as a number.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is int value)
            {
                return Value == value;
            }

            return obj is Level other && other.Value == Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value + " dB SPL";
        }
    }
}
