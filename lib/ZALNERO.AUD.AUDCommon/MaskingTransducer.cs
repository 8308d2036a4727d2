namespace ZALNERO.AUD.AUDCommon
{
    /// <summary>
    /// The transducer the masking helper reckons with.
    /// </summary>
    public enum MaskingTransducer
    {
        TDH,
        Bone,
        FF,
        Inserts,
        InsertMasking,
        Other,
    }
}
