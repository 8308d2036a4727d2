/*
 * Holds one scored word of a speech test: its word list, text, correct-phoneme score, phoneme
 * count, whole-word correctness and fragment index. The XmlElement constructor loads it and
 * SaveToXml saves it, using matching element names. Equality depends only on the list name and the
 * word text.
 */
using System;
using System.Xml;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.AUDData {
	public class SpeechWord : ISpeechWord, System.ICloneable {
		#region Private Variables
		private int correctNumberOfPhonemes;
		#endregion

		/// <summary>
		/// Set when the loaded XML lacked CorrectNumberOfPhonemes; SpeechPoint reads it to flag the
		/// whole point as old data.
		/// </summary>
		public bool OldData = false;
		/// <summary>
		/// Phoneme count assumed for words loaded without a CorrectNumberOfPhonemes element.
		/// </summary>
		private int defaultPhonemes = 3;
		private int fragmentIndex = -1;

		public SpeechWord(string wordlist, string word, int score, bool repeatedResult, int phonemes, int fragmentIndex) {
			this.Wordlist = wordlist;
			this.Word = word;
			this.Score = score;
			this.correctNumberOfPhonemes = phonemes;
			this.RepeatedCorrectly = repeatedResult;
			this.FragmentIndex = fragmentIndex;
		}

		public SpeechWord(XmlElement root) {
			// WordList, Word and Score must be present and Score must parse as an integer; the
			// other elements fall back to defaults.
			this.Wordlist = XmlHelper.SelectSingleNode(root, "WordList").InnerText;
			this.Word = XmlHelper.SelectSingleNode(root, "Word").InnerText;
			this.Score = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(root, "Score").InnerText);
			if (XmlHelper.SelectSingleNode(root, "CorrectNumberOfPhonemes") != null) {
				this.correctNumberOfPhonemes = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(root, "CorrectNumberOfPhonemes").InnerText);
			} else {
				this.correctNumberOfPhonemes = this.defaultPhonemes;
				OldData = true;
			}
			// The phoneme count is set first because the fallback compares Score with it: an old
			// record with Score 3 and the default 3 phonemes is taken as repeated correctly, one
			// with Score 2 is not.
			if (XmlHelper.SelectSingleNode(root, "RepeatedCorrectly") != null) {
				this.RepeatedCorrectly = Boolean.Parse(XmlHelper.SelectSingleNode(root, "RepeatedCorrectly").InnerText);
			} else {
				if (Score == this.correctNumberOfPhonemes)
					RepeatedCorrectly = true;
				else
					RepeatedCorrectly = false;
			}
			if (XmlHelper.SelectSingleNode(root, "FragmentIndex") != null)
				this.FragmentIndex = Convert.ToInt32(XmlHelper.SelectSingleNode(root, "FragmentIndex").InnerText);
			else {
				// Minus one marks a word with no fragment index, matching the field default.
				this.FragmentIndex = -1;
			}
		}

		#region Public Properties
		/// <summary>
		/// The word list name
		/// </summary>
		public string Wordlist {
			get;
		}

		public string Word {
			get;
		}

		/// <summary>
		/// Gets/Sets the correctness of the word
		/// </summary>
		public int Score {get; set;}

		/// <summary>
		/// Gets/Sets the wave index of the word
		/// </summary>
		public int FragmentIndex {
			get {
				return fragmentIndex;
			}
			set {
				fragmentIndex = value;
			}
		}

		public bool RepeatedCorrectly { get; set; }

		public int CorrectNumberOfPhonemes {
			get {
				return correctNumberOfPhonemes;
			}
			set {
				correctNumberOfPhonemes = value;
			}
		}
		#endregion

		#region Public Methods
		public override bool Equals(object obj) {
			if (obj == null) { return false; }
			SpeechWord objAsPart = obj as SpeechWord;
			if (objAsPart == null) {
				return false;
			} else {
				return Equals(objAsPart);
			}
		}
		public bool Equals(SpeechWord speechWord) {
			if (speechWord == null) {
				return false;
			} else {
				return ((Wordlist == speechWord.Wordlist) && (Word == speechWord.Word));
			}
		}
		public override int GetHashCode() {
			// Equal words share list name and text, so hashing their concatenation stays
			// consistent with Equals.
			return (Wordlist + Word).GetHashCode();
		}

		public object Clone() {
			// A memberwise copy gives an independent word, as every field is a value type or an
			// immutable string.
			return this.MemberwiseClone() as SpeechWord;
		}

		#endregion
		#region [Public Methods]
		public void SaveToXml(XmlElement root) {
			XmlElement ele = XmlHelper.AddElement(root, "SpeechWord");
			XmlHelper.AddElement(ele, "WordList", this.Wordlist);
			XmlHelper.AddElement(ele, "Word", this.Word);
			XmlHelper.AddElement(ele, "Score", this.Score.ToString());
			// CorrectNumberOfPhonemes is always written, so a word that is saved again loads back
			// without the OldData flag.
			XmlHelper.AddElement(ele, "CorrectNumberOfPhonemes", this.CorrectNumberOfPhonemes.ToString());
			XmlHelper.AddElement(ele, "RepeatedCorrectly", this.RepeatedCorrectly.ToString());
			XmlHelper.AddElement(ele, "FragmentIndex", this.FragmentIndex.ToString());
		}
		#endregion
	}
}
