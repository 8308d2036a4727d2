/*
 * Sets a limit of 24 tone points and 12 speech points per audiogram.
 */
namespace SoltaRia.Data.Himsa.Aud.Format502
{
    static class Format502Constants
    {
        internal const int  MaxAllowedTonePoints = 24;
        internal const int  MaxAllowedSpeechPoints = 12;
    }
}
