using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.TEOAE.Structures
{
    /// <summary>
    /// Packed 618-byte record. The head is 25 shorts (50 bytes), Unused 8 bytes, 28 result fields
    /// (56 bytes), Unused2 6 bytes, then forcedStartFlag and four single bytes at 126. Three shorts
    /// follow, then the 12 SetupBands (192 bytes), the 12 Bands (264 bytes) and Bulk (30 bytes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TeDataFileStruct
    {
        public readonly short StartTest;                     
        public readonly short StimulusType;                  // 1 means linear, the only one for now [word];
        public readonly short MaxTestTime;                   // 45 sec [word];
        public readonly short ClickLevelCh1;
        public readonly short ClickLevelCh2;                 //equals ClickLevel for other headphones [word];
        public readonly short RecWinStart;                   //Recordning Window that removes crap at the start;
        public readonly short RecWinEnd;                     //Recordning Window that removes crap at the end;
        public readonly short ReproWinStart;                 //Recordning Window; end of the non-linear window;
        public readonly short ReproWinEnd;                   //Recordning Window;
        public readonly short RequiredPassBands;     //typically 9 for all 12 bands RefCommand RequiredPassBands;
        public readonly short WaveReproLimit;
        public readonly short RMSNoiseLimit;
        public readonly short StabilityPct;
        public readonly short FMP;
        public readonly short UsePressInVolTest;             //!=0: don't perform.
        public readonly short MinimumNoOfSweeps;     //Repetition of each stimuli pattern, 10 sweeps each pattern;
        public readonly short TestPressure;          //pilot tone pressure;
        public readonly short PressureTargetTolerance;
        public readonly short MaskingSignal;                 //65 dBpeSPL
        public readonly short MinimumTotalTEOAE;     //7.3 dBpeSPL;
        public readonly short HPFCutOffFreq;                 //0.5 * measuring sampling rate (32768 + 65535) = 49.153 Hz;
        public readonly short StopCriteriaEnabled;
        public readonly short MeasurementId;
        public readonly short MinOAE;                        // Limit of Response for PASS in % (0-100)
        public readonly short TargetPressure;
        /// <summary>
        /// Padding inside the record. It must hold 4 shorts, or every later field shifts.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.Struct)]
        public readonly short[] Unused;
        public readonly short StartMode;
        public readonly short TestRMSNoiseLevel;
        public readonly short TestOverload;
        public readonly short TestWaveReproducibility;
        public readonly short TestFMP;
        public readonly short TestTime;
        public readonly short NoOfAcceptedSamples;   //The sample is accepted if reproducibility > ReproLimit and Noise < RMSNoiseLimit and Stimuli Ok.
        public readonly short NoOfRejectedSamples;   //The sample is accepted if reproducibility < ReproLimit or Noise > RMSNoiseLimit or Stimuli not Ok.
        public readonly short EarChannelPressure;            //Ear channel pressure.
        public readonly short Stability;                     // Max derivate of sensor signal R[0]
        public readonly short StabilityStart;                // Max derivate of sensor signal R[0]
        public readonly short AvrStimuliLevel;
        public readonly short TotalOAE_0;                    // Total OAE in repro0
        public readonly short TotalOAE_1;                    // Total OAE in repro1
        public readonly short OkSweepPct;
        public readonly short RunningABDiff;                 //This is the actual noise level.
        /// <summary>
        /// The only unsigned short among the results; keep it ushort so high bit values are not
        /// read as negative.
        /// </summary>
        public readonly ushort TotalPassRefer;
        public readonly short EndStimulusCorrelation;
        public readonly short EndStimulusType;
        public readonly short EndAvgStimulusLevel;
        public readonly short EndNoOfAcceptedSamples;
        public readonly short EndNoOfRejectedSamples;
        public readonly short EndWaveReproducibility;
        public readonly short TotalOAEResponse;
        public readonly short ABMean;
        public readonly short ABDiff;
        public readonly short EndStimulusStability;
        public readonly short EndFMP;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.Struct)]
        public readonly short[] Unused2;
        public readonly short forcedStartFlag;		   // 0: don't perform the recording, 1: perform the recording even if any of the parameter checks are not passed
        /// <summary>
        /// Four single bytes here bring the offset back to an even value (126) before XAxisLabel.
        /// </summary>
        public readonly byte View;                           // 0=View OAE;
        public readonly byte TimeOrSweeps;          //MeasureTime=1;
        public readonly byte ShowPassRefer;
        public readonly byte DoNotShowSNR;           //0:Show Response and SNR values, 1:Show Response only.
        public readonly short XAxisLabel;
        public readonly short MeasureAtPeakPressure;
        /// <summary>
        /// The 12 slots in SetupBands and Bands are always present in the record; NumberOfBands (1
        /// to 12) only says how many of them are meaningful.
        /// </summary>
        public readonly short NumberOfBands;                 //Number of frequency bands, 1-12
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12, ArraySubType = UnmanagedType.Struct)]
        public readonly SetTeBandParameters[] SetupBands;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12, ArraySubType = UnmanagedType.Struct)]
        public readonly TeBand[] Bands;
        /// <summary>
        /// Not readonly and not marked for marshalling like the arrays; it is an inline struct
        /// placed at offset 588.
        /// </summary>
        public EventTeBulk Bulk;
    }
}
