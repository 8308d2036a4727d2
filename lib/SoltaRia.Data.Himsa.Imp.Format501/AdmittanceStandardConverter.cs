/*
 * Converts one ear's impedance results between the session XML document and the format 501 object
 * model. FromRalviNor selects Measured elements under the recorded data by their XYDataOrigin and
 * keeps the valid tympanograms. It then appends the wideband tympanograms and maps the valid
 * reflexes of the three origins in ReflexOrigins. AddToRalviNor goes the other way: it builds
 * Test/Data/RecordedData with one Measured element per tympanogram and per reflex. On the way,
 * complex G/B admittances become magnitudes and phases, and enums are mapped back through
 * ToStimulus and ToProbeTone. Numbers are written culture-invariantly, with doubles rounded to
 * four decimals.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using HIMSA.Admittance.Format501;
using SoltaRia.Data.Himsa.Imp.Format100;
using SoltaRia.Data.Himsa.Imp.Format501.Extensions;
using SoltaRia.DependenciesCloned.XmlTools;
using TestType = SoltaRia.Data.Himsa.Imp.Format100.TestType;

namespace SoltaRia.Data.Himsa.Imp.Format501
{
    /// <summary>
    /// Encodes one ear's impedance results of a session document in format 501 and decodes format 501
    /// back into session document results (Measured elements as the impedance module writes them).
    /// </summary>
    internal static class AdmittanceStandardConverter
    {
        /// <summary>
        /// This path is relative to the document element, which is where the queries start.
        /// </summary>
        private const string RecordedDataPath = "Session/Test/Data/RecordedData";

        /// <summary>
        /// Both directions share this table, which ties each origin name to its 501 kind and
        /// session test type.
        /// </summary>
        private static readonly (string Origin, ReflexTest_TypeTestType Kind, TestType TestType)[] ReflexOrigins =
        {
            ("ReflexTestData", ReflexTest_TypeTestType.ReflexGrowth, TestType.ReflexGrowth),
            ("ReflexDecayTestData", ReflexTest_TypeTestType.ReflexDecay, TestType.ReflexDecay),
            ("ReflexLatencyTestData", ReflexTest_TypeTestType.ReflexLatency, TestType.ReflexLatency),
        };

        /// <summary>
        /// The tympanograms (plain and wideband) and reflexes of an ear's session document.
        /// </summary>
        internal static HIMSAAdmittanceStandard FromRalviNor(XmlDocument earDocument)
        {
            var tympanograms = new List<TympanogramTest_Type>();
            // Only Measured elements whose XYDataOrigin is TympTestData count as plain
            // tympanograms, and those that fail IsValid are dropped.
            foreach (XmlElement measured in XmlHelper.SelectNodes(earDocument.DocumentElement, RecordedDataPath + "/Measured[./XYDataOrigin = 'TympTestData']"))
            {
                var tympanogram = new TympanogramTest_Type();
                tympanogram.LoadFromXml(measured);
                if (tympanogram.IsValid())
                {
                    tympanograms.Add(tympanogram);
                }
            }

            // WbtCollection reads the wideband tympanograms from the whole document; they are
            // added after the plain ones, with no IsValid check here.
            var wideband = new WbtCollection();
            wideband.LoadFromXml(earDocument);
            tympanograms.AddRange(wideband.Tymps.Select(tymp => tymp.As501));

            var reflexes = new List<ReflexTest_Type>();
            foreach (var origin in ReflexOrigins)
            {
                // Each origin name goes into the XPath string literal as it stands, and the
                // results are read in table order: growth, then decay, then latency.
                foreach (XmlElement measured in XmlHelper.SelectNodes(earDocument.DocumentElement, RecordedDataPath + $"/Measured[./XYDataOrigin = '{origin.Origin}']"))
                {
                    // The row's session test type is passed in, and reflexes that are not valid
                    // are skipped.
                    var reflex = new Reflex(origin.TestType, measured);
                    if (reflex.IsValid)
                    {
                        reflexes.Add(ToReflexTest(reflex, origin.Kind));
                    }
                }
            }

            return new HIMSAAdmittanceStandard
            {
                TympanogramTest = tympanograms.ToArray(),
                ReflexTest = reflexes.ToArray(),
            };
        }

        /// <summary>
        /// Appends a test to the session element whose recorded data holds the format's tympanograms
        /// and reflexes as Measured results of the ear.
        /// </summary>
        internal static void AddToRalviNor(HIMSAAdmittanceStandard data, XmlElement session, string earSide)
        {
            // Each call adds a new Test element to the session, so calling twice gives two tests.
            XmlElement recordedData = XmlHelper.AddElement(XmlHelper.AddElement(XmlHelper.AddElement(session, "Test"), "Data"), "RecordedData");
            // An empty Settings/TypeSettings pair comes before the Measured results.
            XmlHelper.AddElement(XmlHelper.AddElement(recordedData, "Settings"), "TypeSettings");

            // A null array counts as empty here, and the same holds for the reflexes below.
            foreach (TympanogramTest_Type tympanogram in data.TympanogramTest ?? new TympanogramTest_Type[0])
            {
                AddTympanogram(XmlHelper.AddElement(recordedData, "Measured"), tympanogram, earSide);
            }

            foreach (ReflexTest_Type reflex in data.ReflexTest ?? new ReflexTest_Type[0])
            {
                AddReflex(XmlHelper.AddElement(recordedData, "Measured"), reflex, earSide);
            }
        }

        private static ReflexTest_Type ToReflexTest(Reflex reflex, ReflexTest_TypeTestType kind)
        {
            // UndefInt marks a missing frequency; the matching Specified flags are cleared for it.
            short frequency = reflex.Frequency.Frequency();
            short probe = reflex.ProbeFreq.Frequency();
            // Any output other than Contra becomes Ipsilateral, and decay and latency follow the
            // same UndefInt rule as the frequencies.
            return new ReflexTest_Type
            {
                TestType = kind,
                StimulusFrequency = frequency,
                StimulusFrequencySpecified = frequency != NoahDefinitions.UndefInt,
                StimulusSignal = ToSignal(reflex.SignalType.NoahSignalType()),
                StimulusOutput = reflex.SignalOutput == Output.Contra ? ReflexOutput_Type.Contralateral : ReflexOutput_Type.Ipsilateral,
                StimulusLevel = reflex.SignalLevel,
                Pressure = reflex.Pressure,
                ProbeFrequency = probe,
                ProbeFrequencySpecified = probe != NoahDefinitions.UndefInt,
                ReflexDetected = reflex.ReflexDetected,
                DecayValue = reflex.DecayValue,
                DecayValueSpecified = reflex.DecayValue != NoahDefinitions.UndefInt,
                LatencyValue = reflex.LatencyValue,
                LatencyValueSpecified = reflex.LatencyValue != NoahDefinitions.UndefInt,
                ReflexPoints = reflex.Select(point => point.ReflexValuePointMeasured).ToArray(),
            };
        }

        /// <summary>
        /// The four noise kinds map one to one; every other signal type, undefined included,
        /// becomes PureTone.
        /// </summary>
        private static ReflexSignal_Type ToSignal(ESignalType signal)
        {
            switch (signal)
            {
                case ESignalType.narrowBandNoise:
                    return ReflexSignal_Type.NarrowBandNoise;
                case ESignalType.broadBandNoise:
                    return ReflexSignal_Type.BroadBandNoise;
                case ESignalType.lowPassNoise:
                    return ReflexSignal_Type.LowPassNoise;
                case ESignalType.highPassNoise:
                    return ReflexSignal_Type.HighPassNoise;
                default:
                    return ReflexSignal_Type.PureTone;
            }
        }

        private static void AddTympanogram(XmlElement measured, TympanogramTest_Type tympanogram, string earSide)
        {
            // The probe falls back to 226 Hz when the condition, its frequency or an int item is
            // missing; the same value is the divisor for the canal volume below.
            int probe = tympanogram.MeasurementCondition?.ProbeFrequency?.Item is int frequency ? frequency : 226;
            XmlHelper.AddElement(measured, "XYDataOrigin", "TympTestData");
            XmlHelper.AddElement(measured, "EarSide", earSide);
            XmlHelper.AddElement(measured, "ProbeFrequency", Text(probe));
            if (tympanogram.PressureSpecified)
            {
                XmlHelper.AddElement(measured, "PeakPressure", Text(tympanogram.Pressure));
            }

            // Compliance is the magnitude of the peak admittance, so G 0.6 and B 0.8 give 1.0.
            if (Measured(tympanogram.MaximumAdmittance) is AdmittanceValueMeasured_Type peak)
            {
                XmlHelper.AddElement(measured, "Compliance", Text(Magnitude(peak.G, peak.B)));
            }

            // For example, a magnitude of 2.0 at a 678 Hz probe gives 2.0 * 226 / 678, which is
            // written as 0.6667.
            if (Measured(tympanogram.CanalVolume) is AdmittanceValueMeasured_Type volume)
            {
                // Stored scaled by probe frequency over 226 Hz; the document holds the 226 Hz volume.
                XmlHelper.AddElement(measured, "Volume", Text(Magnitude(volume.G, volume.B) * 226.0 / probe));
            }

            AddGradient(measured, tympanogram.Gradient);

            // Points are written only when the curve item is the measured kind and has a point
            // array; other curve kinds are left out.
            if (tympanogram.AdmittanceCurve?.Item is AdmittanceCurve_TypeMeasured curve && curve.MeasuredAdmittancePoints != null)
            {
                XmlElement measurement = XmlHelper.AddElement(measured, "Measurement");
                foreach (AdmittanceValuePointMeasured_Type point in curve.MeasuredAdmittancePoints)
                {
                    XmlElement xyz = XmlHelper.AddElement(measurement, "XYZData");
                    XmlHelper.AddElement(xyz, "X", Text(point.Pressure));
                    // Y is the magnitude and Z the phase in degrees from Atan2(B, G), so G 1 and B
                    // 1 give Y 1.4142 and Z 45.
                    XmlHelper.AddElement(xyz, "Y", Text(Magnitude(point.G, point.B)));
                    XmlHelper.AddElement(xyz, "Z", Text(Math.Atan2((double)point.B, (double)point.G) * 180.0 / Math.PI));
                }
            }
        }

        private static void AddGradient(XmlElement measured, Gradient_Type gradient)
        {
            // Nothing is written unless both the value and the unit are the measured kinds.
            if (!(gradient?.GradientValue?.Item is AdmittanceValueMeasured_Type value) || !(gradient.GradientUnit?.Item is AdmittanceUnitMeasured_Type unit))
            {
                return;
            }

            // A G unit in daPa marks a pressure gradient, which is written as a magnitude; any
            // other unit counts as a compliance gradient, and only G is written.
            if (unit.GUnit == Unit_Type.DekaPascal)
            {
                XmlHelper.AddElement(measured, "Gradient", "Pressure");
                XmlHelper.AddElement(measured, "PressureGradient", Text(Magnitude(value.G, value.B)));
            }
            else
            {
                XmlHelper.AddElement(measured, "Gradient", "Compliance");
                XmlHelper.AddElement(measured, "VolumeGradient", Text((double)value.G));
            }
        }

        private static void AddReflex(XmlElement measured, ReflexTest_Type reflex, string earSide)
        {
            // First throws InvalidOperationException when the reflex's kind has no row in
            // ReflexOrigins.
            string origin = ReflexOrigins.First(o => o.Kind == reflex.TestType).Origin;
            XmlHelper.AddElement(measured, "XYDataOrigin", origin);
            XmlHelper.AddElement(measured, "EarSide", earSide);
            XmlHelper.AddElement(measured, "Level", Text(reflex.StimulusLevel));
            XmlHelper.AddElement(measured, "Pressure", Text(reflex.Pressure));
            XmlHelper.AddElement(measured, "Stimulus", ToStimulus(reflex).ToString());
            XmlHelper.AddElement(measured, "Output", (reflex.StimulusOutput == ReflexOutput_Type.Contralateral ? Output.Contra : Output.Ipsi).ToString());
            XmlHelper.AddElement(measured, "ProbeToneFrequency", ToProbeTone(reflex).ToString());
            // Decay and latency are written only when their Specified flags are set.
            if (reflex.DecayValueSpecified)
            {
                XmlHelper.AddElement(measured, "DecayValue", Text(reflex.DecayValue));
            }

            if (reflex.LatencyValueSpecified)
            {
                XmlHelper.AddElement(measured, "LatencyValue", Text(reflex.LatencyValue));
            }

            // Written as lowercase true or false text.
            XmlHelper.AddElement(measured, "ReflexDetected", reflex.ReflexDetected ? "true" : "false");
            if (reflex.ReflexPoints != null && reflex.ReflexPoints.Length > 0)
            {
                XmlElement measurement = XmlHelper.AddElement(measured, "Measurement");
                foreach (ReflexValuePointMeasured_Type point in reflex.ReflexPoints)
                {
                    XmlElement xy = XmlHelper.AddElement(measurement, "XYData");
                    // Time is scaled by 1000, so 0.25 becomes 250.
                    XmlHelper.AddElement(xy, "X", Text((double)(point.Time * 1000)));
                    // The reflex change is given at a 90 degree phase, so it lies in DeltaB.
                    XmlHelper.AddElement(xy, "Y", Text((double)point.DeltaB));
                }
            }
        }

        /// <summary>
        /// The stimulus whose frequency and signal kind the record names; Undefined when none does.
        /// </summary>
        private static Stimulus ToStimulus(ReflexTest_Type reflex)
        {
            // An unspecified frequency is compared as UndefInt, so only a stimulus whose
            // Frequency() is UndefInt can match it.
            short frequency = reflex.StimulusFrequencySpecified ? (short)reflex.StimulusFrequency : (short)NoahDefinitions.UndefInt;
            // Enum.GetValues lists the values in ascending order, and the first one matching both
            // frequency and signal wins.
            foreach (Stimulus stimulus in Enum.GetValues(typeof(Stimulus)))
            {
                if (stimulus != Stimulus.Undefined && stimulus.Frequency() == frequency && ToSignal(stimulus.NoahSignalType()) == reflex.StimulusSignal)
                {
                    return stimulus;
                }
            }

            return Stimulus.Undefined;
        }

        private static ProbeToneFrequency ToProbeTone(ReflexTest_Type reflex)
        {
            // Without a specified probe frequency, no value matches and Undefined is returned.
            foreach (ProbeToneFrequency probe in Enum.GetValues(typeof(ProbeToneFrequency)))
            {
                if (reflex.ProbeFrequencySpecified && probe.Frequency() == reflex.ProbeFrequency)
                {
                    return probe;
                }
            }

            return ProbeToneFrequency.Undefined;
        }

        private static AdmittanceValueMeasured_Type Measured(Admittance_Type admittance)
        {
            // Returns null when the admittance, its item or its measured point is missing, or when
            // the item is of another kind.
            return (admittance?.Item as Admittance_TypeMeasured)?.AdmittancePointMeasured;
        }

        private static double Magnitude(decimal g, decimal b)
        {
            // The square root of G² + B², summed in decimal and then converted to double, so G 3
            // and B 4 give 5.
            return Math.Sqrt((double)(g * g + b * b));
        }

        private static string Text(double value)
        {
            // XmlConvert output is culture-invariant, and rounding to four decimals turns 0.666666
            // into 0.6667.
            return XmlConvert.ToString(Math.Round(value, 4));
        }

        private static string Text(int value)
        {
            // The invariant culture keeps integers free of culture-specific formatting.
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
