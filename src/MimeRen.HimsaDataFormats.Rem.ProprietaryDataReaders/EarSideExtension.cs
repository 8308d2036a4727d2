/*
 * Converts an EarSideId into the EarSide enum. L, R and B become Left, Right and Both, and Na
 * becomes Undefined.
 */
using MimeRen.HimsaDataFormats.Rem.Format502.ProprietaryDataReaders;
using SELDAVEX.Common.DatabaseInterface;

namespace MimeRen.HimsaDataFormats.Rem.ProprietaryDataReaders
{
    internal static class EarSideExtension
    {
        internal static EarSide ToIaRemType(this EarSideId earSide)
        {
            switch (earSide)
            {
                case EarSideId.Na: // Not Available
                    return EarSide.Undefined;
                case EarSideId.L: // left
                    return EarSide.Left;
                case EarSideId.R: // right
                    return EarSide.Right;
                case EarSideId.B: // both
                    return EarSide.Both;
                // Any value outside the four named cases, such as an integer cast to EarSideId,
                // also becomes Undefined instead of throwing.
                default:
                    return EarSide.Undefined;
            }
        }
    }
}
