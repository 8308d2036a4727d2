/*
 * Holds hearing-in-noise test results for one ear as named tracks of scored sentences, and turns
 * those scores into signal-to-noise values. Callers add scores through QuickSinData.Add or Get;
 * the track merges each sentence by name, recomputes its totals and SNR, and raises events that
 * QuickSinData forwards for tracks it created. QuickSinData averages the finished, non-practice
 * tracks into a per-ear SNR. SaveData and LoadData round-trip everything through XML, with raw
 * sentence scores under a measured element and totals and SNRs under a calculated element.
 * VDBExpressTrack and VDBExpressSentence follow the same pattern with nine sentences and a
 * different SNR formula.
 */
namespace ZALNERO.AUD.AUDData
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
    using ZALNERO.Common.GeneralSuiteAndModuleInterface;
    using ZALNERO.Common.XmlTools;
    using System.Xml;

    /// <summary>
    /// Per-ear container of QuickSinTrack objects. int.MinValue is the sentinel for "no value" in
    /// every SNR property here.
    /// </summary>
    public class QuickSinData : TestData, ICloneable
    {
        /// <summary>
        /// Set by the constructor and also used by LoadData to pick which stored tracks belong to
        /// this ear.
        /// </summary>
        private EarSide earSide = EarSide.None;

        private List<QuickSinTrack> tracks = new List<QuickSinTrack>();

        public QuickSinData(EarSide side, bool readOnly) : base(readOnly)
        {
            earSide = side;
        }

        public EarSide EarSide
        {
            get
            {
                return this.earSide;
            }

            set
            {
                this.earSide = value;
            }
        }

        /// <summary>
        /// Returns the live list, so callers can add or remove tracks without going through Get;
        /// tracks added that way are not wired to SnrChanged.
        /// </summary>
        public IList<QuickSinTrack> Tracks
        {
            get { return tracks; }
        }

        /// <summary>
        /// Has SNR or SNRaided is not null or min value
        /// </summary>
        public bool HasData
        {
            // SNR and SNRAided are doubles that return int.MinValue when nothing qualifies, so
            // comparing them with int.MinValue detects that case exactly.
            get { return this.SNR != int.MinValue || this.SNRAided != int.MinValue; }
        }

        /// <summary>
        /// If any of the tracks has data (aided data)
        /// </summary>
        public bool HasAnyAidedData
        {
            // Unlike SNRAided, this also counts practice tracks.
            get { return tracks.Any(t => t.SNRAIDED != int.MinValue); }
        }

        /// <summary>
        /// Average SNR (not aided) for the tone. Note that only Normal tracks are stored (no repeats and no practice) 
        /// </summary>
        public double SNR
        {
            // Averages the SNR of every track that is not a practice track and has a complete
            // non-aided score set. For example, tracks with SNR 5.5 and 3.5 give 4.5; a practice
            // track or a track still at int.MinValue is ignored.
            get
            {
                // With no tracks, or (below) with no qualifying track, the sentinel is returned
                // instead of dividing by zero.
                if (tracks.Count <= 0) return int.MinValue;

                var count = 0;
                double sum = 0;

                foreach (var t in tracks.Where(t => !t.IsPracticeTrack && t.SNR != int.MinValue))
                {
                    sum += t.SNR;
                    count++;
                }
                if (count == 0) return int.MinValue;

                return sum / count;
            }
        }

        public int CountNormalTracks
        {
            get
            {
                // Counts the same tracks that SNR averages, because HasNonAidedData is true
                // exactly when the track SNR is not the sentinel.
                return this.tracks.Where(t => !t.IsPracticeTrack && t.HasNonAidedData).Count();
            }
        }

        public int CountAidedTracks
        {
            get { return tracks.Where(t => !t.IsPracticeTrack && t.HasAidedData).Count(); }
        }

        /// <summary>
        /// Average SNR (aided) for the tone. Note that only Normal tracks are stored (no repeats and no practice) 
        /// </summary>
        public double SNRAided
        {
            // Same averaging as SNR, but over SNRAIDED. The two averages can use different sets of
            // tracks, because a track can be complete on one side and not on the other.
            get
            {
                if (tracks.Count <= 0) return int.MinValue;

                var count = 0;
                double sum = 0;

                foreach (var t in tracks.Where(t =>  !t.IsPracticeTrack && t.SNRAIDED != int.MinValue))
                {
                    sum += t.SNRAIDED;
                    count++;
                }
                if (count == 0) return int.MinValue;

                return sum / count;
            }
        }

        /// <summary>
        /// Find-or-create by exact, case-sensitive name. A new track has its SnrChanged routed to
        /// this object's SnrChanged and raises QuickSinTrackAdded after it is in the list. Tracks
        /// from LoadData skip this step and get neither hook.
        /// </summary>
        public QuickSinTrack Get(string trackName)
        {
            var dat = tracks.FirstOrDefault(n => n.Name == trackName);
            if (dat == null)
            {
                dat = new QuickSinTrack(trackName);
                dat.SnrChanged += this.DataTrackSnrChanged;
                this.tracks.Add(dat);

                if (this.QuickSinTrackAdded != null)
                    this.QuickSinTrackAdded(dat);
            }                            

            return dat;
        }

        /// <summary>
        /// Relays a track's SNR pair unchanged. Subscribers learn the new values but not which
        /// track sent them.
        /// </summary>
        private void DataTrackSnrChanged(double snr, double snrAided)
        {
            if (SnrChanged != null)
            {
                SnrChanged(snr, snrAided);
            }
        }

        public bool Has(string trackName)
        {
            return tracks.Any(n => n.Name == trackName);
        }
        /// <summary>
        /// Creates the track if needed, then merges the sentence into it. The merge updates the
        /// track's SNR, which reaches SnrChanged through the handler attached in Get.
        /// </summary>
        public void Add(string trackName, QuickSinSentence qsSentence)        {
            var qst = this.Get(trackName);
            qst.Add(qsSentence);
        }


        /// <summary>
        /// Should run before saving or averaging so that only tracks with at least one complete
        /// score set remain.
        /// </summary>
        public void Validate()
        {
            // Remove tracks without SNR data (happens e.g. if track is started but never valdated)
            tracks.RemoveAll(n => !n.HasData);
        }
        /// <summary>
        /// Shallow copy. The clone gets its own list but shares the same QuickSinTrack objects, and
        /// MemberwiseClone also copies the event subscriber lists.
        /// </summary>
        public object Clone()
        {
            var res = MemberwiseClone() as QuickSinData;
            res.tracks = new List<QuickSinTrack>(this.tracks);
            return res;
        }


        /// <summary>
        /// Writes the ear side and overall SNR under a new QuickSin child of calculatedElement, and
        /// the ear side under a new QuickSin child of measuredElement. Each track then adds its
        /// sentences to the measured QuickSin and its total and SNR to the calculated one. Numbers
        /// use en-US formatting so decimals always use a point.
        /// </summary>
        internal void SaveData(XmlElement measuredElement, XmlElement calculatedElement)
        {
            CultureInfo enUS = new CultureInfo(@"en-us");

            var elem = XmlHelper.AddElement(calculatedElement, "QuickSin");
            XmlHelper.AddElement(elem, "Earside", this.EarSide.ToString());
            XmlHelper.AddElement(elem, "TotalSNR", this.SNR.ToString(enUS));

            var em = XmlHelper.AddElement(measuredElement, "QuickSin");
            XmlHelper.AddElement(em, "Earside", this.EarSide.ToString());

            // Total is a sum produced by UpdateScore, so this filter lets through any track whose
            // Total is not the sentinel.
            foreach (var track in this.Tracks.Where(qt => qt.Total != int.MinValue))
            {
                track.SaveData(em, elem);
            }

        }

        /// <summary>
        /// measuredElement must be the QuickSin element written by SaveData. The XPath selects its
        /// Track children only when that element's Earside text equals this ear side, so data for
        /// the other ear loads nothing.
        /// </summary>
        internal void LoadData(XmlElement measuredElement)
        {
            try
            {
                string xpath = "Track[../Earside='" + this.EarSide.ToString() + "']";
                // Loaded tracks are appended without duplicate-name checks and without the event
                // wiring done in Get.
                foreach (XmlNode elemNode in XmlHelper.SelectNodes(measuredElement, xpath))
                {
                    // A Track with no Name child gives a null node, and the resulting
                    // NullReferenceException ends the loop. Tracks loaded before the failure stay
                    // in the list.
                    var track = new QuickSinTrack(XmlHelper.SelectSingleNode((XmlElement)elemNode, "Name").InnerText);
                    track.LoadData((XmlElement)elemNode);
                    tracks.Add(track);
                }

            }
            catch (XmlException) { }
            catch (NullReferenceException) { }
        }

        public override TestType TestType
        {
            get { return TestType.QuickSIN; }
        }
        /// <summary>
        /// Exact-type match only, so instances of derived types never compare equal to this class.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(QuickSinData)) return false;
            return Equals((QuickSinData)obj);
        }

        /// <summary>
        /// Uses object.Equals on the two List instances, which compares references. It does not
        /// compare track contents.
        /// </summary>
        public bool Equals(QuickSinData other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.earSide, this.earSide)
                   && Equals(other.tracks, this.tracks);
        }
        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same two members that Equals compares, so equal objects hash alike.
                return (this.earSide.GetHashCode() * 397) ^ (this.tracks != null ? this.tracks.GetHashCode() : 0);
            }
        }

        /// <summary>
        /// QuickSin track added event
        /// </summary>
        public event TrackAddedDeledgate QuickSinTrackAdded;

        /// <summary>
        /// Drops every QuickSinTrackAdded subscriber. SnrChanged and the per-track handlers are
        /// left in place.
        /// </summary>
        internal void ResetEvent()
        {
            this.QuickSinTrackAdded = null;
        }

        public event SnrChangedDelegate SnrChanged;
    }


    /// <summary>
    /// One scored sentence of a VDB Express track. A score of -1 means "not scored" for both the
    /// plain and the aided score.
    /// </summary>
    public class VDBExpressSentence : ISentence
    {
        /// <summary>
        /// The aided flag decides which score the count goes into. The other score stays -1, so one
        /// instance carries only one kind of result until a later merge.
        /// </summary>
        public VDBExpressSentence(string sentence, int repeated, bool aided)
        {
            this.sentence = sentence;
            if (aided) this.scoreAided = repeated;
            else this.score = repeated;
        }
        public VDBExpressSentence(XmlElement elem)
        {
            LoadData(elem);
        }

        protected string sentence = "";
        protected int score = -1;
        protected int scoreAided = -1;

        public int Score
        {
            get { return score; }
            set { score = value; }
        }

        public int ScoreAided
        {
            get { return scoreAided; }
            set { scoreAided = value; }
        }

        /// <summary>
        /// Returns wavefilename without .wav extention
        /// </summary>
        public string Sentence
        {
            // Strips directory and extension from the stored file name, so sentences are matched
            // and saved by bare name.
            get { return System.IO.Path.GetFileNameWithoutExtension(this.SentenceAsWavefile); }
        }

        /// <summary>
        /// Returns the wavefilename
        /// </summary>
        public string SentenceAsWavefile
        {
            get
            {
                return sentence;
            }
        }


        public override string ToString()
        {
            return Sentence;
        }

        #region Save and Load
        /// <summary>
        /// Writes Sentence (the name without extension), so after a save and load the stored value
        /// no longer has the extension. Both scores are written, including -1 for unscored ones.
        /// calculatedElement is not used here.
        /// </summary>
        internal void SaveData(XmlElement trackElement, XmlElement calculatedElement)
        {
            var enUS = new CultureInfo("en-us");

            var element = XmlHelper.AddElement(trackElement, "Sentence");
            XmlHelper.AddElement(element, "Sentence", Sentence);
            XmlHelper.AddElement(element, "CorrectRepeated", Score.ToString(enUS));
            XmlHelper.AddElement(element, "CorrectRepeatedAided", ScoreAided.ToString(enUS));
        }
        /// <summary>
        /// "[B4]" in stored names is turned back into an acute accent character. Convert.ToInt16
        /// throws FormatException on non-numeric text, and the caller's LoadData catches it. A
        /// missing CorrectRepeatedAided leaves scoreAided at -1.
        /// </summary>
        internal void LoadData(XmlElement trackElement)
        {
            sentence = XmlHelper.SelectSingleNode(trackElement, "Sentence").InnerText.Replace("[B4]", "´");
            score = Convert.ToInt16(XmlHelper.SelectSingleNode(trackElement, "CorrectRepeated").InnerText);
            if (XmlHelper.SelectSingleNode(trackElement, "CorrectRepeatedAided") != null)
            {
                scoreAided = Convert.ToInt16(XmlHelper.SelectSingleNode(trackElement, "CorrectRepeatedAided").InnerText);
            }

        }
        #endregion


        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(VDBExpressSentence)) return false;
            return Equals((VDBExpressSentence)obj);
        }

        /// <summary>
        /// Compares the name and the plain score only; two sentences that differ only in their
        /// aided score are equal.
        /// </summary>
        public bool Equals(VDBExpressSentence other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.sentence, this.sentence) && other.score == this.score;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((this.sentence != null ? this.sentence.GetHashCode() : 0) * 997) ^ this.score;
            }
        }
    }

    /// <summary>
    /// One scored sentence of a QuickSIN track; same layout and -1 "unscored" rule as
    /// VDBExpressSentence.
    /// </summary>
    public class QuickSinSentence : ISentence
    {
        public QuickSinSentence(string sentence, int repeated, bool aided)
        {
            this.sentence = sentence;
            if (aided) this.scoreAided = repeated;
            else this.score = repeated;
        }
        public QuickSinSentence(XmlElement elem)
        {
            LoadData(elem);
        }

        protected string sentence = "";
        protected int score = -1;
        protected int scoreAided = -1;

        public int Score
        {
            get { return score; }
            set { score = value; }
        }

        public int ScoreAided
        {
            get { return scoreAided; }
            set { scoreAided = value; }
        }

        /// <summary>
        /// Returns wavefilename without .wav extention
        /// </summary>
        public string Sentence
        {
            get { return System.IO.Path.GetFileNameWithoutExtension(this.SentenceAsWavefile); }
        }

        /// <summary>
        /// Returns the wavefilename
        /// </summary>
        public string SentenceAsWavefile
        {
            get
            {
                return sentence;
            }
        }


        public override string ToString()
        {
            return Sentence;
        }

        #region Save and Load
        /// <summary>
        /// Only the bare Sentence name is written, not the wave file name, and calculatedElement is
        /// unused.
        /// </summary>
        internal void SaveData(XmlElement quicksinTrackElement, XmlElement calculatedElement)
        {
            var enUS = new CultureInfo("en-us");

            var element = XmlHelper.AddElement(quicksinTrackElement, "Sentence");
            XmlHelper.AddElement(element, "Sentence", Sentence);
            XmlHelper.AddElement(element, "CorrectRepeated", Score.ToString(enUS));
            XmlHelper.AddElement(element, "CorrectRepeatedAided", ScoreAided.ToString(enUS));
        }
        /// <summary>
        /// Missing Sentence or CorrectRepeated children throw NullReferenceException and bad
        /// numbers throw FormatException. QuickSinTrack.LoadData catches both.
        /// </summary>
        internal void LoadData(XmlElement quicksinTrackElement)
        {
            sentence = XmlHelper.SelectSingleNode(quicksinTrackElement, "Sentence").InnerText.Replace("[B4]", "´");
            score = Convert.ToInt16(XmlHelper.SelectSingleNode(quicksinTrackElement, "CorrectRepeated").InnerText);
            if (XmlHelper.SelectSingleNode(quicksinTrackElement, "CorrectRepeatedAided") != null)
            {
                scoreAided = Convert.ToInt16(XmlHelper.SelectSingleNode(quicksinTrackElement, "CorrectRepeatedAided").InnerText);
            }

        }
        #endregion


        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(QuickSinSentence)) return false;
            return Equals((QuickSinSentence)obj);
        }

        /// <summary>
        /// scoreAided is not part of equality or the hash.
        /// </summary>
        public bool Equals(QuickSinSentence other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.sentence, this.sentence) && other.score == this.score;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((this.sentence != null ? this.sentence.GetHashCode() : 0) * 397) ^ this.score;
            }
        }
    }

    /// <summary>
    /// One track = 9 Sentences per track (first sentence is practice sentence)
    /// </summary>
    public class VDBExpressTrack : ITrack
    {
        /// <summary>
        /// Completeness threshold: a side's SNR is only produced when this many sentences,
        /// including the first, have a score on that side.
        /// </summary>
        private const int sentencesPrTrack = 9;
        private readonly List<ISentence> sentences = new List<ISentence>();

        // SNR when all sentences are scored, calculated as 19.5 - Total
        public double SNR { get; private set; } = int.MinValue;

        // Aided SNR when all sentences are scored, calculated as 19.5 - TotalAided
        public double SNRAIDED { get; private set; } = int.MinValue;

        public VDBExpressTrack(string trackName)
        {
            this.Name = trackName;
        }

        /// <summary>
        /// List of sentences (first sentence is not valid - practise sentence)
        /// </summary>
        public IEnumerable<ISentence> Sentences
        {
            get { return sentences; }
        }

        public string Name { get; set; }

        public bool HasData
        {
            get { return this.SNR != int.MinValue || this.SNRAIDED != int.MinValue; }
        }

        public bool HasAidedData
        {
            get
            {
                return this.SNRAIDED != int.MinValue;
            }
        }

        public bool HasNonAidedData
        {
            get
            {
                return this.SNR != int.MinValue;
            }
        }

        public int Total { get; private set; }

        public int TotalAided { get; private set; }

        public bool IsPracticeTrack
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Merges by bare sentence name. A new name is appended and raises SentenceAdded. A known
        /// name takes only the incoming scores that are not -1, so an unscored value never erases
        /// an earlier score, and then raises SentenceUpdated. Either way totals and SNR are
        /// recomputed.
        /// </summary>
        public void Add(ISentence vdbsentence)
        {
            var sn = this.sentences.Find(n => n.Sentence == vdbsentence.Sentence);
            if (sn == null)
            {
                this.sentences.Add(vdbsentence);
                if (this.SentenceAdded != null)
                {
                    SentenceAdded(vdbsentence);
                }
            }
            else
            {
                if (vdbsentence.Score > -1) sn.Score = vdbsentence.Score;
                if (vdbsentence.ScoreAided > -1) sn.ScoreAided = vdbsentence.ScoreAided;
                if (this.SentenceUpdated != null) SentenceUpdated(sn);
            }
            this.UpdateScore();
        }

        /// <summary>
        /// Totals skip the first stored sentence, which is the practice one, but the completeness
        /// count includes it. Example: nine plain-scored sentences where sentences two to nine sum
        /// to 10 give Total 10 and SNR 9.5; with only eight scored, SNR becomes int.MinValue.
        /// </summary>
        private void UpdateScore()
        {
            Total = sentences.Skip(1).Where(q => q.Score > -1).Sum(n => n.Score);
            TotalAided = sentences.Skip(1).Where(q => q.ScoreAided > -1).Sum(n => n.ScoreAided);

            // TotalChanged fires before SNR and SNRAIDED are recomputed, so its handlers still see
            // the previous SNR values.
            if(TotalChanged != null)
            {
                TotalChanged(Total, TotalAided);
            }

            this.SNR = sentences.Count(q => q.Score > -1) == sentencesPrTrack ? (19.5 - Total) : int.MinValue;
            this.SNRAIDED = sentences.Count(q => q.ScoreAided > -1) == sentencesPrTrack ? (19.5 - TotalAided) : int.MinValue;

            // Raised on every recomputation, even when the values did not change.
            if(this.SnrChanged != null)
            {
                this.SnrChanged(this.SNR, this.SNRAIDED);
            }
        }

        #region Save and Load
        /// <summary>
        /// Adds a Track with its name and sentences under the measured element, then a parallel
        /// Track with name, total and SNR under the calculated element. The foreach cast means
        /// every stored sentence must be a VDBExpressSentence.
        /// </summary>
        internal void SaveData(XmlElement toneElement, XmlElement calculatedElement)
        {
            CultureInfo enUS = new CultureInfo(@"en-us");

            var element = XmlHelper.AddElement(toneElement, "Track");
            XmlHelper.AddElement(element, "Name", this.Name.ToString(enUS));

            foreach(VDBExpressSentence s in this.Sentences)
            {
                s.SaveData(element, calculatedElement);
            }

            var calcElem = XmlHelper.AddElement(calculatedElement, "Track");
            XmlHelper.AddElement(calcElem, "Name", this.Name);
            XmlHelper.AddElement(calcElem, "TrackResult", this.Total.ToString("", enUS));
            XmlHelper.AddElement(calcElem, "TrackSNR", this.SNR.ToString(enUS));

        }

        /// <summary>
        /// A sentence is kept when it has a name and a plain score, or when it has any aided score.
        /// Sentences are appended directly, without merging or events. Any XML, missing-node or
        /// number-format error stops the loop quietly, and UpdateScore still runs on whatever was
        /// loaded.
        /// </summary>
        internal void LoadData(XmlElement xmlElement)
        {
            try
            {
                foreach (XmlNode elemNode in XmlHelper.SelectNodes(xmlElement, "Sentence"))
                {
                    var dat = new VDBExpressSentence((XmlElement)elemNode);
                    // Validate
                    if ((dat.Sentence != "" && dat.Score > -1) || dat.ScoreAided > -1) this.sentences.Add(dat);
                }

            }
            catch (XmlException) { } // Ignore
            catch (NullReferenceException) { }
            catch (FormatException) { }

            this.UpdateScore();
        }
        #endregion
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(VDBExpressTrack)) return false;
            return Equals((VDBExpressTrack)obj);
        }

        public bool Equals(VDBExpressTrack other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The sentence lists are compared as references, not by content.
            return Equals(other.Name, this.Name) && Equals(other.sentences, this.sentences);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((this.Name != null ? this.Name.GetHashCode() : 0) * 997) ^ (this.sentences != null ? this.sentences.GetHashCode() : 0);
            }
        }

        public event SnrChangedDelegate SnrChanged;
        public event TotalChangedDelegate TotalChanged;
        public event SentenceAddedDelegate SentenceAdded;
        public event SentenceUpdatedDelgate SentenceUpdated;
    }

    /// <summary>
    /// One track = 6 Sentences per track
    /// </summary>
    public class QuickSinTrack : ITrack
    {
        /// <summary>
        /// A side counts as complete only when exactly this many sentences carry a score on that
        /// side.
        /// </summary>
        private const int sentencesPrTrack = 6;
        private readonly List<ISentence> sentences = new List<ISentence>();

        // SNR when all sentences are scored, calculated as 25.5 - Total
        public double SNR { get; private set; } = int.MinValue;

        // Aided SNR when all sentences are scored, calculated as 25.5 - TotalAided
        public double SNRAIDED { get; private set; } = int.MinValue;

        public QuickSinTrack(string trackName)
        {
            this.Name = trackName;
        }

        /// <summary>
        /// List of sentences
        /// </summary>
        public IEnumerable<ISentence> Sentences
        {
            get { return sentences; }
        }

        public string Name { get; set; }

        /// <summary>
        /// True when either side has a complete set of six scores; QuickSinData.Validate drops
        /// tracks where this is false.
        /// </summary>
        public bool HasData
        {
            get { return this.SNR != int.MinValue || this.SNRAIDED != int.MinValue; }
        }

        public bool HasAidedData
        {
            get
            {
                return this.SNRAIDED != int.MinValue;
            }
        }

        public bool HasNonAidedData
        {
            get
            {
                return this.SNR != int.MinValue;
            }
        }

        public int Total { get; private set; }

        public int TotalAided { get; private set; }

        /// <summary>
        /// Case-sensitive substring test on the name. Practice tracks are left out of
        /// QuickSinData's SNR averages and counts.
        /// </summary>
        public bool IsPracticeTrack
        {
            get
            {
                return this.Name.Contains("Practice");
            }
        }

        /// <summary>
        /// Same merge rules as VDBExpressTrack.Add: match by bare name, never overwrite a score
        /// with -1, then recompute totals and SNR.
        /// </summary>
        public void Add(ISentence qsSentence)
        {
            var sn = this.sentences.Find(n => n.Sentence == qsSentence.Sentence);
            if (sn == null)
            {
                this.sentences.Add(qsSentence);
                if (this.SentenceAdded != null)
                {
                    SentenceAdded(qsSentence);
                }
            }
            else
            {
                if (qsSentence.Score > -1) sn.Score = qsSentence.Score;
                if (qsSentence.ScoreAided > -1) sn.ScoreAided = qsSentence.ScoreAided;
                if (this.SentenceUpdated != null) SentenceUpdated(sn);
            }
            this.UpdateScore();
        }

        /// <summary>
        /// All six sentences count toward the total, with no practice sentence skipped. Example:
        /// scores 5, 5, 4, 3, 2, 1 give Total 20 and SNR 25.5 - 20 = 5.5. A seventh scored sentence
        /// also makes the count differ from six, so SNR falls back to int.MinValue.
        /// </summary>
        private void UpdateScore()
        {
            Total = sentences.Where(q => q.Score > -1).Sum(n => n.Score);
            TotalAided = sentences.Where(q => q.ScoreAided > -1).Sum(n => n.ScoreAided);

            // Raised before SNR is updated, so handlers reading SNR here get the old value.
            if(TotalChanged != null)
            {
                TotalChanged(Total, TotalAided);
            }

            this.SNR = sentences.Count(q => q.Score > -1) == sentencesPrTrack ? (25.5 - Total) : int.MinValue;
            this.SNRAIDED = sentences.Count(q => q.ScoreAided > -1) == sentencesPrTrack ? (25.5 - TotalAided) : int.MinValue;
            // QuickSinData relays this to its own SnrChanged for tracks it created through Get.
            this.SnrChanged?.Invoke(this.SNR, this.SNRAIDED);
        }

        #region Save and Load
        /// <summary>
        /// Writes the sentences under a Track in the measured element and the total and SNR under a
        /// Track in the calculated element. SNR may be written as the int.MinValue sentinel when
        /// incomplete. Each stored sentence must be a QuickSinSentence for the cast in the foreach.
        /// </summary>
        internal void SaveData(XmlElement toneElement, XmlElement calculatedElement)
        {
            CultureInfo enUS = new CultureInfo(@"en-us");

            var element = XmlHelper.AddElement(toneElement, "Track");
            XmlHelper.AddElement(element, "Name", this.Name.ToString(enUS));

            foreach(QuickSinSentence s in this.Sentences)
            {
                s.SaveData(element, calculatedElement);
            }

            var calcElem = XmlHelper.AddElement(calculatedElement, "Track");
            XmlHelper.AddElement(calcElem, "Name", this.Name);
            XmlHelper.AddElement(calcElem, "TrackResult", this.Total.ToString("", enUS));
            XmlHelper.AddElement(calcElem, "TrackSNR", this.SNR.ToString(enUS));

        }

        /// <summary>
        /// Keeps a sentence that has a name and a plain score, or that has any aided score.
        /// Duplicates are not merged and no sentence events fire. Load errors end the loop quietly
        /// before totals and SNR are recomputed from what was read.
        /// </summary>
        internal void LoadData(XmlElement xmlElement)
        {
            try
            {
                foreach (XmlNode elemNode in XmlHelper.SelectNodes(xmlElement, "Sentence"))
                {
                    var dat = new QuickSinSentence((XmlElement)elemNode);
                    // Validate
                    if ((dat.Sentence != "" && dat.Score > -1) || dat.ScoreAided > -1) this.sentences.Add(dat);
                }

            }
            catch (XmlException) { } // Ignore
            catch (NullReferenceException) { }
            catch (FormatException) { }

            this.UpdateScore();
        }
        #endregion
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(QuickSinTrack)) return false;
            return Equals((QuickSinTrack)obj);
        }

        /// <summary>
        /// Name plus reference comparison of the sentence lists, so two tracks with identical
        /// content but separate lists are unequal.
        /// </summary>
        public bool Equals(QuickSinTrack other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.Name, this.Name) && Equals(other.sentences, this.sentences);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((this.Name != null ? this.Name.GetHashCode() : 0) * 397) ^ (this.sentences != null ? this.sentences.GetHashCode() : 0);
            }
        }

        public event SnrChangedDelegate SnrChanged;
        public event TotalChangedDelegate TotalChanged;
        public event SentenceAddedDelegate SentenceAdded;
        public event SentenceUpdatedDelgate SentenceUpdated;
    }
}
