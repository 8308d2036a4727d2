/*
 * Builds, as XML strings in one namespace, the session documents that the converter tests export.
 * Document wraps the RecordedData blocks made by Recorded in the SaData, Session and Test
 * elements, and places the given session settings after the NoahComment Follow-up. Tymp and Reflex
 * generate the impedance results from a few numbers per ear. The DPOAE, TEOAE and ABRIS results
 * are literal. Wideband gives a block that the tests insert before the end of Data. Fractional
 * numbers are written with the invariant culture.
 */
using System;
using System.Text;

namespace Tests.Conversion
{
    /// <summary>
    /// Session documents as the suite's modules write them (measured results shaped as the Titan
    /// parsers and the impedance module write them), one per module.
    /// </summary>
    internal static class SessionDocuments
    {
        /// <summary>
        /// The default namespace of every document; the tests bind the prefix ns to it for XPath.
        /// </summary>
        internal const string Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab";

        /// <summary>
        /// The journal text the export is expected to give back; Report stores it base64-encoded in
        /// the session settings.
        /// </summary>
        internal const string ReportText = "<Report>Tympanometry normal</Report>";

        /// <summary>
        /// Two recorded blocks, tympanometry and continuous reflex growth, each with one result per
        /// ear, so each ear has one tympanogram and one reflex.
        /// </summary>
        internal static string Impedance()
        {
            return Document("IMP", Report(),
                Recorded("<TypeSettings><Tympanometry /></TypeSettings>",
                    Tymp("Left", -20, 0.8, 1.1, 85) + Tymp("Right", 15, 0.55, 1.3, 110)),
                Recorded("<TypeSettings><ReflexGrowth><AdvancedReflex><ReflexPulseType>Continuous</ReflexPulseType></AdvancedReflex></ReflexGrowth></TypeSettings>",
                    Reflex("Left", 95, "_1_kHz", "Contra", true, 0.05) + Reflex("Right", 100, "_2_kHz", "Ipsi", false, 0.01)));
        }

        /// <summary>
        /// One block per ear, with two DP points for the left ear and one for the right.
        /// </summary>
        internal static string Dpoae()
        {
            return Document("DPOAE", string.Empty, Recorded("<TypeSettings><DPGram /></TypeSettings>",
                "<Measured><Earside>Left</Earside><TestType>DPOAE</TestType><Readonly>false</Readonly><PeakPressure>-5</PeakPressure><TestStatus>1</TestStatus>" +
                "<DPPoint><F2>2000</F2><DP>8.5</DP><Noise>-6.2</Noise></DPPoint><DPPoint><F2>4000</F2><DP>4.25</DP><Noise>-8</Noise></DPPoint></Measured>") +
                Recorded("<TypeSettings><DPGram /></TypeSettings>",
                "<Measured><Earside>Right</Earside><TestType>DPOAE</TestType><Readonly>false</Readonly><PeakPressure>0</PeakPressure><TestStatus>2</TestStatus>" +
                "<DPPoint><F2>2000</F2><DP>-3</DP><Noise>-7.5</Noise></DPPoint></Measured>"));
        }

        internal static string Teoae()
        {
            return Document("TEOAE", string.Empty, Recorded("<TypeSettings><TEOAE /></TypeSettings>",
                "<Measured><EarSide>Right</EarSide><TestType>TEOAE</TestType><BulkVersion>1</BulkVersion><AcceptedSweeps>260</AcceptedSweeps>" +
                "<RejectedSweeps>12</RejectedSweeps><Time>12.50</Time><WaveReproducability>87</WaveReproducability></Measured>"));
        }

        internal static string Abris()
        {
            return Document("ABRIS", string.Empty, Recorded("<ElectrodePositions><Image>baby_from_side</Image><Type>Nape</Type></ElectrodePositions>",
                "<Measured><ABRIS><EarSide>Left</EarSide><ElectrodeStatusBefore><Imp1>3</Imp1><Imp2>4</Imp2></ElectrodeStatusBefore>" +
                "<HiOrBoth Result=\"PASS\"><Point><Time>0</Time><Percent>12.5</Percent></Point><Point><Time>1</Time><Percent>99.9</Percent></Point></HiOrBoth></ABRIS></Measured>"));
        }

