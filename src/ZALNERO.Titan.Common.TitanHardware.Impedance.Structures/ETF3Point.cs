/*
 * One 4-byte ETF3 sample: compliance, then time, both short, with read-only fields.
 */
using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.Structures
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ETF3Point
    {
        public readonly short Compliance;
        public readonly short Time;
    }
}
