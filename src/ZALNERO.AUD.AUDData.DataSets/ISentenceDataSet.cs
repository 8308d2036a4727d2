/*
 * Declares the enumerable contract for a speech data set, with events for an entry added, an entry
 * removed, or the whole set changing.
 */
using System.Collections.Generic;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData.DataSets
{
	public delegate void SpeechDataAddedDelegate(ISpeechDataSet sender, ISpeechData speechData);
	public delegate void SpeechDataRemovedDelegate(ISpeechDataSet sender, ISpeechData speechData);
	public delegate void SpeechDataSetChangedDelegate();
	/// <summary>
	/// Enumeration yields SpeechData, while the added and removed events pass ISpeechData.
	/// </summary>
	public interface ISpeechDataSet : IEnumerable<SpeechData>
	{
		event SpeechDataAddedDelegate SpeechDataAdded;
		event SpeechDataRemovedDelegate SpeechDataRemoved;
		event SpeechDataSetChangedDelegate SpeechDataSetChanged;
	}
}
