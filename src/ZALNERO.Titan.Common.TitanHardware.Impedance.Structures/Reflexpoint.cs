/*
 * One 6-byte reflex sample: time, Y and phase as three consecutive shorts.
 */
using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.Structures
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Reflexpoint
    {
        public readonly short Time;
        public readonly short Y;
        public readonly short Phase;
    }
}
