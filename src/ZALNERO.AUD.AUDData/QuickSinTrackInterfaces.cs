using System.Collections.Generic;

namespace ZALNERO.AUD.AUDData
{
	/// <summary>
	/// Track added event handling function.
	/// </summary>
	public delegate void TrackAddedDeledgate(ITrack quickSinTrack);

	/// <summary>
	/// Data changed event function.
	/// </summary>
	public delegate void SnrChangedDelegate(double snr, double snrAided);

	/// <summary>
	/// Sentence added event function.
	/// </summary>
	public delegate void SentenceAddedDelegate(ISentence sentence);

	/// <summary>
	/// Sentence event function.
	/// </summary>
	public delegate void SentenceUpdatedDelgate(ISentence sentence);

	/// <summary>
	/// TotalChanged event function
	/// </summary>
	public delegate void TotalChangedDelegate(int total, int totalAided);

	/// <summary>
	/// A sentence tested in QuickSIN.
	/// </summary>
	public interface ISentence
	{
		/// <summary>
		/// Number of correct keywords when unaided.
		/// </summary>
		int Score { get; set; }

		/// <summary>
		/// Number of correct keywords when aided.
		/// </summary>
		int ScoreAided { get; set; }

        /// <summary>
        /// The full sentence.
        /// </summary>
        string Sentence { get; }

        /// <summary>
        /// The sentence as in the wavefile.
        /// </summary>
        string SentenceAsWavefile { get; }
	}

	/// <summary>
	/// A QuickSIN track.
	/// </summary>
	public interface ITrack
	{
		/// <summary>
		/// Flag indicating if the track is aided.
		/// </summary>
		bool HasAidedData { get; }

		/// <summary>
		/// Flag indicating if the track has data.
		/// </summary>
		bool HasData { get; }

		/// <summary>
		/// Flag indicating that there is non aided data.
		/// </summary>
		bool HasNonAidedData { get; }

		/// <summary>
		/// Flag indicating that this is a practist trak.
		/// </summary>
		bool IsPracticeTrack { get; }

		/// <summary>
		/// The name of the track.
		/// </summary>
		string Name { get; set; }

        /// <summary>
        /// All sentences.
        /// </summary>
        IEnumerable<ISentence> Sentences { get; }

		/// <summary>
		/// The SNR of the track (at non aided score).
		/// </summary>
		double SNR { get; }

		/// <summary>
		/// The SNR of the track (at aided score).
		/// </summary>
		double SNRAIDED { get; }

		/// <summary>
		/// Total score of track (non aided).
		/// </summary>
		int Total { get; }

		/// <summary>
		/// Total score of track (aided).
		/// </summary>
		int TotalAided { get; }

		/// <summary>
		/// Data changed event.
		/// </summary>
		event SentenceAddedDelegate SentenceAdded;

		/// <summary>
		/// Data changed event.
		/// </summary>
		event SentenceUpdatedDelgate SentenceUpdated;

		/// <summary>
		/// Data changed event.
		/// </summary>
		event SnrChangedDelegate SnrChanged;

		/// <summary>
		/// Total changed event.
		/// </summary>
		event TotalChangedDelegate TotalChanged;


		/// <summary>
		/// Adds a sentence to the track.
		/// </summary>
		/// <param name="qsSentence">The sentence.</param>
		void Add(ISentence qsSentence);
	}
}
