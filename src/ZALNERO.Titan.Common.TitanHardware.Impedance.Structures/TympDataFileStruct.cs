/*
 * Read-only 30-byte Tymp header, packed with no padding. The byte fields Type and
 * EarCanalVolumeOutOfRange sit at offsets 8 and 9, so EarCanalVolume starts at 10. NormativeYMax
 * and NormativeYMin are sbyte, which limits them to -128..127. NoOfPoints closes the header at
 * offset 28.
 */
using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.Structures
{
    [StructLayout(LayoutKind.Sequential, Pack =1)]
    internal readonly struct TympDataFileStruct
    {
        public readonly short ProbeToneFreq;
        public readonly short PumpSpeed;
        public readonly short PressureStart;
        public readonly short PressureStop;
        public readonly byte Type;
        public readonly byte EarCanalVolumeOutOfRange;
        public readonly short EarCanalVolume;
        public readonly short StaticComp;
        public readonly short PeakPressure;
        public readonly short VolumeGradient;
        public readonly short PressureGradient;
        public readonly short NormativeXMax;
        public readonly short NormativeXMin;
        public readonly sbyte NormativeYMax;
        public readonly byte DisplayGradient;
        public readonly byte DisplayCompensatedAndCurveType;
        public readonly sbyte NormativeYMin;
        public readonly short NoOfPoints;
    }
}
