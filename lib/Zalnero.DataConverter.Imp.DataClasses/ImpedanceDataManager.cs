/*
 * Gathers tympanograms and reflexes that a reader adds to its two lists, then GetXml writes them
 * to a recorded data element as one Measured block per measurement, all tympanograms before any
 * reflex. Integers are written in invariant culture, and values held in hundredths are divided by
 * 100 to become XML decimals. Ear codes become Left or Right, and reflex frequencies are matched
 * to a pure-tone Stimulus.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using SoltaRia.Data.Himsa.Imp.Format100;
using ZALNERO.Common.XmlTools;

namespace Zalnero.DataConverter.Imp.DataClasses
{
    /// <summary>
    /// The tympanograms (226 Hz probe tone) and reflexes read from a legacy impedance record, written
    /// out as the impedance module's Measured results.
    /// </summary>
    internal class ImpedanceDataManager
    {
        /// <summary>
        /// A reader fills this through AddTympMeasurement; GetXml writes its entries in list order.
        /// </summary>
        internal TympDataSet tympDataSet226 = new TympDataSet();

        internal ReflexDataSet reflexDataSet = new ReflexDataSet();

        /// <summary>
        /// Appends a TympTestData result per tympanogram and a ReflexTestData result per reflex to the
        /// recorded data (hundredths become mmho and ml).
        /// </summary>
        internal void GetXml(XmlElement recordedData)
        {
            foreach (TympMeasurement tymp in tympDataSet226)
            {
                XmlElement measured = XmlHelper.AddElement(recordedData, "Measured");
                XmlHelper.AddElement(measured, "XYDataOrigin", "TympTestData");
                XmlHelper.AddElement(measured, "EarSide", Ear(tymp.Ear));
                // Volume and compliance go out as decimals: a stored 125 becomes 1.25.
                XmlHelper.AddElement(measured, "Volume", Hundredths(tymp.Volume));
                XmlHelper.AddElement(measured, "PeakPressure", Text(tymp.Pressure));
                XmlHelper.AddElement(measured, "PressureGradient", Text(tymp.Gradient));
                XmlHelper.AddElement(measured, "Compliance", Hundredths(tymp.Compliance));
                XmlHelper.AddElement(measured, "Gradient", "Pressure");
                // The probe frequency comes from each tympanogram, while every reflex is written
                // with 226 Hz.
                XmlHelper.AddElement(measured, "ProbeFrequency", Text(tymp.ProbeToneFrequency));
                XmlElement measurement = XmlHelper.AddElement(measured, "Measurement");
                foreach (TympPoint point in tymp.TympPoints)
                {
                    XmlElement xyz = XmlHelper.AddElement(measurement, "XYZData");
                    XmlHelper.AddElement(xyz, "X", Text(point.Pressure));
                    XmlHelper.AddElement(xyz, "Y", Hundredths(point.Admittance));
                    // Every sample gets a fixed Z of 90.
                    XmlHelper.AddElement(xyz, "Z", "90");
                }
            }

            foreach (ReflexMeasurement reflex in reflexDataSet)
            {
                XmlElement measured = XmlHelper.AddElement(recordedData, "Measured");
                XmlHelper.AddElement(measured, "XYDataOrigin", "ReflexTestData");
                XmlHelper.AddElement(measured, "EarSide", Ear(reflex.Ear));
                XmlHelper.AddElement(measured, "Level", Text(reflex.Level));
                XmlHelper.AddElement(measured, "Pressure", Text(reflex.Pressure));
                // If no pure-tone Stimulus has this frequency, FirstOrDefault yields the enum's
                // default value, and that is written.
                XmlHelper.AddElement(measured, "Stimulus", ToneStimulus(reflex.Frequency).ToString());
                // Every reflex is written as ipsilateral.
                XmlHelper.AddElement(measured, "Output", Output.Ipsi.ToString());
                // Duration is the off time minus the on time; for example, on at 100 and off at
                // 600 gives 500.
                XmlHelper.AddElement(measured, "StimulusDuration", Text(reflex.OffTime - reflex.OnTime));
                XmlHelper.AddElement(measured, "ProbeToneFrequency", ProbeToneFrequency._226_Hz.ToString());
                XmlHelper.AddElement(measured, "ReflexDetected", reflex.ReflexDetected ? "true" : "false");
                XmlElement measurement = XmlHelper.AddElement(measured, "Measurement");
                foreach (ReflexPoint point in reflex.ReflexPoints)
                {
                    XmlElement xy = XmlHelper.AddElement(measurement, "XYData");
                    XmlHelper.AddElement(xy, "X", Text(point.Time));
                    XmlHelper.AddElement(xy, "Y", Hundredths(point.Admittance));
                }
            }
        }

        private static Stimulus ToneStimulus(int frequency)
        {
            // Scans the Stimulus values in declaration order and takes the first whose Frequency()
            // equals the given Hz and whose signal type is pure tone.
            return Enum.GetValues(typeof(Stimulus)).Cast<Stimulus>()
                .FirstOrDefault(stimulus => stimulus.Frequency() == frequency && stimulus.NoahSignalType() == ESignalType.pureTone);
        }

        private static string Ear(int ear)
        {
            // Only 1 means left; 0 and any other code become Right.
            return ear == 1 ? "Left" : "Right";
        }

        private static string Text(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static string Hundredths(int value)
        {
            // Dividing by 100.0 avoids integer division, and XmlConvert writes in invariant form;
            // for example, -35 becomes -0.35.
            return XmlConvert.ToString(value / 100.0);
        }
    }
}
