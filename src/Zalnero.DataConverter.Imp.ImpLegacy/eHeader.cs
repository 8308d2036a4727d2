/*
 * Header tags are numbered implicitly from NoHeader = 0, so GCRE00 is 1 and GAIR00 is 26.
 * Inserting or moving a member shifts the number of every member after it.
 */
namespace Zalnero.DataConverter.Imp.ImpLegacy
{
    internal enum eHeader
    {
        NoHeader = 0,
        GCRE00,

        GCRE01,
        GCRE02,
        GCRE03,

        GCLE00,
        GCLE01,
        GCLE02,
        GCLE03,

        GRIR00,
        GRIR01,

        GRIL00,
        GRIL01,

        GRCR01,
        GRCL01,

        GAIR01,
        GAIL01,

        GACR01,
        GACL01,

        GIRE01,
        GILE01,

        GPRE00,
        GPLE00,

        GILE00,
        GIRE00,

        GAIL00,
        GAIR00,
    }
}
