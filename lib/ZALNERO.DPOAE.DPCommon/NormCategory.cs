namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// The group of normal hearing ears a norm data set describes. The numbers are the tags of the
    /// DP-gram's norm data menu.
    /// </summary>
    public enum NormCategory
    {
        None = 0,
        Male = 1,
        Female = 2,
        BothGenders = 3,
        Neonates = 4,
    }
}
