/*
 * Reads one probe-frequency tympanogram from a wideband XML measurement element and exposes it in
 * two output shapes: a Format501 TympanogramTest_Type, and separate Format100-style values for
 * peak pressure, compliance, volume and gradient. LoadFromXml fills the scalar fields from the
 * TympData{frequency}Hz node and builds Points from the per-pressure samples. As501 and the
 * ...As100 properties only read that state, except VolumeAs100, which writes to volume.
 * LoadFromXml has to run first, because Format501CreateCurve reads Points.Count and the scalar
 * fields otherwise keep their default zeros.
 */
using SoltaRia.Data.Himsa.Imp.Format100;
using SoltaRia.Data.Himsa.Imp.Format501.Extensions;
using SoltaRia.Data.Himsa.Imp.Format100;
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.DependenciesCloned.XmlTools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace SoltaRia.Data.Himsa.Imp.Format501
{
    /// <summary>
    /// One probe-frequency tympanogram read from a wideband test; fields hold double.MinValue when
    /// the source element is absent, which the invalid checks below rely on.
    /// </summary>
    class Tymp
    {
        private readonly EarSide ear;

        private double compliance;
        /// <summary>
        /// Holds the raw Gradient text for the switch in Format501CreateGradient, while
        /// isGradientMeasuredInPressure holds the flag used by GradientAs100. The two can differ:
        /// for "Ratio" the flag is false, so GradientAs100 takes the volume gradient while As501
        /// takes the pressure gradient.
        /// </summary>
        private string strGradient;
        private double pressuregradient;
        private double peakpressure;
        private double volume;
        private double volumegradient;
        /// <summary>
        /// Compared with int.MinValue in Format501CreateCanalVolume, but it is only ever set from
        /// the LoadFromXml argument.
        /// </summary>
        private int frequency;
        private bool isGradientMeasuredInPressure;

        public Tymp(EarSide ear)
        {
            this.ear = ear;
        }

        /// <summary>
        /// Always returns true; callers must check IsValid, which is false when no pressure sample
        /// carries a compliance value for this frequency.
        /// </summary>
        public bool LoadFromXml(XmlElement elem, int frequency)
        {
            this.frequency = frequency;
            // The scalar values come from this per-frequency node, while the pressure samples
            // further down are read from elem itself.
            var tymp = XmlHelper.SelectSingleNode(elem, $"Measurement/TympData{frequency}Hz");

            compliance = tymp.XmlElemToDouble("Compliance", double.MinValue);
            // When the element is missing, the text defaults to "Pressure", which sends
            // Format501CreateGradient down the pressure branch.
            strGradient = tymp.XmlElemToString("Gradient", "Pressure");
            pressuregradient = tymp.XmlElemToDouble("PressureGradient", double.MinValue);
            peakpressure = tymp.XmlElemToDouble("TympPeakPressure", double.MinValue);
            volume = tymp.XmlElemToDouble("Volume", double.MinValue);
            volumegradient = tymp.XmlElemToDouble("VolumeGradient", double.MinValue);
            // Anything other than the exact text "Pressure" selects the volume gradient in
            // GradientAs100, while a missing element counts as pressure.
            isGradientMeasuredInPressure = (tymp.XmlElemToString("Gradient", "Pressure") == "Pressure");


            // Each SinglePressureData sample holds one pressure together with compliance and phase
            // per probe frequency, under TympData with names suffixed by the frequency.
            var xmlPoints = XmlHelper.SelectNodes(elem, "Measurement/SinglePressureData");
            Points = new List<XYZPoint>();
            foreach (XmlElement xmlPoint in xmlPoints)
            {
                // Samples use int.MinValue as their sentinel rather than double.MinValue. Only
                // compliance is checked for it, so a sample with a missing pressure or phase stays
                // in the list with -2147483648 in that position.
                var pressure = xmlPoint.XmlElemToDouble("Pressure", int.MinValue);
                // A sample without compliance for this frequency is dropped, so the curve can hold
                // fewer points than the pressure sweep.
                var compl = xmlPoint.XmlElemToDouble($"TympData/Compliance{frequency}Hz", int.MinValue);
                var phase = xmlPoint.XmlElemToDouble($"TympData/Phase{frequency}Hz", int.MinValue);
                if (compl == int.MinValue) continue;
                // Arguments are pressure, compliance and phase in that order, tagged as millimho
                // to match the unit Format501CreateCurve declares for the curve.
                Points.Add(new XYZPoint(pressure, compl, phase, HIMSA.Admittance.Format501.Unit_Type.MilliMho));
            }
            return (true);
        }

        #region Properties
        /// <summary>
        /// Format501CreateCurve reads Count, so this must be set by LoadFromXml before As501 is
        /// used.
        /// </summary>
        public List<XYZPoint> Points { get; set; }

        public int Frequency
        {
            get { return frequency; }
        }

        public bool IsValid
        {
            // The null-conditional makes this false both before LoadFromXml, when Points is null
            // and null > 0 is false, and after a load that kept no samples.
            get { return Points?.Count > 0; }
        }

        public HIMSA.Admittance.Format501.TympanogramTest_Type As501
        {
            get
            {
                // Builds a new object on every read, with a fixed sweep speed of 0 and
                // non-compensated record mode. PressureSpecified follows the XmlSerializer
                // ...Specified convention and marks whether Pressure carries a real peak pressure,
                // so the cast value counts only when peakpressure was read.
                var test = new HIMSA.Admittance.Format501.TympanogramTest_Type
                {
                    MeasurementCondition =
                        new HIMSA.Admittance.Format501.TympanogramMeasurementConditions_Type()
                        {
                            SweepSpeed = 0,
                            RecordMode = HIMSA.Admittance.Format501.RecordingMode_Type.NonCompensated,
                            ProbeFrequency =
                                new HIMSA.Admittance.Format501.TympanogramMeasurementConditions_TypeProbeFrequency()
                                { Item = frequency }
                        },
                    AdmittanceCurve = Format501CreateCurve(),
                    Gradient = Format501CreateGradient(),
                    CanalVolume = Format501CreateCanalVolume(),
                    Pressure = (int)peakpressure,
                    PressureSpecified = peakpressure.IsValid(),
                    MaximumAdmittance = Format501CreateMaximumAdmittance()
                };
                return (test);
            }
        }

        public Int16 PeakPressureAs100
        {
            // The cast truncates toward zero, so -12.7 daPa becomes -12. A missing peak becomes
            // NoahDefinitions.UndefInt instead.
            get { return peakpressure.IsValid() ? (Int16)peakpressure : (Int16)NoahDefinitions.UndefInt; }
        }

        public TCompliance ComplianceAs100
        {
            get
            {
                if (compliance.IsInvalid())
                {
                    // A default TCompliance marks the value as absent for Format100 consumers.
                    return new TCompliance();
                }
                // The scalar compliance is wrapped in a point with 100 and 90 as its other
                // coordinates, so that XYZPoint's own conversion produces the TCompliance.
                var xyz = new XYZPoint(100, compliance, 90);
                return xyz.Complience;
            }
        }

        /// <summary>
        /// Each read scales the stored volume again, so two reads at 678 Hz multiply it by 3 twice;
        /// Format501CreateCanalVolume then sees the changed value.
        /// </summary>
        public TCompliance VolumeAs100
        {
            get
            {
                if (volume.IsInvalid())
                {
                    return new TCompliance();
                }
                // Scaled by probe frequency over 226 Hz, e.g. 0.5 at 678 Hz becomes 1.5.
                volume *= frequency / 226.0;
                var xyz = new XYZPoint(100, volume, 90);
                return xyz.Complience;
            }
        }

        public TGradient GradientAs100
        {
            get
            {
                // Falls back to an empty TGradient when the selected gradient kind has no valid
                // value; the other kind is not tried.
                if (isGradientMeasuredInPressure && pressuregradient.IsInvalid() == false)
                {
                    // The two branches are mutually exclusive on the flag, and each also needs its
                    // own value to be present.
                    return TGradientFactory.PressureGradientResult(pressuregradient);
                }
                if (isGradientMeasuredInPressure == false && volumegradient.IsInvalid() == false)
                {
                    return TGradientFactory.VolumenGradientResult(volumegradient);
                }
                return new TGradient();
            }
        }

        #endregion

        #region Format501 helpers

        /// <summary>
        /// Reported as a measured point in millimho; null when no compliance was read.
        /// </summary>
        private HIMSA.Admittance.Format501.Admittance_Type Format501CreateMaximumAdmittance()
        {
            // Checks the sentinel by direct comparison, which matches the double.MinValue default
            // used in LoadFromXml.
            if (compliance == double.MinValue)
            {
                return null;
            }
            // Uses the same 100 and 90 coordinates as ComplianceAs100, but adds an explicit
            // millimho unit. G and B are then copied from the point's measured form.
            var xyz = new XYZPoint(100, compliance,
                90, HIMSA.Admittance.Format501.Unit_Type.MilliMho);
            var admittance = new HIMSA.Admittance.Format501.Admittance_Type
            {
                Item = new HIMSA.Admittance.Format501.Admittance_TypeMeasured()
                {
                    AdmittancePointMeasured = new HIMSA.Admittance.Format501.AdmittanceValueMeasured_Type()
                    {
                        G = xyz.AdmittanceValuePointMeasuredType.G,
                        B = xyz.AdmittanceValuePointMeasuredType.B
                    },
                    AdmittanceUnitMeasured = new HIMSA.Admittance.Format501.AdmittanceUnitMeasured_Type()
                    {
                        BUnit = HIMSA.Admittance.Format501.Unit_Type.MilliMho,
                        GUnit = HIMSA.Admittance.Format501.Unit_Type.MilliMho
                    }
                }
            };
            return (admittance);
        }

        private HIMSA.Admittance.Format501.Gradient_Type Format501CreateGradient()
        {
            var gradient = new HIMSA.Admittance.Format501.Gradient_Type();

            switch (strGradient)
            {
                // "Ratio" takes the same pressure-gradient path as "Pressure"; any other text
                // leaves an empty Gradient_Type rather than null.
                case "Ratio":
                case "Pressure":
                    // Returning null leaves As501.Gradient null, which differs from the empty
                    // Gradient_Type returned for unrecognised text.
                    if (pressuregradient.IsInvalid())
                    {
                        return (null);
                    }
                    // -32768 as the first coordinate, unlike the 100 used for other single values.
                    var xyz = new XYZPoint(-32768, pressuregradient,
                        90, HIMSA.Admittance.Format501.Unit_Type.DekaPascal);
                    gradient.GradientValue = new HIMSA.Admittance.Format501.AdmittanceValue_Type();
                    gradient.GradientValue.Item = new HIMSA.Admittance.Format501.AdmittanceValueMeasured_Type()
                    {
                        G = xyz.AdmittanceValuePointMeasuredType.G,
                        B = xyz.AdmittanceValuePointMeasuredType.B
                    };
                    gradient.GradientUnit = new HIMSA.Admittance.Format501.AdmittanceUnit_Type();
                    gradient.GradientUnit.Item = new HIMSA.Admittance.Format501.AdmittanceUnitMeasured_Type
                    { GUnit = HIMSA.Admittance.Format501.Unit_Type.DekaPascal, BUnit = HIMSA.Admittance.Format501.Unit_Type.DekaPascal };
                    break;
                // Unlike the pressure branch, the volume gradient goes straight into G with B set
                // to zero, without any XYZPoint conversion, and is labelled millimho.
                case "Compliance":
                    // This check also keeps the double.MinValue sentinel away from
                    // Convert.ToDecimal, which throws OverflowException for doubles outside
                    // decimal's range.
                    if (volumegradient.IsInvalid())
                    {
                        return (null);
                    }
                    gradient.GradientValue = new HIMSA.Admittance.Format501.AdmittanceValue_Type();
                    gradient.GradientValue.Item = new HIMSA.Admittance.Format501.AdmittanceValueMeasured_Type()
                    {
                        G = Convert.ToDecimal(volumegradient, CultureInfo.InvariantCulture),
                        B = System.Decimal.Zero
                    };
                    gradient.GradientUnit = new HIMSA.Admittance.Format501.AdmittanceUnit_Type();
                    gradient.GradientUnit.Item = new HIMSA.Admittance.Format501.AdmittanceUnitMeasured_Type
                    { GUnit = HIMSA.Admittance.Format501.Unit_Type.MilliMho, BUnit = HIMSA.Admittance.Format501.Unit_Type.MilliMho };
                    break;
            }

            return (gradient);
        }

        private HIMSA.Admittance.Format501.Admittance_Type Format501CreateCanalVolume()
        {
            // Either sentinel leaves As501.CanalVolume null instead of an empty admittance.
            if (frequency == int.MinValue || volume == double.MinValue)
            {
                return (null);
            }
            // Same frequency scaling as VolumeAs100, e.g. 2.0 at 1000 Hz gives about 8.85.
            var volume226 = volume * frequency / 226;

            // The frequency-scaled volume is reported as a measured point in millimho, built like
            // the maximum admittance.
            var xyz = new XYZPoint(100, volume226,
                90, HIMSA.Admittance.Format501.Unit_Type.MilliMho);
            var admittance = new HIMSA.Admittance.Format501.Admittance_Type();
            admittance.Item = new HIMSA.Admittance.Format501.Admittance_TypeMeasured()
            {
                AdmittancePointMeasured = new HIMSA.Admittance.Format501.AdmittanceValueMeasured_Type()
                {
                    G = xyz.AdmittanceValuePointMeasuredType.G,
                    B = xyz.AdmittanceValuePointMeasuredType.B
                },
                AdmittanceUnitMeasured = new HIMSA.Admittance.Format501.AdmittanceUnitMeasured_Type()
                {
                    BUnit = HIMSA.Admittance.Format501.Unit_Type.MilliMho,
                    GUnit = HIMSA.Admittance.Format501.Unit_Type.MilliMho
                }
            };
            return (admittance);
        }

        private HIMSA.Admittance.Format501.AdmittanceCurve_Type Format501CreateCurve()
        {
            // The curve holds one entry per kept sample, in XML order, so skipped samples leave no
            // gaps. An empty Points list gives a zero-length array, not null.
            var curve = new HIMSA.Admittance.Format501.AdmittanceCurve_Type();

            var admittanceCurve = new HIMSA.Admittance.Format501.AdmittanceCurve_TypeMeasured
            {
                MeasuredAdmittancePoints = new HIMSA.Admittance.Format501.AdmittanceValuePointMeasured_Type[Points.Count]
            };
            for (var i = 0; i < Points.Count; ++i)
            {
                // Each entry reuses the point's own measured form, which was built with the
                // millimho unit given in LoadFromXml.
                admittanceCurve.MeasuredAdmittancePoints[i] = Points[i].AdmittanceValuePointMeasuredType;
            }
            // The unit is declared once for the whole curve rather than per point.
            admittanceCurve.MeasuredAdmittanceUnit = new HIMSA.Admittance.Format501.AdmittanceUnitMeasured_Type
            { BUnit = HIMSA.Admittance.Format501.Unit_Type.MilliMho, GUnit = HIMSA.Admittance.Format501.Unit_Type.MilliMho };
            curve.Item = admittanceCurve;
            return (curve);
        }

        #endregion
    }
}
