/*
 * Builds TGradient results from a gradient value, returning an empty TGradient whenever the value
 * reports invalid.
 */
using System;
using SoltaRia.Data.Himsa.Imp.Format501;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    // Note, these helpers are obsolete and can be replaced with the N? versions in all structures.
#pragma warning disable 1591
    static class TGradientFactory
    {
        public static TGradient PressureGradientResult(double gradient_daPa)
        {
            if (gradient_daPa.IsInvalid())
                return new TGradient();

            // The gradient is divided by 100 and placed at 90 degrees, and ComplVal multiplies by
            // 100 again, so 120 daPa becomes roughly (0, 120).
            var pt = new XYZPoint(100.0, gradient_daPa / 100, 90 );

            return new TGradient(new TComplVal((double)pt.ComplVal.ArgCompl1, (double)pt.ComplVal.ArgCompl2),
                                         EUnit.deka_Pascal);
        }

        public static TGradient VolumenGradientResult(double gradient)
        {
            if (gradient.IsInvalid())
                return new TGradient();

            // Scaled by 100 as a real part only, so 0.35 becomes 35.
            return new TGradient(new TComplVal(gradient * 100.0, 0), EUnit.milli_mho);
        }

        public static TGradient GetRatioGradientResult()
        {
            throw new NotSupportedException("Is not supported by Titan and older hardware.");
        }
    }
#pragma warning restore 1591
}
