/*
 * Gives fixed sizes for REM session records and their parts. RemSession200_3 is 1222 larger than
 * RemSession200_0, and RECMeas shares FreqMeas's value of 1040.
 */
using SoltaRia;
using SoltaRia.Data.Himsa.Aud;
using SoltaRia.Support;

namespace SoltaRia.Data.Himsa.Rem.Format200
{
    internal enum TREMSessionSizes
    {
        RemSession200_0 = 27401,
        RemSession200_3 = 28623,

        TargetCurve = 165,
        // Up to 64 points per curve  
        FreqMeas = 1040,
        IOMeas = 270,
        THDDistMeas = 1958,
        OcclMeas = 2054,
        RECMeas = 1040,
        CommentsBuffer = 71,
        CurveCommentsBuffer = 36,

        RHMeasCond = 26,
    }
}