        /// <summary>
        /// The recorded data of a wideband tympanometry of the ear, measured at 1000 Hz only, whose
        /// 1000 Hz summary holds the given elements besides compliance, volume and gradient.
        /// </summary>
        internal static string Wideband(string ear, string summary)
        {
            var points = new StringBuilder();
            // Four pressures, -200, -100, 0 and 100, each with the same compliance of 0.4 and
            // phase of 80 at 1000 Hz.
            for (int pressure = -200; pressure <= 100; pressure += 100)
            {
                points.Append("<SinglePressureData><Pressure>").Append(pressure).Append("</Pressure><TympData><Compliance1000Hz>0.4</Compliance1000Hz>" +
                    "<Phase1000Hz>80</Phase1000Hz></TympData></SinglePressureData>");
            }

            // The summary goes after Gradient inside TympData1000Hz, so an empty string leaves the
            // peak pressure out entirely.
            return Recorded("<TypeSettings><WideBandTympanometry /></TypeSettings>", "<Measured><EarSide>" + ear + "</EarSide><Measurement><TympData1000Hz>" +
                "<Compliance>0.4</Compliance><Volume>0.5</Volume><Gradient>Pressure</Gradient>" + summary + "</TympData1000Hz>" + points + "</Measurement></Measured>");
        }

        internal static string Report()
        {
            // The report text is base64 of its UTF-8 bytes, so the export has to decode it to
            // produce ReportText.
            return "<Report>" + Convert.ToBase64String(Encoding.UTF8.GetBytes(ReportText)) + "</Report>";
        }

        /// <summary>
        /// The recorded blocks are concatenated inside Data in the order given.
        /// </summary>
        private static string Document(string module, string sessionSettings, params string[] recorded)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<SaData xmlns=\"" + Namespace + "\" Version=\"2\"><Session><Platform FirmwareVersion=\"\" /><ProtocolName>" + module + " protocol</ProtocolName>" +
                "<Settings><NoahComment>Follow-up</NoahComment>" + sessionSettings + "</Settings>" +
                "<Test><ITestItems><Settings /></ITestItems><TestName>" + module + "</TestName><Data>" + string.Concat(recorded) + "</Data></Test></Session></SaData>";
        }

        private static string Recorded(string settings, string measured)
        {
            return "<RecordedData><Settings>" + settings + "</Settings>" + measured + "</RecordedData>";
        }

        private static string Tymp(string ear, int peakPressure, double compliance, double volume, int gradient)
        {
            var points = new StringBuilder();
            // Pressures from -300 to 200 in steps of 25 give 21 points. Y is a bell curve of width
            // 80 around the peak, plus 0.05: at the left peak of -20 it is 0.8 + 0.05 = 0.85, and
            // 80 away it is 0.8 × e^-1 + 0.05 ≈ 0.3443.
            for (int pressure = -300; pressure <= 200; pressure += 25)
            {
                double y = compliance * Math.Exp(-Math.Pow((pressure - peakPressure) / 80.0, 2)) + 0.05;
                points.Append("<XYZData><X>").Append(pressure).Append("</X><Y>").Append(Math.Round(y, 4).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append("</Y><Z>90</Z></XYZData>");
            }

            return "<Measured><XYDataOrigin>TympTestData</XYDataOrigin><EarSide>" + ear + "</EarSide><Volume>" + Text(volume) + "</Volume><PeakPressure>" + peakPressure +
                "</PeakPressure><PressureGradient>" + gradient + "</PressureGradient><VolumeGradient>32700</VolumeGradient><Compliance>" + Text(compliance) +
                "</Compliance><Gradient>Pressure</Gradient><ProbeFrequency>226</ProbeFrequency><TympType>1</TympType><Measurement>" + points + "</Measurement></Measured>";
        }

        private static string Reflex(string ear, int level, string stimulus, string output, bool detected, double change)
        {
            var points = new StringBuilder();
            // Times from 0 to 1500 in steps of 100 give 16 points. Y is 0 before 300 and the given
            // change from 300 on, so point 3 is the first to show it.
            for (int time = 0; time <= 1500; time += 100)
            {
                double y = time < 300 ? 0 : change;
                points.Append("<XYData><X>").Append(time).Append("</X><Y>").Append(Text(y)).Append("</Y></XYData>");
            }

            return "<Measured><XYDataOrigin>ReflexTestData</XYDataOrigin><EarSide>" + ear + "</EarSide><Level>" + level + "</Level><Pressure>-20</Pressure><Stimulus>" + stimulus +
                "</Stimulus><Output>" + output + "</Output><ProbeToneFrequency>_226_Hz</ProbeToneFrequency><ReflexDetected>" + (detected ? "true" : "false") +
                "</ReflexDetected><Measurement>" + points + "</Measurement></Measured>";
        }

        /// <summary>
        /// The invariant culture keeps the decimal separator a period whatever the current culture.
        /// </summary>
        private static string Text(double value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
