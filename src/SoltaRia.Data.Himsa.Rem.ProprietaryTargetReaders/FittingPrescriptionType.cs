/*
 * This is the target readers' prescription list. Unknown = -1 comes first, so Berger gets 0 and
 * every shared name keeps the same number as in the public data readers list.
 */
using System.ComponentModel;

namespace SoltaRia.Data.Himsa.Rem.ProprietaryTargetReaders
{
    internal enum FittingPrescriptionType
    {
        /// <summary>
        /// A default-initialised value is 0, which reads as Berger, not Unknown.
        /// </summary>
        [Description("Unknown")]
        Unknown = -1,
        [Description("Berger")]
        Berger,
        [Description("DSL v.5.0")]
        DSL_mi_o,
        [Description("Half Gain")]
        Half_Gain,
        [Description("NAL-NL1")]
        NAL_NL1,
        [Description("NAL-R")]
        NAL_R,
        [Description("NAL-RP")]
        NAL_RP,
        [Description("Pogo1")]
        Pogo1,
        [Description("Pogo2")]
        Pogo2,
        [Description("Third Gain")]
        Third_Gain,
        [Description("Custom")]
        Custom,
        [Description("NAL-NL2")]
        NAL_NL2,
        [Description("Hearing Aid Transition")]
        HearingAidTransition,
    }
}
