/*
 * Per-type and overall point limits for tone and speech audiograms. The per-type tone limits add
 * up to 18 + 6 + 6 = 30, which is more than TonePointsMaxCount (24), so the two kinds of limit are
 * separate values.
 */
using SoltaRia.Support;
using SoltaRia;

namespace SoltaRia.Data.Himsa.Aud
{
    internal static class AudioSessionRestrictions
    {
        public const int ToneHLMaxCount = 18;
        public const int ToneMCLMaxCount = 6;
        public const int ToneUCLMaxCount = 6;
        public const int TonePointsMaxCount = 24;
        public const int SpeechSRTMaxCount = 12;
        public const int SpeechDLMaxCount = 12;
        public const int SpeechMCLMaxCount = 12;
        public const int SpeechUCLMaxCount = 12;
        public const int SpeechPointsMaxCount = 24;
    }
}
