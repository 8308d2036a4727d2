/*
 * Holds one acoustic reflex record and moves it between a session document's Reflex object and a
 * fixed-length binary slot. LoadFromObject fills the fields from a Reflex. WriteToBlob writes the
 * base conditions, nine 16-bit fields, the unit, a point count and exactly MaxPoints points, and
 * ReadFromBlob reads the same layout back in the same order. Because every slot has the same
 * length, an invalid record is skipped rather than written, and a reader always consumes the whole
 * slot whatever the stored count says. IsValid decides both whether a write happens and what a
 * read returns.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    /// <summary>
    /// One acoustic reflex record: conditions, stimulus, result and a fixed block of MaxPoints points
    /// (4 + 24 + 128 * 6 = 796 bytes).
    /// </summary>
    class TReflexTest : TTyMeasCond
    {
        /// <summary>
        /// Points the record has room for.
        /// </summary>
        public const int MaxPoints = 128;

        private EReflexTestType testType = EReflexTestType.undefined;
        private ESignalType signalType = ESignalType.undefined;
        private ESignalOutput signalOutput = ESignalOutput.undefined;
        private short frequency = (short)NoahDefinitions.UndefInt;
        private short level = (short)NoahDefinitions.UndefInt;
        private short pressure = (short)NoahDefinitions.UndefInt;
        private EReflexResult result = EReflexResult.undefined;
        private short decay = (short)NoahDefinitions.UndefInt;
        private short latency = (short)NoahDefinitions.UndefInt;
        private TComplUnit unit = new TComplUnit();
        /// <summary>
        /// Holds only the real points; the blob pads this list with empty points up to MaxPoints.
        /// </summary>
        private readonly List<TReflexPoint> points = new List<TReflexPoint>();

        /// <summary>
        /// Stimulus frequency in Hz.
        /// </summary>
        public short Frequency
        {
            get { return frequency; }
        }

        public short Level
        {
            get { return level; }
        }

        public short Pressure
        {
            get { return pressure; }
        }

        public EReflexTestType TestType
        {
            get { return testType; }
        }

        public ESignalType SignalType
        {
            get { return signalType; }
        }

        public ESignalOutput SignalOutput
        {
            get { return signalOutput; }
        }

        public EReflexResult Result
        {
            get { return result; }
        }

        public short Decay
        {
            get { return decay; }
        }

        public short Latency
        {
            get { return latency; }
        }

        public IList<TReflexPoint> Points
        {
            get { return points; }
        }

        public override int Size
        {
            // Covers the nine shorts from test type to latency, the unit, a 2-byte point count and
            // the full block of MaxPoints points, however many the list holds; the write check
            // compares the bytes written against this.
            get { return base.Size + 9 * 2 + unit.Size + 2 + MaxPoints * new TReflexPoint().Size; }
        }

        /// <summary>
        /// A record holds a reflex when its test type and result are set.
        /// </summary>
        public bool IsValid()
        {
            return testType != EReflexTestType.undefined && result != EReflexResult.undefined;
        }

        /// <summary>
        /// Takes over a reflex read from a session document.
        /// </summary>
        public void LoadFromObject(Reflex reflex)
        {
            // Only the probe frequency is taken for the base conditions; recordMode keeps its
            // current value.
            probeFreq = reflex.ProbeFreq.Frequency();
            testType = reflex.TestType.NoahTestType();
            signalType = reflex.SignalType.NoahSignalType();
            signalOutput = reflex.SignalOutput.NoahSignalOutput();
            frequency = reflex.Frequency.Frequency();
            level = reflex.SignalLevel;
            pressure = reflex.Pressure;
            // The boolean maps to impTRUE or impFALSE, so after loading only an undefined test
            // type can make the record invalid.
            result = reflex.ReflexDetected ? EReflexResult.impTRUE : EReflexResult.impFALSE;
            // Decay and latency are narrowed to short to fit the record's 2-byte fields.
            decay = (short)reflex.DecayValue;
            latency = (short)reflex.LatencyValue;
            unit = new TComplUnit(EUnit.milli_mho, EUnit.milli_mho);
            points.Clear();
            // The curve's points and MaxPoints are handed to TComplCrv.Thin, and whatever it
            // returns replaces the list.
            points.AddRange(TComplCrv.Thin(reflex.Select(point => point.TReflexPoint).ToList(), MaxPoints));
        }

        internal new void WriteToBlob(BinaryWriter bw)
        {
            // Marks the start of the slot, so the method can check that exactly Size bytes went
            // out.
            long orgPos = bw.BaseStream.Position;
            if (!IsValid())
            {
                // Fixed-size record: an empty slot is skipped whole.
                bw.BaseStream.Position += Size;
                return;
            }

            base.WriteToBlob(bw);
            bw.Write((short)testType);
            bw.Write((short)signalType);
            bw.Write((short)signalOutput);
            bw.Write(frequency);
            bw.Write(level);
            bw.Write(pressure);
            bw.Write((short)result);
            bw.Write(decay);
            bw.Write(latency);
            unit.WriteToBlob(bw);
            // The stored count is the number of real points; a reader keeps only that many from
            // the block.
            bw.Write((short)points.Count);
            // Slots from points.Count up to MaxPoints get a default point, so 40 points write 40
            // real entries and 88 empty ones, and the slot length stays fixed.
            for (int i = 0; i < MaxPoints; i++)
            {
                (i < points.Count ? points[i] : new TReflexPoint()).WriteToBlob(bw);
            }

            // A mismatch is only traced; the stream is neither rewound nor corrected.
            if (bw.BaseStream.Position - orgPos != Size)
            {
                Trace.WriteLine("Reflex, write size mismatch!!!");
            }
        }

        /// <summary>
        /// Reads a whole record; true when it holds a reflex.
        /// </summary>
        internal new bool ReadFromBlob(BinaryReader br)
        {
            base.ReadFromBlob(br);
            testType = (EReflexTestType)br.ReadInt16();
            signalType = (ESignalType)br.ReadInt16();
            signalOutput = (ESignalOutput)br.ReadInt16();
            frequency = br.ReadInt16();
            level = br.ReadInt16();
            pressure = br.ReadInt16();
            result = (EReflexResult)br.ReadInt16();
            decay = br.ReadInt16();
            latency = br.ReadInt16();
            unit.ReadFromBlob(br);
            // The point count as stored; a zero or negative count keeps no points.
            int count = br.ReadInt16();
            points.Clear();
            // All MaxPoints slots are read, even past the count, so the reader ends at the start
            // of the next record.
            for (int i = 0; i < MaxPoints; i++)
            {
                var point = new TReflexPoint();
                point.ReadFromBlob(br);
                if (i < count)
                {
                    points.Add(point);
                }
            }

            // The fields stay filled even when this returns false.
            return IsValid();
        }

        public override string ToString()
        {
            var text = new StringBuilder(base.ToString());
            text.Append("testType = ").Append(testType).Append('\n');
            text.Append("signal = ").Append(signalType).Append(", ").Append(signalOutput).Append(", ").Append(frequency).Append(" Hz, ").Append(level).Append(" dB\n");
            text.Append("pressure = ").Append(pressure).Append('\n');
            text.Append("result = ").Append(result).Append('\n');
            text.Append("points = ").Append(points.Count).Append('\n');
            return text.ToString();
        }
    }
}
