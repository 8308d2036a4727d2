/*
 * Turns one binary TEOAE record into XML under the recorded element. The record is a fixed header
 * structure followed by, in order, 128 spike samples, A and B buffers, and probe, OAE and noise
 * spectra. The reads advance the offset and must follow that layout exactly. Header values are
 * scaled from tenths or fixed units, and curves become Point elements with X/Y pairs. CheckFormat
 * accepts a record only if it can hold the header and its version is at most 4.
 */
using System;
using System.Xml;
using System.Linq;
using System.Runtime.InteropServices;
using ZALNERO.Common.CommonTools.BitTools;
using ZALNERO.Common.CommonTools.MarshalTools;
using ZALNERO.Common.XmlTools;
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Titan.Common.TitanHardware.Sync;

namespace ZALNERO.Titan.Common.TitanHardware.TEOAE
{
	public class TeoaeParser : IDataParser
	{
		private const double SpikeScale = 0.001;
		private const double AbScale = 0.016;
		private const double LevelScale = 0.1;
		private const int PassBit = 1;
		private const int IncompleteBit = 0x2000;
		private const int SupportedDataVersion = 4;

		public int Id => 524289;

		public ModuleId ModuleId => ModuleId.TeoaeStandardApplet;

		public string TestName => "TEOAE";

		public bool CheckFormat(int length, byte version)
		{
			// Shorter input cannot contain the header structure that Parse reads first.
			if (length < Marshal.SizeOf(typeof(Structures.TeDataFileStruct))) return false;

			return version <= SupportedDataVersion;
		}

		public void Parse(Side side, byte[] data, ref int offset, XmlElement recordedElement, int length, XmlElement testSettings, byte version)
		{
			XmlElement settings = XmlHelper.AutoGetElement(recordedElement, "Settings");
			XmlElement measured = XmlHelper.AutoGetElement(recordedElement, "Measured");
			XmlHelper.WriteValue(measured, "EarSide", side);
			XmlHelper.WriteValue(measured, "TestType", "TEOAE");

			// Parse measured data
			var teData = data.ReadStructure<Structures.TeDataFileStruct>(ref offset);
			// The second unused header slot is taken as a bulk version; zero makes every band's
			// SumConfidence −1.
			short bulkVersion = teData.Bulk.Unused[1];
			XmlHelper.WriteValue(measured, "BulkVersion", bulkVersion);
			XmlHelper.WriteValue(measured, "AcceptedSweeps", teData.NoOfAcceptedSamples);
			XmlHelper.WriteValue(measured, "RejectedSweeps", teData.NoOfRejectedSamples);
			XmlHelper.WriteValue(measured, "Time", teData.TestTime, "0.00");
			XmlHelper.WriteValue(measured, "WaveReproducability", teData.TestWaveReproducibility);
			XmlHelper.WriteValue(measured, "FMP", teData.EndFMP);
			XmlHelper.WriteValue(measured, "Pressure", teData.EarChannelPressure);
			XmlHelper.WriteValue(measured, "PeakPressure", teData.TestPressure);
			XmlHelper.WriteValue(measured, "TotalOAEResponse", teData.TotalOAEResponse * LevelScale, "0.0");
			XmlHelper.WriteValue(measured, "ABMean", teData.ABMean * LevelScale, "0.0");
			XmlHelper.WriteValue(measured, "ABDiff", teData.ABDiff * LevelScale, "0.0");
			XmlHelper.WriteValue(measured, "StimulusLevel", teData.EndAvgStimulusLevel * LevelScale, "0");
			XmlHelper.WriteValue(measured, "Stability", teData.Stability, "0");
			XmlHelper.WriteValue(measured, "ProbeCheckCorrelation", teData.EndStimulusCorrelation);
			// The side's string form prefixes the element name.
			XmlHelper.WriteValue(measured, side + "ScreenerResult", GetScreenerResult(teData.TotalPassRefer));

			int samplingRate = teData.Bulk.SamplingRate;
			int noOfSamplesFft = teData.Bulk.NoOfSamplesFFT;
			// Spectrum X spacing per index. For example, 40000 and 512 give 40 / 2 / 512 =
			// 0.0390625.
			double frequencySpacing = samplingRate / 1000.0 / 2 / noOfSamplesFft;

			// All 128 spike shorts and full-length A/B buffers are read to advance the offset, but
			// only NoOfSamplesSpike and FFTSpacing values are kept. Take keeps everything if the
			// count exceeds the array.
			short[] spikeData = data.ReadArray<short>(ref offset, 128).Take(teData.Bulk.NoOfSamplesSpike).ToArray();
			sbyte[] bufferAData = data.ReadArray<sbyte>(ref offset, noOfSamplesFft).Take(teData.Bulk.FFTSpacing).ToArray();
			sbyte[] bufferBData = data.ReadArray<sbyte>(ref offset, noOfSamplesFft).Take(teData.Bulk.FFTSpacing).ToArray();
			short[] probeData = data.ReadArray<short>(ref offset, noOfSamplesFft);
			short[] oaeData = data.ReadArray<short>(ref offset, noOfSamplesFft);
			short[] noiseData = data.ReadArray<short>(ref offset, noOfSamplesFft);

			// Spike X spacing is 1000 / samplingRate, for example 0.025 at 40000, with Y scaled by
			// 0.001.
			WriteData(measured, "SpikeData",    spikeData, 1000.0 / samplingRate, SpikeScale);
			WriteData(measured, "ProbeData",      probeData, frequencySpacing, LevelScale);
			WriteData(measured, "NoiseData",      noiseData, frequencySpacing, LevelScale);
			WriteData(measured, "OaeData",        oaeData,   frequencySpacing, LevelScale);

			// The start time is stored in tenths. Buffer points are spaced 1000 /
			// NoOfSamplesABBuffer apart.
			double startTime = teData.Bulk.StartTimeABBuffer / 10.0;
			double timeSpacing = 1000.0 / teData.Bulk.NoOfSamplesABBuffer;
			WriteAbData(measured, "BufferA", bufferAData, startTime, timeSpacing);
			WriteAbData(measured, "BufferB", bufferBData, startTime, timeSpacing);

			// Write band results
			var bandResults = XmlHelper.AutoGetElement(measured, "BandResults");
			for (int i = 0; i < teData.Bands.Length; i++)
			{
				// Bands whose Signal is exactly NoData (32700) are skipped. The Index attribute keeps the
				// band's 1-based position, so gaps can appear.
				if (teData.Bands[i].Signal == MeasurementBase.NoData) continue;

				var bandResult = XmlHelper.AddElement(bandResults, "Band");
				XmlHelper.AddAttribute(bandResult, "Index", (i + 1).ToString());
				XmlHelper.AddAttribute(bandResult, "Start", teData.Bands[i].BandStartFreq.ToString());
				XmlHelper.AddAttribute(bandResult, "End", teData.Bands[i].BandStopFreq.ToString());
				// Band levels are in tenths, so 123 becomes "12.3" in the current culture's N1
				// format.
				XmlHelper.AddAttribute(bandResult, "Signal", Math.Round(teData.Bands[i].Signal * 0.1, 1).ToString("N1"));
				XmlHelper.AddAttribute(bandResult, "Noise", Math.Round(teData.Bands[i].Noise * 0.1, 1).ToString("N1"));
				XmlHelper.AddAttribute(bandResult, "Passed", teData.Bands[i].Status == 1 ? "true" : "false");
				XmlHelper.AddAttribute(bandResult, "SumConfidence", (bulkVersion > 0 ? teData.Bands[i].Stability : -1).ToString());
			}

			// The caller sees offset equal to the length passed in, whatever the reads consumed.
			offset = length;
		}

