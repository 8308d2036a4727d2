/*
 * Read-only 30-byte Dp header. Pack=1 keeps the layout exact: after a ushort, an sbyte, three
 * bytes, a ushort and three more bytes, TargetPressure starts at the odd offset 11, where default
 * alignment would add a padding byte. PassRefer is read as the ushort-based enum of that name at
 * offset 24, and two ushort fields follow it, ending at offset 29.
 */
using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.OAE.Structures
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal readonly struct DpDataFileStruct
    {
        public readonly ushort LevelL1_FrequencyF2;
        public readonly sbyte RejectionLevel;
        public readonly byte L1L2Ratio;
        public readonly byte f1f2Ratio;
        public readonly byte Tolerance;
        public readonly ushort MaxTestTime;
        public readonly byte NumberOfTestPoints;
        public readonly byte NumberOfTestPointsRequiredToPass;
        public readonly byte SimpleView; //database passRefer field.
        public readonly short TargetPressure;
        public readonly byte RunDescending;
        public readonly byte AGC;
        public readonly byte RunAtPeakPressure;
        public readonly byte StopCriteria;
        public readonly byte ShowPassRefer;
        public readonly short Pressure;
        public readonly byte MeasuredPoints;
        public readonly byte StartMode;
        public readonly ushort TestTime;
        public readonly PassRefer PassRefer;
        public readonly ushort ProbeCheckDeviation;
        public readonly ushort ReliabilityFactor;
    }
}
