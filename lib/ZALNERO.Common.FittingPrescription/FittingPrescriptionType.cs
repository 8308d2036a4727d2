namespace ZALNERO.Common.FittingPrescription
{
    /// <summary>
    /// The fitting prescriptions (target rules) of the real-ear targets. A target's settings are
    /// stored in an element named after its prescription.
    /// </summary>
    public enum FittingPrescriptionType
    {
        DSLMio,
        NAL_NL1,
        NAL_NL2,
    }
}
