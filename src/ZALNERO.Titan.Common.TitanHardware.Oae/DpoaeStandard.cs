/*
 * Exposes the OAE section of a standards XML document as frequency lists and calibration data. The
 * constructor loads Standards.xml from the working directory if it exists, otherwise the embedded
 * resource. It indexes calibration frequencies by transducer type, output transducer and signal
 * type. The calibration queries instead look up the transducer element again in the document each
 * time, restricted to non-linear filter entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.Common.GeneralHardware.OAE.Calibration;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Common.TitanHardware.Properties;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    internal class DpoaeStandard : IDpoaeStandard
    {
        /// <summary>
        /// Keyed as transducer type, then output transducer, then signal type, giving frequencies
        /// in document order.
        /// </summary>
        private readonly Dictionary<TransducerType, Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>> frequencyList;

        private readonly XmlDocument standardDocument = new XmlDocument();
        private readonly XmlElement standardElement;

        public DpoaeStandard()
        {
            frequencyList = new Dictionary<TransducerType, Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>>();

            if (File.Exists("Standards.xml"))
            {
                this.standardDocument.Load("Standards.xml");
            }
            else
            {
                standardDocument.LoadXml(Titan.Common.TitanHardware.Properties.Resources.Standards);
            }

            this.standardElement = XmlHelper.SelectSingleNode(this.standardDocument.DocumentElement, "Standards/Standard[@Type='Oae']");

            foreach (XmlElement transducerElement in XmlHelper.SelectNodes(standardElement, "Transducer"))
            {
                // Every SignalType starts with an empty list, so lookups for a signal type without
                // data return an empty list rather than failing.
                Dictionary<SignalType, List<int>> signalTypeFrequencies = new Dictionary<SignalType, List<int>>();

                foreach (SignalType signalTypeType in Enum.GetValues(typeof(SignalType)))
                {
                    signalTypeFrequencies.Add(signalTypeType, new List<int>());
                }

                TransducerType transducer = XmlHelper.ReadValue(transducerElement, "@Name", TransducerType.Unknown);
                if (transducer != TransducerType.Unknown)
                {
                    foreach (XmlElement calibrationDataElement in XmlHelper.SelectNodes(transducerElement, "CalibrationData"))
                    {
                        int frequency = XmlHelper.ReadValue(calibrationDataElement, "@Frequency", 0);
                        SignalType signalType = XmlHelper.ReadValue(calibrationDataElement, "@SignalType", SignalType.Unknown);
                        // Entries without a readable signal type fall into the Unknown list, and
                        // that list is dropped below.
                        signalTypeFrequencies[signalType].Add(frequency);
                    }

                    signalTypeFrequencies.Remove(SignalType.Unknown);

                    Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>> outputTransducerFrequencies;
                    // Several Transducer elements with the same Name merge into one entry here.
                    if (this.frequencyList.ContainsKey(transducer))
                    {
                        outputTransducerFrequencies = this.frequencyList[transducer];
                    }
                    else
                    {
                        outputTransducerFrequencies = new Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>();
                        this.frequencyList.Add(transducer, outputTransducerFrequencies);
                    }

                    foreach (XmlElement outputTransducerElement in XmlHelper.SelectNodes(transducerElement, "CompatibleOutputTransducer/OutputTransducer"))
                    {
                        // All output transducers listed under one element share the same
                        // signalTypeFrequencies instance. Listing the same output transducer twice
                        // for one transducer type makes Dictionary.Add throw.
                        outputTransducerFrequencies.Add(XmlHelper.ReadValue(outputTransducerElement, "", OutputTransducer.Unknown), signalTypeFrequencies);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stored list itself. The indexers throw KeyNotFoundException for a transducer
        /// type or output transducer that was not indexed.
        /// </summary>
        public IList<int> GetFrequencies(OutputTransducer outputTransducer, TransducerType transducerType, SignalType signalType)
        {
            return this.frequencyList[transducerType][outputTransducer][signalType];
        }

        /// <summary>
        /// Falls back to 85 when no matching transducer exists. Otherwise it starts from the
        /// transducer's default and steps down in 5 dB steps until the level no longer exceeds the
        /// frequency's CalibrationMax. For example, a default of 85 with a maximum of 77 goes 85,
        /// then 80, then 75. A missing CalibrationMax reads as NaN, the comparison is false and the
        /// default is returned unchanged.
        /// </summary>
        public double GetDefaultCalibrationLevel(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency)
        {
            XmlElement transducerElement = this.GetTransducerElement(transducerType, outputTransducer);
            if (transducerElement == null)
            {
                return 85;
            }

            double calibrationLevel = XmlHelper.ReadValue(transducerElement, "@DefaultCalibrationLevelSPL", 85d);

            string path = string.Format("CalibrationData[@SignalType='{0}'][@Frequency='{1}']", signalType, frequency);

            XmlElement calibrationDataElement = XmlHelper.SelectSingleNode(transducerElement, path);
            if (calibrationDataElement == null)
            {
                return calibrationLevel;
            }

            double calibrationMax = XmlHelper.ReadValue(calibrationDataElement, "CalibrationMax", double.NaN);

            while (calibrationMax < calibrationLevel)
            {
                calibrationLevel -= 5;
            }

            return calibrationLevel;
        }

        /// <summary>
        /// Lazy iterator, so the document is only read when the result is enumerated. Entries whose
        /// signal type cannot be read are skipped.
        /// </summary>
        public IEnumerable<CalibrationInfo> GetCalibrationInfos(TransducerType transducerType, OutputTransducer outputTransducer)
        {
            XmlElement transducerElement = this.GetTransducerElement(transducerType, outputTransducer);
            if (transducerElement == null)
            {
                yield break;
            }

            foreach (XmlElement calibrationDataElement in XmlHelper.SelectNodes(transducerElement, "CalibrationData"))
            {
                SignalType signalType = XmlHelper.ReadValue(calibrationDataElement, "@SignalType", SignalType.Unknown);
                if (signalType == SignalType.Unknown)
                {
                    continue;
                }

                int frequency = XmlHelper.ReadValue(calibrationDataElement, "@Frequency", 0);
                yield return ParseCalibrationInfo(calibrationDataElement, signalType, frequency);
            }
        }

        /// <summary>
        /// Throws ArgumentException when no non-linear transducer lists this output transducer.
        /// </summary>
        public CalibrationInfo GetCalibrationInfo(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency)
        {
            XmlElement transducerElement = this.GetTransducerElement(transducerType, outputTransducer);
            if (transducerElement == null)
            {
                throw new ArgumentException();
            }

            XmlElement element = XmlHelper.SelectSingleNode(transducerElement, string.Format("CalibrationData[@SignalType='{0}'][@Frequency='{1}']", signalType.ToString(), XmlConvert.ToString(frequency)));
            return ParseCalibrationInfo(element, signalType, frequency);
        }

        /// <summary>
        /// Only Transducer elements with Filter 'NonLinear' are considered, unlike the
        /// constructor's index. The first one in document order that lists the output transducer is
        /// returned; otherwise the result is null.
        /// </summary>
        private XmlElement GetTransducerElement(TransducerType transducerType, OutputTransducer outputTransducer)
        {
            string path = string.Format("Transducer[@Name = '{0}'][@Filter = 'NonLinear']", transducerType);
            foreach (XmlElement transducerElement in XmlHelper.SelectNodes(this.standardElement, path))
            {
                path = string.Format("CompatibleOutputTransducer/OutputTransducer[text()='{0}']", outputTransducer);
                if (XmlHelper.SelectSingleNode(transducerElement, path) != null)
                {
                    return transducerElement;
                }
            }

            return null;
        }

        /// <summary>
        /// Each missing value falls back to the previous one. With only MaxSPL 90 present, the
        /// result is 90, 90 and 95. With no MaxSPL at all, all three become NaN.
        /// </summary>
        private static CalibrationInfo ParseCalibrationInfo(XmlElement element, SignalType signalType, int frequency)
        {
            double maxSPL = XmlHelper.ReadValue(element, "MaxSPL", double.NaN);
            double calibrationMax = XmlHelper.ReadValue(element, "CalibrationMax", maxSPL);
            double defaultCalibrationLevelSPL = XmlHelper.ReadValue(element, "DefaultCalibrationLevelSPL", calibrationMax + 5);
            return new CalibrationInfo(signalType, frequency, maxSPL, calibrationMax, defaultCalibrationLevelSPL);
        }
    }
}
