namespace SoltaRia.Data.Himsa.Rem.ProprietaryTargetReaders
{
    /// <summary>
    /// The style of the hearing aid a fitting prescription is for.
    /// </summary>
    internal enum HearingAidStyle
    {
        Undef = -1,
        BTE,
        ITE,
        ITC,
        CIC,
        CIC_DEEP,
        CIC_SHALLOW,
        RITE_DEEP,
        RITE_SHALLOW,
        OPENFIT,
        BODY,
    }
}
