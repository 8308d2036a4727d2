/*
 * Fills HIMSA Admittance format 501 tympanogram objects from RalviNor XML. LoadFromXml always sets
 * the measurement conditions. Only when the Tympanogram element holds Measurement/XYZData points
 * does it build the curve and ask the XmlElementExtensions readers for gradient, canal volume,
 * peak pressure and maximum admittance. Those readers share one rule: a null element, a missing
 * child or the text "NaN" yields the caller's default. The typed builders can return null instead
 * of a partly filled object. IsValid then tells whether a curve was produced.
 */
using System;
using System.Xml;
using SoltaRia.DependenciesCloned.XmlTools;
using HIMSA.Admittance.Format501;
using SoltaRia.Data.Himsa.Imp.Format100;
using System.Collections.Generic;
using System.Linq;
using SoltaRia.Data.Himsa;

namespace SoltaRia.Data.Himsa.Imp.Format501.Extensions {
	internal static class TympanogramTest_TypeExtensions {
		#region Internal Methodes

		/// <summary>
		/// Hide all details in respect of creating a valid TympanogramTest_Type from an RalviNor element with a "Tympanogram" tag.
		/// </summary>
		/// <param name="targetTymp">Instance to populate. No changes are made to this variable if null</param>
		/// <param name="iaTympElement">Tympanogram element in RalviNor (This is the "Tympanogram" tag)</param>
		internal static void LoadFromXml(this TympanogramTest_Type targetTymp, XmlElement iaTympElement) {
			// Either null returns without touching targetTymp, so values set earlier stay in
			// place.
			if (targetTymp == null || iaTympElement == null) {
				return;
			}

			// MeasurementCondition is replaced on every non-null call; a missing or "NaN"
			// ProbeFrequency becomes -32768 in the probe frequency item.
			targetTymp.MeasurementCondition = new TympanogramMeasurementConditions_Type();
			targetTymp.MeasurementCondition.SweepSpeed = 0;
			targetTymp.MeasurementCondition.RecordMode = RecordingMode_Type.NonCompensated;
			targetTymp.MeasurementCondition.ProbeFrequency = new TympanogramMeasurementConditions_TypeProbeFrequency {
				Item = iaTympElement.XmlElemToInt("ProbeFrequency", -32768)
			};

			// A tympanogram read without any curve point gets only its measurement condition from
			// this call, with no curve, gradient, volume or pressure.
			XmlNodeList curvePoints = XmlHelper.SelectNodes(iaTympElement, "Measurement/XYZData");

			if (curvePoints != null && curvePoints.Count > 0) {
				targetTymp.AdmittanceCurve = new AdmittanceCurve_Type();

				AdmittanceCurve_TypeMeasured admittanceCurveType_TypeMeasured = new AdmittanceCurve_TypeMeasured();
				admittanceCurveType_TypeMeasured.LoadFromXml(curvePoints);

				targetTymp.AdmittanceCurve.Item = admittanceCurveType_TypeMeasured;
				// Canal volume and maximum admittance come back null when their source values are
				// absent; for an unrecognised Gradient text the gradient is an empty
				// Gradient_Type.
				targetTymp.Gradient = iaTympElement.XmlElemToGradient();
				targetTymp.CanalVolume = iaTympElement.XmlElemToCanalVolume();
				targetTymp.Pressure = iaTympElement.XmlElemToInt("PeakPressure", -32768);
				// PressureSpecified is false exactly when the -32768 default came back, so
				// Pressure is marked as carrying no value; a stored -32768 is treated the same
				// way.
				targetTymp.PressureSpecified = targetTymp.Pressure != -32768;
				targetTymp.MaximumAdmittance = iaTympElement.XmlElemToMaxAdmittance();
			}
		}

		/// <summary>
		/// Only a tympanogram that holds a curve item counts as valid; a null anywhere in the chain
		/// gives false.
		/// </summary>
		internal static bool IsValid(this TympanogramTest_Type targetTymp) {
			return targetTymp?.AdmittanceCurve?.Item != null;
		}

		internal static AdmittanceCurve_Type ToAdmintanceCurve(this TympanogramTest_Type targetTymp) {
			return targetTymp?.AdmittanceCurve;
		}

