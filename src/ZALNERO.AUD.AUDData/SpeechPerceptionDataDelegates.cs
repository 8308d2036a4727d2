/*
 * Change notifications for SpeechPerceptionData: a per-word change with its kind, an SNR update,
 * and an SRT update that also carries a word count.
 */
namespace ZALNERO.AUD.AUDData
{
	public delegate void SpeechPerceptionDataChangedDelegate(SpeechPerceptionData sender, SpeechPerceptionDataChangeType changeType, SpeechPerceptionWord speechPoint);
	public enum SpeechPerceptionDataChangeType
	{
		Added,
		Changed,
		Removed
	}

	public delegate void SnrSpeechPerceptionChangedDelegate(SpeechPerceptionData sender, double snr);

	public delegate void SrtSpeechPerceptionChangedDelegate(SpeechPerceptionData sender, double srt, int words);
}
