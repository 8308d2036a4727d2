/*
 * Fixed byte layout of the tymp result header that ImpParser reads from the data buffer just
 * before the curve points. Pack = 1 keeps the fields back to back with no padding, so the header
 * is 30 bytes: eleven shorts (22), six bytes and the trailing NoOfPoints short.
 */
using System;
using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.Structures
{
    /// <summary>
    /// The field order is the wire order; moving or retyping a field shifts every later read and
    /// the 30-byte size that CheckFormat checks.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ImpDataFileStruct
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
        public readonly short Gradientmmho;
        public readonly short GradientdaPa;
        public readonly short NormativeXMax;
        public readonly short NormativeXMin;
        public readonly byte NormativeYMax;
        public readonly byte DisplayGradient;
        public readonly byte DisplayCompensated;
        public readonly byte NormativeYMin;
        /// <summary>
        /// Number of TympPoint records that follow the header in the same buffer.
        /// </summary>
        public readonly short NoOfPoints;

    }
}
