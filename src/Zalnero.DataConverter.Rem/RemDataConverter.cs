/*
 * Converts one recorded measurement from an older XML layout into a new "Measured" element holding
 * settings and XYData points. REIG tests also get a "Calculated" target element. ConvertData first
 * passes the sub-test settings to the injected TestSettingsConverter. It then copies the stimulus,
 * side, coupler and FFT values, and dispatches on the test type to one of three private converters
 * that write the points. For frequency-based tests, the X values come from CreateFrequencyList,
 * which either steps by a fixed increment or walks the shared OctaveFrequencies table. The static
 * side map and octave table are shared by all instances.
 */
using System.Collections.Generic;
using System.Xml;

using ZALNERO.Common.XmlTools;

using Zalnero.DataConverter.Common;

namespace Zalnero.DataConverter.Rem {
    internal class RemDataConverter : ConverterHelper {
        /// <summary>
        /// Supplied by the constructor; ConvertData uses it both to write the converted test
        /// settings and to turn a stimulus element into its new stimulus name.
        /// </summary>
        private TestSettingsConverter testSettingsConverter;
        /// <summary>
        /// Maps upper-case side names read from the old data to their capitalised form, looked up
        /// through the inherited Convert when the EarSide element is written.
        /// </summary>
        private static readonly Dictionary<string, string> sideConverter;
        /// <summary>
        /// Singleton table of frequencies addressed by index, used by CreateFrequencyList for the
        /// closest-index lookup, the index step and the values themselves.
        /// </summary>
        private static readonly OctaveFrequencies octaveFrequencies;
        static RemDataConverter() {
            sideConverter = new Dictionary<string, string>();
            octaveFrequencies = OctaveFrequencies.Instance;

            sideConverter.Add("LEFT", "Left");
            sideConverter.Add("RIGHT", "Right");
            sideConverter.Add("BOTH", "Both");
        }
        internal RemDataConverter(TestSettingsConverter testSettingsConverter) {
            this.testSettingsConverter = testSettingsConverter;
        }
        /// <summary>
        /// The recorded element must sit two levels below a node that has Settings/MeasuredSide,
        /// because the side lookup navigates up with "../..". An unrecognised testType throws
        /// FormatException only after the Measured element and its settings children have already
        /// been appended.
        /// </summary>
        internal void ConvertData(XmlElement oldRecordedElement, XmlElement newRecordedElement, string testType) {
            XmlElement settingsElement = XmlHelper.SelectSingleNode(oldRecordedElement, "Settings/SubTest/*");
            testSettingsConverter.ConvertTestSettings(settingsElement, newRecordedElement);

            XmlElement newMeasuredElement = XmlHelper.AddElement(newRecordedElement, "Measured");
            XmlHelper.AddElement(newMeasuredElement, "XYDataOrigin", "MeasurementData");

            CopyToElement("0", settingsElement, "StimulusSettings/Level", newMeasuredElement, "InputLevel");
            CopyToElement("0", settingsElement, "StimulusSettings/StimulusTone/Frequency", newMeasuredElement, "Frequency");
            CopyToElement("0", settingsElement, "Resolution_dB", newMeasuredElement, "Resolution");
            CopyToElement("0", settingsElement, "SweepSpeed", newMeasuredElement, "SweepSpeed");
            // The stimulus is first looked for directly under the recorded element; only if that
            // conversion returns an empty string is it searched again under the sub-test settings.
            XmlElement stimulusElement = XmlHelper.SelectSingleNode(oldRecordedElement, "StimulusSettings/*");
            string stimulus = testSettingsConverter.ConvertStimulus(stimulusElement);
            if (stimulus == "")
            {
                stimulusElement = XmlHelper.SelectSingleNode(oldRecordedElement, "Settings/SubTest/*/StimulusSettings/*");
                stimulus = testSettingsConverter.ConvertStimulus(stimulusElement);
            }
            XmlHelper.AddElement(newMeasuredElement, "StimulusType", stimulus);

            string side = XmlHelper.SelectSingleNode(oldRecordedElement, "../../Settings/MeasuredSide").InnerText;
            XmlHelper.AddElement(newMeasuredElement, "EarSide", Convert(side, sideConverter));

            CopyToElement("false", oldRecordedElement, "Coupler", newMeasuredElement, "UsingCoupler");

            XmlHelper.AddElement(newMeasuredElement, "CouplerType", "Coupler_2ccIEC126");

            CopyToElement("", oldRecordedElement, "CurveComment", newMeasuredElement, null);

            XmlHelper.AddElement(newMeasuredElement, "RecordedMethod", "Measured");

            // Not per definition, Used to replicate the same handling as HIMSA
            double fftStep = 43.06640625;
            XmlHelper.AddElement(newMeasuredElement, "FFTStep", XmlConvert.ToString(fftStep));

            // Copied as text without parsing, with "0" used when the source element is absent.
            string fftCorrectionLevel = XmlHelper.ReadValue(oldRecordedElement, "Calculated/FFTCorrectionLevel", "0");
            XmlHelper.AddElement(newMeasuredElement, "FFTCorrectionLevel", fftCorrectionLevel);
            // All six RE codes, plus RECD and REIG, share frequency conversion. RECD first adds a
            // RECDType element, and REIG also writes target data as a sibling Calculated element
            // under newRecordedElement rather than under Measured.
            switch (testType) {
                case "InputOutput":
                    ConvertInputOutputData(oldRecordedElement, newMeasuredElement);
                    break;
                case "REAG":
                case "REOG":
                case "REOR":
                case "REUG":
                case "REAR":
                case "REUR":
                    ConvertFrequencyData(oldRecordedElement, newMeasuredElement);
                    break;
                case "RECD":
                    XmlHelper.AddElement(newMeasuredElement, "RECDType", "HA2_TIP");
                    ConvertFrequencyData(oldRecordedElement, newMeasuredElement);
                    break;
                case "REIG":
                    ConvertFrequencyData(oldRecordedElement, newMeasuredElement);
                    ConvertTargetData(oldRecordedElement, newRecordedElement);
                    break;
                case "Pause":
                    // Nothing to convert
                    break;
                default:
                    throw new System.FormatException();
            }
        }
        private void ConvertFrequencyData(XmlElement oldRecordedElement, XmlElement newMeasuredElement) {
            // Interval is parsed as a double and truncated to int for CreateFrequencyList, where
            // the value 43 selects the fixed-step path instead of the octave table.
            double resolution = XmlConvert.ToDouble(XmlHelper.ReadValue(oldRecordedElement, "Interval", "12"));
            double firstFrequency = XmlConvert.ToDouble(XmlHelper.ReadValue(oldRecordedElement, "FirstXData", "100"));
            double lastFrequency = XmlConvert.ToDouble(XmlHelper.ReadValue(oldRecordedElement, "LastXData", "10000"));
            double[] frequencyList = CreateFrequencyList((int)resolution, firstFrequency, lastFrequency);

            // This level, 0 when absent, is added to every Y value, so a YData of 5 with a level
            // of 60 is written as Y 65.
            double inputLevel = XmlConvert.ToDouble(XmlHelper.ReadValue(oldRecordedElement, "Settings/SubTest/REUR/StimulusSettings/Level", "0"));
            XmlNodeList yDataNodes = XmlHelper.SelectNodes(oldRecordedElement, "YData");
            // i pairs each YData, in document order, with the frequency at the same position in
            // the generated list.
            int i = 0;
            foreach (XmlElement yDataElement in yDataNodes) {
                double frequency = frequencyList[i];
                double levelCorrected = XmlConvert.ToDouble(yDataElement.InnerText) + inputLevel;
                XmlElement xyDataElement = XmlHelper.AddElement(newMeasuredElement, "XYData");
                XmlHelper.AddElement(xyDataElement, "X", XmlConvert.ToString(frequency));
                XmlHelper.AddElement(xyDataElement, "Y", XmlConvert.ToString(levelCorrected));
                i++;
            }
        }
        private void ConvertTargetData(XmlElement oldRecordedElement, XmlElement newRecordedElement) {
            // When no Target exists, nothing is added and no Calculated element appears.
            XmlElement targetElement = XmlHelper.SelectSingleNode(oldRecordedElement, "../../Targets/Target");
            if (targetElement != null) {
                XmlElement newCalculatedElement = XmlHelper.AddElement(newRecordedElement, "Calculated");
                XmlHelper.AddElement(newCalculatedElement, "DataOrigin", "TargetData");
                XmlNodeList xNodes = XmlHelper.SelectNodes(targetElement, "Data/XData");
                XmlNodeList yNodes = XmlHelper.SelectNodes(targetElement, "Data/YData");
                // The Calculated element and its DataOrigin have already been appended when this
                // check throws.
                if (xNodes.Count != yNodes.Count) {
                    throw new System.FormatException();
                }
                for (int i = 0; i < xNodes.Count; i++) {
                    XmlElement xyDataElement = XmlHelper.AddElement(newCalculatedElement, "XYData");
                    // X and Y text is copied verbatim without numeric parsing.
                    XmlHelper.AddElement(xyDataElement, "X", xNodes[i].InnerText);
                    XmlHelper.AddElement(xyDataElement, "Y", yNodes[i].InnerText);
                }
            }
        }
        private void ConvertInputOutputData(XmlElement oldRecordedElement, XmlElement newMeasuredElement) {
            int resolution = XmlConvert.ToInt32(XmlHelper.ReadValue(oldRecordedElement, "Interval", "2"));
            double firstLevel = XmlConvert.ToDouble(XmlHelper.ReadValue(oldRecordedElement, "FirstXData", "40"));
            double lastLevel = XmlConvert.ToDouble(XmlHelper.ReadValue(oldRecordedElement, "LastXData", "80"));
            XmlNodeList yDataNodes = XmlHelper.SelectNodes(oldRecordedElement, "YData");
            // X starts at FirstXData and grows by Interval once per YData, so a first level of 40,
            // an interval of 2 and three YData give X values 40, 42 and 44.
            double inputLevel = firstLevel;
            foreach (XmlElement yDataElement in yDataNodes) {
                double ouputLevel = XmlConvert.ToDouble(yDataElement.InnerText);
                XmlElement xyDataElement = XmlHelper.AddElement(newMeasuredElement, "XYData");
                XmlHelper.AddElement(xyDataElement, "X", XmlConvert.ToString(inputLevel));
                XmlHelper.AddElement(xyDataElement, "Y", XmlConvert.ToString(ouputLevel));

                inputLevel += resolution;
            }
        }

