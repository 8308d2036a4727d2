/*
 * Calibrates a probe against four closed tubes of known length. Each tube's averaged recording
 * becomes a spectrum, and a viscothermal tube model gives that tube's expected impedance. At each
 * frequency the two are linked by a source model with pressure R0 and impedance Z0. DoCalibration
 * first grid-searches a per-tube imaginary and then real correction added to the modeled
 * impedance, scoring each candidate with GetMeanError near the tube's spectral minimum. It then
 * fits R0 and Z0 by least squares and turns the source and a stored microphone gain into
 * interleaved Int16 tables with scale factors. The static numberOfTubes is set by DoCalibration
 * and read by most helpers, so DoCalibration must run before them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using ZALNERO.Common.CommonTools.CollectionTools;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Titan.Common.TitanHardware.Properties;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    public class NewWBCalibration
    {
        /// <summary>
        /// Principal square root of -i, computed once and used by BesselJSqrtMinusI to rotate real
        /// Bessel arguments.
        /// </summary>
        private static readonly Complex _sqrtMinusI = new Complex(0, -1).SquareRoot();


        /// <summary>
        /// Tube lengths in metres, one per tube; the array length sets numberOfTubes, so meanBlocks
        /// must have at least this many rows.
        /// </summary>
        private static readonly double[] waveGuideLengths = new double[] { 0.012, 0.0145, 0.0175, 0.020 };
        private static readonly double waveGuideRadius = 0.002;
        /// <summary>
        /// Sample rate in Hz, used to turn FFT bin indices into frequencies.
        /// </summary>
        private static readonly int fs = 22050;

        /// <summary>
        /// Static state shared by every helper below. It is valid only after DoCalibration has
        /// assigned it, and all callers share it.
        /// </summary>
        private static int numberOfTubes;
        private static int numberOfBlocks;

        public static IWBCalibrationResult DoCalibration(double[][] meanBlocks, double temperature, double altitude, bool isAdult)
        {
            numberOfTubes = waveGuideLengths.Length;
            // The block length is taken from the first row only; each row is assumed to be this
            // long.
            numberOfBlocks = meanBlocks[0].Length;
            double pressure = GetPressure(altitude);
            double[] frequencies = GetFrequencies(fs, numberOfBlocks);
            // The search band runs around the quarter-wave resonances of the tubes, 343/(4L). It
            // spans from 1000 Hz below the longest tube's resonance (4287.5 − 1000 = 3287.5 Hz) to
            // 1000 Hz above the shortest tube's (about 7145.8 + 1000 ≈ 8145.8 Hz).
            double[] freqRange = new double[]
            {
               (343 / (4 * waveGuideLengths.Max()) - 1000), (343 / (4 * waveGuideLengths.Min()) + 1000)
            };
            double freq_reg_lowerbound = freqRange[0];
            double freq_reg_upperbound = freqRange[1];
            var fourierTransFormResult = new Complex[numberOfTubes][];
            var fourierTransFormInverseResult = new Complex[numberOfTubes][];
            for (int i = 0; i < numberOfTubes; i++)
            {
                fourierTransFormResult[i] = GetFFT(meanBlocks[i]);
                // Keeps only the first half of the spectrum so that each bin lines up with the
                // frequencies array, which also has numberOfBlocks/2 entries.
                Array.Resize(ref fourierTransFormResult[i], numberOfBlocks / 2);
                fourierTransFormInverseResult[i] = caltubeimp(waveGuideRadius, waveGuideLengths[i], frequencies,
                    temperature, pressure).Item1;
            }
            var frequencyList = frequencies.ToList();
            // Bin indices spanning from the last bin at or below the lower bound to the first bin
            // at or above the upper bound.
            int[] I_mag_reg = GetIntArray(frequencyList.FindLastIndex(x => x <= freq_reg_lowerbound),
                frequencyList.FindIndex(x => x >= freq_reg_upperbound));
            double Z_im_step = 5;
            double Z_re_step = 50;
            // Coarse grids for the first search pass: −1000 to 200 in steps of 5 gives 241
            // imaginary candidates, and −3000 to 500 in steps of 50 gives 71 real candidates.
            double[] Z_im_corr_vec_1 = GetArray(-1000, Z_im_step, 200);
            double[] Z_re_corr_vec_1 = GetArray(-3000, Z_re_step, 500);
            // Starting corrections per tube; a tube keeps its start value if no candidate beats
            // the error threshold.
            double[] Z_im_corr = new double[] { -425, -425, -425, -425 };
            double[] Z_re_corr = new double[] { -2000, -2000, -1000, -500 };
            double init_error = 0.3;
            // A candidate is accepted only if its mean error falls below this threshold, here 0.3,
            // and then below the best error seen so far.
            double[] error_comp = new double[numberOfTubes].Populate(init_error);
            int bufferLength = 20;
            var indexesAtMinimumError = new int[numberOfTubes];
            var I_error_min = new int[numberOfTubes][];
            for (int i = 0; i < numberOfTubes; i++)
            {
                var minimum = double.MaxValue;
                var minimumIndex = -1;
                foreach (var index in I_mag_reg)
                {
                    // Tracks the bin with the smallest measured spectral magnitude inside the
                    // band. Only that tube's own spectrum is used, so each tube gets its own
                    // minimum.
                    var magnitude = Math.Min(minimum, fourierTransFormResult[i][index].Magnitude);
                    if (magnitude < minimum)
                    {
                        minimum = magnitude;
                        minimumIndex = index;
                    }
                }

                indexesAtMinimumError[i] = minimumIndex;
                // A window of 20 bins on each side of the minimum (41 bins). GetMeanError scores
                // only the indices in this window; indices outside the spectrum simply match
                // nothing.
                I_error_min[i] = GetIntArray(indexesAtMinimumError[i] - bufferLength,
                    indexesAtMinimumError[i] + bufferLength);
            }

            // The imaginary corrections are tuned first, with the real ones held at their start
            // values. The real search then uses the tuned imaginary values, so swapping these two
            // calls changes the result.
            Z_im_corr = adjustImaginaryImpedence(Z_im_corr_vec_1, Z_im_corr, Z_im_step, fourierTransFormInverseResult, Z_re_corr,
                fourierTransFormResult, I_error_min, error_comp, init_error, frequencies);

            Z_re_corr = adjustRealImpedence(Z_re_corr_vec_1, Z_re_corr, Z_re_step, fourierTransFormInverseResult, Z_im_corr, fourierTransFormResult,
                I_error_min, error_comp, init_error, frequencies);

            // Final model impedances with the chosen corrections. These feed the least-squares
            // source fit, whose Zx is compared with Zi to give the relative error.
            var Zi = GetZi(fourierTransFormInverseResult, Z_re_corr, Z_im_corr, frequencies);
            var tuple = GetZxR0Z0(Zi, fourierTransFormResult);
            var Zx = tuple.Item1;
            var R0 = tuple.Item2;
            var Z0 = tuple.Item3;
            var errorArrays = GetError(Zi, Zx);
            // Error curves and the maximum error are limited to the band between 226 Hz and 8000
            // Hz (both ends excluded). The curves are lazy sequences of (frequency, |error|)
            // points.
            var errors = errorArrays.Select(errArr => errArr.Zip(frequencies, (e, f) => new
            {
                e,
                f
            }).Where(x => x.f > 226 && x.f < 8000).Select(x => new Point2D(x.f, x.e.Magnitude)));
            var maxerr = errorArrays.SelectMany(err => err.Zip(frequencies, (e, f) => new
            {
                e,
                f
            }).Where(x => x.f > 226 && x.f < 8000)).Max(x => x.e.Magnitude);
            double speedOfSound = GetSpeedOfSound(temperature);
            double rho = GetRho(temperature, pressure);
            // The bore dimension depends on isAdult and sets the reference characteristic
            // impedance, ρc divided by the area of a circle of radius r_bore/2.
            double r_bore = isAdult ? 0.0075 : 0.0047;
            double Z0_char = rho * speedOfSound / (Math.Pow(r_bore / 2, 2) * Math.PI);
            // p0 is the source's pressure into a load equal to that characteristic impedance. gain
            // is the reflection coefficient of Z0 relative to it.
            var p0 = R0.Zip(Z0, (r, z) => r * Z0_char / (Z0_char + z));
            var gain = (Z0.Select(z => (z - Z0_char) / (z + Z0_char))).ToList();
            var mic_gain = GetMicGain();
            // Zip stops at the shorter sequence, so the table length is the smaller of the bin
            // count and the number of stored microphone gain values.
            var incident = p0.Zip(mic_gain, (p, mic) => p * mic).ToList();
            double speakerGain = GetInt16Scale(incident);
            var speakerValues = GetScaledValues(incident, speakerGain);
            double micGain = GetInt16Scale(gain);
            var micValues = GetScaledValues(gain, micGain);
            return new WBCalibrationResult(speakerValues, (float)speakerGain, micValues, (float)micGain, (float)maxerr, 
                Z_re_corr.Zip(Z_im_corr, (real, imag) => new Complex(real, imag)), errors, Zx, Zi, fourierTransFormResult, errorArrays);
        }

        /// <summary>
        /// Bin frequencies for bins 0 to N/2−1; for example, N = 1024 gives 512 values spaced
        /// 22050/1024 ≈ 21.53 Hz apart, starting at 0.
        /// </summary>
        public static double[] GetFrequencies(int frequency, int numOfBlocks)
        {
            return Array.ConvertAll(GetArray(0, numOfBlocks / 2 - 1), x => x * frequency / numOfBlocks);
        }

        /// <summary>
        /// Standard-atmosphere barometric formula with altitude in metres, giving pressure in Pa;
        /// altitude 0 returns 101325.
        /// </summary>
        public static double GetPressure(double altitude)
        {
            return 101325 * Math.Pow(1-(altitude/44307.69396), 5.255302600323726);
        }

        /// <summary>
        /// The input is treated as real samples. The result is multiplied by √N, which removes the
        /// symmetric 1/√N scaling of the library's default transform options.
        /// </summary>
        public static Complex[] GetFFT(double[] input)
        {
            var f = input.Select(x => new Complex(x, 0)).ToArray();
            Fourier.Forward(f);
            var sqrtLength = Math.Sqrt(input.Length);
            return f.Select(x => x * sqrtLength).ToArray();
        }

        /// <summary>
        /// Works on a copy so the caller's array is not transformed in place. Only the real part is
        /// kept, and it is divided by √N.
        /// </summary>
        public static double[] GetFFTInverse(Complex[] input)
        {
            var outp = new Complex[input.Length];
            Array.Copy(input, outp, input.Length);
            Fourier.Inverse(outp);
            var f = outp.Select(x => x.Real).ToArray();
            var sqrtLength = Math.Sqrt(input.Length);
            return f.Select(x => x / sqrtLength).ToArray();
        }

        /// <summary>
        /// Output is interleaved: real then imaginary for each value, so it is twice the input
        /// length. NaN parts become 0. For example, 3+4i with scale 0.5 gives 6, 8. Math.Round
        /// rounds halves to even, and Convert.ToInt16 throws OverflowException outside −32768 to
        /// 32767.
        /// </summary>
        public static short[] GetScaledValues(IEnumerable<Complex> values, double scale)
        {
            var outputs = new List<short>();
            foreach (var value in values)
            {
                var real = double.IsNaN(value.Real) ? 0 : value.Real;
                var imag = double.IsNaN(value.Imaginary) ? 0 : value.Imaginary;
                outputs.Add(Convert.ToInt16(Math.Round(real / scale)));
                outputs.Add(Convert.ToInt16(Math.Round(imag / scale)));
            }

            return outputs.ToArray();
        }

        /// <summary>
        /// Largest absolute real or imaginary component divided by 32767, so that component maps to
        /// exactly ±32767 in GetScaledValues.
        /// </summary>
        public static double GetInt16Scale(IEnumerable<Complex> incident)
        {
            return incident.Select(x => Math.Max(Math.Abs(x.Real), Math.Abs(x.Imaginary))).Max() / (Math.Pow(2, 15) - 1);
        }

        /// <summary>
        /// Reads the embedded resource as text, one number per line, with commas removed and
        /// invariant-culture parsing. Even positions are real parts and odd positions are imaginary
        /// parts; with an odd count, the last real part is dropped by Zip. An empty line makes
        /// float.Parse throw.
        /// </summary>
        public static Complex[] GetMicGain()
        {
            var data = new List<double>();
            using (StreamReader stream = new StreamReader(new MemoryStream(Resources.mic_gain_float)))
            {
                while (!stream.EndOfStream)
                {
                    string line = stream.ReadLine() ?? string.Empty;
                    line = line.Trim().Replace(",", "");
                    data.Add(Convert.ToDouble(float.Parse(line, CultureInfo.InvariantCulture)));
                }
            }
            var real  = data.Where((x,index) => index % 2 == 0).ToArray();
            var imag = data.Where((x, index) => index % 2 == 1).ToArray();
            return real.Zip(imag, (r, i) => new Complex(r, i)).ToArray();
        }

        /// <summary>
        /// Correction term Re·√f + j·Im·f + j·Im2·f², where f is in Hz. GetZi always passes 0 for
        /// the squared term.
        /// </summary>
        public static Complex[] Zcorr(double Z_re_corr, double Z_im_corr, double Z_im2_corr, double[] freq)
        {
            return freq.Select(f => (Complex)(Z_re_corr * Math.Sqrt(f)) + new Complex(0, 1) * (Complex)Z_im_corr * (Complex)f + new Complex(0, 1) *(Complex)Z_im2_corr *(Complex)Math.Pow(f, 2)).ToArray();
        }

        public static Complex[][] GetZx(Complex[][] Zi, Complex[][] Ri)
        {
            return GetZxR0Z0(Zi, Ri).Item1;
        }

        /// <summary>
        /// At each frequency, R0 and Z0 are the closed-form Cramer's-rule solution of the
        /// least-squares system R0·Zi − Z0·Ri = Ri·Zi over all tubes, which is the model Ri =
        /// R0·Z/(Z + Z0). Zx then inverts that model for each tube's measured Ri, giving the
        /// impedance the fitted source implies.
        /// </summary>
        public static Tuple<Complex[][], Complex[], Complex[]> GetZxR0Z0(Complex[][] Zi, Complex[][] Ri)
        {
            var abs_Ri_sq_sumj = Ri.Flatten().Select(r => r.MagnitudeSquared()).Sum(numberOfTubes);
            var abs_Zi_sq_sumj = Zi.Flatten().Select(z => z.MagnitudeSquared()).Sum(numberOfTubes);
            var conj_Ri_x_Zi_sumj = Ri.Flatten().Zip(Zi.Flatten(), (r, z) => r.Conjugate() * z).Sum(numberOfTubes);
            var conj_Zi_dot_Ri_sumj = Zi.Flatten().Zip(Ri.Flatten(), (z, r) => z.Conjugate() * r).Sum(numberOfTubes);
            var abs_Zi_sq_dot_Ri_sumj = Zi.Flatten().Zip(Ri.Flatten(), (z, r) => z.MagnitudeSquared() * r).Sum(numberOfTubes);
            var abs_Ri_sq_dot_Zi_sumj = Ri.Flatten().Zip(Zi.Flatten(), (r, z) => r.MagnitudeSquared() * z).Sum(numberOfTubes);

            // Determinant of the 2×2 normal equations; R0 and Z0 below are the two Cramer
            // numerators divided by it.
            var denom = (abs_Ri_sq_sumj.Zip(abs_Zi_sq_sumj, (a, b) => a * b)).Zip(conj_Ri_x_Zi_sumj.Zip(conj_Zi_dot_Ri_sumj, (a, b) => a * b), (a, b) => a - b).ToArray();
            var N1 = abs_Ri_sq_sumj.Zip(abs_Zi_sq_dot_Ri_sumj,  (a, b) => a * b).ToArray();
            var N2 = conj_Zi_dot_Ri_sumj.Zip(abs_Ri_sq_dot_Zi_sumj,  (a, b) => a * b).ToArray();

            var R0 = denom.ZipThree(N1, N2, (d, a, b) => (1 / d) * (a - b)).ToArray();
            var num1 = conj_Ri_x_Zi_sumj.Zip(abs_Zi_sq_dot_Ri_sumj, (a, b) => a * b).ToArray();
            var num2 = abs_Zi_sq_sumj.Zip(abs_Ri_sq_dot_Zi_sumj, (a, b) => a * b).ToArray();

            var Z0 = denom.ZipThree(num1, num2, (d, a, b) => (1 / d) * (a - b)).ToArray();

            var Zx = new Complex[numberOfTubes][];

            for (int i = 0; i < numberOfTubes; i++)
            {
                Zx[i] = Ri[i].ZipThree(Z0, R0, (ri, z, r0) => z / ((r0 / ri) - 1)).ToArray();
            }
     

            return new Tuple<Complex[][], Complex[], Complex[]>(Zx, R0, Z0);
        }

        /// <summary>
        /// Relative error (Zi − Zx)/Zi per tube and bin.
        /// </summary>
        public static Complex[][] GetError(Complex[][] Zi, Complex[][] Zx)
        {
            Complex[][] Z_error = new Complex[numberOfTubes][];
            for (int i = 0; i < numberOfTubes; i++)
            {
                Z_error[i] = Zi[i].Zip(Zx[i],  (zi, zx) => (zi-zx)/zi).ToArray();
            }
            return Z_error;
        }

        /// <summary>
        /// Refits the source from all tubes on every call, so a change to one tube's correction
        /// moves Zx for every tube, but only tube n_tube's window is scored. The result is the mean
        /// of |1 − Zx/Zi| over that window; if no index falls in it, Average throws.
        /// </summary>
        public static double GetMeanError(Complex[][] Zi, Complex[][] Ri, int[][] I_error_min, int n_tube)
        {
            Complex[][] Zx = GetZx(Zi, Ri);
            var err_comp = new Complex[numberOfTubes][];
            for (int i = 0; i < numberOfTubes; i++)
            {
                err_comp[i] = Zi[i].Zip(Zx[i], (zi, zx) => (Complex)1 - (zx/zi)).ToArray();
            }

            var windowErrors = err_comp[n_tube].Where((x, i) => I_error_min[n_tube].Contains(i)).Select(x => x.Magnitude);
            return windowErrors.Average(x => x);
        }

        /// <summary>
        /// Adds each tube's correction curve, built from its real and imaginary coefficients, to
        /// that tube's modeled impedance, bin by bin.
        /// </summary>
        public static Complex[][] GetZi(Complex[][] Zi_plane, double[] Z_re_corr, double[] Z_im_corr, double[] frequencies)
        {
            Complex[][] Zi = new Complex[numberOfTubes][];
            for (int i = 0; i < numberOfTubes; i++)
            {
                Zi[i] = Zi_plane[i].Zip(Zcorr(Z_re_corr[i], Z_im_corr[i], 0d, frequencies),
                    (x, y) => x + y).ToArray();
            }

            return Zi;
        }

        /// <summary>
        /// Runs two passes over the tubes in order. Pass 0 tries the given coarse grid. Pass 1
        /// tries a fine grid of ±5 steps around the current value at a tenth of the step, for
        /// example ±25 in steps of 0.5, giving 101 candidates. A candidate replaces the stored
        /// value when its mean error beats the tube's current best. The threshold is reset to
        /// error_init between passes, so the fine pass starts over from that threshold. Z_im_corr
        /// is changed in place and also returned.
        /// </summary>
        public static double[] adjustImaginaryImpedence(double[] Z_im_corr_vec, double[] Z_im_corr, double Z_im_step,
            Complex[][] Zi_plane, double[] Z_re_corr, Complex[][] Ri, int[][] I_error_min, double[] error_comp,
            double error_init, double[] frequencies)
        {
            for (int ind = 0; ind < 2; ind++)
            {
                int n_tube = 0;
                while (n_tube < numberOfTubes)
                {
                    if (ind == 1)
                    {
                        Z_im_corr_vec = GetArray(Z_im_corr[n_tube] - 5 * Z_im_step, Z_im_step / 10,
                            Z_im_corr[n_tube] + 5 * Z_im_step);
                    }

                    foreach (var Z_im_corr_var in Z_im_corr_vec)
                    {
                        var Z_im_corr_new = Z_im_corr
                            .Select((x, i) => i == n_tube ? Z_im_corr_var : x).ToArray();
                        var tempError = GetMeanError(GetZi(Zi_plane, Z_re_corr, Z_im_corr_new, frequencies), Ri, I_error_min, n_tube);
                        if (tempError < error_comp[n_tube])
                        {
                            Z_im_corr[n_tube] = Z_im_corr_var;
                            error_comp[n_tube] = tempError;
                        }
                    }

                    ++n_tube;
                }

                error_comp = new double[numberOfTubes].Populate(error_init);
            }

            return Z_im_corr;
        }
        
        /// <summary>
        /// Same two-pass coarse-then-fine search as adjustImaginaryImpedence, applied to the real
        /// coefficient with the imaginary ones held fixed. With a step of 50, the fine pass covers
        /// ±250 in steps of 5 (101 candidates).
        /// </summary>
        public static double[] adjustRealImpedence(double[] Z_re_corr_vec, double[] Z_re_corr, double Z_re_step, Complex[][] Zi_plane, double[] Z_im_corr, Complex[][] Ri, int[][] I_error_min, double[] error_comp, double error_init, double[] frequencies)
        {
            for (int ind = 0; ind < 2; ind++)
            {
                int n_tube = 0;
                while (n_tube < numberOfTubes)
                {
                    if (ind == 1)
                    {
                        Z_re_corr_vec = GetArray(Z_re_corr[n_tube] - 5 * Z_re_step, Z_re_step / 10,  Z_re_corr[n_tube] + 5 * Z_re_step);
                    }

                    foreach (var Z_re_corr_var in Z_re_corr_vec)
                    {
                        var Z_re_corr_new = Z_re_corr
                            .Select((x, i) => i == n_tube ? Z_re_corr_var : x).ToArray();
                        var tempError = GetMeanError(GetZi(Zi_plane, Z_re_corr_new, Z_im_corr, frequencies), Ri, I_error_min, n_tube);
                        if (tempError < error_comp[n_tube])
                        {
                            Z_re_corr[n_tube] = Z_re_corr_var;
                            error_comp[n_tube] = tempError;
                        }
                    }

                    ++n_tube;
                }

                error_comp = new double[numberOfTubes].Populate(error_init);
            }

            return Z_re_corr;
        }

        /// <summary>
        /// Computes 2/(x·√−i) · J1(x√−i)/J0(x√−i) for each x, the Bessel ratio used in the viscous
        /// term of caltubeimp. GetBesselRt computes the same expression for the thermal term.
        /// </summary>
        public static IEnumerable <Complex> GetBesselRv(double[] rv)
        {
            var j1 = rv.Select(x => BesselJSqrtMinusI(1, x)).ToArray();
            var j0 = rv.Select(x => BesselJSqrtMinusI(0, x)).ToArray();
            return rv.ZipThree(j1, j0, (d, c1, c2) => (2 / ((Complex)d * new Complex(0, -1).SquareRoot())) * c1/c2);
        }

        public static IEnumerable<Complex> GetBesselRt(double[] rt)
        {
            var j1 = rt.Select(x => BesselJSqrtMinusI(1, x)).ToArray();
            var j0 = rt.Select(x => BesselJSqrtMinusI(0, x)).ToArray();
            return rt.ZipThree(j1, j0, (d, c1, c2) => (2 / ((Complex)d * new Complex(0, -1).SquareRoot())) * c1 / c2);
        }

        public static Complex BesselJSqrtMinusI(int nu, double x)
        {
            return Bessel.BesselJ(nu, (Complex)x * _sqrtMinusI);
        }

        /// <summary>
        /// Linear fit around 26.85 °C, where it returns 347.23 m/s; at 20 °C it gives about 343.3
        /// m/s.
        /// </summary>
        public static double GetSpeedOfSound(double temp)
        {
            return 347.23 * (1 + 0.00166 * (temp - 26.85));
        }

        /// <summary>
        /// Air density from a linear temperature fit around 26.85 °C, scaled by pressure relative
        /// to 101325 Pa.
        /// </summary>
        public static double GetRho(double temp, double pressure)
        {
            return 1.1769 * (1 - 0.00335 * (temp - 26.85)) * pressure / 101325;
        }

        /// <summary>
        /// Input impedance of a tube of radius a and length L with viscothermal wall losses.
        /// Frequencies are converted to angular frequency. A series impedance (num) and a shunt
        /// admittance (denom) are built from the Bessel ratios, giving characteristic impedance
        /// √(num/denom) and propagation constant √(num·denom). The result is Zc·coth(ΓL), the input
        /// impedance of a closed-end tube. Only Item1 is used by DoCalibration.
        /// </summary>
        public static Tuple<Complex[], double, double>  caltubeimp(double a, double L, double[] freq, double temp, double pressure)
        {
            var f = freq.Select(x => x * 2 * Math.PI).ToArray();
            double c = GetSpeedOfSound(temp); // Speed of sound (m/s)
            double rho = GetRho(temp, pressure); // Density of air (kg/m3)
            double gamma = (1.4017) * (1 - 0.00002 * (temp - 26.85)); // Specific heat capacity ratio
            double eta = 1.846e-5 * (1 + 0.0025 * (temp - 26.85)); // Dynamic viscosity (Pa s)
            double nu = (0.841) * (1 - 0.0002 * (temp - 26.85)); // Prandl number
            double R0 = rho * c / (Math.PI * Math.Pow(a, 2)); // Characteristic impedance(kg/m4 / s)
            var rv = f.Select(x => a * Math.Sqrt(rho * x / eta)).ToArray();
            var rt = rv.Select(x => x * nu).ToArray();
            var bRv = GetBesselRv(rv);
            var bRt = GetBesselRt(rt);
            var num = f.Zip(bRv, (d, complex) => new Complex(0, d) / (Complex)c * (Complex)R0 / (1 - complex)).ToArray();
            var denom = f.Zip(bRt,
                (x, complex) => new Complex(0, x) / (Complex) (c * R0) * (1 + (Complex) (gamma - 1) * complex)).ToArray();
            var gamma0sqr = num.Zip(denom, (complex, complex1) => ((complex / complex1).SquareRoot())).ToArray();
            var gammasqr = num.Zip(denom, (complex, complex1) => ((complex * complex1).SquareRoot())).ToArray();
            var Zt = gamma0sqr.Zip(gammasqr,  (z, g) => z * (Trig.Cosh(g * (Complex)L) / Trig.Sinh(g * (Complex)L))).ToArray();
            return new Tuple<Complex[], double, double>(Zt, rho, c);
        }

        public static double[] GetArray(int length) => GetArray(1, length);
        public static double[] GetArray(double startValue, double endValue) => GetArray(startValue, 1, endValue);
        public static int[] GetIntArray(int startValue, int endValue) => GetIntArray(startValue, 1, endValue);

        /// <summary>
        /// Length is floor(|end − start|/step) + 1, so end is included when it lies on the grid.
        /// Each element is the previous one plus step, starting from startValue; for example, (0,
        /// 1, 3) gives 0, 1, 2, 3.
        /// </summary>
        public static double[] GetArray(double startValue, double step, double endValue)
        {
            var outp = new double[GetArrayLength(startValue, step, endValue)];
            outp.ConvertInPlaceFromPrevious(startValue, prev => prev + step);
            return outp;
        }

        public static int[] GetIntArray(int startValue, int step, int endValue)
        {
            var outp = new int[GetArrayLength(startValue, step, endValue)];
            outp.ConvertInPlaceFromPrevious(startValue, prev => prev + step);
            return outp;
        }
        
        private static int GetArrayLength(double startValue, double step, double endValue) => (int)Math.Floor(Math.Abs((endValue - startValue) / step)) + 1;

    }
}
