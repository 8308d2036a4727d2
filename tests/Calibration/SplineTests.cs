using Xunit;
using ZALNERO.Titan.Common.TitanHardware.Calibration;

namespace Tests.Calibration
{
    /// <summary>
    /// The not-a-knot spline the wideband calibration resamples its microphone and reflectance
    /// data with: it reproduces a cubic exactly.
    /// </summary>
    public class SplineTests
    {
        [Fact]
        public void ANotAKnotSplineThroughACubicReproducesTheCubic()
        {
            // unequal intervals at the start, equal ones at the end
            double[] x = { 0, 1, 3, 4, 6, 7.5, 9 };
            double[] y = new double[x.Length];
            for (int i = 0; i < x.Length; i++)
                y[i] = Cubic(x[i]);
            var spline = new Spline();

            spline.spline_NAK(x, y, out double[] y2);

            foreach (double at in new[] { 0.5, 2, 5, 8.25 })
                Assert.Equal(Cubic(at), spline.splint_STARTZERO(x, y, y2, x.Length, at), 9);
        }

        private static double Cubic(double t)
        {
            return t * t * t - 2 * t * t + 3 * t - 1;
        }
    }
}
