/*
 * These are two separate audiogram-kind enums, and MCL is 1 in one and 2 in the other.
 */
namespace SoltaRia.Data.Himsa.Aud.Format200
{
    internal enum ToneAudiogramTypes
    {
        HL,
        MCL,
        UCL,
    }

    internal enum SpeechAudiogramTypes
    {
        DL,
        SRT,
        MCL,
        UCL,
    }
}
