using System.IO;

namespace Syrora.Noah.Base.Internal
{
    /// <summary>
    /// One point of a real-ear target in Noah's real-ear record: frequency in Hz and gain in centi-dB
    /// (4 bytes).
    /// </summary>
    internal class TargetPoint
    {
        public short TargetFreq { get; set; } = -32767;

        public short TargetGain { get; set; } = -32767;

        internal void WriteToBlob(BinaryWriter bw)
        {
            bw.Write(TargetFreq);
            bw.Write(TargetGain);
        }

        internal void ReadFromBlob(BinaryReader br)
        {
            TargetFreq = br.ReadInt16();
            TargetGain = br.ReadInt16();
        }
    }
}
