/*
 * Represents one scored word of a speech perception test: its text, presentation intensity, a
 * ScoreType result and a fragment index. The XmlElement constructor loads these and SaveToXml
 * writes them back. Through the ISpeechWord view the word exposes no numeric score, and
 * RepeatedCorrectly is derived from the ScoreType rather than stored.
 */
using System;
using System.Xml;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.AUDData {
    public class SpeechPerceptionWord : ISpeechWord, System.ICloneable {
        #region private variables
        private string word;
        private int intensity;
        private ScoreType score = ScoreType.NoScore;
        private int numberInTheRowOfWords;
        /// <summary>
        /// Minus one marks a word with no fragment index until a constructor, the FragmentIndex
        /// setter or a WordIndex element sets it.
        /// </summary>
        private int wordindex = -1;
        #endregion

        public SpeechPerceptionWord(string text) {
            word = text;

        }
        /// <summary>
        /// WordIndex is optional, while Word, Intensity and Score must be present; Intensity must
        /// parse as an integer and Score must name a ScoreType member, or the conversion throws.
        /// </summary>
        public SpeechPerceptionWord(XmlElement root) {
            if (XmlHelper.SelectSingleNode(root, "WordIndex") != null) {
                wordindex = Convert.ToInt32(XmlHelper.SelectSingleNode(root, "WordIndex").InnerText);
            }
            word = XmlHelper.SelectSingleNode(root, "Word").InnerText;
            Intensity = Convert.ToInt32(XmlHelper.SelectSingleNode(root, "Intensity").InnerText);
            Score = (ScoreType)Enum.Parse(typeof(ScoreType), XmlHelper.SelectSingleNode(root, "Score").InnerText);
        }

        public SpeechPerceptionWord(int intensity, string word, int wordIndex) {
            Intensity = intensity;
            this.word = word;
            wordindex = wordIndex;
        }

        public SpeechPerceptionWord() {
        }

        #region public properties
        public int NumberInTheRowOfWords {
            get { return numberInTheRowOfWords; }
            set { numberInTheRowOfWords = value; }
        }

        public string Wordlist {
			get ;
			set;
		}

		/// <summary>
		/// Gets the contents of the text-box
		/// </summary>
		public string Word {
            get { return word; }
        }
        /// <summary>
        /// Through ISpeechWord the score always reads minus one and writes are ignored; the class's
        /// own Score property holds the ScoreType.
        /// </summary>
        int ISpeechWord.Score { get { return -1; } set { } }

        /// <summary>
        /// Gets/Sets the wave index of the word
        /// </summary>
        public int FragmentIndex {
            get { return wordindex; }
            set { wordindex = value; }
        }

        /// <summary>
        /// True only when Score is ScoreType.Correct; assignments are discarded.
        /// </summary>
        public bool RepeatedCorrectly { get { return (Score == ScoreType.Correct); } set { } }

		public int CorrectNumberOfPhonemes { get; set; }

		public int Intensity {
            get { return intensity; }
            set { intensity = value; }
        }

        public ScoreType Score {
            get { return score; }
            set { score = value; }
        }

        #endregion

        #region Public methods:
        // Override the Object.Equals(object o) method:
        public override bool Equals(object obj) {
            if (obj == null) { return false; }
            SpeechPerceptionWord objAsPart = obj as SpeechPerceptionWord;
            if (objAsPart == null) { return false; }
            return Equals(objAsPart);
        }

        /// <summary>
        /// Hashing on Word alone stays consistent with Equals, since equal words always share the
        /// same text.
        /// </summary>
        public override int GetHashCode() {
            return Word.GetHashCode();
        }
        public bool Equals(SpeechPerceptionWord siqWord) {
            if (siqWord == null) { return false; }
            // FragmentIndex, Wordlist, NumberInTheRowOfWords and CorrectNumberOfPhonemes play no
            // part in equality.
            return ((Word == siqWord.Word) && (Intensity == siqWord.Intensity) && (Score == siqWord.Score));
        }

        /// <summary>
        /// A memberwise copy gives an independent word, as every field is a value type or an
        /// immutable string.
        /// </summary>
        public object Clone() {
            object copied = MemberwiseClone();
            return copied as SpeechPerceptionWord;
        }
        #endregion


        #region [Public Methods]
        public void SaveToXml(XmlElement root) {
            // Only Word, WordIndex, Intensity and Score are written, under the names the
            // XmlElement constructor reads back.
            XmlElement ele = XmlHelper.AddElement(root, "SIQWord");
            XmlHelper.AddElement(ele, "Word", Word);
            XmlHelper.AddElement(ele, "WordIndex", this.wordindex.ToString());
            XmlHelper.AddElement(ele, "Intensity", Intensity.ToString());
            XmlHelper.AddElement(ele, "Score", Score.ToString());
        }
        #endregion
    }
}
