/*
 * Writes and reads one fixed-size target-curve record on a binary stream: nine Int16 fields and a
 * 51-byte ASCII rule name, then the 24 points, each writing or reading its own frequency and gain.
 * WriteToBlob and ReadFromBlob walk the fields in the same order, so changing either order breaks
 * the layout. The total is 8 + 51 + 10 + 24 × 4 = 165 bytes.
 */
using System.IO;
using System.Linq;
using System.Text;

namespace Syrora.Noah.Base.Internal
{
    /// <summary>
    /// One target curve of Noah's real-ear record (165 bytes): who made it, input level and gains in
    /// centi-dB, the fitting rule (code and 51-character name), hearing aid type, vent and coupler, and
    /// 24 target points.
    /// </summary>
    internal class TargetCurve
    {
        /// <summary>
        /// Points the record has room for.
        /// </summary>
        public const int MaxPoints = 24;

        public TargetCurve()
        {
            // Fills every slot up front so ReadFromBlob reads into existing points; the
            // getter-only array keeps its 24 entries.
            Target = Enumerable.Range(0, MaxPoints).Select(i => new TargetPoint()).ToArray();
        }

        public short ManufCode { get; set; } = -32767;

        public short DevTypeCode { get; set; } = -32767;

        public short SignalLevel { get; set; } = -32767;

        public short FittingRule { get; set; } = -32767;

        public char[] RuleName { get; set; } = new char[51];

        public short ResGain { get; set; } = -32767;

        public short HIType { get; set; } = -32767;

        public short VentDiam { get; set; } = -32767;

        public short VentLen { get; set; } = -32767;

        public short CouplerType { get; set; } = -32767;

        public TargetPoint[] Target { get; }

        internal void WriteToBlob(BinaryWriter bw)
        {
            bw.Write(ManufCode);
            bw.Write(DevTypeCode);
            bw.Write(SignalLevel);
            bw.Write(FittingRule);
            // Throws unless RuleName holds at least 51 characters; only the first 51 are written,
            // with non-ASCII characters as '?'.
            bw.Write(Encoding.ASCII.GetBytes(RuleName, 0, 51));
            bw.Write(ResGain);
            bw.Write(HIType);
            bw.Write(VentDiam);
            bw.Write(VentLen);
            bw.Write(CouplerType);
            foreach (TargetPoint point in Target)
            {
                point.WriteToBlob(bw);
            }
        }

        internal void ReadFromBlob(BinaryReader br)
        {
            ManufCode = br.ReadInt16();
            DevTypeCode = br.ReadInt16();
            SignalLevel = br.ReadInt16();
            FittingRule = br.ReadInt16();
            // Replaces the array, so its length is what ReadBytes returned, which is fewer than 51
            // if the stream ended early.
            RuleName = Encoding.ASCII.GetChars(br.ReadBytes(51));
            ResGain = br.ReadInt16();
            HIType = br.ReadInt16();
            VentDiam = br.ReadInt16();
            VentLen = br.ReadInt16();
            CouplerType = br.ReadInt16();
            foreach (TargetPoint point in Target)
            {
                point.ReadFromBlob(br);
            }
        }
    }
}
