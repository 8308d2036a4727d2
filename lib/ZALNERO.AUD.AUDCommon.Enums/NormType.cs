namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The transducer a speech norm curve is for: free field or phones.
    /// </summary>
    public enum NormType
    {
        FFMulti,
        PhoneMulti,
    }
}
