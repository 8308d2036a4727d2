namespace ZALNERO.AUD.AUDData
{
    /// <summary>
    /// The speech point members of a speech perception result: its words are scored correct or not
    /// (ScoreType), and what they give is the result's SRT.
    /// </summary>
    public partial class SpeechPerceptionData
    {
        /// <summary>
        /// Tells the listeners that a word's score changed, then works out the SRT again.
        /// </summary>
        public void FireSpeechWordScoreChanged(ISpeechWord word, bool phonemesUsed)
        {
            SpeechWordScoreChanged?.Invoke(this, word);
            CalculateWaveScore(phonemesUsed);
        }

        /// <summary>
        /// Works out the SRT from the words' scores; phonemes are not scored in this test.
        /// </summary>
        public void CalculateWaveScore(bool phonemesUsed)
        {
            UpdateSrtValue();
        }
    }
}
