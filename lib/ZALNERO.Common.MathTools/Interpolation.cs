using System;
using System.Linq;

namespace ZALNERO.Common.MathTools
{
    /// <summary>
    /// Interpolates a curve given by sample points: the value at x is that of the polynomial through the
    /// given count of samples nearest to x. Outside the samples' range the value of the nearer end is kept.
    /// </summary>
    public class Interpolation
    {
        private readonly double[] xs;
        private readonly double[] ys;
        private readonly int points;

        /// <summary>
        /// The curve through the samples (x ascending or descending); points is the number of samples each
        /// value is interpolated from (2 gives straight lines between samples).
        /// </summary>
        public Interpolation(double[] x, double[] y, int points)
        {
            if (x == null || y == null || x.Length != y.Length || x.Length == 0)
            {
                throw new ArgumentException("The x and y samples must be of the same, non-zero length.");
            }

            int[] order = Enumerable.Range(0, x.Length).OrderBy(i => x[i]).ToArray();
            xs = order.Select(i => x[i]).ToArray();
            ys = order.Select(i => y[i]).ToArray();
            this.points = Math.Max(1, Math.Min(points, xs.Length));
        }

        /// <summary>
        /// The curve's value at x.
        /// </summary>
        public double this[double x]
        {
            get
            {
                if (x <= xs[0])
                {
                    return ys[0];
                }

                if (x >= xs[xs.Length - 1])
                {
                    return ys[ys.Length - 1];
                }

                int above = Array.BinarySearch(xs, x);
                if (above >= 0)
                {
                    return ys[above];
                }

                above = ~above;
                int first = Math.Max(0, Math.Min(above - points / 2, xs.Length - points));
                double value = 0;
                for (int i = first; i < first + points; i++)
                {
                    double term = ys[i];
                    for (int j = first; j < first + points; j++)
                    {
                        if (j != i)
                        {
                            term *= (x - xs[j]) / (xs[i] - xs[j]);
                        }
                    }

                    value += term;
                }

                return value;
            }
        }
    }
}
