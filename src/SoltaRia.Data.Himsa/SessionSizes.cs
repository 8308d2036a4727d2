/*
 * Size constants for ERA and HIT session records.
 */
namespace SoltaRia.Data.Himsa
{
    enum ERASessionSizes
    {
        ERASession100_0 = 0
    }

    enum THITSessionSizes
    {
        HitSession200_0 = 26368
    }
}
