/*
 * Holds an automatic tone threshold measurement for one ear and reads and writes it as XML under
 * an "Auto" element. One constructor builds an empty measurement from settings. The other parses
 * the settings and each AutoPoint child from a stored element. SaveData writes the same element
 * names, so its output has the shape the XML constructor reads. Curve exposes only points whose
 * unmasked threshold status is defined.
 */
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.Logger;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.Types.Signal;
using SoltaRia.DependenciesCloned.AUDData.Interface;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.XmlWrapping;

namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    internal class AutoData : ToneData
    {
       public AutoData(EarSide side, THCondidtion thCondition, ConductionTypes conduction, SubMeasurementTypes subMeasurementtype, bool readOnly) 
            : base(side, thCondition, conduction, subMeasurementtype, readOnly)
        {
        }

        public AutoData(XElement root, bool readOnly)
            : base(readOnly)
        {
            // A fixed en-us culture keeps number text independent of the machine locale; SaveData
            // passes the same culture to the points.
            var culture = new CultureInfo("en-us");

            var autoNode = root.SelectSingleNode("Auto/Earside");
            // Enum.Parse throws ArgumentException when the text is not a name or number of the
            // enum.
            this.earside = (EarSide)Enum.Parse(typeof(EarSide), autoNode.InnerText());

            autoNode = root.SelectSingleNode("Auto/ConductionTypes");
            this.conduction = (ConductionTypes)Enum.Parse(typeof(ConductionTypes), autoNode.InnerText());

            autoNode = root.SelectSingleNode("Auto/SignalType");
            this.signalType = (InputTypes)Enum.Parse(typeof(InputTypes), autoNode.InnerText());

            autoNode = root.SelectSingleNode("Auto/PresentationType");
            this.presentationType = (PulseType)Enum.Parse(typeof(PulseType), autoNode.InnerText());

            autoNode = root.SelectSingleNode("Auto/Bekesy");
            this.IsBekesy = bool.Parse(autoNode.InnerText());

            var autoPointNodeList = root.SelectNodes("Auto/AutoPoint");
            // The sub-measurement type is not stored in the XML, so every loaded measurement gets
            // HL.
            this.subMeasurementtype = SubMeasurementTypes.HL;
            foreach (XElement autopointnode in autoPointNodeList)
            {
                base.curve.Add(new AutoPoint(autopointnode, culture));
            }
        }

        public override XElement SaveData(XElement measuredElement)
        {
            var culture = new CultureInfo("en-us");
            var autoElement = XmlHelper.AddElement(measuredElement, "Auto");
            XmlHelper.AddElement(autoElement, "Earside", this.Earside.ToString());
            XmlHelper.AddElement(autoElement, "ConductionTypes", this.Conduction.ToString());
            XmlHelper.AddElement(autoElement, "SignalType", this.signalType.ToString());
            XmlHelper.AddElement(autoElement, "PresentationType", this.presentationType.ToString());
            XmlHelper.AddElement(autoElement, "Bekesy", this.IsBekesy.ToString());

            // The cast requires every curve entry to be an AutoPoint; any other point type throws
            // InvalidCastException.
            foreach (var point in this.curve)
            {
                ((AutoPoint)point).SaveAsXML(autoElement, culture);
            }

            return measuredElement;
        }

        public override TestType TestType
        {
            get
            {
                // The Bekesy flag alone selects the test type: true gives Bekesy, false gives
                // HughsonWestlake.
                if (this.IsBekesy)
                {
                    return TestType.Bekesy;
                }
                else
                {
                    return TestType.HughsonWestlake;
                }
            }
        }

        public bool IsBekesy { get; set; }

        public override ToneCurve Curve
        {
            get
            {
                ToneCurve Curves = new ToneCurve();
                // A new ToneCurve is built on each call. For example, three stored points with one
                // Undefined give two, and adding or removing on the result leaves the stored curve
                // unchanged.
                Curves.AddRange(this.curve.Where(Q => Q.UmaskedThresholdStatus != ThresholdStatus.Undefined).ToList());
                return Curves;
            }
        }
    }
}
