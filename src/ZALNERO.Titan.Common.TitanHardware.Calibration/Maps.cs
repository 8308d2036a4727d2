/*
 * Two data-only structs with no methods. CalibrationConfig holds settings, identifiers, file
 * names, numeric arrays and result values for a calibration run. AirVec holds seven doubles.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    /// <summary>
    /// Assigning this struct copies its value fields, but the array fields are references, so every
    /// copy shares the same array elements.
    /// </summary>
    public struct CalibrationConfig
    {
        public double AdMaxVolts;
        public double DaMaxVolts;
        public int AdMaxBinary;
        public int DaMaxBinary;
        public int SampleRate;
        public int BufferSize;
        public int BufferSizeEval;
        /// <summary>
        /// In a default instance, every string and array field is null and every number is 0.
        /// </summary>
        public string SiteId;
        public string OperatorId;
        public string ProbeId;
        public double StartTime;
        public string FilterFile;
        /// <summary>
        /// The struct does not fix any array length; whoever fills the three mic arrays chooses
        /// their sizes.
        /// </summary>
        public double[] MicFreqArray;
        public double[] MicSenseArray;
        public double[] MicPhaseArray;
        public string SmallStimFile1Name;
        public string SmallStimFile2Name;
        public string LargeStimFile1Name;
        public string LargeStimFile2Name;
        public string ProbeFilename;
        public string DataDirectory;
        /// <summary>
        /// The field name Tolerence is spelled this way, so code that uses it must match that
        /// spelling.
        /// </summary>
        public double Tolerence;
        public double InitialChi;
        public double SmallInitialChi;
        public double LargeInitialChi;
        public int BufferNumber;
        public int CircShift;
        public double Temperature;
        public int StoppingCondition;
        public double TCARThreshold;
        public double EARThreshold;
        /// <summary>
        /// DoAR is a ushort, not a bool like UseLargeDiam.
        /// </summary>
        public ushort DoAR;
        public bool UseLargeDiam;
        public int TotalBuffersAcquired;
        public int ValidBuffers;
        public double TimeCompleted;
        public double Version;
        public int ixloLow;
        public int ixloHi;
        public double Ampmult1;
        public double Ampmult2;
        public double ActualLongTubeSPL;
        public int swDiameter;
        public int swWeights;
        public int swCalib;
        public int swThreshold;
        public int AnalysisFreqLow;
        public int AnalysisFreqHi;
        public int ixloLowDec;
        public int ixloHiDec;
        public double FinalLen1;
        public double FinalLen2;
        public double FinalChi;
        public double FinalErrorRMS;
        public int iterations;
        public double FixedW2;
        public double dllversion;
        public int OutputChannels;
        public int InputChannels;
        public string DriverType;
        public double ActualShortTubeSPL;
        public int nm1logLarge;
        public int nm2logLarge;
        public int nhlogLarge;
        public int nm1logSmall;
        public int nm2logSmall;
        public int nhlogSmall;
        public int swLinearSmoother;
        public int FracOctLog;
        public int NumberOfTests;
        public int BestTest;
        public int nd2;
        public double Altitude;
        public int PeakIncident;

        // this is used to verify if DSP board has received any calibration data

        public double[] MicrophoneCalibration1;
        public double[] MicrophoneCalibration2;
        public double[] MicrophoneCalibration3;
        public double MicrophoneSensitivity;
    }

    /// <summary>
    /// Seven public double fields with no behavior; a default instance has every field at 0.
    /// </summary>
    public struct AirVec
    {
        public double c;
        public double rho;
        public double eta;
        public double nu;
        public double gamma1;
        public double pressure;
        public double BulkModulus;
    }
}
