/*
 * Extends REMSession200_0 so that its blob record spans 28623 bytes from where it starts. The base
 * fields are written first, then short filler values pad up to that length, and any size mismatch
 * throws.
 */
using SoltaRia.Helpers;
using System;
using System.IO;

namespace SoltaRia.Data.Himsa.Rem.Format200
{
    internal class REMSession200_3 : REMSession200_0
    {
        public REMSession200_3()
        { }

        public override void WriteToBlob(BinaryWriter bw)
        {
            // The start position is captured before the base write, so the fixed size is measured
            // from this record's own start rather than from the stream origin.
            long pos = bw.BaseStream.Position;
            base.WriteToBlob(bw);

            while (bw.BaseStream.Position < pos + 28623)
                bw.Write((short)NoahDefinitions.UndefInt);

            // This throws if the base write already ran past the fixed end, or if the two-byte
            // padding stepped over it. For example, with pos 0 and the base ending at 28624, the
            // loop never runs and the check fails.
            if (pos + 28623 != bw.BaseStream.Position)
            {
                throw new Exception("RemSession200_3 mismatch during write.");
            }
        }

        public override String ToString()
        {
            return "REMSession 200, 3 :\n";
        }
    }
}
