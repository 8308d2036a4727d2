/*
 * Provides cubic spline and linear interpolation helpers over tables of x and y values, where x
 * must be ascending. spline_NAK, spline_STARTZERO and spline compute the second derivatives at
 * each knot by a forward sweep and back substitution of a tridiagonal system. splint_STARTZERO and
 * splint then evaluate the curve at a point from those derivatives. The STARTZERO pair and
 * spline_NAK index from 0, while spline and splint index from 1. ReduceArray and Inrterpolate use
 * straight-line interpolation and clamp to the end values.
 */
using System;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
	/// <summary>
	/// Utelämnar med ökad kod hastighet som följd dubbelet check att x och y har samma längd 
	/// </summary>
	public class Spline
	{
		#region public functions
		/// <summary>
		/// Computes second derivatives for not-a-knot end conditions, where the first two and last
		/// two intervals each share one cubic. It needs at least three points, ascending x, and y
		/// at least as long as x. It always returns 1.
		/// </summary>
		public int spline_NAK(double[] x, double[] y, out double[] y2)
		{
			int n = x.Length;
			int i, k;
			double p, qn;		
			double sig, un;			
			double[] u = new double[n];				
			y2 = new double[n];			
			double zgn = 1.0;
							
			// Equal first two spacings give the fixed coefficients 2 and 1. Otherwise the spacing
			// ratios are used: x = 0, 1, 3 gives y2[0] = 3/2 and un = 1/2.
			if ((x[1] - x[0]) == (x[2] - x[1]))
			{
				y2[0] = 2;
				un = 1;
			}
			else
			{
				y2[0] = (x[2] - x[0]) / (x[2] - x[1]);
				un = (x[1] - x[0]) / (x[2] - x[1]);
			}			
			u[0] = 0.0;
			
			i = 1;
			sig = (x[i] - x[i - 1]) / (x[i + 1] - x[i - 1]);
			p = sig * y2[i - 1] + 2.0;
			y2[i] = sig - 1.0 + un * sig;
			y2[i] /= p;

			u[i] = (y[i + 1] - y[i]) / (x[i + 1] - x[i]) - (y[i] - y[i - 1]) / (x[i] - x[i - 1]);
			u[i] = (6.0 * u[i] / (x[i + 1] - x[i - 1]) - sig * u[i - 1]) / p;

			i = 2;
			while (i < n - 1)
			{
				sig = (x[i] - x[i - 1]) / (x[i + 1] - x[i - 1]);
				p = sig * y2[i - 1] + 2.0;
				y2[i] = (sig - 1.0) / p;
				u[i] = (y[i + 1] - y[i]) / (x[i + 1] - x[i]) - (y[i] - y[i - 1]) / (x[i] - x[i - 1]);
				u[i] = (6.0 * u[i] / (x[i + 1] - x[i - 1]) - sig * u[i - 1]) / p;
				i++;
				
			}
			//Backsubstitute
			i = n - 1;
			zgn = 1.0;
			// The right-hand end gets the same treatment, built from the last two spacings.
			if ((x[i] - x[i - 1]) == (x[i - 1] - x[i - 2]))
			{
				p = -2.0 + zgn * y2[i - 2];
				
			}
			else 
			{
				p = -(x[i] - x[i - 2]) / (x[i] - x[i - 1]) + zgn * y2[i - 2];
			}
			qn = 0 - zgn * u[i - 2];
			sig = (x[i - 1] - x[i - 2]) / (x[i] - x[i - 1]) + p * y2[i - 1];
			qn -= p * u[i - 1];
			y2[i] = qn / sig;
			for (k = n - 2; k >= 1; k--)
			{
				y2[k] = y2[k] * y2[k + 1] + u[k];
			}


			// y2[0] is solved last, from y2[1] and y2[2], using the end coefficients stored at the
			// start.
			y2[0] = u[0] - un * y2[2] + y2[0] * y2[1];

			return 1;

		}

		/// <summary>
		/// Indexes from 0. It fills the caller's y2, which needs x.Length entries, and returns that
		/// same array. yp1 and ypn are the end slopes, and a value above 0.99e30 sets a zero second
		/// derivative at that end instead.
		/// </summary>
		public double[] spline_STARTZERO(double[] x, double[] y, double yp1, double ypn, double[] y2)
		{
			int n = x.Length;
			int i, k;
			double p, qn, sig, un;
			double[] u = new double[n];
			

			if (yp1 > 0.99e+30)
			{
				y2[0] = u[0] = 0.0;
			}
			else
			{
				y2[0] = -0.5;
				u[0] = (3.0 / (x[1] - x[0])) * ((y[1] - y[0]) / (x[1] - x[0]) - yp1);
			}
			// In the forward sweep, y2 holds the eliminated coefficients and u the modified
			// right-hand side.
			for (i = 1; i < n - 1; i++)
			{
				sig = (x[i] - x[i - 1]) / (x[i + 1] - x[i - 1]);
				p = sig * y2[i - 1] + 2.0;
				y2[i] = (sig - 1.0) / p;
				u[i] = (y[i + 1] - y[i]) / (x[i + 1] - x[i]) - (y[i] - y[i - 1]) / (x[i] - x[i - 1]);
				u[i] = (6.0 * u[i] / (x[i + 1] - x[i - 1]) - sig * u[i - 1]) / p;
			}
			if (ypn > 0.99e+30)
			{
				qn = un = 0.0;
			}
			else
			{
				qn = 0.5;
				un = (3.0 / (x[n - 1] - x[n - 2])) * (ypn - (y[n - 1] - y[n - 2]) / (x[n - 1] - x[n - 2]));
			}
			y2[n - 1] = (un - qn * u[n - 2]) / (qn * y2[n - 2] + 1.0);
			// Back substitution turns the coefficients into the final second derivatives.
			for (k = n - 2; k >= 0; k--)
			{
				y2[k] = y2[k] * y2[k + 1] + u[k];
			}		
			return y2;
		}

		/// <summary>
		/// Evaluates at x using y2a from spline_STARTZERO. Bisection finds klo and khi with xa[klo]
		/// &lt;= x &lt; xa[khi]. Points outside the table use the end interval, so the cubic
		/// extrapolates there.
		/// </summary>
		public double splint_STARTZERO(double[] xa, double[] ya, double[] y2a, Int32 N, double x)
		{
			Int32 klo = 0;
			Int32 khi = N - 1;
			Int32 k;
	

			while (khi - klo > 1)
			{
				k = (khi + klo) >> 1;
				if (xa[k] > x) khi = k;
				else klo = k;
			}
			double h = xa[khi] - xa[klo];
			if (h == 0.0)
			{
				// Returns 0 when the two bracketing points share an x value.
				return 0;
				//ingen feedback om nån har dubbla X punkter;
			}
			
			double a = (xa[khi] - x) / h;
			double b = (x - xa[klo]) / h;


			// a and b are the linear weights, and the y2 term adds a cubic correction that is zero
			// at both knots. At the midpoint of an interval, a = b = 0.5.
			return a * ya[klo] + b * ya[khi] + ((a * a * a - a) * y2a[klo] +
				(b * b * b - b) * y2a[khi]) * (h * h) / 6.0;
		}

		/// <summary>
		/// Same scheme as spline_STARTZERO but indexed from 1. The points are x[1..n], index 0 is
		/// never read, and the arrays need n + 1 entries. It returns 1.
		/// </summary>
		public Int32 spline(double[] x, double[] y, Int32 n, double yp1, double ypn, double[] y2)
		{
			Int32 i, k;
			double p, qn, sig, un;
			double[] u = new double[n];


			if (yp1 > 0.99e+30)
			{
				y2[1] = u[1] = 0.0;
			}
			else
			{
				y2[1] = -0.5;
				u[1] = (3.0 / (x[2] - x[1])) * ((y[2] - y[1]) / (x[2] - x[1]) - yp1);
			}
			for (i = 2; i < n; i++)
			{
				sig = (x[i] - x[i - 1]) / (x[i + 1] - x[i - 1]);
				p = sig * y2[i - 1] + 2.0;
				y2[i] = (sig - 1.0) / p;
				u[i] = (y[i + 1] - y[i]) / (x[i + 1] - x[i]) - (y[i] - y[i - 1]) / (x[i] - x[i - 1]);
				u[i] = (6.0 * u[i] / (x[i + 1] - x[i - 1]) - sig * u[i - 1]) / p;
			}
			if (ypn > 0.99e+30)
			{
				qn = un = 0.0;
			}
			else
			{
				qn = 0.5;
				un = (3.0 / (x[n] - x[n - 1])) * (ypn - (y[n] - y[n - 1]) / (x[n] - x[n - 1]));
			}
			y2[n] = (un - qn * u[n - 1]) / (qn * y2[n - 1] + 1.0);
			for (k = n - 1; k >= 1; k--)
			{
				y2[k] = y2[k] * y2[k + 1] + u[k];
			}
			return 1;
		}

		/// <summary>
		/// interpolera
		/// </summary>
		public Int32 splint(double[] xa, double[] ya, double[] y2a, Int32 n, double x, double[] y)
		{
			// Indexes from 1 to match spline. The result is written to y[0], and when the
			// bracketing points share an x value, the method returns 0 without writing.
			Int32 klo = 1;
			Int32 khi = n;
			Int32 k;
			
			while (khi - klo > 1)
			{
				k = (khi + klo) >> 1;
				if (xa[k] > x) khi = k;
				else klo = k;
			}
			double h = xa[khi] - xa[klo];
			
			if (h == 0.0){return 0;} //ingen feedback om nån har dubbla X punkter;
			double a = (xa[khi] - x) / h;
			double b = (x - xa[klo]) / h;

			y[0] = a * ya[klo] + b * ya[khi] + ((a * a * a - a) * y2a[klo] + (b * b * b - b) * y2a[khi]) * (h * h) / 6.0;

			return 1;
		}

		/// <summary>
		/// Maps y onto the new x positions by straight-line interpolation, clamping to y[0] below
		/// the table and to the last y above it. Since j is never reset, newX must be ascending
		/// too. For x = {0, 10}, y = {0, 100} and newX = {5}, the result is {50}.
		/// </summary>
		public double[] ReduceArray(double[] x, double[] y, double[] newX)
		{
            Int32 newSize = newX.Length;
			Int32 size = x.Length;

			double[] newY = new double[newX.Length];

			for (int i = 0, j = 0; i < newSize; i++)
			{				
				while (j < size && x[j] < newX[i])
					j++;

				if (j == size && size > 0)
				{
					newY[i] = y[size - 1];
				}
				else if (j > 0)
				{
					newY[i] = (y[j] * (newX[i] - x[j - 1]) + y[j - 1] * (x[j] - newX[i])) / (x[j] - x[j - 1]);
				}
				else
				{
					newY[i] = y[0];
				}
			}

			return newY;
		}

		/// <summary>
		/// The single-point form of ReduceArray. For x = {0, 10}, y = {0, 100} and newX = 2.5, it
		/// returns 25. Input below x[0] returns y[0], and input at or above the last x returns the
		/// last y.
		/// </summary>
		public double Inrterpolate(double[] x, double[] y, double newX)
		{
			int j = 0;
			int size = x.Length;
			double max = x[size - 1];

			if (newX < x[0])
				return y[0];
			if (newX >= max)
				return y[size - 1];

			while (j < size && x[j] < newX)
				j++;

			if (j > 0)
			{
				return (y[j] * (newX - x[j - 1]) + y[j - 1] * (x[j] - newX)) / (x[j] - x[j - 1]);
			}
			else
			{
				return y[0];
			}
		}
		#endregion //end public functions
	}
}
