/*
 * Fixed binary layouts for a device result record, plus two small interfaces. The structs use
 * sequential layout with one-byte packing, so field order and each inline array's SizeConst fix
 * every byte offset. When marshalled, AmpliVox102Struct reads its patient header first, then the
 * left-ear block, then the right-ear block. Every field is a 2-byte short or ushort, or a nested
 * struct or array of them, so no padding arises.
 */
using System.Xml;

using Zalnero.DataConverter.Imp;
using System.Runtime.InteropServices;

namespace Zalnero.DataConverter.Imp.ImpLegacy
{ 
    /// <summary>
    /// Marshalled size is 78 bytes: twelve 2-byte fields plus the 10-, 4-, 9- and 8-element arrays
    /// (2 + 20 + 8 + 2 + 18 + 16 + 12). When the struct is unmarshalled, the arrays come back with
    /// exactly SizeConst elements. An array of another length is rejected when the struct is
    /// marshalled back to native memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PATIENT_HEADER_STRUCT
    {
        internal ushort DataFormatVersion;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        internal ushort[] TympanometerSerialNumber;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        internal ushort[] PatientInitials;

        internal ushort PatientType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        internal ushort[] div;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        internal ushort[] div2;

        internal ushort HasBeenPrinted;

        internal ushort HasBeenSentToPC;

        internal ushort HasBeenStored;

        internal ushort LeftEarTested;

        internal ushort RightEarTested;

        internal ushort ValidRecordValue;
    }


    /// <summary>
    /// Marshalled size is 856 bytes: 28 bytes of leading fields and stapedial arrays, five 38-byte
    /// per-tone blocks (190), nineteen 2-byte scalars (38), and three 100-element arrays (600).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct EAR_SPECIFIC_RESULTS_STRUCT 
    {
        internal ushort WhichEarIsIt;

        internal ushort HasBeenPrinted;

        internal ushort HasBeenSentToPC;

        internal ushort ReflexAutoStop;

        internal short SingleMultipleOrNoiseReflexTonesUsed;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        internal ushort[] StapToneDbLevelUsed;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        internal ushort[] StapToneFrequenciesUsed;

        internal REFLEX_RESULTS_PER_TONE ReflexResultsPerTone1;

        internal REFLEX_RESULTS_PER_TONE ReflexResultsPerTone2;

        internal REFLEX_RESULTS_PER_TONE ReflexResultsPerTone3;

        internal REFLEX_RESULTS_PER_TONE ReflexResultsPerTone4;

        internal REFLEX_RESULTS_PER_TONE ReflexResultsPerTone5;

        internal ushort TympArrayProcessed;

        internal ushort StapResultsProcessed;

        internal ushort AtLeastOneReflexDetectedAtSomeFrequency;

        internal ushort ValidPeakFound;

        /// <summary>
        /// peakPressure is signed but PressureValueOfPeak is unsigned, so the same bits 0xFF9C read
        /// as -100 in one and 65436 in the other; likewise TympArray is short while PressureArray
        /// is ushort.
        /// </summary>
        internal short peakPressure;

        internal short PressureAtWhichReflexWasPerformed;

        internal ushort Gradient;

        internal ushort EarCanalVolume;

        internal short MaximumCompliance;

        internal ushort TympToneDbLevelUsed;

        internal ushort TympToneFrequencyUsed;

        internal ushort MaxReflexAmplitudeUsed;

        internal ushort ReflexIntervalUsed;

        internal ushort PressureValueOfPeak;

        internal ushort SweepSpeed;

        internal short TympStartOffset;

        internal short TympNumberOfSamplesStored;

        internal short NominalSweepStartPressure;

        internal short NominalSweepEndPressure;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        internal short[] TympArray;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        internal ushort[] PressureArray;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        internal short[] StapedialProcessedDataArray;
    }

	/// <summary>
	/// 1790 bytes in total: the 78-byte header followed by two 856-byte ear blocks, left before
	/// right.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct AmpliVox102Struct
    {
        internal PATIENT_HEADER_STRUCT PatientHeader;
        internal EAR_SPECIFIC_RESULTS_STRUCT leftData;
        internal EAR_SPECIFIC_RESULTS_STRUCT rightData;
    }

    /// <summary>
    /// Four 2-byte fields, 8 bytes per level.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct REFLEX_RESULTS_PER_LEVEL 
    {       
        internal ushort ThisReflexLevelTested;
        internal short ReflexDetected;
        internal short MaxReflexCompliance;
        internal short ActualPressureAtWhichReflexWasPerformed;
    }

    /// <summary>
    /// 38 bytes: three 2-byte fields followed by four inline 8-byte level blocks.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct REFLEX_RESULTS_PER_TONE 
    {
        internal short FirstMaxReflexCompliance;
        internal ushort LowestSPLAtWhichReflexFound;
        internal ushort AtLeastOneReflexDetected;

        internal REFLEX_RESULTS_PER_LEVEL ReflexResultsPerLevel1;
        internal REFLEX_RESULTS_PER_LEVEL ReflexResultsPerLevel2;
        internal REFLEX_RESULTS_PER_LEVEL ReflexResultsPerLevel3;
        internal REFLEX_RESULTS_PER_LEVEL ReflexResultsPerLevel4;
    }

    /// <summary>
    /// Exposes one readable and writable integer, SubIndex.
    /// </summary>
    internal interface IExtraSyncInfo
    {
        int SubIndex
        {
            get;
            set;
        }
    }

    /// <summary>
    /// GetXml returns nothing, so an implementer's output has to go into the given parent element
    /// or out through some other side effect.
    /// </summary>
    internal interface GetXmlInterface {
        void GetXml(XmlElement parent);
    }

}
