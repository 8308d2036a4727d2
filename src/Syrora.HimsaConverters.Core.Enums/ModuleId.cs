/*
 * Module categories are multiples of 0x10000, so each sits in bits 16 and up, e.g. VF = 0x090000 =
 * 589824; 0x080000 is unused, and ALL = -1 sets every bit.
 */
namespace Syrora.HimsaConverters.Core.Enums
{
    public enum ModuleId
    {
        Undefined = 0x000000,
        AUD = 0x010000,
        IMP = 0x020000,
        TEOAE = 0x030000,
        DPOAE = 0x040000,
        HIT = 0x050000,
        REM = 0x060000,
        VNG = 0x070000,
        VF = 0x090000,
        ABRIS = 0x0A0000,
        VO = 0x0B0000,
        ABR = 0x0C0000,
        ASSR = 0x0D0000,
        SYNC = 0x0E0000,
        OTOREAD = 0x0F0000,
        BLN = 0x100000,
        ALL = -1
    }
}
