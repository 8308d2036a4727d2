/*
 * Loads the ABR standard definitions and answers queries about them. The definitions come from a
 * Standards.xml in the working directory if one exists, and otherwise from the embedded resource.
 * The constructor builds a lookup from transducer type to output transducer to signal type to
 * frequency list, and GetFrequencies reads that lookup. GetDefaultCalibrationLevel and
 * GetCalibrationInfos query the XML again through GetTransducerElement. That method matches on
 * name, a NonLinear filter and a listed output transducer.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.ABRIS;
using ZALNERO.Common.GeneralHardware.ABRIS.Calibration;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Common.TitanHardware.Properties;

namespace ZALNERO.Titan.Common.TitanHardware.ABRIS
{
	internal class AbrisStandard : IAbrisStandard
	{
		private readonly Dictionary<TransducerType, Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>> frequencyList;
		private readonly XmlDocument standardDocument = new XmlDocument();
		private readonly XmlElement standardElement;

		public AbrisStandard()
		{
			frequencyList = new Dictionary<TransducerType, Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>>();
			if (File.Exists("Standards.xml"))
				standardDocument.Load("Standards.xml");
			else
				standardDocument.LoadXml(Resources.Standards);
			standardElement = XmlHelper.SelectSingleNode(standardDocument.DocumentElement, @"Standards/Standard[@Type='Abr']");
			foreach (XmlElement transducerElement in XmlHelper.SelectNodes(standardElement, "Transducer"))
			{
				var signalTypeCollection = new Dictionary<SignalType, List<int>>();
				foreach (SignalType signalType in System.Enum.GetValues(typeof (SignalType)))
				{
					signalTypeCollection.Add(signalType, new List<int>());
				}
				// Transducer elements whose Name does not parse default to -1 and are skipped.
				var transducerType = XmlHelper.ReadValue(transducerElement, "@Name", (TransducerType) (-1));
				if (transducerType != (TransducerType) (-1))
				{
					foreach (XmlElement calibrationData in XmlHelper.SelectNodes(transducerElement, "CalibrationData"))
					{
						var frequency = XmlHelper.ReadValue(calibrationData, "@Frequency", 0);
						var signalType = XmlHelper.ReadValue(calibrationData, "@SignalType", SignalType.NULL);
						// CalibrationData without a SignalType lands in the NULL bucket, which is
						// removed afterwards so lookups never return it.
						signalTypeCollection[signalType].Add(frequency);
					}
					signalTypeCollection.Remove(SignalType.NULL);

					Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>> outputTransducerCollection;
					// Several Transducer elements with the same name merge into one entry. A
					// repeated output transducer under the same type makes the Add below throw.
					if (frequencyList.ContainsKey(transducerType))
					{
						outputTransducerCollection = frequencyList[transducerType];
					}
					else
					{
						outputTransducerCollection = new Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>();
						frequencyList.Add(transducerType, outputTransducerCollection);
					}
					foreach (XmlElement outputTransducerElement in XmlHelper.SelectNodes(transducerElement, "CompatibleOutputTransducer/OutputTransducer"))
					{
						// Every output transducer of one element receives the same signal-type
						// dictionary instance, so their frequency lists are shared.
						outputTransducerCollection.Add(XmlHelper.ReadValue(outputTransducerElement, "", OutputTransducer.IW), signalTypeCollection);
					}
				}
			}
		}

		public IList<int> GetFrequencies(OutputTransducer outputTransducer, TransducerType transducerType, SignalType signalType)
		{
			// Throws KeyNotFoundException for an unknown combination. Unlike the methods below,
			// this lookup was built without the NonLinear filter condition.
			return frequencyList[transducerType][outputTransducer][signalType];
		}

		public double GetDefaultCalibrationLevel(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency)
		{
			var transducerElement = GetTransducerElement(transducerType, outputTransducer);
			if (transducerElement == null)
				return 85;
			var defaultLevel = XmlHelper.ReadValue(transducerElement, "@DefaultCalibrationLevelSPL", 85d);
			var xpath = string.Format("CalibrationData[@SignalType='{0}'][@Frequency='{1}']", signalType, frequency);
			var calibrationData = XmlHelper.SelectSingleNode(transducerElement, xpath);
			if (calibrationData == null)
				return defaultLevel;
			var hlToSPL = XmlHelper.ReadValue(calibrationData, "HLtoSPL", double.NaN);
			var maxHL = XmlHelper.ReadValue(calibrationData, "MaxHL", double.NaN);
			var maxOutput = maxHL + hlToSPL;

			// Steps the level down by 5 until it no longer exceeds the maximum output. Example:
			// default 85, HLtoSPL 30 and MaxHL 45 give 75, so 85 goes to 80 and then to 75. If
			// either value is missing the sum is NaN, the comparison is false, and the default is
			// returned unchanged.
			while (maxOutput < defaultLevel)
			{
				defaultLevel -= 5;
			}

			return defaultLevel;
		}

		public IEnumerable<CalibrationInfo> GetCalibrationInfos(TransducerType transducerType, OutputTransducer outputTransducer)
		{
			var transducerElement = GetTransducerElement(transducerType, outputTransducer);
			// As an iterator, nothing here runs until the result is enumerated.
			if (transducerElement == null)
				yield break;
			foreach (XmlElement calibrationData in XmlHelper.SelectNodes(transducerElement, "CalibrationData"))
			{
				var signalType = XmlHelper.ReadValue(calibrationData, "@SignalType", SignalType.NULL);
				switch (signalType)
				{
					// Entries with no signal type and DP_clicks entries produce no
					// CalibrationInfo.
					case SignalType.NULL:
						break;
					case SignalType.DP_clicks:
						break;
					default:
						var frequency = XmlHelper.ReadValue(calibrationData, "@Frequency", 0);
						var hlToSPL = XmlHelper.ReadValue(calibrationData, "HLtoSPL", double.NaN);
						var maxHL = XmlHelper.ReadValue(calibrationData, "MaxHL", double.NaN);
						// Without an explicit level, the default is HLtoSPL + MaxHL + 5, for
						// example 30 + 45 + 5 = 80.
						var defaultLevel = XmlHelper.ReadValue(calibrationData, "DefaultCalibrationLevelSPL", hlToSPL + maxHL + 5);
						yield return new CalibrationInfo(signalType, frequency, hlToSPL, maxHL, defaultLevel);
						break;
				}
			}
		}


		private XmlElement GetTransducerElement(TransducerType transducerType, OutputTransducer outputTransducer)
		{
			var xpath = string.Format(@"Transducer[@Name = '{0}'][@Filter = 'NonLinear']", transducerType);
			foreach (XmlElement transducer in XmlHelper.SelectNodes(standardElement, xpath))
			{
				// The first transducer with this name and filter that lists the output transducer
				// wins.
				xpath = string.Format(@"CompatibleOutputTransducer/OutputTransducer[text()='{0}']", outputTransducer);
				if (XmlHelper.SelectSingleNode(transducer, xpath) != null)
					return transducer;
			}
			return null;
		}
	}
}