		/// <summary>
		/// Writes one line per measured point; no curve, or a curve item of another type, gives an
		/// empty string.
		/// </summary>
		internal static string ToDebugString(this TympanogramTest_Type tympanogramTest) {
			string debugString = string.Empty;
			if (tympanogramTest?.AdmittanceCurve != null) {
				if (tympanogramTest.AdmittanceCurve.Item is AdmittanceCurve_TypeMeasured admittanceCurveTypeMeasured) {
					foreach (AdmittanceValuePointMeasured_Type point in admittanceCurveTypeMeasured.MeasuredAdmittancePoints) {
						debugString += $"Pressure: {point.Pressure}, B: {point.B}, G: {point.G}\n";
					}
				}
			}
			return debugString;
		}

		#endregion
	}

	/// <summary>
	/// Readers for child elements of RalviNor that fall back to a caller-given default when the
	/// element, the child, or a "NaN" value is absent.
	/// </summary>
	internal static class XmlElementExtensions {
		#region Internal Methodes

		/// <summary>
		/// Parses with invariant culture. A null element, a missing child or the exact text "NaN"
		/// give defaultValue. Any other non-integer text, such as "" or "12.5", makes
		/// Convert.ToInt32 throw to the caller.
		/// </summary>
		internal static int XmlElemToInt(this XmlElement element, string elementName, int defaultValue) {
			if (element == null) {
				return defaultValue;
			}
			XmlElement gradientElement = XmlHelper.SelectSingleNode(element, elementName);
			if (gradientElement != null && gradientElement.InnerText == "NaN") {
				return defaultValue;
			}
			return gradientElement == null ? defaultValue : Convert.ToInt32(gradientElement.InnerText, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Same rules as XmlElemToInt but parses a double, so "0.5" reads as 0.5 whatever the
		/// machine's decimal separator.
		/// </summary>
		internal static double XmlElemToDouble(this XmlElement element, string elementName, double defaultValue) {
			if (element == null) {
				return defaultValue;
			}

			XmlElement gradientElement = XmlHelper.SelectSingleNode(element, elementName);
			if (gradientElement != null && gradientElement.InnerText == "NaN") {
				return defaultValue;
			}
			return gradientElement == null ? defaultValue : Convert.ToDouble(gradientElement.InnerText, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Returns the text as is, including "NaN" or an empty string.
		/// </summary>
		internal static string XmlElemToString(this XmlElement element, string elementName, string defaultValue) {
			if (element == null) {
				return defaultValue;
			}
			XmlElement gradientElement = XmlHelper.SelectSingleNode(element, elementName);
			return gradientElement == null ? defaultValue : gradientElement.InnerText;
		}

		/// <summary>
		/// Each missing or "NaN" coordinate becomes -32767, and the point is always tagged
		/// MilliMho.
		/// </summary>
		internal static XYZPoint XmlElemToPoint(this XmlElement element) {
			if (element == null) {
				return null;
			}
			double x = Convert.ToDouble(element.XmlElemToDouble("X", -32767), System.Globalization.CultureInfo.InvariantCulture);
			double y = Convert.ToDouble(element.XmlElemToDouble("Y", -32767), System.Globalization.CultureInfo.InvariantCulture);
			double z = Convert.ToDouble(element.XmlElemToDouble("Z", -32767), System.Globalization.CultureInfo.InvariantCulture);
			return new XYZPoint(x, y, z, Unit_Type.MilliMho);
		}

		/// <summary>
		/// Hide all details in respect of creating a valid Gradient point from an RalviNor element with a "Measurement" tag.
		/// </summary>
		/// <param name="element">Measurement element in RalviNor (This is the "Measurement" tag)</param>
		internal static Gradient_Type XmlElemToGradient(this XmlElement element) {
			// An absent Gradient element reads as "Pressure", and "Ratio" shares that branch. Text
			// that matches no case leaves this object with neither value nor unit.
			Gradient_Type targetTymp = new Gradient_Type();
			string gradientMethod = element.XmlElemToString("Gradient", "Pressure");
			switch (gradientMethod) {
				case "Ratio":
				case "Pressure":
					// When IsInvalid reports true for the value read, the whole gradient is null.
					double pg = XmlElemToDouble(element, "PressureGradient", Double.MinValue);
					if (pg.IsInvalid()) {
						return null;
					}

					// Only the G and B derived by XYZPoint are kept, and both units are
					// DekaPascal.
					XYZPoint pressureGradientPoint = new XYZPoint(-32768, pg, 90, Unit_Type.DekaPascal);
					targetTymp.GradientValue = new AdmittanceValue_Type();
					AdmittanceValueMeasured_Type admittanceValueMeasuredType = new AdmittanceValueMeasured_Type();
					admittanceValueMeasuredType.G = pressureGradientPoint.AdmittanceValuePointMeasuredType.G;
					admittanceValueMeasuredType.B = pressureGradientPoint.AdmittanceValuePointMeasuredType.B;
					targetTymp.GradientValue.Item = admittanceValueMeasuredType;

					AdmittanceUnit_Type admittanceUnit = new AdmittanceUnit_Type();
					AdmittanceUnitMeasured_Type admittanceUnitMeasured = new AdmittanceUnitMeasured_Type();
					admittanceUnitMeasured.GUnit = Unit_Type.DekaPascal;
					admittanceUnitMeasured.BUnit = Unit_Type.DekaPascal;
					admittanceUnit.Item = admittanceUnitMeasured;

					targetTymp.GradientUnit = admittanceUnit;
					break;
				case "Compliance":

					// The volume gradient is stored directly as G, with B zero, in MilliMho,
					// without the XYZPoint conversion used by the pressure branch.
					double gradientVolume = XmlElemToDouble(element, "VolumeGradient", NoahDefinitions.UndefInt);
					if (gradientVolume.IsInvalid()) {
						return null;
					}

					targetTymp.GradientValue = new AdmittanceValue_Type();
					AdmittanceValueMeasured_Type admittanceValueMeasuredType2 = new AdmittanceValueMeasured_Type();
					admittanceValueMeasuredType2.G = Convert.ToDecimal(gradientVolume, System.Globalization.CultureInfo.InvariantCulture);
					admittanceValueMeasuredType2.B = Decimal.Zero;
					targetTymp.GradientValue.Item = admittanceValueMeasuredType2;

					AdmittanceUnit_Type admittanceUnit2 = new AdmittanceUnit_Type();
					AdmittanceUnitMeasured_Type admittanceUnitMeasured2 = new AdmittanceUnitMeasured_Type();
					admittanceUnitMeasured2.GUnit = Unit_Type.MilliMho;
					admittanceUnitMeasured2.BUnit = Unit_Type.MilliMho;
					admittanceUnit2.Item = admittanceUnitMeasured2;

					targetTymp.GradientUnit = admittanceUnit2;
					break;
			}
			return targetTymp;
		}

		/// <summary>
		/// Hide all details in respect of creating a Canal volume point from an RalviNor element with a "Measurement" tag.
		/// </summary>
		/// <param name="element">Measurement element in RalviNor (This is the "Measurement" tag)</param>
		/// <returns>Valid canal volume point if success, otherwise null.</returns>
		internal static Admittance_Type XmlElemToCanalVolume(this XmlElement element) {
			// ProbeFrequency and Volume are both required; if either is missing or "NaN", the
			// result is null.
			double probeFrequency = XmlElemToInt(element, "ProbeFrequency", Int32.MinValue);
			double volume = XmlElemToDouble(element, "Volume", Double.MinValue);
			if (probeFrequency == Int32.MinValue || volume == Double.MinValue) {
				return null;
			}

			// Scales by the probe frequency relative to 226; for example, Volume 1.5 at 678
			// becomes 1.5 * 3 = 4.5. A frequency of 0 skips the scaling.
			if (probeFrequency != 0) {
				volume *= probeFrequency / 226.0;
			}
			// Only the G and B that XYZPoint derives from the scaled volume are copied, with both
			// units in MilliMho.
			XYZPoint canalVolume = new XYZPoint(100, volume, 90, Unit_Type.MilliMho);
			Admittance_Type admittanceType = new Admittance_Type();
			Admittance_TypeMeasured admittanceTypeMeasured = new Admittance_TypeMeasured();

			admittanceTypeMeasured.AdmittancePointMeasured = new AdmittanceValueMeasured_Type();
			admittanceTypeMeasured.AdmittancePointMeasured.G = canalVolume.AdmittanceValuePointMeasuredType.G;
			admittanceTypeMeasured.AdmittancePointMeasured.B = canalVolume.AdmittanceValuePointMeasuredType.B;
			admittanceTypeMeasured.AdmittanceUnitMeasured = new AdmittanceUnitMeasured_Type();
			admittanceTypeMeasured.AdmittanceUnitMeasured.BUnit = Unit_Type.MilliMho;
			admittanceTypeMeasured.AdmittanceUnitMeasured.GUnit = Unit_Type.MilliMho;

			admittanceType.Item = admittanceTypeMeasured;
			return admittanceType;
		}

		/// <summary>
		/// Hide all details in respect of creating a Maximum Admitance point from an RalviNor element with a "Measurement" tag.
		/// </summary>
		/// <param name="element">Measurement element in RalviNor (This is the "Measurement" tag)</param>
		internal static Admittance_Type XmlElemToMaxAdmittance( this XmlElement element) {
			// Built like the canal volume, but from Compliance and without frequency scaling.
			double compliance = XmlElemToDouble(element, "Compliance", Double.MinValue);
			if (compliance == Double.MinValue) {
				return null;
			}

			XYZPoint canalVolume = new XYZPoint(100, compliance, 90, Unit_Type.MilliMho);
			Admittance_Type admittanceType = new Admittance_Type();
			Admittance_TypeMeasured admittanceTypeMeasured = new Admittance_TypeMeasured();

			admittanceTypeMeasured.AdmittancePointMeasured = new AdmittanceValueMeasured_Type();
			admittanceTypeMeasured.AdmittancePointMeasured.G = canalVolume.AdmittanceValuePointMeasuredType.G;
			admittanceTypeMeasured.AdmittancePointMeasured.B = canalVolume.AdmittanceValuePointMeasuredType.B;
			admittanceTypeMeasured.AdmittanceUnitMeasured = new AdmittanceUnitMeasured_Type();
			admittanceTypeMeasured.AdmittanceUnitMeasured.BUnit = Unit_Type.MilliMho;
			admittanceTypeMeasured.AdmittanceUnitMeasured.GUnit = Unit_Type.MilliMho;

			admittanceType.Item = admittanceTypeMeasured;
			return admittanceType;

		}

		/// <summary>
		/// Keeps the first of each group of elements with equal InnerXml and InnerText and returns
		/// a materialised list; a null input gives an empty list.
		/// </summary>
		internal static IEnumerable<XmlElement> DistinctElements(this IEnumerable<XmlElement> xmlElements) {
			return xmlElements?.Distinct(new XmlElementStringComparer())?.ToList() ?? new List<XmlElement>();
		}

		#endregion

		/// <summary>
		/// Compares content, not identity: InnerXml omits an element's own name and attributes, so
		/// &lt;A x="1"&gt;t&lt;/A&gt; and &lt;B&gt;t&lt;/B&gt; are equal.
		/// </summary>
		private class XmlElementStringComparer : IEqualityComparer<XmlElement> {
			public bool Equals(XmlElement x, XmlElement y) {
				if (ReferenceEquals(x, y)) {
					return true;
				}
				if (x == null) {
					return false;
				}
				if (y == null) {
					return false;
				}
				// Different runtime subclasses are never equal, even when their content matches.
				if (x.GetType() != y.GetType()) {
					return false;
				}
				return x.InnerXml == y.InnerXml && x.InnerText == y.InnerText;
			}

			/// <summary>
			/// Hashes the same two strings that Equals compares, so equal elements hash alike;
			/// unchecked lets the multiplication wrap on overflow.
			/// </summary>
			public int GetHashCode(XmlElement obj) {
				unchecked {
					return (obj.InnerXml.GetHashCode() * 397) ^ obj.InnerText.GetHashCode();
				}
			}
		}
	}

	/// <summary>
	/// True only for a non-null list with at least one node, so a selection result needs no
	/// separate null check.
	/// </summary>
	internal static class XmlNodeListExtensions {
		internal static bool Any(this XmlNodeList nodes) {
			return nodes != null && nodes.Count > 0;
		}
	}
}
