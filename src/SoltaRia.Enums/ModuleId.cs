/*
 * Each module code is a small index shifted left 16 bits. For example, REM is 6 × 0x10000 =
 * 0x60000 and ABRIS at 0xA0000 is index 10. ALL is -1, which lies outside that pattern.
 */
namespace SoltaRia.Enums
{
    public enum ModuleId
    {
        Undefined = 0x0000000,
        AUD = 0x0010000,
        IMP = 0x0020000,
        TEOAE = 0x0030000,
        DPOAE = 0x0040000,
        HIT = 0x0050000,
        REM = 0x0060000,
        VNG = 0x0070000,
        VF = 0x0090000,
        ABRIS = 0xA0000,
        VO = 0x0b0000,
        ABR = 0x0c0000,
        ASSR = 0xd0000,
        SYNC = 0x00e0000,
        OTOREAD = 0x00f0000,
        BLN = 0x100000,

        ALL = -1
    }
}
