/*
 * Both enums number their members implicitly from 0 and keep display text in DescriptionAttribute,
 * which can be read through reflection. The numeric value is therefore an index that can differ
 * from the text.
 */
using System.ComponentModel;

namespace SoltaRia.Data.Himsa.Rem.ProprietaryDataReaders
{
    public enum FittingPrescriptionType
    {
        /// <summary>
        /// Berger is 0 and HearingAidTransition is 11, which are the same numbers as in the target
        /// readers list because that list starts with Unknown = -1.
        /// </summary>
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

    /// <summary>
    /// In older versions(and current which is php), reserve gain is represented as an integer.
    /// </summary>
    public enum ReserveGain
    {
        /// <summary>
        /// The value is a step index, not the gain itself. For example, Gain15 is 3 while its
        /// description is "15".
        /// </summary>
        [Description("0")]
        Gain0 = 0,
        [Description("5")]
        Gain5,
        [Description("10")]
        Gain10,
        [Description("15")]
        Gain15,
        [Description("20")]
        Gain20,
        [Description("25")]
        Gain25,
    }
}
