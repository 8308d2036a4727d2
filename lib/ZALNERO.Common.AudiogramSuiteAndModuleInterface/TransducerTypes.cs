/*
 * Lists the transducers a measurement can be made with; each member has an explicit number, and
 * the numbers skip values (2, 3 and 5, for example), so no number follows from a member's
 * position.
 */
namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// The transducer an audiometer measurement was made with.
    /// </summary>
    public enum TransducerTypes
    {
        /// <summary>
        /// NONE is 0, so it is the value a TransducerTypes field or default(TransducerTypes) holds
        /// until one is set.
        /// </summary>
        NONE = 0,
        EARPHONE_TDH39 = 1,
        BONE_B71 = 4,
        EARPHONE_EAR3A = 6,
        FREEFIELD = 15,
        EARPHONE_IP30 = 18,
        EARPHONE_TDH49 = 21,
        LOUDSPEAKER = 22,
        BONE_BCB2 = 23,
        BAHAFIXTURE = 24,
        AMPLIFIER = 25,
        CROS = 26,
        CUSTOM_EAR = 27,
        UNKNOWN_TRANSDUCER_TYPE = 28,
        NON_OF_THE_ABOVE = 29,
        EXTENDED_TYPE = 30,
        OTHER_TRANSDUCERS = 31,
        SPEECH = 32,
        NOTCHED_NOISE = 33,
        AUX_SIGNAL = 34,
        XNOISE = 35,
    }
}