		private static string GetScreenerResult(ushort bitPattern)
		{
			// The pass bit takes precedence over the incomplete bit; with neither set the result
			// is Refer.
			if (((int)bitPattern).IsBitSet(PassBit)) return "Pass";
			return ((int)bitPattern).IsBitSet(IncompleteBit) ? "Incomplete" : "Refer";
		}

		private static void WriteAbData(XmlElement root, string elementName, sbyte[] values, double xStart, double xStep)
		{
			var element = XmlHelper.AddElement(root, elementName);
			// X starts at the given time and accumulates by the step, so point n is xStart +
			// n·xStep up to floating-point drift. Y is 0.016 times the signed byte, for example
			// −128 gives −2.048.
			double x = xStart;
			foreach (var value in values)
			{
				var point = XmlHelper.AddElement(element, "Point");
				XmlHelper.WriteValue(point, "X", x, "0.000");
				XmlHelper.WriteValue(point, "Y", AbScale * value, "0.000");
				x += xStep;
			}
		}

		private static void WriteData(XmlElement root, string elementName, short[] values, double xScale, double yScale)
		{
			var element = XmlHelper.AddElement(root, elementName);
			foreach (var tuple in values.Select(ToTuple))
			{
				var point = XmlHelper.AddElement(element, "Point");
				// X is the sample index times the spacing, rounded to three places. For example,
				// index 10 at 0.0390625 gives 0.391.
				XmlHelper.WriteValue(point, "X", Math.Round(xScale * tuple.Item1, 3), "0.000");
				XmlHelper.WriteValue(point, "Y", yScale * tuple.Item2, "0.000");
			}
		}

		/// <summary>
		/// Matches the indexed Select overload, which passes the element first and its index
		/// second.
		/// </summary>
		private static Tuple<int, short> ToTuple(short value, int index) => new Tuple<int, short>(index, value);
	}
}
