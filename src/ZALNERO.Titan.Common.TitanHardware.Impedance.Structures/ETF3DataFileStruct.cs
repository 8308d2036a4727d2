/*
 * 4-byte ETF3 header: duration, then point count, as two unpadded shorts. The fields are
 * read-only.
 */
using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.Structures
{
    [StructLayout(LayoutKind.Sequential, Pack =1)]
    internal struct ETF3DataFileStruct
    {
        public readonly short TimeDuration;
        public readonly short NoOfPoints;
    }
}
