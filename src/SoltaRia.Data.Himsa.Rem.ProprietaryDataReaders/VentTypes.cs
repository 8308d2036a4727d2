/*
 * Vent settings are coded from 0 to 9, with -1 meaning undefined.
 */
namespace SoltaRia.Data.Himsa.Rem.ProprietaryDataReaders
{
    public enum VentTypes
    {
        Undef = -1,
        TIGHT = 0,
        OCCLUDED = 1,
        MM1 = 2,
        MM2 = 3,
        MM3 = 4,
        MM3_5 = 5,
        OPEN = 6,
        CUSTOM = 7,
        NONE = 8,
        CLOSED = 9,
    }
}
