/*
 * Converts between real sample arrays and complex spectra using MathNet's in-place Fourier
 * routines, rescaling each result by the square root of the length so that GetFFTInverse reverses
 * GetFFT under the library's default symmetric scaling.
 */
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using MathNet.Numerics.IntegralTransforms;
using System.Linq;
using System.Numerics;
using System;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    public static class MathNetExtensions
    {
        public static Complex[] GetFFT(this double[] input)
        {
            var data = input.Select(x => new Complex(x, 0)).ToArray();
            // Forward works in place; with the default symmetric scaling it divides by sqrt(N), so
            // multiplying by sqrt(N) below gives the unscaled DFT sum.
            Fourier.Forward(data);
            var sqrtLength = Math.Sqrt(input.Length);
            return data.Select(x => x * sqrtLength).ToArray();
        }

        public static double[] GetFFTInverse(this Complex[] input)
        {
            var data = new Complex[input.Length];
            // Copying keeps the caller's spectrum intact, because Inverse overwrites its argument.
            Array.Copy(input, data, input.Length);
            Fourier.Inverse(data);
            // Imaginary parts are dropped.
            var realParts = data.Select(x => x.Real).ToArray();
            var sqrtLength = Math.Sqrt(input.Length);
            return realParts.Select(x => x / sqrtLength).ToArray();
        }
    }
}