        /// <summary>
        /// Returns X frequencies for the frequency-based tests, either evenly spaced by a fixed
        /// step or taken from the octave table at the given resolution.
        /// </summary>
        private double[] CreateFrequencyList(int resolution, double firstFrequency, double lastFrequency) {
            List<double> frequencyList = new List<double>();
            if (resolution == 43) {
                // Magic used to match HIMSA bug
                double step = 43.06640625;
                // The bound is widened by 1 Hz, and the frequency accumulates in floating point.
                // For a first frequency of 100 and a last of 10000, this yields 230 values, ending
                // near 9962.2, because the next value, about 10005.3, exceeds 10001.
                for (double frequency = firstFrequency; frequency <= lastFrequency + 1; frequency += step) {
                    frequencyList.Add(frequency);
                }
            } else {
                // Both limits are truncated to int and snapped to the nearest table index. The
                // list then takes every step-th entry from firstIndex through lastIndex inclusive,
                // and it stays empty if firstIndex is greater than lastIndex.
                int firstIndex = octaveFrequencies.FindClosestIndex((int)firstFrequency, resolution);
                int lastIndex = octaveFrequencies.FindClosestIndex((int)lastFrequency, resolution);
                int step = octaveFrequencies.GetStep(resolution);
                for (int i = firstIndex; i <= lastIndex; i += step) {
                    frequencyList.Add(octaveFrequencies[i]);
                }
            }
            return frequencyList.ToArray();
        }
    }
}
