/*
 * Callback signatures a SpeechPerceptionDataSet uses to report an entry added or removed, passing
 * itself and that entry.
 */
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;


namespace ZALNERO.AUD.AUDData.DataSets
{
	public delegate void SpeechPerceptionDataAddedDelegate(SpeechPerceptionDataSet sender, SpeechPerceptionData toneData);
	public delegate void SpeechPerceptionDataRemovedDelegate(SpeechPerceptionDataSet sender, SpeechPerceptionData toneData);
}
