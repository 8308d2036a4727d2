/*
 * One Dp test point. Thirteen shorts, four sbytes and the ushort StopReason fill offsets 0 to 31
 * with no padding. A two-element short array, Unused, and a 2048-element sbyte array, Spectrum,
 * follow inline after these scalars. CheckMark through L2Level are signed single bytes, so their
 * range is -128..127.
 */
using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.OAE.Structures
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct DpPoint
    {
        public readonly short XValFreqLevel;
        public readonly short DPLevel;
        public readonly short NoiseLevel;
        public readonly short SNR;
        public readonly short Measurements;
        public readonly short Rejected;
        public readonly sbyte CheckMark;
        public readonly sbyte TestPointDone;
        public readonly sbyte L1Level;
        public readonly sbyte L2Level;
        public readonly short Reliability;
        public readonly short TestTime;
        public readonly short Pressure;
        public readonly short DPBin;
        public readonly short F1Bin;
        public readonly short F2Bin;
        public readonly short BinWidth;
        public readonly ushort StopReason;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.Struct)]
        public readonly short[] Unused;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048, ArraySubType = UnmanagedType.Struct)]
        public readonly sbyte[] Spectrum;
    }
}
