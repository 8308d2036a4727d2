/*
 * One 6-byte Tymp sample: pressure, Y and phase as three consecutive shorts.
 */
using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.Structures
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TympPoint
    {
        public readonly short Pressure;
        public readonly short Y;
        public readonly short Phase;
    }
}
