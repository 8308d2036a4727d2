namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The kinds of masking a tone test offers; stored as one MaskingTypes element per kind set.
    /// </summary>
    [System.Flags]
    public enum Masking
    {
        None = 0,
        Ipsilateral = 1,
        Contralateral = 2,
        BoneConductionOverload = 4,
        InSitu = 8,
    }
}
