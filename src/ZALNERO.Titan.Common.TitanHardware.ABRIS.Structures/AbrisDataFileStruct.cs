/*
 * Byte-exact layouts, packed with Pack = 1 and no padding, for an ABRIS data record header and its
 * sample points, read by marshaling raw bytes. The readonly fields can only get values through
 * marshaling or a default instance.
 */
using System.Runtime.InteropServices;

using ZALNERO.Titan.Common.TitanHardware.Calibration;

namespace ZALNERO.Titan.Common.TitanHardware.ABRIS.Structures
{
    /// <summary>
    /// The offsets follow declaration order. For example, Output is at 0, RejectionLevel at 12,
    /// ImageFileNumber at 28, Ch1PassRefer at 68 and NoOfPoints at 84, for 86 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct AbrisDataFileStruct
    {
        public readonly byte Output;
        public readonly byte StimuliType;
        public readonly byte Ch1Stimuli1Intensity;
        public readonly byte Ch1Stimuli2Intensity;
        public readonly byte Ch1Stimuli3Intensity;
        public readonly byte Ch1Stimuli4Intensity;
        public readonly byte Ch2Stimuli1Intensity;
        public readonly byte Ch2Stimuli2Intensity;
        public readonly byte Ch2Stimuli3Intensity;
        public readonly byte Ch2Stimuli4Intensity;
        public readonly byte Agc;
        /// <summary>
        /// unused0 and unused1 are placeholder bytes. They put RejectionLevel at offset 12 and
        /// StopTimeLimit at offset 18.
        /// </summary>
        public readonly byte unused0;
        public readonly short RejectionLevel;
        public readonly byte RejectionShow;
        public readonly byte StopCriteria;
        public readonly byte ResidualNoiseLimit;
        public readonly byte unused1;
        public readonly short StopTimeLimit;
        public readonly short TestConditions;
        public readonly short DetectionOutput;
        public readonly short TestTime;
        public readonly short StopReason;
        public readonly uint ImageFileNumber;
        public readonly byte Electrode1X;
        public readonly byte Electrode1Y;
        public readonly byte Electrode2X;
        public readonly byte Electrode2Y;
        public readonly byte Electrode3X;
        public readonly byte Electrode3Y;
        public readonly short VertexImp;
        public readonly short LRImp;
        public readonly short DrlImp;
        public readonly short EndVertexImp;
        public readonly short EndLRImp;
        public readonly short EndDrlImp;
        public readonly short RecordedTestTime;
        public readonly short EndResidualNoise;
        public readonly short EndInEar;
        public readonly short EndVertexOk;
        public readonly short EndLROk;
        public readonly short EndDrlOk;
        public readonly short ProbeType;
        public readonly short ContraType;
        public readonly short HeadsetType;
        /// <summary>
        /// ByValArray with SizeConst 4 inlines exactly four shorts (8 bytes) per channel array in
        /// the marshaled layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4,
            ArraySubType = UnmanagedType.Struct)]
        public readonly short[] Ch1PassRefer;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4,
            ArraySubType = UnmanagedType.Struct)]
        public readonly short[] Ch2PassRefer;
        public readonly short NoOfPoints;
    }

    /// <summary>
    /// Nine shorts, 18 bytes: Time, then four values for channel 1 and four for channel 2, matching
    /// the four stimulus intensities per channel in the header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct AbrisPoint
    {
        public readonly short Time;
        public readonly short Ch1Stim1;
        public readonly short Ch1Stim2;
        public readonly short Ch1Stim3;
        public readonly short Ch1Stim4;
        public readonly short Ch2Stim1;
        public readonly short Ch2Stim2;
        public readonly short Ch2Stim3;
        public readonly short Ch2Stim4;
    };
}
