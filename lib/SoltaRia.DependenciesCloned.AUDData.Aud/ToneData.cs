/*
 * Holds one tone audiogram curve and converts it to and from a ToneData element. LoadData reads
 * six enum children with fallbacks, then parses each TonePoint child. SaveData writes the same
 * children by enum name, followed by each point. Both use a fixed en-US culture so saved numbers
 * read back unchanged whatever the thread culture.
 */
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.Types.Signal;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.XmlWrapping;

namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    /// <summary>
    /// One tone audiogram curve: ear, conduction, aided condition, kind of level, signal and its
    /// thresholds. Stored as a ToneData element.
    /// </summary>
    internal class ToneData : TestData
    {
        protected EarSide earside;
        protected ConductionTypes conduction;
        protected THCondidtion thCondition;
        protected SubMeasurementTypes subMeasurementtype;
        protected InputTypes signalType;
        protected PulseType presentationType;
        /// <summary>
        /// Created with the object; this class only clears and refills it, so Curve hands out the
        /// same list each time.
        /// </summary>
        protected ToneCurve curve = new ToneCurve();

        /// <summary>
        /// signalType and presentationType are not set here and keep their zero members, Tone and
        /// Multi.
        /// </summary>
        public ToneData(EarSide side, THCondidtion thCondition, ConductionTypes conduction, SubMeasurementTypes subMeasurementtype, bool readOnly)
            : base(readOnly)
        {
            earside = side;
            this.thCondition = thCondition;
            this.conduction = conduction;
            this.subMeasurementtype = subMeasurementtype;
        }

        /// <summary>
        /// Reads a curve written by SaveData.
        /// </summary>
        public ToneData(XElement toneDataElement, bool readOnly)
            : base(readOnly)
        {
            LoadData(toneDataElement);
        }

        /// <summary>
        /// Leaves every field at its zero member, for example earside Right and conduction AC,
        /// until the subclass sets them.
        /// </summary>
        protected ToneData(bool readOnly)
            : base(readOnly)
        {
        }

        public EarSide Earside
        {
            get { return earside; }
        }

        public ConductionTypes Conduction
        {
            get { return conduction; }
        }

        public THCondidtion THCondition
        {
            get { return thCondition; }
        }

        public SubMeasurementTypes SubMeasurementType
        {
            get { return subMeasurementtype; }
        }

        public override TestType TestType
        {
            get { return TestType.Tone; }
        }

        public virtual ToneCurve Curve
        {
            get { return curve; }
        }

        /// <summary>
        /// Adds the threshold, replacing one at the same frequency; the curve stays ordered by
        /// frequency.
        /// </summary>
        public void AddThreshold(TonePoint tonePoint)
        {
            // Removing first keeps frequencies unique: with curve 500, 1000, 2000, adding 1000
            // replaces that point and adding 750 lands second after the sort.
            curve.RemoveAll(point => point.Frequency == tonePoint.Frequency);
            curve.Add(tonePoint);
            curve.Sort((a, b) => a.Frequency.CompareTo(b.Frequency));
        }

        public override void LoadData(XElement toneDataElement)
        {
            // en-US fixes '.' as the decimal separator, the same culture SaveData writes with.
            var culture = new CultureInfo("en-us");
            // Each missing or unreadable child falls back to its default; only Earside falls back
            // to Undefined, so a file without Conduction reads as AC.
            earside = XmlHelper.ReadValue(toneDataElement, "Earside", EarSide.Undefined);
            conduction = XmlHelper.ReadValue(toneDataElement, "Conduction", ConductionTypes.AC);
            thCondition = XmlHelper.ReadValue(toneDataElement, "THCondition", THCondidtion.Unaided);
            subMeasurementtype = XmlHelper.ReadValue(toneDataElement, "SubMeasurementType", SubMeasurementTypes.HL);
            signalType = XmlHelper.ReadValue(toneDataElement, "SignalType", InputTypes.Tone);
            presentationType = XmlHelper.ReadValue(toneDataElement, "PresentationType", PulseType.Single);
            // Clearing first makes a reload replace the points instead of appending; loaded points
            // keep document order and are neither sorted nor deduplicated.
            curve.Clear();
            // TonePoint's constructor throws when a point lacks Frequency or Intensity.
            curve.AddRange(XmlHelper.SelectNodes(toneDataElement, "TonePoint").Select(point => new TonePoint(point, culture)));
        }

        public override XElement SaveData(XElement root)
        {
            var culture = new CultureInfo("en-us");
            XElement toneData = XmlHelper.AddElement(root, "ToneData");
            // Enum names, not numbers, are written, which is what LoadData reads back.
            XmlHelper.AddElement(toneData, "Earside", earside.ToString());
            XmlHelper.AddElement(toneData, "Conduction", conduction.ToString());
            XmlHelper.AddElement(toneData, "THCondition", thCondition.ToString());
            XmlHelper.AddElement(toneData, "SubMeasurementType", subMeasurementtype.ToString());
            XmlHelper.AddElement(toneData, "SignalType", signalType.ToString());
            XmlHelper.AddElement(toneData, "PresentationType", presentationType.ToString());
            foreach (TonePoint point in curve)
            {
                // Each point writes its own element name and omits IntensityMasked when it is
                // int.MinValue.
                point.SaveAsXML(toneData, culture);
            }

            return root;
        }
    }
}
