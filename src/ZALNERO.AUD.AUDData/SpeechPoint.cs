/*
 * Models one point of a speech test: presentation intensities, masking, threshold status, a
 * comment and the scored words that yield its percentage score. Words enter through
 * AddWordOnDataLoad when XML is read or through AddWord during testing, and these raise
 * SpeechWordAdded or SpeechWordScoreChanged. FireSpeechWordScoreChanged then re-derives per-word
 * correctness and recomputes the score with CalculateWaveScore. CreateFromXml picks
 * AmtasSpeechPoint or SpeechPoint from an attribute on the element, and SaveToXml writes the
 * element names that the XML constructor reads.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using System.Linq;

namespace ZALNERO.AUD.AUDData {
	public class SpeechPoint : ISpeechPoint, IComparable, System.ICloneable {
		#region Attributes

		/// <summary>
		/// int.MinValue marks an intensity that has not been set; HasMaskedThreshold tests for it.
		/// </summary>
		protected double intensity = int.MinValue;
		protected double intensityCh1 = int.MinValue;
		protected double intensityCh2 = int.MinValue;
		protected double intensityMask = int.MinValue;
		protected ThresholdStatus status = ThresholdStatus.Undefined;
		protected string comment = "";
		private List<ISpeechWord> speechWords = new List<ISpeechWord>();
		/// <summary>
		/// Saved as WordsRepeatedCorrect, but every add path resets it to SpeechWords.Count.
		/// </summary>
		private int wordCount = 0;
		private int score = 0;
		private string isf440ListName = "";
		private string wordList;

		/// <summary>
		/// Runs on the new SpeechPoint element before any child is written; the default does
		/// nothing, and a derived class can use it to add attributes such as the one CreateFromXml
		/// checks.
		/// </summary>
		protected Action<XmlElement> RootElementAttributeDecorator { get; set; } = e => { };

		#endregion

		#region Public Constructors

		public SpeechPoint() {
		}

		public static SpeechPoint CreateFromXml(XmlElement root) {
			if (root.HasAttribute("AmtasSpeechPoint")) {
				return new AmtasSpeechPoint(root);
			} else {
				return new SpeechPoint(root);
			}
		}

		public SpeechPoint(double intensity, double intensityMask, int score, int wordCount, ThresholdStatus status) {
			this.intensity = intensity;
			this.intensityMask = intensityMask;
			this.status = status;
			this.wordCount = wordCount;
			this.score = score;
		}

		/// <summary>
		/// Every element is optional: a missing one leaves the field default, while a present one
		/// must parse or the conversion throws.
		/// </summary>
		protected SpeechPoint(XmlElement root) {
			if (XmlHelper.SelectSingleNode(root, "Intensity1") != null)
				this.intensity = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(root, "Intensity1").InnerText);
			if (XmlHelper.SelectSingleNode(root, "IntensityCh1") != null)
				this.intensityCh1 = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(root, "IntensityCh1").InnerText);
			if (XmlHelper.SelectSingleNode(root, "IntensityCh2") != null)
				this.intensityCh2 = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(root, "IntensityCh2").InnerText);
			if (XmlHelper.SelectSingleNode(root, "Intensity1Masked") != null)
				this.intensityMask = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(root, "Intensity1Masked").InnerText);
			if (XmlHelper.SelectSingleNode(root, "Status1") != null) { this.status = (ThresholdStatus)Enum.Parse(typeof(ThresholdStatus), XmlHelper.SelectSingleNode(root, "Status1").InnerText); }
			if (XmlHelper.SelectSingleNode(root, "Comment") != null) { this.comment = XmlHelper.SelectSingleNode(root, "Comment").InnerText; }
			if (XmlHelper.SelectSingleNode(root, "Score") != null)
				score = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(root, "Score").InnerText);
			if (XmlHelper.SelectSingleNode(root, "WordsRepeatedCorrect") != null)
				wordCount = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(root, "WordsRepeatedCorrect").InnerText);
			if (XmlHelper.SelectSingleNode(root, "ISF440ListName") != null)
				isf440ListName = XmlHelper.SelectSingleNode(root, "ISF440ListName").InnerText;
			if (XmlHelper.SelectSingleNode(root, "Wordlist") != null)
				wordList = XmlHelper.SelectSingleNode(root, "Wordlist").InnerText;
			IsAutoTestPoint = XmlHelper.ReadValue(root, "IsAutoTestPoint", false);
			foreach (XmlElement speechWordElement in XmlHelper.SelectNodes(root, "SpeechWord")) {
				SpeechWord sw = new SpeechWord(speechWordElement);
				// Words are appended without the fragment-index merge of AddWord, so stored
				// duplicates are kept.
				AddWordOnDataLoad(sw);
				// Turns true if any loaded word lacked a CorrectNumberOfPhonemes element and fell
				// back to the default.
				if (!OldData && sw.OldData) {
					OldData = true;
				}
			}
		}

		public bool OldData { get; set; }

		#endregion

		public event SpeechWordAddedDelegate SpeechWordAdded;

		public event SpeechWordScoreChangedDelegate SpeechWordScoreChanged;

		public void FireSpeechWordScoreChanged(ISpeechWord word, bool phonemesUsed) {
			// Handlers run before RepeatedCorrectly and the point score are updated, so they see
			// the previous values.
			SpeechWordScoreChanged?.Invoke(this, word);
			this.wordCount = this.SpeechWords.Count;
			// In phoneme scoring a word counts as repeated correctly only when every phoneme was
			// scored, e.g. 3 of 3; otherwise the caller's flag is kept.
			if (phonemesUsed) {
				if (word.Score == word.CorrectNumberOfPhonemes)
					word.RepeatedCorrectly = true;
				else
					word.RepeatedCorrectly = false;
			}
			CalculateWaveScore(phonemesUsed);
		}

		public void AddWordOnDataLoad(ISpeechWord word) {
			SpeechWords.Add(word);
			SpeechWordAdded?.Invoke(this, word);
			this.wordCount = this.SpeechWords.Count;
		}

		public void AddWord(ISpeechWord word) {
			// A word whose FragmentIndex is already present only passes its Score to the existing
			// word, which is then reported as changed; the passed object is not stored. Words with
			// index minus one all match one another.
			if (SpeechWords.Any(Q => (Q.FragmentIndex == word.FragmentIndex))) {
				SpeechWords.Where(Q => (Q.FragmentIndex == word.FragmentIndex)).FirstOrDefault().Score = word.Score;
				SpeechWordScoreChanged?.Invoke(this, SpeechWords.Where(Q => (Q.FragmentIndex == word.FragmentIndex)).FirstOrDefault());
			} else {
				SpeechWords.Add(word);
				SpeechWordAdded?.Invoke(this, word);
			}
			this.wordCount = this.SpeechWords.Count;
		}

		public void CalculateWaveScore(bool phonemesUsed) {
			this.score = 0;
			if (!phonemesUsed) {
				for (int i = 0; i < this.SpeechWords.Count; i++) {
					if (SpeechWords[i].RepeatedCorrectly)
						this.score++;
				}
				// Percentage of words repeated correctly, rounded half away from zero: 7 of 9
				// gives 77.78, so 78; 1 of 8 gives 12.5, so 13.
				this.score = (int)Math.Round((this.score * 100) / Convert.ToDouble(this.SpeechWords.Count), 0, MidpointRounding.AwayFromZero);
			} else {
				// Correct phonemes over possible phonemes across all words: scores 3, 2 and 1 out
				// of 3 each give 6 / 9 = 66.67, so 67.
				this.score = (int)Math.Round((this.SpeechWords.Sum(n => n.Score) * 100) / Convert.ToDouble(this.SpeechWords.Sum(n => n.CorrectNumberOfPhonemes)), 0, MidpointRounding.AwayFromZero);
			}
		}

		public void SaveToXml(XmlElement parent) {
			XmlElement speechpoint = XmlHelper.AddElement(parent, "SpeechPoint");
			this.RootElementAttributeDecorator(speechpoint);
			XmlHelper.AddElement(speechpoint, "Score", score.ToString());
			XmlHelper.AddElement(speechpoint, "WordsRepeatedCorrect", this.wordCount.ToString());
			XmlHelper.AddElement(speechpoint, "Intensity1", XmlConvert.ToString(intensity));
			XmlHelper.AddElement(speechpoint, "IntensityCh1", XmlConvert.ToString(intensityCh1));
			XmlHelper.AddElement(speechpoint, "IntensityCh2", XmlConvert.ToString(intensityCh2));
			XmlHelper.AddElement(speechpoint, "Intensity1Masked", XmlConvert.ToString(intensityMask));
			XmlHelper.AddElement(speechpoint, "Status1", status.ToString());
			XmlHelper.AddElement(speechpoint, "Comment", comment);
			XmlHelper.AddElement(speechpoint, "ISF440ListName", isf440ListName);
			XmlHelper.AddElement(speechpoint, "Wordlist", wordList);
			XmlHelper.WriteValue(speechpoint, "IsAutoTestPoint", this.IsAutoTestPoint);
			// The loop casts each item to SpeechWord, so here and in Clone the list must hold only
			// SpeechWord instances.
			foreach (SpeechWord speechword in this.SpeechWords)
				speechword.SaveToXml(speechpoint);
		}
		#region [Public Properties]

		public string ISF440ListName {
			get { return isf440ListName; }
			set { isf440ListName = value; }
		}

		public string WordList {
			get {
				// Once words exist, the list name comes from the first word; the stored value is
				// used only for a point without words.
				if (speechWords.Any()) {
					return speechWords.First().Wordlist;
				} else {
					return wordList;
				}
			}
			set { wordList = value; }
		}

		public string Comment {
			get { return comment; }
			set { comment = value; }
		}

		public double Intensity {
			get { return intensity; }
			set { intensity = value; }
		}

		public double IntensityCh1 {
			get { return intensityCh1; }
			set { intensityCh1 = value; }
		}

		public double IntensityCh2 {
			get { return intensityCh2; }
			set { intensityCh2 = value; }
		}

		public double IntensityMasked {
			get { return intensityMask; }
			set { intensityMask = value; }
		}

		public int Score {
			get { return score; }
			set { score = value; }
		}

		public int WordCount {
			get { return this.wordCount; }
			set { this.wordCount = value; }
		}

		public ThresholdStatus Status {
			get { return status; }
			set { status = value; }
		}

		/// <summary>
		/// Does the point have a masked threshold?
		/// </summary>
		public bool HasMaskedThreshold { get { return (Intensity != int.MinValue && intensityMask != int.MinValue); } }

		public IList<ISpeechWord> SpeechWords { get { return speechWords; } }

		public bool IsAutoTestPoint { get; set; }
		#endregion

		#region IComparable Members

		int IComparable.CompareTo(object obj) {
			// Points order by Intensity ascending; obj must be a SpeechPoint or the cast throws.
			if (intensity > ((SpeechPoint)obj).Intensity) {
				return 1;
			} else if (intensity < ((SpeechPoint)obj).Intensity) {
				return -1;
			} else {
				return 0;
			}
		}

		#endregion

		#region ICloneable Members

		public object Clone() {
			// MemberwiseClone shares the speechWords list, so the copy gets its own list, filled
			// with clones of every word.
			SpeechPoint copy = this.MemberwiseClone() as SpeechPoint;
			copy.speechWords = new List<ISpeechWord>();
			foreach (SpeechWord sw in this.SpeechWords)
				copy.speechWords.Add((SpeechWord)sw.Clone());

			return copy;
		}

		#endregion
	}
}
