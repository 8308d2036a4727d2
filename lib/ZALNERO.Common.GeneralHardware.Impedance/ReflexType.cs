using ZALNERO.Common.GeneralHardware.Impedance.WBT;

namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The kinds of reflex test.
    /// </summary>
    public enum ReflexType
    {
        /// <summary>Decay.</summary>
        Decay,

        /// <summary>Normal.</summary>
        Normal,

        /// <summary>Trigger Wave Log.</summary>
        TriggerWaveLog,

        /// <summary>WHB.</summary>
        WHB,

        /// <summary>WHB LEV.</summary>
        WHB_LEV,

        /// <summary>ART.</summary>
        ART,

        /// <summary>None.</summary>
        None,

        /// <summary>Power gram continuous.</summary>
        PowerGramContinuous,

        /// <summary>Stapedius reflex test.</summary>
        StapediusReflexTest
    }
}
