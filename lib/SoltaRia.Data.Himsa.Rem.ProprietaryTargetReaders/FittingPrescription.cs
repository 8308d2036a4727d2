using System;
using System.Xml;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Data.Himsa.Rem.ProprietaryTargetReaders
{
    /// <summary>
    /// The fitting prescription of a real-ear session: the rule (the name of the element under
    /// FittingPrescription), its reserve gain and the hearing aid style.
    /// </summary>
    internal class FittingPrescription
    {
        public FittingPrescriptionType Type { get; private set; } = FittingPrescriptionType.Unknown;

        public ReserveGain ReserveGain { get; private set; } = ReserveGain.Unknown;

        public HearingAidStyle HearingAidType { get; private set; } = HearingAidStyle.Undef;

        /// <summary>
        /// Reads the session document's first fitting prescription; what it lacks stays unknown.
        /// </summary>
        public void Load(XmlDocument ralviNor)
        {
            XmlElement rule = XmlHelper.SelectSingleNode(ralviNor.DocumentElement, "//FittingPrescription/*[1]");
            if (rule != null)
            {
                Type = Parse(rule.LocalName, FittingPrescriptionType.Unknown);
                ReserveGain = Parse(XmlHelper.SelectSingleNode(rule, "ReserveGain")?.InnerText, ReserveGain.Unknown);
            }

            HearingAidType = Parse(XmlHelper.SelectSingleNode(ralviNor.DocumentElement, "//HearingAidStyle")?.InnerText, HearingAidStyle.Undef);
        }

        private static T Parse<T>(string text, T unknown) where T : struct
        {
            return Enum.TryParse(text, out T value) ? value : unknown;
        }
    }
}
