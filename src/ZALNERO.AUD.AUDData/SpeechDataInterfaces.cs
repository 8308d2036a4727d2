/*
 * Defines the contract for a speech test curve and its parts: ISpeechData holds ISpeechPoint
 * entries plus channel, ear, conduction and signal settings, each ISpeechPoint holds a list of
 * ISpeechWord entries, and each ISpeechWord records a per-word score. Curve-level additions,
 * changes and removals travel through SpeechDataChanged with a SpeechDataChangeType, while word
 * score changes are raised by the point through FireSpeechWordScoreChanged. The curve persists
 * through LoadData and SaveData, and words write themselves with SaveToXml.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData
{
	/// <summary>
	/// Passes the affected point alongside the change kind, so one handler can cover add, change
	/// and remove.
	/// </summary>
	public delegate void SpeechDataChangedDelegate(SpeechData sender, SpeechDataChangeType changeType, ISpeechPoint speechPoint);
	public enum SpeechDataChangeType
	{
		Added,
		Changed,
		Removed
	}

	/// <summary>
	/// Carries the new SRT value together with the SpeechData it belongs to.
	/// </summary>
	public delegate void SrtChangedDelegate(SpeechData sender, double srt);


	public interface ISpeechData
	{
		event SpeechDataChangedDelegate SpeechDataChanged;
		event SrtChangedDelegate SrtChanged;
		Ch2EarSide Ch2EarSide { get; set; }
		ConductionTypes Conduction { get; }
		ConductionTypes ConductionCh2 { get; set; }
		/// <summary>
		/// Read-only sequence; the interface offers AddThreshold, DeleteThreshold and Clear for
		/// changing the points.
		/// </summary>
		IEnumerable<ISpeechPoint> Curve { get; }
		bool DualChannelCh1 { get; set; }
		bool DualChannelCh2 { get; set; }
		EarSide EarSide { get; set; }
		EarSide EarSideInCh1 { get; set; }
		EarSide EarSideInCh2 { get; set; }
		SpeechMeasurementTypes Measurementtype { get; }
		double PTA_AC { get; set; }
		double PTA_BC { get; set; }
		InputTypes SignalType { get; set; }
		InputTypes SignalTypeMasking { get; set; }
		SpeechMaterial SpeechType { get; set; }
		/// <summary>
		/// No setter here; new values are announced through SrtChanged.
		/// </summary>
		double SRT { get; }
		SubMeasurementTypes SubMeasurementType { get; }
		Syllabic SyllabicType { get; set; }
		TestType TestType { get; }
		THCondidtion THCondition { get; set; }
		string Transducer { get; set; }
		string WrxComment { get; set; }

		void AddThreshold(ISpeechPoint threshold);
		double BonningHaus(double normativeCurveAt50Pct);
		void Clear();
		/// <summary>
		/// Clone and CompareTo are declared directly because ISpeechData, unlike ISpeechPoint, does
		/// not inherit ICloneable or IComparable.
		/// </summary>
		object Clone();
		int CompareTo(object obj);
		bool DeleteThreshold(double intensity, int score);
		/// <summary>
		/// Three lookups: by intensity returning the point, and by intensity and score, optionally
		/// with margins, returning an int instead.
		/// </summary>
		ISpeechPoint FindPoint(double intensity);
		int FindPoint(int intensity, int score);
		int FindPoint(int intensity, int score, int intensityMargin, int scoreMargin);
		/// <summary>
		/// Lets a caller raise SpeechDataChanged from outside the implementation.
		/// </summary>
		void FireSpeechDataChanged();
		/// <summary>
		/// LoadData reads from a given element; SaveData writes under a parent and returns an
		/// XmlElement.
		/// </summary>
		void LoadData(XmlElement root);
		XmlElement SaveData(XmlElement parent);
	}

	public delegate void SpeechWordScoreChangedDelegate(ISpeechPoint sender, ISpeechWord speechWord);
	public delegate void SpeechWordAddedDelegate(ISpeechPoint sender, ISpeechWord speechWord);

	/// <summary>
	/// IComparable lets a curve's points be sorted, and ICloneable lets them be copied.
	/// </summary>
	public interface ISpeechPoint : IComparable, ICloneable
	{
		event SpeechWordAddedDelegate SpeechWordAdded;
		event SpeechWordScoreChangedDelegate SpeechWordScoreChanged;

		/// <summary>
		/// The same phonemesUsed flag is also passed to CalculateWaveScore.
		/// </summary>
		void FireSpeechWordScoreChanged(ISpeechWord word, bool phonemesUsed);
		void AddWord(ISpeechWord word);

		void CalculateWaveScore(bool phonemesUsed);
		string Comment { get; set; }
		double Intensity { get; set; }
		double IntensityCh1 { get; set; }
		double IntensityCh2 { get; set; }
		double IntensityMasked { get; set; }
		bool IsAutoTestPoint { get; set; }
		string ISF440ListName { get; set; }
		int Score { get; set; }
		bool OldData { get; set; }
		IList<ISpeechWord> SpeechWords { get; }
		ThresholdStatus Status { get; set; }
		string WordList { get; set; }
		int WordCount { get; set; }
		bool HasMaskedThreshold { get; }
	}

	public interface ISpeechWord : ICloneable
	{

		/// <summary>
		/// Name of wordlist.
		/// </summary>
		string Wordlist { get; }

		/// <summary>
		/// The word corresponding to the score.
		/// </summary>
		string Word { get; }

		/// <summary>
		/// Score of the word (per wave).
		/// </summary>
		int Score { get; set; }

		/// <summary>
		/// Index of the frament repeated.
		/// </summary>
		int FragmentIndex { get; set; }

		/// <summary>
		/// Flag indicating if the word is telescoped correctly.
		/// </summary>
		bool RepeatedCorrectly { get; set; }
		
		/// <summary>
		/// Number of phonems that are correct in the words.
		/// </summary>
		int CorrectNumberOfPhonemes { get; set; }
		void SaveToXml(XmlElement root);
	}

	public delegate void DataChangedDelegate();
}
