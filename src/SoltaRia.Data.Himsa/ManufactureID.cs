/*
 * Manufacturer codes run from 1 to 29 with gaps: 7, 11 and 16 to 19 have no name, so casting those
 * integers gives unnamed values.
 */
namespace SoltaRia.Data.Himsa
{
    internal enum ManufactureID
    {
        mfc_HIMSA = 1,
        mfc_Danavox = 2,
        mfc_Oticon = 3,
        mfc_Widex = 4,
        mfc_Phonak = 5,
        mfc_Siemens = 6,
        mfc_Rexton = 8,
        mfc_Starkey = 9,
        mfc_Viennatone = 10,
        mfc_Bernafon = 12,
        mfc_ReSound = 13,
        mfc_Unitron = 14,
        mfc_3ME = 15,
        mfc_Madsen = 20,
        mfc_RextonDanplex = 21,
        mfc_Evrovex = 22,
        mfc_AM_Hearing = 23,
        mfc_AudioService = 24,
        mfc_RION = 25,
        mfc_EarTechnic = 26,
        mfc_Acusticon = 27,
        mfc_Geers = 28,
        mfc_Audis = 29
    }
}
