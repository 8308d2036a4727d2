using System.Runtime.InteropServices;

namespace ZALNERO.Titan.Common.TitanHardware.TEOAE.Structures
{
    /// <summary>
    /// Packed 22-byte band result made of eleven shorts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TeBand
    {
        public short BandNo;
        public short BandStartFreq;
        public short BandStopFreq;
        public short BandMandatory;
        public short SignalNoiseRatio;
        public short MinimumResidualNoise;
        public short StabilityLimit;
        public short Signal;
        public short Noise;
        public short Stability;

        /// <summary>
        /// Status result from last TEOAE reply.
        /// 0 = Nothing measured, 1 = Pass, 2 = Fail, 3 = No, 4 = High frequency fail.
        /// </summary>
        public short Status;        //result from last TEOAE Pass/Refer Reply.
    }
}
