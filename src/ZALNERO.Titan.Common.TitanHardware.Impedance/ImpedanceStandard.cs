/*
 * Loads the impedance calibration standard from a Standards.xml file in the working directory, or
 * from the embedded resource if that file is absent, and answers queries against it. The
 * constructor builds a nested frequency table keyed by transducer type, output transducer and
 * signal type, and GetFrequencies reads only that table. GetDefaultCalibrationLevel and
 * GetCalibrationInfos query the XML again through GetTransducerElement, which considers only
 * transducers whose Filter is NonLinear, so the two views can differ. The loaded document and the
 * selected Standard element are kept for these later queries.
 */
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Common.TitanHardware.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    class ImpedanceStandard : IImpedanceStandard
    {
        /// <summary>
        /// Filled only in the constructor; GetFrequencies hands out the inner lists themselves, not
        /// copies.
        /// </summary>
        private readonly Dictionary<TransducerType, Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>> frequencyList;
        private readonly XmlElement standardElement;
        private readonly XmlDocument standardDocument = new XmlDocument();

        public ImpedanceStandard()
        {
            frequencyList = new Dictionary<TransducerType, Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>>();

            // The relative path resolves against the process working directory, so a file placed
            // there overrides the embedded standard.
            if (File.Exists("Standards.xml"))
            {
                standardDocument.Load("Standards.xml");
            }
            else
            {
                standardDocument.LoadXml(Resources.Standards);
            }

            standardElement = XmlHelper.SelectSingleNode(standardDocument.DocumentElement, "Standards/Standard[@Type='Impedance']");
            foreach (XmlElement calibrationBlock in XmlHelper.SelectNodes(standardElement, "Transducer"))
            {
                // Every signal type gets an empty list up front, so GetFrequencies returns an
                // empty list rather than failing for a signal type with no calibration data in
                // this block.
                Dictionary<SignalType, List<int>> frequencyPerSignalType = new Dictionary<SignalType, List<int>>();
                foreach (var signalTypeValue in Enum.GetValues(typeof(SignalType)))
                {
                    frequencyPerSignalType.Add((SignalType)signalTypeValue, new List<int>());
                }

                // Enum.Parse throws if the Name attribute is not a TransducerType name, which
                // aborts construction.
                var transducerType = (TransducerType)Enum.Parse(typeof(TransducerType), calibrationBlock.GetAttribute("Name"));
                                
                foreach (XmlElement calibrationElement in XmlHelper.SelectNodes(calibrationBlock, "CalibrationData"))
                {
                    // An entry without a Frequency attribute is recorded as frequency 0; a missing
                    // SignalType reads as the out-of-range value -1.
                    int frequency = XmlHelper.ReadValue<int>(calibrationElement, "@Frequency", 0);
                    var signalType = XmlHelper.ReadValue<SignalType>(calibrationElement, "@SignalType", (SignalType)(-1));

                    frequencyPerSignalType[signalType].Add(frequency);
                }

                // Remove the default signal type.
                frequencyPerSignalType.Remove((SignalType)(-1));

                Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>> frequenciesPerOutputTransducer;
                // Several Transducer blocks may share a Name, for example with different Filter
                // values; they merge under one transducer type entry.
                if (frequencyList.ContainsKey(transducerType))
                {
                    frequenciesPerOutputTransducer = frequencyList[transducerType];
                }
                else
                {
                    frequenciesPerOutputTransducer = new Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>();
                    frequencyList.Add(transducerType, frequenciesPerOutputTransducer);
                }

                // Each compatible output transducer maps to the same per-signal-type dictionary
                // instance. Dictionary.Add throws if an output transducer is listed twice for one
                // transducer type, including across blocks that share a Name.
                foreach (XmlElement outputTransducerElement in XmlHelper.SelectNodes(calibrationBlock, "CompatibleOutputTransducer/OutputTransducer"))
                {
                    frequenciesPerOutputTransducer.Add(XmlHelper.ReadValue<OutputTransducer>(outputTransducerElement, "", OutputTransducer.None),
                        frequencyPerSignalType);
                }
            }
        }

        public IList<int> GetFrequencies(OutputTransducer outputTransducer, TransducerType transducerType, SignalType signalType)
        {
            // Throws KeyNotFoundException when the transducer type or output transducer was not in
            // the standard.
            return frequencyList[transducerType][outputTransducer][signalType];
        }

        public double GetDefaultCalibrationLevel(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency)
        {
            XmlElement transducerElement = GetTransducerElement(transducerType, outputTransducer);
            if (transducerElement == null)
            {
                // With no matching NonLinear transducer, the fixed fallback of 85 is returned.
                return 85;
            }

            double defaultCalibrationLevel = XmlHelper.ReadValue<double>(transducerElement, "@DefaultCalibrationLevelSPL", 85);
            string condition = string.Format("CalibrationData[@SignalType='{0}'][@Frequency='{1}']", signalType, frequency);
            XmlElement calibrationDataElement = XmlHelper.SelectSingleNode(transducerElement, condition);

            if (calibrationDataElement == null)
            {
                return defaultCalibrationLevel;
            }

            var hlToSPL = XmlHelper.ReadValue<double>(calibrationDataElement, "HLtoSPL", double.NaN);
            var maxHL = XmlHelper.ReadValue<double>(calibrationDataElement, "MaxHL", double.NaN);
            
            // The level steps down in 5s until it no longer exceeds MaxHL plus HLtoSPL; with a
            // default of 85, MaxHL 70 and HLtoSPL 7.5 the limit is 77.5, so 85 becomes 80 and then
            // 75.
            double defaultCalibrationSPL = maxHL + hlToSPL;
            // If either value is missing the sum is NaN, the comparison is false, and the
            // unreduced default is returned.
            while (defaultCalibrationSPL < defaultCalibrationLevel)
            {
                defaultCalibrationLevel -= 5;
            }

            return defaultCalibrationLevel;
        }

        public IEnumerable<CalibrationInfo> GetCalibrationInfos(TransducerType transducerType, OutputTransducer outputTransducer)
        {
            // This is an iterator, so the lookup and all reads happen only when the caller
            // enumerates the result; an unmatched transducer yields an empty sequence.
            XmlElement transducerElement = GetTransducerElement(transducerType, outputTransducer);

            if (transducerElement==null)
            {
                yield break;
            }


            foreach (XmlElement calibrationDataElement in XmlHelper.SelectNodes(transducerElement, "CalibrationData"))
            {
                // Entries without a SignalType are skipped rather than reported.
                var signalType = XmlHelper.ReadValue<SignalType>(calibrationDataElement, "@SignalType", (SignalType)(-1));
                if (signalType == (SignalType)(-1))
                {
                    continue;
                }

                var frequency = XmlHelper.ReadValue<int>(calibrationDataElement, "@Frequency", 0);
                var hlToSPL = XmlHelper.ReadValue<double>(calibrationDataElement, "HLtoSPL", double.NaN);
                var maxHL = XmlHelper.ReadValue<double>(calibrationDataElement, "MaxHL", double.NaN);    
                // Without an explicit DefaultCalibrationLevelSPL the default is 5 above the
                // maximum SPL, so HLtoSPL 7.5 and MaxHL 70 give 82.5.
                var defaultCalibration = XmlHelper.ReadValue<double>(calibrationDataElement, "DefaultCalibrationLevelSPL", hlToSPL+maxHL+5);

                yield return new CalibrationInfo(signalType, frequency, hlToSPL, maxHL, defaultCalibration);
            }
        }

        private XmlElement GetTransducerElement(TransducerType transducerType, OutputTransducer outputTransducer)
        {
            // Only NonLinear transducers are considered, unlike the constructor, which reads every
            // Transducer block.
            string condition = string.Format("Transducer[@Name = '{0}'][@Filter = 'NonLinear']", transducerType);

            foreach (XmlElement transducerElement in XmlHelper.SelectNodes(standardElement, condition))
            {
                condition = string.Format("CompatibleOutputTransducer/OutputTransducer[text()='{0}']", outputTransducer);                
                var calibrationDataElement = XmlHelper.SelectSingleNode(transducerElement, condition);
                // The first transducer listing the requested output transducer wins; later matches
                // are ignored.
                if (calibrationDataElement != null)
                {
                    return transducerElement;
                }
            }

            return null;
        }
    }
}
