/*
 * Fixed binary layout of an ETF2 header: start pressure and duration, three open and three close
 * pressure/time pairs, then the point count. Sequential layout with Pack=1 puts the fields back to
 * back with no padding, 30 bytes in all.
 */
using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.Structures
{
    [StructLayout(LayoutKind.Sequential, Pack =1)]
    internal struct ETF2DataFileStruct
    {
        public readonly short PressureStart;
        public readonly short TimeDuration;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.I2)]
        public readonly short[] OpenPressure;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.I2)]
        public readonly short[] OpenTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.I2)]
        public readonly short[] ClosePressure;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.I2)]
        public readonly short[] CloseTime;
        public readonly short NoOfPoints;
    }
}
