/*
 * Holds one speech audiometry test: a curve of speech points (intensity and score) plus the
 * settings that describe how it was measured, such as ear sides, conduction, measurement type,
 * signal, transducer, material, PTA values and label position. LoadData reads these from the
 * optional children of a "Speech" element, appends its SpeechPoint children to the curve, sorts
 * them and computes the SRT. SaveData writes the same element names back. AddThreshold,
 * DeleteThreshold and Clear edit the curve and raise SpeechDataChanged. The first two recompute
 * the SRT through UpdateSrtValue, which raises SrtChanged only when the value actually moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.AUDData
{
    /// <summary>
    /// Speech-specific test data. Besides the curve it keeps channel 2 settings (ear side,
    /// conduction, dual channel) next to the channel 1 ones, and a computed SRT that is derived
    /// from the curve rather than set directly.
    /// </summary>
    public class SpeechData :TestData, ISpeechData, IComparable, ICloneable
    {
        /// <summary>
        /// Only the ear, condition, conduction and measurement settings come from the caller.
        /// Signal types, transducer, materials, PTAs and dual channel flags keep their field
        /// defaults until LoadData or a setter changes them, and readOnly goes to the base class.
        /// </summary>
        public SpeechData(EarSide earSide, EarSide earSideInCh1, EarSide earSideInCh2, Ch2EarSide ch2EarSide, THCondidtion thCondidtion, ConductionTypes conduction,ConductionTypes conductionCh2, SpeechMeasurementTypes measurementtype,SubMeasurementTypes measurementSubType,bool readOnly):base(readOnly)
        {
            this.ch2EarSide = ch2EarSide;
            this.earSide = earSide;
            this.earSideInCh1 = earSideInCh1;
            this.earSideInCh2 = earSideInCh2;
            this.thCondidtion = thCondidtion;
            this.conduction = conduction;
            this.conductionCh2 = conductionCh2;
            this.measurementtype = measurementtype;
            this.measurementsubtype = measurementSubType;
        }

        /// <summary>
        /// Always Speech, so code that switches on the test type can tell this class apart from
        /// other TestData kinds.
        /// </summary>
        public override TestType TestType
        {
            get
            {
                return TestType.Speech;
            }
        }

        /// <summary>
        /// Every element is optional, and a missing one leaves the field at its constructor or
        /// default value. An element that is present but holds an unknown enum name makes
        /// Enum.Parse throw, and a bad boolean makes bool.Parse throw, so one malformed value stops
        /// the whole load.
        /// </summary>
        public override void LoadData(System.Xml.XmlElement root)
        {
            if (XmlHelper.SelectSingleNode(root, "Speech/Earside") != null)
            {
                this.earSide = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(root, "Speech/Earside").InnerText);
            }
            if (XmlHelper.SelectSingleNode(root, "Speech/EarsideInCh1") != null)
            {
                this.earSideInCh1 = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(root, "Speech/EarsideInCh1").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/EarsideInCh2") != null)
            {
                this.earSideInCh2 = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(root, "Speech/EarsideInCh2").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/Ch2Earside") != null)
            {
                this.ch2EarSide = (Ch2EarSide)Enum.Parse(typeof(Ch2EarSide), XmlHelper.SelectSingleNode(root, "Speech/Ch2Earside").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/THCondidtion") != null)
            {
                this.thCondidtion = (THCondidtion)Enum.Parse(typeof(THCondidtion), XmlHelper.SelectSingleNode(root, "Speech/THCondidtion").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/ConductionTypes") != null)
            {
                this.conduction = (ConductionTypes)Enum.Parse(typeof(ConductionTypes), XmlHelper.SelectSingleNode(root, "Speech/ConductionTypes").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/ConductionTypesCh2") != null)
            {
                this.conductionCh2 = (ConductionTypes)Enum.Parse(typeof(ConductionTypes), XmlHelper.SelectSingleNode(root, "Speech/ConductionTypesCh2").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/DualChannelCh1") != null)
            {
                this.dualChannelCh1 = bool.Parse(XmlHelper.SelectSingleNode(root, "Speech/DualChannelCh1").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/DualChannelCh2") != null)
            {
                this.dualChannelCh2 = bool.Parse(XmlHelper.SelectSingleNode(root, "Speech/DualChannelCh2").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/Measurementtype") != null)
            {
                this.measurementtype = (SpeechMeasurementTypes)Enum.Parse(typeof(SpeechMeasurementTypes), XmlHelper.SelectSingleNode(root, "Speech/Measurementtype").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/MeasurementSubtype") != null)
            {
                this.measurementsubtype = (SubMeasurementTypes)Enum.Parse(typeof(SubMeasurementTypes), XmlHelper.SelectSingleNode(root, "Speech/MeasurementSubtype").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/SignalType") != null)
            {
                this.signalType = (InputTypes)Enum.Parse(typeof(InputTypes), XmlHelper.SelectSingleNode(root, "Speech/SignalType").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/SignalTypeMasking") != null)
            {
                this.signalTypeMasking = (InputTypes)Enum.Parse(typeof(InputTypes), XmlHelper.SelectSingleNode(root, "Speech/SignalTypeMasking").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/TransducerType") != null)
            {
                // The transducer is kept as raw text, not parsed into an enum, so any string
                // stored in the file is accepted.
                this.transducerType = XmlHelper.SelectSingleNode(root, "Speech/TransducerType").InnerText;
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/MaterialType1") != null)
            {
                this.material1 = (SpeechMaterial)Enum.Parse(typeof(SpeechMaterial), XmlHelper.SelectSingleNode(root, "Speech/MaterialType1").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/MaterialType2") != null)
            {
                this.material2 = (Syllabic)Enum.Parse(typeof(Syllabic), XmlHelper.SelectSingleNode(root, "Speech/MaterialType2").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/WrxComment") != null)
            {
                // Goes through the WrxComment property rather than the field, unlike the other
                // values read here.
                WrxComment = XmlHelper.SelectSingleNode(root, "Speech/WrxComment").InnerText;
            }

            if(XmlHelper.SelectSingleNode(root, "Speech/PTA") != null)
            {
                // XmlConvert parses in an invariant format, matching the XmlConvert.ToString calls
                // in SaveData, so the value reads back the same under any culture.
                this.pta_AC = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(root, "Speech/PTA").InnerText);
            }

            if(XmlHelper.SelectSingleNode(root, "Speech/PTA_BC") != null)
            {
                this.pta_BC = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(root, "Speech/PTA_BC").InnerText);
            }

            // X and Y are read independently, so a file holding only one of them leaves the other
            // coordinate at its previous value.
            if (XmlHelper.SelectSingleNode(root, "Speech/LabelCoordinates/X") != null)
            {
                labelCoordinates.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(root, "Speech/LabelCoordinates/X").InnerText);
            }

            if (XmlHelper.SelectSingleNode(root, "Speech/LabelCoordinates/Y") != null)
            {
                labelCoordinates.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(root, "Speech/LabelCoordinates/Y").InnerText);
            }

            // Points are appended to the existing list rather than replacing it, so loading into
            // an object that already has points keeps them as well.
            foreach (System.Xml.XmlElement subnode in XmlHelper.SelectNodes(root, "Speech/SpeechPoint"))
            {
                this.curve.Add((ISpeechPoint)SpeechPoint.CreateFromXml(subnode));
            }
            // The sort must happen before UpdateSrtValue, because the SRT search walks the list in
            // order and relies on neighbouring entries.
            this.curve.Sort();

            // Called last so the SRT reflects the fully loaded and sorted curve. It may raise
            // SrtChanged if the value differs from the stored one.
            UpdateSrtValue();
        }

        /// <summary>
        /// Writes every setting unconditionally, with the same element names LoadData looks for, so
        /// a save followed by a load restores all of them. It returns the parent passed in, not the
        /// new "Speech" element.
        /// </summary>
        public override System.Xml.XmlElement SaveData(System.Xml.XmlElement parent)
        {
            System.Xml.XmlElement root = XmlHelper.AddElement(parent, "Speech");
            XmlHelper.AddElement(root, "Earside", this.EarSide.ToString());
            XmlHelper.AddElement(root, "EarsideInCh1", this.earSideInCh1.ToString());
            XmlHelper.AddElement(root, "EarsideInCh2", this.earSideInCh2.ToString());
            XmlHelper.AddElement(root, "Ch2Earside", this.ch2EarSide.ToString());
            XmlHelper.AddElement(root, "THCondidtion", this.THCondition.ToString());
            XmlHelper.AddElement(root, "ConductionTypes", this.Conduction.ToString());
            XmlHelper.AddElement(root, "ConductionTypesCh2", this.conductionCh2.ToString());
            XmlHelper.AddElement(root, "DualChannelCh1", this.dualChannelCh1.ToString());
            XmlHelper.AddElement(root, "DualChannelCh2", this.dualChannelCh2.ToString());
            XmlHelper.AddElement(root, "Measurementtype", this.Measurementtype.ToString());
            XmlHelper.AddElement(root, "MeasurementSubtype", this.SubMeasurementType.ToString());
            XmlHelper.AddElement(root, "SignalType", this.SignalType.ToString());
            XmlHelper.AddElement(root, "SignalTypeMasking", this.SignalTypeMasking.ToString());
            XmlHelper.AddElement(root, "TransducerType", transducerType);
            XmlHelper.AddElement(root, "MaterialType1", this.material1.ToString());
            XmlHelper.AddElement(root, "MaterialType2", this.material2.ToString());
            XmlHelper.AddElement(root, "WrxComment", this.wrxComment);
            // The PTAs are written even when they still hold their double.MinValue default, so
            // that default also round trips through the file.
            XmlHelper.AddElement(root, "PTA", XmlConvert.ToString(this.pta_AC));
            XmlHelper.AddElement(root, "PTA_BC", XmlConvert.ToString(this.pta_BC));
            

            // Coordinates are nested under their own element, matching the
            // "Speech/LabelCoordinates/X" and "/Y" paths read in LoadData.
            System.Xml.XmlElement labelCoordsNode  = XmlHelper.AddElement(root, "LabelCoordinates");;
            XmlHelper.AddElement(labelCoordsNode, "X", XmlConvert.ToString(this.labelCoordinates.X));
            XmlHelper.AddElement(labelCoordsNode, "Y", XmlConvert.ToString(this.labelCoordinates.Y));

            // Each point is cast to SpeechPoint to reach SaveToXml, so a curve holding another
            // ISpeechPoint implementation makes this cast throw InvalidCastException.
            foreach (var sp in curve)
            {
                ((SpeechPoint)sp).SaveToXml(root);
            }
            return parent;
        }

        #region Properties

        /// <summary>
        /// Type of Speech
        /// </summary>
        public SpeechMaterial SpeechType
        {
            get { return material1; }
            set { material1 = value; }
        }

        /// <summary>
        /// Type of Syllabic
        /// </summary>
        public Syllabic SyllabicType
        {
            get { return material2; }
            set { material2 = value; }
        }

        /// <summary>
        /// Signal Type of masking
        /// </summary>
        public InputTypes SignalTypeMasking
        {
            get { return this.signalTypeMasking; }
            set { this.signalTypeMasking = value; }
        }

        /// <summary>
        /// Gets or sets the signal type.
        /// </summary>
        /// <value>The signal type.</value>
        public InputTypes SignalType
        {
            get { return signalType; }
            set { signalType = value; }
        }

        /// <summary>
        /// Gets or sets the ear side.
        /// </summary>
        /// <value>The ear side.</value>
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                // The field is updated before the event is raised, so handlers read the new side.
                // The event is raised only when at least one handler is attached and the curve is
                // non-empty, and it passes the first point as the changed item.
                earSide = value;
                if (this.SpeechDataChanged != null && curve.Count > 0)
                {
                    SpeechDataChanged(this, SpeechDataChangeType.Changed, this.curve[0]);
                }
            }
        }
        public EarSide EarSideInCh1
        {
            get { return earSideInCh1; }
            set { earSideInCh1 = value; }
        }
        public EarSide EarSideInCh2
        {
            get { return earSideInCh2; }
            set { earSideInCh2 = value; }
        }
        public Ch2EarSide Ch2EarSide
        {
            get { return ch2EarSide; }
            set { ch2EarSide = value; }
        }

        /// <summary>
        /// Gets the conduction (AC/BC).
        /// </summary>
        /// <value>The conduction.</value>
        public ConductionTypes Conduction
        {
            // Read-only here, so channel 1 conduction can change only through the constructor or
            // LoadData, unlike ConductionCh2.
            get { return conduction; }
        }

        /// <summary>
        /// Gets or sets the conduction of channel 2.
        /// </summary>
        /// <value>The conductionCh2.</value>
        public ConductionTypes ConductionCh2
        {
            get { return conductionCh2; }
            set { conductionCh2 = value; }
        }

        //dual channel status
        public bool DualChannelCh1
        {
            get { return dualChannelCh1; }
            set { dualChannelCh1 = value; }
        }
        public bool DualChannelCh2
        {
            get { return dualChannelCh2; }
            set { dualChannelCh2 = value; }
        }

        /// <summary>
        /// Gets the type of the measurement.
        /// </summary>
        /// <value>The type of the measurement.</value>
        public SpeechMeasurementTypes Measurementtype
        {
            get { return measurementtype; }
        }

        /// <summary>
        /// Gets the type of the sub measurement.
        /// </summary>
        /// <value>The type of the sub measurement.</value>
        public SubMeasurementTypes SubMeasurementType
        {
            get { return measurementsubtype; }
        }

        /// <summary>
        /// 系统设置 - 阈值状态 - 短言阈值状态.
        /// </summary>
        /// <value>The THCondition.</value>
        public THCondidtion THCondition //status of speech
        {
            get { return thCondidtion; }
            set { thCondidtion = value; }
        }

        /// <summary>
        /// 获取言语曲线数据.
        /// </summary>
        /// <value>The curve.</value>
        public IEnumerable<ISpeechPoint> Curve
        {
            // Returns the live list typed as IEnumerable, so readers see later edits but are meant
            // to change it only through AddThreshold, DeleteThreshold or Clear.
            get { return curve; }
        }

        /// <summary>
        /// 言语WRX分析高级备注.
        /// </summary>
        /// <value>The WRX comment.</value>
        public string WrxComment
        {
            get { return wrxComment; }
            set { wrxComment = value; }
        }


        public double PTA_AC
        {
            get { return pta_AC; }
            set { pta_AC = value; }
        }

        /// <summary>
        /// 言语测试骨导PTA.
        /// </summary>
        /// <value>The PT a_ BC.</value>
        public double PTA_BC
        {
            get { return pta_BC; }
            set { pta_BC = value; }
        }

        /// <summary>
        /// Gets or sets the transducer.
        /// </summary>
        /// <value>The transducer.</value>
        public string Transducer
        {
            get { return transducerType; }
            set { transducerType = value; }
        }

        /// <summary>
        /// Gets the SRT.
        /// </summary>
        /// <value>The SRT.</value>
        public double SRT
        {
            // Holds double.MinValue after UpdateSrtValue finds no usable point. Before the first
            // update it is 0.0.
            get { return srt; }
        }
        /// <summary>
        /// Passes this whole instance, including its curve, to BonningHausRoser together with the
        /// normative value at 50 percent.
        /// </summary>
        public double BonningHaus(double normativeCurveAt50Pct)
        {
            return BonningHausRoser.BonningHaus(this, normativeCurveAt50Pct);
        }
        #endregion

        #region Fields

        /// <summary>
        /// Written only by UpdateSrtValue, so the only way to change it is to change the curve.
        /// </summary>
        private double srt = 0.0;
        private bool dualChannelCh1 = false; //Whether speech test use dual ch in ch1
        private bool dualChannelCh2 = false; //Whether speech test use dual ch in ch2
        #endregion
        #region Private Members

        protected EarSide earSide = EarSide.None;
        protected EarSide earSideInCh1 = EarSide.None;
        protected EarSide earSideInCh2 = EarSide.None;
        protected Ch2EarSide ch2EarSide = Ch2EarSide.None;
        protected THCondidtion thCondidtion = THCondidtion.None;
        protected ConductionTypes conduction = ConductionTypes.AC;
        protected ConductionTypes conductionCh2 = ConductionTypes.AC;
        protected SpeechMeasurementTypes measurementtype = SpeechMeasurementTypes.None;
        protected SubMeasurementTypes measurementsubtype = SubMeasurementTypes.None;
        protected InputTypes signalType = InputTypes.None;
        protected InputTypes signalTypeMasking = InputTypes.None;
        protected string transducerType = TransducerTypes.NONE.ToString();
        protected SpeechMaterial material1 = SpeechMaterial.None;
        protected Syllabic material2 = Syllabic.None;
        private string wrxComment = "";
        /// <summary>
        /// Both PTAs start at double.MinValue, the same value UpdateSrtValue uses when no SRT can
        /// be found.
        /// </summary>
        private double pta_AC = double.MinValue;
        
        private double pta_BC = double.MinValue;

        
        /// <summary>
        /// LoadData and the add path of AddThreshold keep this list sorted. Replacing a point in
        /// place at the same intensity does not re-sort it.
        /// </summary>
        private List<ISpeechPoint> curve = new List<ISpeechPoint>();
        #endregion

        #region Public Methods

        /// <summary>
        /// Updates the SRT value from the curve.
        /// </summary>
        private void UpdateSrtValue()
        {
            // Scans the curve in list order for either a point scored exactly 50 or a pair of
            // neighbouring points that bracket 50. Only points with Normal status count, and a
            // point with any other status breaks a pair in progress.
            SpeechPoint point1 = null;
            SpeechPoint point2 = null;
            SpeechPoint exact50 = null;

            foreach (SpeechPoint sp in curve)
            {
                if (sp.Status != ThresholdStatus.Normal)
                {
                    // A non-normal point between two candidates means they are not adjacent
                    // measurements, so the pending lower point is dropped.
                    point1 = null;
                    continue;
                }

                // Only the first point scored exactly 50 is kept. It is preferred over
                // interpolation in the choice below.
                if (exact50 == null && sp.Score == 50)
                {
                    exact50 = sp;
                }

                // The point above 50 must come directly after a below-50 point. The loop stops
                // here, so a score of exactly 50 later in the list is never seen.
                if (point1 != null && sp.Score > 50)
                {
                    point2 = sp;
                    break;
                }
                if (sp.Score < 50)
                {
                    point1 = sp;
                }
                else
                {
                    // A score of 50 or more with no pending lower point resets the pair, so the
                    // bracket always spans one step that crosses 50.
                    point1 = null;
                }
            }

            double srt;
            // Linear interpolation to the 50 percent score. For example, with points at (40, 45)
            // and (50, 55): 40 + (50 − 45) × (10 / 10) = 45. When neither an exact 50 nor a
            // bracketing pair exists, the SRT becomes double.MinValue.
            if (exact50 != null)
                srt = exact50.Intensity;
            else if (point1 != null && point2 != null)
                srt = point1.Intensity + (50 - point1.Score) * ((point2.Intensity - point1.Intensity) / (point2.Score - point1.Score));
            else
                srt = double.MinValue;

            // SrtChanged fires only on a real change, so repeated updates with the same curve are
            // silent. Because the field starts at 0.0, the first update on an empty curve does
            // fire, with double.MinValue.
            if (srt == this.SRT)
                return;

            this.srt = srt;
            if (this.SrtChanged != null)
                SrtChanged(this, srt);
        }

        /// <summary>
        /// Adds a threshold.
        /// </summary>
        /// <param name="threshold">The intensity of threshold.</param>
        public void AddThreshold(ISpeechPoint threshold)
        {
            // A null point is ignored and no event is raised.
            if (threshold == null)
                return;

            // When the measurement type is the enum's zero value, the curve holds a single point,
            // and the new one replaces the first entry. This branch does not return, so execution
            // continues to the intensity match below.
            if (measurementtype == 0 && curve.Count > 0)
            {
                if (this.SpeechDataChanged != null)
                {
                    this.SpeechDataChanged(this, SpeechDataChangeType.Removed, this.curve[0]);
                }
                curve[0] = threshold;
                UpdateSrtValue();
                if (this.SpeechDataChanged != null)
                {
                    this.SpeechDataChanged(this, SpeechDataChangeType.Added, threshold);
                }
            }
            // There is at most one point per intensity. A new point at an existing intensity
            // replaces the old one whatever its score, keeps its list position and raises Changed
            // rather than Added.
            if (curve.Any(n => n.Intensity == threshold.Intensity))
            {
                int index = curve.IndexOf(curve.First(n => n.Intensity == threshold.Intensity));
                curve[index] = threshold;
                UpdateSrtValue();
                if (this.SpeechDataChanged != null)
                    this.SpeechDataChanged(this, SpeechDataChangeType.Changed, threshold);
            }
            else
            {
                // A new intensity is appended and the list is re-sorted, so the SRT search sees
                // the point in its ordered place.
                curve.Add(threshold);
                curve.Sort();

                // The SRT is updated before the event, so SpeechDataChanged handlers already see
                // the new SRT.
                UpdateSrtValue();

                if (this.SpeechDataChanged != null)
                    this.SpeechDataChanged(this, SpeechDataChangeType.Added, threshold);
            }
        }

        /// <summary>
        /// Checks whether there is a point at specified intensity and score
        /// </summary>
        /// <param name="intensity">Intensity value.</param>
        /// <param name="score">Score value.</param>
        /// <returns>Index of point.</returns>
        public int FindPoint(int intensity, int score)
        {
            // Requires both intensity and score to match exactly and returns the first match in
            // list order. The not-found value is int.MinValue, not -1, so callers must test for
            // that value.
            for (int i = 0; i < curve.Count; ++i)
            {
                if (intensity == curve[i].Intensity && score == curve[i].Score)
                {
                    return i;
                }
            }

            return int.MinValue;
        }

        /// <summary>
        /// Checks for a point withing the specified intensity, score margin.
        /// </summary>
        /// <param name="intensity">Intensity.</param>
        /// <param name="score">Score.</param>
        /// <param name="intensityMargin">Intensity margin.</param>
        /// <param name="scoreMargin">Score Margin.</param>
        /// <returns>Index of the point.</returns>
        public int FindPoint(int intensity, int score, int intensityMargin, int scoreMargin)
        {
            // Both margins are inclusive. For example, intensity 42 with margin 5 matches a point
            // at 40, since 35 ≤ 42 ≤ 45. The first point in list order that fits is returned,
            // which may not be the nearest one.
            for (int i = 0; i < curve.Count; ++i)
            {
                if (intensity >= curve[i].Intensity - intensityMargin &&
                    (intensity <= curve[i].Intensity + intensityMargin) &&
                    (score >= curve[i].Score - scoreMargin) && (score <= curve[i].Score + scoreMargin))
                {
                    return i;
                }
            }

            return int.MinValue;
        }

        public ISpeechPoint FindPoint(double intensity)
        {
            // Returns null when no point has exactly this intensity.
            return this.curve.FirstOrDefault(t => intensity == t.Intensity);
        }

        /// <summary>
        /// Stops at the first point with the given intensity and removes it only if its score also
        /// matches. The return value is true whenever that intensity is found, even when the score
        /// differs and nothing is removed.
        /// </summary>
        public bool DeleteThreshold(double intensity, int score)
        {
            bool succeeded = false;
            for (int i = 0; i < curve.Count; ++i)
            {
                ISpeechPoint sp = curve[i];
                if (sp.Intensity == intensity)
                {
                    if (sp.Score == score)
                    {
                        curve.RemoveAt(i);
                        // The SRT is recomputed before the Removed event, and the event carries
                        // the removed point, which is no longer in the curve.
                        UpdateSrtValue();

                        if (this.SpeechDataChanged != null)
                            this.SpeechDataChanged(this, SpeechDataChangeType.Removed, sp);
                    }

                    succeeded = true;
                    break;
                }
            }

            return succeeded;
        }

        #endregion

        #region Events

        /// <summary>
        /// Speech data changed event
        /// </summary>
        public event SpeechDataChangedDelegate SpeechDataChanged;

        /// <summary>
        /// Raised only from UpdateSrtValue, with the new SRT, which may be double.MinValue.
        /// </summary>
        public event SrtChangedDelegate SrtChanged;
        #endregion


        #region IComparable Members

        /// <summary>
        /// Compares the current object with another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object</param>
        public int CompareTo(object obj)
        {
            //Speech data doesn't have frequency

            if (this.earSide != ((SpeechData)obj).EarSide || this.ch2EarSide != ((SpeechData)obj).ch2EarSide || this.thCondidtion != ((SpeechData)obj).thCondidtion || this.conduction != ((SpeechData)obj).conduction || this.measurementtype != ((SpeechData)obj).measurementtype || this.measurementsubtype != ((SpeechData)obj).measurementsubtype ||
                (this.transducerType != ((SpeechData)obj).transducerType) || signalType != ((SpeechData)obj).signalType || signalTypeMasking != ((SpeechData)obj).signalTypeMasking)
            {
                // Returns 1 when any of the listed settings differs and 0 when all match, so it
                // acts as an equality test and never returns −1. The curve, channel 1 and 2 ear
                // sides, ConductionCh2, materials and dual channel flags are not compared. A
                // non-SpeechData argument throws on the cast.
                return 1;
            }
            return 0;
        }

        #endregion

        #region Clone

        /// <summary>
        /// MemberwiseClone copies every field, including readOnly, the SRT and the event delegates,
        /// so the clone starts with the same handlers. Only the curve gets a new list, filled with
        /// each point's own Clone, so edits to the clone's list do not touch the original's list.
        /// </summary>
        public object Clone()
        {
            SpeechData obj = this.MemberwiseClone() as SpeechData;
            obj.curve = new List<ISpeechPoint>();
            foreach (var sp in this.curve)
            {
                obj.curve.Add((sp as SpeechPoint).Clone() as ISpeechPoint);
            }
            return obj;
        }

        internal SpeechData CloneAsWritable()
        {
            // The copy is made writable, while the original keeps its own readOnly flag.
            SpeechData readOnlyObject = (SpeechData)this.Clone();
            readOnlyObject.readOnly = false;
            return readOnlyObject;
        }

        /// <summary>
        /// Clears only SpeechDataChanged; SrtChanged handlers stay attached. This is relevant for
        /// clones, which inherit handlers from MemberwiseClone.
        /// </summary>
        internal void ResetEvent()
        {
            this.SpeechDataChanged = null;
        }


        //Fire changed event.
        public void FireSpeechDataChanged()
        {
            // There is no check here, so callers must ensure a handler is attached and the curve
            // has at least one point. Otherwise the call throws.
            this.SpeechDataChanged(this, SpeechDataChangeType.Changed, this.curve[0]);
        }
        #endregion

        /// <summary>
        /// Removed is raised for each point while it is still in the list, and only then is the
        /// list emptied. UpdateSrtValue is not called, so SRT keeps its value from before the
        /// clear.
        /// </summary>
        public void Clear()
        {
            if (this.SpeechDataChanged != null)
            {
                foreach (var sp in this.Curve)
                {
                    this.SpeechDataChanged(this, SpeechDataChangeType.Removed, sp);
                }
            }
            this.curve.Clear();
        }
    }
}
