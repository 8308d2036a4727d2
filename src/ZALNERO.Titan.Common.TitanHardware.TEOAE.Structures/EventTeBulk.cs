/*
 * Te bulk block, embedded by value as TeDataFileStruct.Bulk at that struct's end. Ten shorts,
 * BulkSize through Reproducibility, fill offsets 0 to 19. A five-element Unused short array
 * follows inline, and Pack=1 prevents padding between the fields.
 */
using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.TEOAE.Structures
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct EventTeBulk
    {
        public short BulkSize;
        public short Dummy;             
        public short SamplingRate;
        public short NoOfSamplesSpike;
        public short StartTimeABBuffer;
        public short NoOfSamplesABBuffer;
        public short FFTSpacing;
        public short NoOfSamplesSpikeFFT;
        public short NoOfSamplesFFT;
        public short Reproducibility;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.Struct)]
        public short[] Unused;
    }
}
