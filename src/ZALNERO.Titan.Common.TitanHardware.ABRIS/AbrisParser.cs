/*
 * Converts a recorded ABRIS data block into XML. Parse reads the fixed header structure and writes
 * electrode positions and before/after impedances under Settings and Measured/ABRIS. It then reads
 * the response points that follow the header. FindTestCase decides, from which channel and
 * stimulus fields hold data, whether the curve is binaural or monaural and single or hi/low.
 * AddPoints or AddPointsHiLow then write the curves and derive pass or refer. The result is stored
 * as Calculated/Pass, and the header's transducer code is translated to the suite numbering.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using ZALNERO.Common.CommonTools.CollectionTools;
using ZALNERO.Common.CommonTools.MarshalTools;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.GeneralHardware.Sync;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Common.TitanHardware.ABRIS.Structures;
using ZALNERO.Titan.Common.TitanHardware.Sync;

namespace ZALNERO.Titan.Common.TitanHardware.ABRIS
{
	public class AbrisParser : IDataParser
	{
		public enum TestResult
		{
			NOT_USED,
			PASS,
			REFER,
			UNFINISHED,
			INCOMPLETE
		}

		public enum TestCase
		{
			BinauralHiLow,
			Binural,
			MonauralHiLow,
			Monaural
		}

		public enum SuiteTransducerType
		{
			Unknown = -1,
			TDH39 = 1,
			EARABR,
			B71,
			BERAPhone = 14,
			IOW = 50,
			EarMuffin,
			CIR55,
			OwaProbe,
			IowaProbe,
			IP30ABR,
			EarCupSanibelIP30,
			DD45 = 100
		}

		/// <summary>
		/// Raw marker for a missing reading, used both for impedances and for empty point fields.
		/// </summary>
		private const int NotAvailable = 32700;
		private const int ImpedanceScale = 10;
		private const double TimeScale = 10.0;

		public int Id
		{
			get { return 327680; }
		}

		public ModuleId ModuleId
		{
			get { return ModuleId.ABRIS; }
		}

		public string TestName
		{
			get { return "ABRIS"; }
		}

		/// <summary>
		/// Accepts only blocks at least as long as the header structure and with version 0 or 1.
		/// </summary>
		public bool CheckFormat(int length, byte version)
		{
			if (length < Marshal.SizeOf(typeof(AbrisDataFileStruct)))
				return false;
			return version <= 1;
		}

		public void Parse(Side side, byte[] data, ref int offset, XmlElement recordedElement, int length, XmlElement testSettings, byte version)
		{
			var fileStruct = MarshalHelper.ReadStructure<AbrisDataFileStruct>(data, ref offset);
			var electrodePositionsElement = XmlHelper.AutoGetElement(recordedElement, "Settings/ElectrodePositions");
			XmlHelper.WriteValue(electrodePositionsElement, "Image", "baby_from_side");
			XmlHelper.WriteValue(electrodePositionsElement, "Type", "Nape");
			CoordLine(electrodePositionsElement, "Coord1", fileStruct.Electrode1X, fileStruct.Electrode1Y);
			CoordLine(electrodePositionsElement, "Coord2", fileStruct.Electrode2X, fileStruct.Electrode2Y);
			CoordLine(electrodePositionsElement, "Coord3", fileStruct.Electrode3X, fileStruct.Electrode3Y);
			// The header carries three electrode positions, so the fourth coordinate is written as
			// -1.
			CoordLine(electrodePositionsElement, "Coord4", -1, -1);

			var testElement = XmlHelper.AutoGetElement(recordedElement, "Measured/ABRIS");
			XmlHelper.WriteValue(testElement, "EarSide", side);
			var statusBeforeElement = XmlHelper.AutoGetElement(testElement, "ElectrodeStatusBefore");
			XmlHelper.WriteValue(statusBeforeElement, "Imp1", GetImpedance(fileStruct.VertexImp));
			XmlHelper.WriteValue(statusBeforeElement, "Imp2", GetImpedance(fileStruct.LRImp));
			XmlHelper.WriteValue(statusBeforeElement, "Imp3", GetImpedance(fileStruct.DrlImp));
			// As with Coord4, the fourth impedance slot is -1 in both the before and the after
			// section.
			XmlHelper.WriteValue(statusBeforeElement, "Imp4", -1);
			var statusAfterElement = XmlHelper.AutoGetElement(testElement, "ElectrodeStatusAfter");
			XmlHelper.WriteValue(statusAfterElement, "Imp1", GetImpedance(fileStruct.EndVertexImp));
			XmlHelper.WriteValue(statusAfterElement, "Imp2", GetImpedance(fileStruct.EndLRImp));
			XmlHelper.WriteValue(statusAfterElement, "Imp3", GetImpedance(fileStruct.EndDrlImp));
			XmlHelper.WriteValue(statusAfterElement, "Imp4", -1);

			var hiOrBothElement = XmlHelper.AutoGetElement(testElement, "HiOrBoth");
			var lowElement = XmlHelper.AutoGetElement(testElement, "Low");
			// A local copy of the offset is used because a ref parameter cannot be captured by the
			// lambda; the copy is written back once all points are read.
			var pointsOffset = offset;
			// NoOfPoints counts the first point, which is read to advance the offset but then
			// dropped. With NoOfPoints 0 or 1 the array is empty and the curve is reported as refer.
			var points = EnumerableTools.CreateEnumerable(fileStruct.NoOfPoints, () => MarshalHelper.ReadStructure<AbrisPoint>(data, ref pointsOffset)).Skip(1).ToArray();
			offset = pointsOffset;

			var testCase = FindTestCase(points);
			TestResult testResult;
			// The binaural cases use channel 2 for any side other than Right and channel 1 for
			// Right. The monaural cases always use channel 2.
			switch (testCase)
			{
				case TestCase.BinauralHiLow:
					testResult = AddPointsHiLow(points, hiOrBothElement, lowElement, side != Side.Right);
					break;

				case TestCase.Binural:
					testResult = AddPoints(points, hiOrBothElement, lowElement, side != Side.Right);
					break;

				case TestCase.MonauralHiLow:
					testResult = AddPointsHiLow(points, hiOrBothElement, lowElement, true);
					break;

				default:
					testResult = AddPoints(points, hiOrBothElement, lowElement, true);
					break;
			}

			XmlHelper.WriteValue(testElement, "ResidualNoise", fileStruct.EndResidualNoise);
			// An Output of 0 selects the probe type field, and any other value selects the headset
			// field.
			XmlHelper.WriteValue(testElement, "Transducer", ToSuiteType((HwTransducerType) (fileStruct.Output == 0 ? fileStruct.ProbeType : fileStruct.HeadsetType)));
			XmlHelper.WriteValue(recordedElement, "Calculated/Pass", testResult == TestResult.PASS);

			// The caller's offset ends at length, whatever number of bytes the points consumed.
			offset = length;
		}

		private static int GetImpedance(short rawImpedance)
		{
			// Example: a raw 50 becomes 500, while the 32700 marker is passed through unscaled so
			// it stays recognisable downstream.
			if (rawImpedance != NotAvailable)
				return rawImpedance*ImpedanceScale;
			return NotAvailable;
		}

		private static void CoordLine(XmlElement settingsElement, string elementName, int xvalue, int yvalue)
		{
			var element = XmlHelper.AutoGetElement(settingsElement, elementName);
			XmlHelper.WriteValue(element, "X", xvalue);
			XmlHelper.WriteValue(element, "Y", yvalue);
		}

		/// <summary>
		/// Both EarTone variants map to EARABR, and any hardware code not listed becomes Unknown.
		/// </summary>
		private SuiteTransducerType ToSuiteType(HwTransducerType hwType)
		{
			switch (hwType)
			{
				case HwTransducerType.Unknown:
					return SuiteTransducerType.Unknown;
				case HwTransducerType.IowProbe:
					return SuiteTransducerType.IOW;
				case HwTransducerType.TDH39:
					return SuiteTransducerType.TDH39;
				case HwTransducerType.CIR55:
					return SuiteTransducerType.CIR55;

				case HwTransducerType.EarTone3A:
				case HwTransducerType.EarTone5A:
					return SuiteTransducerType.EARABR;

				case HwTransducerType.EarCupSanibel:
					return SuiteTransducerType.EarMuffin;

				case HwTransducerType.DD45:
					return SuiteTransducerType.DD45;
				case HwTransducerType.IowaProbe:
					return SuiteTransducerType.IowaProbe;
				case HwTransducerType.IP30:
					return SuiteTransducerType.IP30ABR;
				case HwTransducerType.IP30EarCupsSanibel:
					return SuiteTransducerType.EarCupSanibelIP30;
				default:
					return SuiteTransducerType.Unknown;
			}
		}

		private TestResult AddPoints(AbrisPoint[] abrisPoints, XmlElement hiOrBoth, XmlElement low, bool isCh2)
		{
			// DefaultIfEmpty makes an empty point array give a maximum of 0, so the result is
			// REFER instead of an exception. The curve passes once any point reaches 100 percent.
			// Low is marked NOT_USED because a single-stimulus curve only fills HiOrBoth.
			var hiOrBothResult = abrisPoints.Select(point => (int) (isCh2 ? point.Ch2Stim1 : point.Ch1Stim1)).DefaultIfEmpty().Max() >= 100;
			XmlHelper.WriteAttribute(hiOrBoth, "Result", hiOrBothResult ? TestResult.PASS : TestResult.REFER);
			XmlHelper.WriteAttribute(low, "Result", TestResult.NOT_USED.ToString());
			foreach (var point in abrisPoints)
			{
				AddPoint(hiOrBoth, point.Time, isCh2 ? point.Ch2Stim1 : point.Ch1Stim1);
			}

			if (!hiOrBothResult)
				return TestResult.REFER;

			return TestResult.PASS;
		}

		private TestResult AddPointsHiLow(AbrisPoint[] abrisPoints, XmlElement hiOrBoth, XmlElement low, bool isCh2)
		{
			// No empty guard is needed here, because FindTestCase only picks a hi/low case when
			// the array holds points. Stim2 feeds HiOrBoth and Stim1 feeds Low, and the overall
			// PASS needs both curves to reach 100.
			var hiOrBothResult = abrisPoints.Max(point => isCh2 ? point.Ch2Stim2 : point.Ch1Stim2) >= 100;
			XmlHelper.WriteAttribute(hiOrBoth, "Result", hiOrBothResult ? "PASS" : "REFER");
			var lowResult = abrisPoints.Max(point => isCh2 ? point.Ch2Stim1 : point.Ch1Stim1) >= 100;
			XmlHelper.WriteAttribute(low, "Result", lowResult ? "PASS" : "REFER");
			foreach (var point in abrisPoints)
			{
				AddPoint(hiOrBoth, point.Time, isCh2 ? point.Ch2Stim2 : point.Ch1Stim2);
			}

			foreach (var point in abrisPoints)
			{
				AddPoint(low, point.Time, isCh2 ? point.Ch2Stim1 : point.Ch1Stim1);
			}

			if (!hiOrBothResult || !lowResult)
				return TestResult.REFER;

			return TestResult.PASS;
		}

		private void AddPoint(XmlElement parent, short time, short percent)
		{
			var element = XmlHelper.AddElement(parent, "Point");
			// Time is stored in tenths, divided by 10 and rounded. Math.Round rounds halves to
			// even, so 125 gives 12 and 135 gives 14.
			XmlHelper.WriteValue(element, "Time", Math.Round(time/TimeScale));
			XmlHelper.WriteValue(element, "Percent", percent);
		}

		private TestCase FindTestCase(AbrisPoint[] abrisPoints)
		{
			// Each check asks whether a field's maximum over all points differs from the 32700
			// marker. An empty array defaults to the marker and so falls through to Monaural.
			// Order matters: data in Ch1Stim2 gives BinauralHiLow even if other fields hold data
			// too.
			if (abrisPoints.Select(point => (int) point.Ch1Stim2).DefaultIfEmpty(NotAvailable).Max() != NotAvailable)
				return TestCase.BinauralHiLow;
			if (abrisPoints.Select(point => (int) point.Ch1Stim1).DefaultIfEmpty(NotAvailable).Max() != NotAvailable)
				return TestCase.Binural;
			if (abrisPoints.Select(point => (int) point.Ch2Stim2).DefaultIfEmpty(NotAvailable).Max() != NotAvailable)
				return TestCase.MonauralHiLow;
			return TestCase.Monaural;
		}
	}
}
