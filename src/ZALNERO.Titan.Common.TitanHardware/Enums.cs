/*
 * Short code constants and enums for calibration commands. Equal values mean different things in
 * different groups, so each code is read by where it sits in a command.
 */
namespace ZALNERO.Titan.Common.TitanHardware
{
    internal static class CalibrationMode
    {
        public const short SPL = 0;
        public const short HL = 1;
    }

    internal enum AgcMode
    {
        Off,
        On
    }

    /// <summary>
    /// MaxLevel 0 and HlToSpl 1 are the codes SendCalibration writes. PureTone and NarrowBand reuse
    /// the values 1 and 2.
    /// </summary>
    internal static class CalibrationDataType
    {
        public const short MaxLevel = 0;
        public const short HlToSpl = 1;
        public const short DefaultValue = 2;

        public const short PureTone = 1;
        public const short NarrowBand = 2;
        public const short OtherSignal = 4;

        public const short CeChirps = 32;
        public const short OaePureTone = 64;
    }

    /// <summary>
    /// BroadBand, CeClick and MonitorClick are all 1, so a value here is ambiguous without knowing
    /// which group applies.
    /// </summary>
    internal enum CalibrationStimulusType : short
    {
        BroadBand = 1,
        LowPass = 2,
        HighPass = 4,

        CeClick = 1,
        CeWidebandChirp = 2,
        CeLowChirp = 3,
        CeHighChirp = 4,
        CeOctaveChirp500 = 5,
        CeOctaveChirp1000 = 6,
        CeOctaveChirp2000 = 7,
        CeOctaveChirp4000 = 8,

        ReferenceTone1000 = 0,
        MonitorClick = 1
    }
}
