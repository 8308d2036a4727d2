/*
 * Writes a fitting-prescription element under a destination element, using a session element as
 * the source. The new element's own name is the converted prescription name, and its single child,
 * ReserveGain, holds a converted gain label. Both conversions go through the base class Convert
 * using the two static tables here. A session with no REIG subtest instead gets a fixed Berger
 * element holding Gain0.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace Zalnero.DataConverter.Rem
{
    /// <summary>
    /// Contains methods and tables used by the various test data converters.
    /// </summary>
    internal class FittingPrescriptionConverter : Zalnero.DataConverter.Common.ConverterHelper
    {
        #region Tables and their generation

        private static readonly Dictionary<string, string> fittingPrescriptionNameConverter;
        private static readonly Dictionary<string, string> fittingPrescriptionGainConverter;

        static FittingPrescriptionConverter()
        {
            fittingPrescriptionNameConverter = new Dictionary<string, string>();
            fittingPrescriptionGainConverter = new Dictionary<string, string>();

            // An empty source name maps to Berger and an empty gain maps to Gain0. Blank fields
            // therefore get the same result as a session without REIG.
            fittingPrescriptionNameConverter.Add("", "Berger");
            fittingPrescriptionNameConverter.Add("Berger", "Berger");
            fittingPrescriptionNameConverter.Add("Pogo1", "Pogo1");
            fittingPrescriptionNameConverter.Add("Pogo2", "Pogo2");
            fittingPrescriptionNameConverter.Add("Half Gain", "Half_Gain");
            fittingPrescriptionNameConverter.Add("Third Gain", "Third_Gain");
            // The mapped names become XML element names, where spaces and slashes are not legal,
            // so those characters are replaced with underscores.
            fittingPrescriptionNameConverter.Add("NAL-R", "NAL_R");
            fittingPrescriptionNameConverter.Add("NAL-RP", "NAL_RP");
            fittingPrescriptionNameConverter.Add("NAL-NL1", "NAL_NL1");
            fittingPrescriptionNameConverter.Add("DSL mi/o", "DSL_mi_o");

            fittingPrescriptionGainConverter.Add("", "Gain0");
            fittingPrescriptionGainConverter.Add("0", "Gain0");
            fittingPrescriptionGainConverter.Add("5", "Gain5");
            fittingPrescriptionGainConverter.Add("10", "Gain10");
            fittingPrescriptionGainConverter.Add("15", "Gain15");
            fittingPrescriptionGainConverter.Add("20", "Gain20");
            fittingPrescriptionGainConverter.Add("25", "Gain25");
        }

        #endregion

        #region FittingPrescription
        internal void WriteFittingPrescription(XmlElement destElement, XmlElement sessionElement)
        {
            // The REIG check must come first, because without it the prescription name and gain
            // are never looked up.
            if (XmlHelper.SelectSingleNode(sessionElement, "Test/Settings/SubTest/REIG") == null)
            {
                // No reserve gain for this session, so no fitting prescription
                XmlElement fittingPrescriptionDestElement;
                fittingPrescriptionDestElement = XmlHelper.AddElement(destElement, "Berger");
                XmlHelper.AddElement(fittingPrescriptionDestElement, "ReserveGain", "Gain0");
                return;
            }

            string fitPrescriptionName = Convert(sessionElement, "FitPrescriptionName", fittingPrescriptionNameConverter);
            // The prescription name itself becomes the element name; for example, "NAL-R" in the
            // session produces an element named NAL_R.
            XmlElement fittingPrescriptionElement = XmlHelper.AddElement(destElement, fitPrescriptionName);

            string reserveGain = Convert(sessionElement, "ReserveGain", fittingPrescriptionGainConverter);
            XmlHelper.AddElement(fittingPrescriptionElement, "ReserveGain", reserveGain);
        }
        #endregion

    }
}
