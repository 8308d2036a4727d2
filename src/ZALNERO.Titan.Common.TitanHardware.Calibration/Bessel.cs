/*
 * Evaluates the Bessel function of the first kind, J of integer order nu, for real or complex
 * arguments. For magnitudes up to 20 it sums the power series with 100 terms. Above 20 it uses the
 * large-argument asymptotic expansion with 20 even and 20 odd terms, whose coefficients come from
 * A. The real overload passes x with a zero imaginary part and returns the real part.
 */
using System;
using System.Numerics;
using MathNet.Numerics;


namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    public class Bessel
    {
        private const int defaultIterationsSmallValues = 100;
        private const int defaultIterationsLargeValues = 20;
        private const int smallValueLimit = 20;

        public static double BesselJ(int nu, double x)
        {
            return BesselJ(nu, new Complex(x, 0)).Real;
        }
       
        public static Complex BesselJ( int nu,  Complex z)
        {
            if (IsSmall(z))
                return BesselJSmall(nu, z, defaultIterationsSmallValues);

            return BesselJLarge(nu, z, defaultIterationsLargeValues);

        }
        
        private static bool IsSmall( Complex value)
        {
            return value.Magnitude <= smallValueLimit; 
        }

        /// <summary>
        /// Sums (z/2)^nu times the sum over m of (-z²/4)^m / (m! (nu+m)!). For nu = 0 and z = 2 the
        /// terms are 1, -1, 0.25, -0.028, ..., giving about 0.2239.
        /// </summary>
        private static Complex BesselJSmall( int nu,  Complex x,  int iterations = defaultIterationsSmallValues)
        {
            Complex prefix = x / 2;
            prefix = prefix.Power(nu);

            Complex sum = new Complex(0,0);
            for (int m = 0; m < iterations; m++)
            {

                Complex x2 = x.Power(2);
                Complex upper = new Complex(0,0) - x2 ;
                Complex lower = 4;
                Complex subSum = (upper / lower).Power(m);
                double mFaktorial = SpecialFunctions.Factorial(m );
                double nuMFaktorial = SpecialFunctions.Factorial(nu + m );
                sum = sum + subSum/mFaktorial/nuMFaktorial;
            }
            return prefix * sum;
        }

        private static Complex BesselJLarge( int nu,  Complex z,  int iterations = defaultIterationsLargeValues)
        {
            // omega is the phase z - (nu·π/2 + π/4) used in the cosine and sine terms, and prefix
            // is sqrt(2/(πz)).
            Complex omega = z - new Complex((nu * Math.PI / 2.0) + (Math.PI / 4.0), 0);
            Complex prefix = (new Complex(2 / Math.PI, 0) / z).Power(new Complex(0.5, 0));
            Complex sumA = new Complex(0,0);
            Complex sumAB = new Complex(0,0);

            for(int n = 0; n< iterations;n++)
            {
                // Even coefficients with alternating signs build the cosine series and odd ones
                // the sine series, each divided by the matching power of z.
                sumA = sumA + ( new Complex(Math.Pow(-1, n) * A(2 * n, nu), 0) / z.Power(new Complex(2 * n, 0)));
                sumAB = sumAB + ( new Complex(Math.Pow(-1, n) * A(2 * n + 1, nu), 0) / z.Power(new Complex(2 * n + 1, 0)));
            }

            Complex tempSumA = Trig.Cos(omega) * sumA;
            Complex tempSumAB = Trig.Sin(omega) * sumAB;

            return prefix * (tempSumA - tempSumAB);
        }
        
        /// <summary>
        /// Returns the product over i = 1..k of (4nu² - (2i-1)²), divided by k! and 8^k. For nu = 0
        /// this gives A(1) = -1/8 and A(2) = 9/128.
        /// </summary>
        private static double A( int k,  int nu)
        {
            if (k == 0)
                return 1;
            double result = 1;
            for (int i = 1; i <= k; i++)
            {
                result = result * (4 * nu * nu - Math.Pow((2 * i - 1), 2));
            }

            result = result / SpecialFunctions.Factorial(k) / Math.Pow(8, k);
            return result;
        }
    }
}
