/*
 * Hearing aid styles are coded from 0, with -1 for an undefined style.
 */
namespace SoltaRia.Data.Himsa.Rem.ProprietaryDataReaders
{
    public enum HearingAidStyle
    {
        Undef = -1,
        BTE = 0,
        ITC = 1,
        ITE = 2,
        BODY = 3,
        CIC_DEEP = 4,
        CIC_SHALLOW = 5,
        RITE_DEEP = 6,
        RITE_SHALLOW = 7,
        CIC = 8,
        OPENFIT = 9,
    }
}
