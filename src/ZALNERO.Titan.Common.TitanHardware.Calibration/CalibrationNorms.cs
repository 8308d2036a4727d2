/*
 * Loads calibration limits for probe microphone gain and probe speaker output, then serves them to
 * the impedance, OAE, auxiliary and TEOAE calibration code through one shared instance. The
 * constructor reads the whole norm XML once, from a CalibrationNorms.xml file in the working
 * directory if one exists, otherwise from the embedded resource, and copies each section into
 * in-memory tables. Impedance and OAE limits are keyed by frequency, TEOAE limits by signal type,
 * and auxiliary limits are a single min/max pair. Each getter is then a plain lookup with no
 * further XML access.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ZALNERO.Common.XmlTools;
using System.Xml;
using GeneralHardware = ZALNERO.Common.GeneralHardware;


namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    /// <summary>
    /// Provides norm constraints for a hardware calibration
    /// </summary>
    internal class CalibrationNorms : GeneralHardware.Impedance.Calibration.ICalibrationNorms,
                                      GeneralHardware.OAE.Calibration.ICalibrationNorms,
                                      GeneralHardware.Auxiliary.Calibration.ICalibrationNorms,
                                      GeneralHardware.TEOAE.Calibration.ICalibrationNorms
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterwards, so the XML is parsed only
        /// once per process.
        /// </summary>
        private static CalibrationNorms instance;

        private XmlDocument normDocument;
        /// <summary>
        /// The min and max tables of a pair are filled in the same loop iteration, so both hold
        /// exactly the same frequency keys.
        /// </summary>
        private readonly Dictionary<int, double> impProbeMicrophoneGainMinList = new Dictionary<int, double>();
        private readonly Dictionary<int, double> impProbeMicrophoneGainMaxList = new Dictionary<int, double>();
        private readonly Dictionary<int, double> impProbeSpeakerCalibrationMinList = new Dictionary<int, double>();
        private readonly Dictionary<int, double> impProbeSpeakerCalibrationMaxList = new Dictionary<int, double>();
        private readonly Dictionary<int, double> oaeProbeMicrophoneGainMinList = new Dictionary<int, double>();
        private readonly Dictionary<int, double> oaeProbeMicrophoneGainMaxList = new Dictionary<int, double>();
        /// <summary>
        /// These hold the last Auxiliary DataSet read, or 0.0 if there is none.
        /// </summary>
        private readonly double auxProbeMicrophoneGainMin;
        private readonly double auxProbeMicrophoneGainMax;

        /// <summary>
        /// These empty initial dictionaries are replaced in the constructor by the ones
        /// ToDictionary builds.
        /// </summary>
        private readonly Dictionary<GeneralHardware.TEOAE.Calibration.SignalType, double> teoaeProbeMicrophoneGainMinList = new Dictionary<GeneralHardware.TEOAE.Calibration.SignalType, double>();
        private readonly Dictionary<GeneralHardware.TEOAE.Calibration.SignalType, double> teoaeProbeMicrophoneGainMaxList = new Dictionary<GeneralHardware.TEOAE.Calibration.SignalType, double>();


        private CalibrationNorms()
        {
            normDocument = new XmlDocument();
            // A CalibrationNorms.xml file on disk takes precedence over the built-in norms, which
            // allows them to be overridden without rebuilding.
            if (File.Exists("CalibrationNorms.xml"))
                normDocument.Load("CalibrationNorms.xml");
            else normDocument.LoadXml(Properties.Resources.CalibrationNorms);

            foreach (XmlElement dataSet in XmlHelper.SelectNodes(normDocument.DocumentElement, "Impedance/MicGain/DataSet"))
            {
                // Dictionary.Add throws if two DataSets under the same section share a Frequency,
                // and that aborts construction of the singleton.
                int frequency = XmlConvert.ToInt32(dataSet.GetAttribute("Frequency"));
                // XmlConvert parses the XML number format, so values need a dot as the decimal
                // separator, e.g. "1.5", whatever the machine's culture.
                double min = XmlConvert.ToDouble((XmlHelper.SelectSingleNode(dataSet, "Min")).InnerText);
                impProbeMicrophoneGainMinList.Add(frequency, min);
                double max = XmlConvert.ToDouble((XmlHelper.SelectSingleNode(dataSet, "Max")).InnerText);
                impProbeMicrophoneGainMaxList.Add(frequency, max);
            }

            foreach (XmlElement dataSet in XmlHelper.SelectNodes(normDocument.DocumentElement, "Impedance/ProbeToneOutputAdjustment/DataSet"))
            {
                int frequency = XmlConvert.ToInt32(dataSet.GetAttribute("Frequency"));
                double min = XmlConvert.ToDouble((XmlHelper.SelectSingleNode(dataSet, "Min")).InnerText);
                impProbeSpeakerCalibrationMinList.Add(frequency, min);
                double max = XmlConvert.ToDouble((XmlHelper.SelectSingleNode(dataSet, "Max")).InnerText);
                impProbeSpeakerCalibrationMaxList.Add(frequency, max);
            }

            foreach (XmlElement dataSet in XmlHelper.SelectNodes(normDocument.DocumentElement, "Oae/MicGain/DataSet"))
            {
                int frequency = XmlConvert.ToInt32(dataSet.GetAttribute("Frequency"));
                double min = XmlConvert.ToDouble((XmlHelper.SelectSingleNode(dataSet, "Min")).InnerText);
                oaeProbeMicrophoneGainMinList.Add(frequency, min);
                double max = XmlConvert.ToDouble((XmlHelper.SelectSingleNode(dataSet, "Max")).InnerText);
                oaeProbeMicrophoneGainMaxList.Add(frequency, max);
            }

            foreach (XmlElement dataSet in XmlHelper.SelectNodes(normDocument.DocumentElement, "Auxiliary/MicGain/DataSet"))
            {
                // Each iteration overwrites both values, so with several DataSets only the last
                // one takes effect.
                auxProbeMicrophoneGainMin = XmlConvert.ToDouble((XmlHelper.SelectSingleNode(dataSet, "Min")).InnerText);
                auxProbeMicrophoneGainMax = XmlConvert.ToDouble((XmlHelper.SelectSingleNode(dataSet, "Max")).InnerText);
            }

            // This query is lazy and is enumerated once by each ToDictionary call below.
            var teoaeMicGainDataSets = XmlHelper.SelectNodes(normDocument.DocumentElement, "Teoae/MicGain/DataSet").OfType<XmlElement>();


            // ToDictionary throws if two DataSets resolve to the same signal type, for example two
            // that both fall back to the Click default passed here.
            teoaeProbeMicrophoneGainMinList = teoaeMicGainDataSets.ToDictionary(
                element => XmlHelper.ReadValue(element, "Signal", GeneralHardware.TEOAE.Calibration.SignalType.Click),
                element => XmlHelper.ReadValue(element, "Min", 0.0));

            teoaeProbeMicrophoneGainMaxList = teoaeMicGainDataSets.ToDictionary(
                element => XmlHelper.ReadValue(element, "Signal", GeneralHardware.TEOAE.Calibration.SignalType.Click),
                element => XmlHelper.ReadValue(element, "Max", 100.0));
        }


        public static CalibrationNorms Instance
        {
            get
            {
                // There is no locking, so two threads that read Instance for the first time at the
                // same moment could each build an instance.
                if (instance == null) instance = new CalibrationNorms();
                return instance;
            }
        }

        /// <summary>
        /// This method is public and implicitly implements the impedance interface; a frequency
        /// with no entry in the norms throws KeyNotFoundException.
        /// </summary>
        public double GetProbeMicrophoneGainNormMax(int frequency)
        {
            return impProbeMicrophoneGainMaxList[frequency];
        }

        public double GetProbeMicrophoneGainNormMin(int frequency)
        {
            return impProbeMicrophoneGainMinList[frequency];
        }

        public double GetProbeSpeakerCalibrationNormMax(int frequency)
        {
            return impProbeSpeakerCalibrationMaxList[frequency];
        }

        public double GetProbeSpeakerCalibrationNormMin(int frequency)
        {
            return impProbeSpeakerCalibrationMinList[frequency];
        }

        /// <summary>
        /// This is implemented explicitly because it has the same signature as the impedance
        /// method, so callers get OAE limits only through the OAE interface.
        /// </summary>
        double GeneralHardware.OAE.Calibration.ICalibrationNorms.GetProbeMicrophoneGainNormMin(int frequency)
        {
            return oaeProbeMicrophoneGainMinList[frequency];
        }

        double GeneralHardware.OAE.Calibration.ICalibrationNorms.GetProbeMicrophoneGainNormMax(int frequency)
        {
            return oaeProbeMicrophoneGainMaxList[frequency];
        }

        /// <summary>
        /// The auxiliary norm takes no frequency, so the same single pair is returned for every
        /// call.
        /// </summary>
        double GeneralHardware.Auxiliary.Calibration.ICalibrationNorms.GetProbeMicrophoneGainNormMin()
        {
            return auxProbeMicrophoneGainMin;
        }

        double GeneralHardware.Auxiliary.Calibration.ICalibrationNorms.GetProbeMicrophoneGainNormMax()
        {
            return auxProbeMicrophoneGainMax;
        }

        /// <summary>
        /// Looks up the limit by signal type; a signal type with no DataSet throws
        /// KeyNotFoundException.
        /// </summary>
        double GeneralHardware.TEOAE.Calibration.ICalibrationNorms.GetProbeMicrophoneGainNormMin(GeneralHardware.TEOAE.Calibration.SignalType signal)
        {
            return teoaeProbeMicrophoneGainMinList[signal];
        }


        double GeneralHardware.TEOAE.Calibration.ICalibrationNorms.GetProbeMicrophoneGainNormMax(GeneralHardware.TEOAE.Calibration.SignalType signal)
        {
            return teoaeProbeMicrophoneGainMaxList[signal];
        }
    }
}
