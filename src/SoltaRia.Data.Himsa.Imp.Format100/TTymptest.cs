/*
 * Holds one tympanometry measurement (compliance curve, peak compliance, canal volume, gradient,
 * peak pressure, resonance frequency and result) and moves it between three forms. LoadFromXML
 * fills it from a tympanogram XML element, LoadFromObject copies it from a Tymp object, and
 * WriteToBlob and ReadFromBlob stream it as a binary record in one fixed field order followed by
 * the base fields. Size sums the parts and is compared with the bytes actually moved. IsValid
 * decides whether WriteToBlob writes data, and ReadFromBlob returns its result.
 */
using System;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using Syrora.HimsaConverters.Core.Common;
using SoltaRia.Data.Himsa.Imp.Format501;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
	internal class TTympTest:TTyMeasCond
	{
		private TComplCrv		complCrv	= new TComplCrv();
		private TCompliance		maxCompl	= new TCompliance();
		private TCompliance		canalVolume	= new TCompliance();
		private TGradient		gradient	= new TGradient();
		private short			pressure	= (short)NoahDefinitions.UndefInt;
		private short			resFreq		= (short)NoahDefinitions.UndefInt;
		private ETympResult		result		= ETympResult.undefined;

		public TTympTest()
		{
			pressure = (short)NoahDefinitions.UndefInt;
			resFreq = (short)NoahDefinitions.UndefInt;
		}

		public TComplCrv ComplCrv	{	get { return complCrv; }	}
		public short Pressure		{	get { return pressure; }	}

		public TCompliance Canalvolume
		{
			get	{ return canalVolume; }
		}

		private bool LegalTympanogram(XmlElement tympElement)
		{
			if (tympElement == null)
			{
				return false;
			}

			// An empty node list passes; only a null list or more than 500 points is rejected.
			XmlNodeList measPoints = XmlHelper.SelectNodes(tympElement, "Measurement/XYZData");
			if (measPoints == null || measPoints.Count > 500)
			{
				return false;
			}

			return true;
		}


		public bool IsValid()
		{
			// Only the curve and canal volume decide validity; maxCompl, gradient, pressure and
			// result are not checked.
			if (complCrv == null || !complCrv.IsValid())
			{
				return false;
			}

			if (canalVolume == null || !canalVolume.IsValid())
			{
				return false;
			}

			return true;
		}

		private string XmlGetElement(XmlElement element, string elementName, string defaultValue)
		{
			if (element == null)
			{
				return defaultValue;
			}
			XmlElement res = XmlHelper.SelectSingleNode(element, elementName);
			// Empty text or the current culture's NaN text counts as missing, so callers get
			// defaultValue, such as "-32767", and test for it.
			if (res == null || res.InnerText == string.Empty || res.InnerText == double.NaN.ToString())
			{
				return defaultValue;
			}

			return res.InnerText;
		}
		internal void SaveToXML(XmlDocument xmlDoc)
		{
		}

		internal void WriteToBlob(BinaryWriter bw)
		{
			long orgPos = bw.BaseStream.Position;

			if (!IsValid())
			{
				// An invalid test writes nothing and advances the position by 1538 bytes, so the
				// records that follow keep their offsets.
				bw.BaseStream.Position += 1538;	//Size;
				return;
			}

			// This order must match ReadFromBlob field for field, or every later value is read
			// from the wrong bytes.
			complCrv.WriteToBlob(bw);
			maxCompl.WriteToBlob(bw);
			canalVolume.WriteToBlob(bw);
			gradient.WriteToBlob(bw);
			bw.Write(pressure);
			bw.Write(resFreq);
			bw.Write((short)result);

			base.WriteToBlob(bw);

			// A size mismatch is only traced; no exception is thrown and the stream is not
			// repositioned.
			if (bw.BaseStream.Position - orgPos != Size)
			{
				Trace.WriteLine("Tympangram, write size mismatch!!!");
			}
		}

		internal bool ReadFromBlob(BinaryReader br)
		{
			long orgPos = br.BaseStream.Position;

			complCrv.ReadFromBlob(br);
			maxCompl.ReadFromBlob(br);
			canalVolume.ReadFromBlob(br);
			gradient.ReadFromBlob(br);
			pressure = br.ReadInt16();
			resFreq = br.ReadInt16();
			result = (ETympResult)br.ReadInt16();

			base.ReadFromBlob(br);

			if (br.BaseStream.Position - orgPos != Size)
			{
				Trace.WriteLine("Tympangram, read size mismatch!!!");
			}

			// All fields are assigned even when the data is invalid; the return value reports
			// validity only.
			return IsValid();
		}

		public override string ToString()
		{
			return base.ToString() +
				"maxCompl = (" + maxCompl.ToString() + ")\n" +
				"canalVolumen = (" + canalVolume.ToString() + ")\n" +
				string.Format("gradient = ( {0} )\n", gradient) +
				"pressure = " + pressure.ToString() + "\n" +
				"resFreq = " + resFreq.ToString() + "\n" +
				"result = ( " + result.ToString() + " )\n" +
				"complCrv = ( Point count=" + complCrv.Count.ToString() + " )\n" +
				complCrv.ToString() + "\n";
		}

		public override int Size
		{
			get
			{
				return base.Size +
					complCrv.Size + 
					maxCompl.Size +
					canalVolume.Size + 
					gradient.Size +
					2 + 2 + 2; // Pressure + resFreq + Result
			}
		}

		internal override void LoadFromXML(XmlElement tympElement)
		{
			if (!LegalTympanogram(tympElement))
			{
				return;
			}

			// An illegal element returns before this line, so the base and all fields keep their
			// previous values.
			base.LoadFromXML(tympElement);

			XmlNodeList measPoints = XmlHelper.SelectNodes(tympElement, "Measurement/XYZData");
			complCrv.LoadFromXML(measPoints);
			maxCompl = GetCompliance(tympElement);
			canalVolume = GetVolume(tympElement);
			gradient = GetGradient(tympElement);
			// A missing PeakPressure yields -32767; text that is not an integer in short range
			// makes Convert.ToInt16 throw.
			pressure = Convert.ToInt16(XmlGetElement(tympElement, "PeakPressure", "-32767"), CultureInfo.InvariantCulture);
		}

		public void LoadFromObject(Tymp wbtsTymp)
		{
			// resFreq and result are not set from the Tymp object and keep their current values.
			complCrv.BuildFromXYZPoints(wbtsTymp.Points);

			probeFreq	= (short)wbtsTymp.Frequency;
			maxCompl	= wbtsTymp.ComplianceAs100;
			canalVolume	= wbtsTymp.VolumeAs100;
			gradient	= wbtsTymp.GradientAs100;
			pressure	= wbtsTymp.PeakPressureAs100;
		}

		private TCompliance GetCompliance(XmlElement tympElement)
		{
			double compl = Convert.ToDouble(XmlGetElement(tympElement, "Compliance", "-32767"), CultureInfo.InvariantCulture);
			// -32767 is the "absent" marker from XmlGetElement, answered with a default
			// TCompliance.
			if (compl == -32767)
			{
				return new TCompliance();
			}
			XYZPoint p = new XYZPoint(100, compl, 90);
			return p.Complience;
		}

		private TCompliance GetVolume(XmlElement tympElement)
		{
			double volumen = Convert.ToDouble(XmlGetElement(tympElement, "Volume", "-32767"), CultureInfo.InvariantCulture);
			if (volumen == -32767)
			{
				return new TCompliance();
			}
			// Scales the volume by probeFreq relative to 226, for example 1.0 at a probeFreq of
			// 678 becomes 3.0; probeFreq is read as it stands, after LoadFromXML has run
			// base.LoadFromXML.
			volumen *= probeFreq / 226d;
			XYZPoint p = new XYZPoint(100, volumen, 90);
			return p.Complience;
		}

		private TGradient GetGradient(XmlElement tympElement)
		{
			TGradient gradient = new TGradient();
			// A missing Gradient element is treated as "Pressure"; any other unknown value returns
			// the default TGradient.
			switch (XmlGetElement(tympElement, "Gradient", "Pressure"))
			{
				case "Pressure":
					gradient = TGradientFactory.PressureGradientResult(Convert.ToInt16(XmlGetElement(tympElement, "PressureGradient", "-32767"), CultureInfo.InvariantCulture));
					break;
				case "Compliance":
					gradient = TGradientFactory.VolumenGradientResult(Convert.ToDouble(XmlGetElement(tympElement, "VolumeGradient", "-32767"), CultureInfo.InvariantCulture));
					break;
			}
			return gradient;
		}
	}
}
