namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// What the value labels under a printed wideband tympanogram show: all values, the reduced
    /// set, or the two peaks and their differences of a Menière's tympanogram.
    /// </summary>
    public enum EnumTympLabelView
    {
        Normal = 0,
        Reduced = 1,
        Menieres = 2,
    }
}
