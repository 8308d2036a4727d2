/*
 * Public 32-byte reflex header with sequential Pack=1 layout. Seven shorts, ProbeToneFreq through
 * Pressure, sit at offsets 0 to 13. Six single-byte flags and modes, LastReflex through AttrByte,
 * follow at 14 to 19. Six shorts then run from OnTime at 20 to DesiredPressure at 30.
 */
using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.Structures
{
    [StructLayout(LayoutKind.Sequential, Pack =1)]
    public struct ReflexDataFileStruct
    {
        public readonly short ProbeToneFreq;
        public readonly short StimuliType;
        public readonly short StimuliFreq;
        public readonly short StartLevel;
        public readonly short StopLevel;
        public readonly short StepLevel;
        public readonly short Pressure;
        public readonly byte LastReflex;
        public readonly byte Type;
        public readonly byte Output;
        public readonly byte ExtendedRange;
        public readonly byte Display_ml;
        public readonly byte AttrByte;
        public readonly short OnTime;
        public readonly short OffTime;
        public readonly short LevelAtReflex;
        public readonly short NoOfPoints;
        public readonly short DeflectionValue;
        public readonly short DesiredPressure;
    }
}
