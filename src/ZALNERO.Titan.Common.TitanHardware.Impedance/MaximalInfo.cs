/*
 * Holds the maximum level for one signal type at one frequency as an IMaximalInfo. All three
 * values are fixed by the constructor, because the setters are private.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    class MaximalInfo : ZALNERO.Common.GeneralHardware.Impedance.IMaximalInfo
    {
        public MaximalInfo(ZALNERO.Common.GeneralHardware.Impedance.SignalType signalType, int frequency, int maxLevel)
        {
            this.SignalType = signalType;
            this.Frequency = frequency;
            this.MaxLevel = maxLevel;
        }

        public int Frequency
        {
            get;
            private set;
        }

        public ZALNERO.Common.GeneralHardware.Impedance.SignalType SignalType
        {
            get;
            private set;
        }

        public int MaxLevel
        {
            get;
            private set;
        }
    }
}
