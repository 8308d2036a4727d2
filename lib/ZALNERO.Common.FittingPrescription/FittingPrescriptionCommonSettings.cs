/*
 * Holds the prescription, client and hearing-aid settings a fitting prescription works out its
 * targets from. Two instances compare equal by value across every setting, hash on just the
 * prescription type and channel count, and clone as a shallow copy.
 */
using System;

namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// The settings a fitting prescription works out its targets with: the prescription, the
    /// client and the hearing aid.
    /// </summary>
    public class FittingPrescriptionCommonSettings : ICloneable
    {
        /// <summary>
        /// Only the prescription type is set here; every other setting keeps its default until
        /// assigned.
        /// </summary>
        public FittingPrescriptionCommonSettings(FittingPrescriptionType fittingPrescriptionType)
        {
            FittingPrescriptionType = fittingPrescriptionType;
        }

        public FittingPrescriptionType FittingPrescriptionType { get; set; }

        public ReserveGain ReserveGain { get; set; }

        public AzimuthAngle HeadOrientation { get; set; }

        public Age Age { get; set; }

        public ClientType ClientType { get; set; }

        public HearingAidStyle HearingAidType { get; set; }

        public Transducers Transducer { get; set; }

        public VentTypes VentSize { get; set; }

        public HearingAidNumbers HearingAidNumber { get; set; }

        public int Channels { get; set; }

        public RECDType CouplerType { get; set; }

        /// <summary>
        /// Equal when of the same type and all settings are the same.
        /// </summary>
        public override bool Equals(object obj)
        {
            FittingPrescriptionCommonSettings other = obj as FittingPrescriptionCommonSettings;
            // The exact runtime-type check keeps a derived settings object from ever equalling a
            // base one, even with identical values.
            return other != null
                && other.GetType() == GetType()
                && other.FittingPrescriptionType == FittingPrescriptionType
                && other.ReserveGain == ReserveGain
                && other.HeadOrientation == HeadOrientation
                && other.Age == Age
                && other.ClientType == ClientType
                && other.HearingAidType == HearingAidType
                && other.Transducer == Transducer
                && other.VentSize == VentSize
                && other.HearingAidNumber == HearingAidNumber
                && other.Channels == Channels
                && other.CouplerType == CouplerType;
        }

        public override int GetHashCode()
        {
            // Both hashed values are also compared by Equals, so equal settings always give equal
            // hashes.
            return FittingPrescriptionType.GetHashCode() ^ Channels;
        }

        public object Clone()
        {
            // MemberwiseClone keeps the runtime type, so a derived instance clones as its derived
            // type.
            return MemberwiseClone();
        }
    }
}
