/*
 * Holds one word-recognition entry of an AMTAS result: measurement type, correct and total word
 * counts, presentation and masking levels, and the word list name. AMTASData makes one for each
 * WRRight or WRLeft XML element through the empty constructor followed by LoadData. The other
 * constructor sets all six values directly.
 */
using System.Xml.Linq;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.XmlWrapping;

namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    internal class AMTASSpeechData
    {
        public AMTASSpeechData()
        {
        }

        public AMTASSpeechData(SpeechMeasurementTypes speechMeasurementTypes, int correctWords, int totalWords,
            double presentationLevel, double maskingLevel, string wordList)
        {
            this.SpeechMeasurementType = speechMeasurementTypes;
            this.CorrectWords = correctWords;
            this.TotalWords = totalWords;
            this.PresentationLevel = presentationLevel;
            this.MaskingLevel = maskingLevel;
            this.WordList = wordList;
        }

        public SpeechMeasurementTypes SpeechMeasurementType { get; set; }
        public int CorrectWords { get; set; }
        public int TotalWords { get; set; }

        public double PresentationLevel { get; set; }
        public double MaskingLevel { get; set; }

        public string WordList { get; set; }

        /// <summary>
        /// When an element is missing it falls back to WR1, zero correct words, 25 total words,
        /// zero levels and an empty word list, so an entry with no data reads as 0 of 25.
        /// </summary>
        public void LoadData(XElement root)
        {
            this.SpeechMeasurementType =
                XmlHelper.ReadValue<SpeechMeasurementTypes>(root, "SpeechMeasurementType",
                    SpeechMeasurementTypes.WR1);
            this.CorrectWords = XmlHelper.ReadValue(root, "CorrectWords", 0);
            this.TotalWords = XmlHelper.ReadValue(root, "TotalWords", 25);
            this.PresentationLevel = XmlHelper.ReadValue(root, "PresentationLevel", 0);
            this.MaskingLevel = XmlHelper.ReadValue(root, "MaskingLevel", 0);
            this.WordList = XmlHelper.ReadValue(root, "WordList", "");
        }
    }
}
