/*
 * One 4-byte ETF2 sample: pressure, then time, as two unpadded shorts.
 */
using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.Structures
{
    [StructLayout(LayoutKind.Sequential, Pack =1)]
    internal struct ETF2Point
    {
        public short Pressure;
        public short Time;
    }
}
