/*
 * Derives wideband tympanometry values from measured data. GetFrequencyList builds the analysis
 * grid at multiples of FramSize, starting ten steps up. CalculateAdmittance inverts that offset to
 * pick one grid index, turns each click's reflectance there into admittance, and smooths magnitude
 * and phase with gaussianFilter. CalculateWbtValues pairs compliance with pressure and locates the
 * compliance peak. It then uses FindIndex to walk outward for the pressure and volume gradients,
 * and searches symmetric pairs around the peak for the ratio gradient. The only shared state is
 * the static frequencyPoints list.
 */
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace ZALNERO.Titan.Suite.Impedance.WBT
{
    /// <summary>
    /// Calculate reflectance absorbance and impedance from different measurements
    /// in WBT
    /// </summary>
    public class ReflectanceTools
    {
        /// <summary>
        /// 1024 FFT spread across a variable [frequencyRange]. of uniform with 100Hz
        /// or 50Hz
        /// </summary>
        public static double FramSize { get; } = 21.533203125;

        /// <summary>
        /// Replaced by each GetFrequencyList call, which also returns it.
        /// </summary>
        private static List<double> frequencyPoints;

        /// <summary>
        /// Generates the list of frequency points for which reflectance will be calculated
        /// </summary>
        /// <returns></returns>
        public static List<double> GetFrequencyList(int maxFrequency)
        { 
            frequencyPoints = new List<double>();
            // For maxFrequency 8000 the bound is 8000 / 21.533203125 - 10 ≈ 361.5, so i runs
            // 0..361 and the points go from 10 * FramSize ≈ 215.3 up to 371 * FramSize ≈ 7988.8;
            // any maxFrequency below 10 * FramSize gives an empty list.
            for (int i = 0; i <= (maxFrequency / FramSize) - 10; i++)
            {
                frequencyPoints.Add((10 + i) * FramSize);
            }
            return frequencyPoints;
        }
        /// <summary>
        /// Picks out the peaks from collection of all evaluated parameters compliance gardient...
        /// to give the tympanogram graph in WBT context. 
        /// </summary>
        /// <param name="compliances"></param>
        /// <param name="pressures"></param>
        /// <param name="volumeAt226Hz"></param>
        /// <param name="isValidVolume"></param>
        /// <returns></returns>
        public static WideBandTympTestResult CalculateWbtValues(List<double> compliances, List<double> pressures , double volumeAt226Hz, bool isValidVolume)
        {
            // Only equal-length lists of two or more entries are evaluated; otherwise the result
            // keeps its NaN fields, Gradient NotCalculated and IsValidVolume false.
            Int32 pressureCount = pressures.Count; 
            Int32 complianceCount = compliances.Count;
            WideBandTympTestResult result = new WideBandTympTestResult();
            if (complianceCount == pressureCount && compliances.Count > 1)
            {
                List<double> complianceList = new List<double>();
                List<double> pressureList = new List<double>();
                Int32 peakIndex;
                Double YS , delY = 0;
                

                for (int n = 0; n < complianceCount; n++)
                {
                    complianceList.Add(compliances[n]);
                    pressureList.Add(pressures[n]);

                }

                // IndexOf takes the first index of the maximum if that value occurs more than
                // once.
                peakIndex = complianceList.IndexOf(complianceList.Max());

                result.Compliance = complianceList.Max() - complianceList[0];
                result.Gradient = Gradient.NotCalculated;
                result.IsValidVolume = isValidVolume;
                result.TympPeakPressure = pressureList[peakIndex];
                result.Volume = volumeAt226Hz;

                // YS is half the peak height above the first sample: first 0.5 and maximum 1.5
                // give Compliance 1.0 and YS 1.0.
                YS = (complianceList.Max() - complianceList[0]) / 2  + complianceList[0];

                // FindIndex with true walks toward lower indices and with false toward higher
                // ones, each to where compliance is nearest YS; the gradient is the pressure at
                // the lower-side index minus that at the higher-side one, and 0 when the peak is
                // at index 0.
                result.PressureGradient  = pressureList[FindIndex(complianceList,peakIndex,YS,true)] - pressureList[FindIndex(complianceList, peakIndex, YS, false)];
                // Peak compliance minus the mean compliance at the points where pressure is
                // nearest the peak pressure plus 50 (lower-index side) and minus 50 (higher-index
                // side).
                result.VolumeGradient = complianceList[peakIndex] - 
                    (complianceList[FindIndex(pressureList,peakIndex,pressureList[peakIndex]+50,true)] + complianceList[FindIndex(pressureList,peakIndex,pressureList[peakIndex] - 50,false)])/2 ;

                Int32 DelPSpecified = 100;
                int delXIndex = 0;
                Double delX;
                Double delP;
                delY = 100000;
                // Keeps peakIndex - x at or above 1 and peakIndex + x below Count; a peak at index
                // 0 skips the loop and leaves delXIndex at 0.
                int C1peakIndex = Math.Min(peakIndex, pressureList.Count - peakIndex);


                for (int x = 0; x < C1peakIndex; x++)
                {
                   delP = Math.Abs(pressureList[peakIndex + x] - pressureList[peakIndex - x]);
                   // Each pair x steps either side of the peak scores its squared compliance
                   // mismatch plus the squared distance of its pressure span from 100: a span of
                   // 60 adds 1600, a span of 100 adds nothing.
                   delX = Math.Pow((complianceList[peakIndex + x] - complianceList[peakIndex - x]), 2) + Math.Pow((DelPSpecified - delP), 2);
                    // With <= a later, wider pair wins a tie.
                    if (delX <= delY)
                    {
                        delY = delX;
                        delXIndex = x;
                    }
                }

            
                Double C10 = complianceList[peakIndex - delXIndex] + complianceList[peakIndex + delXIndex];
                C10 = C10 / 2 - complianceList[0];

                // Compliance 1.0 with a pair mean 0.5 above the first sample gives 0.5; a peak at
                // index 0 makes both terms 0 and the ratio NaN.
                result.RatioGradient = (result.Compliance - C10) / result.Compliance;
          }

            return result;
        }

        /// <summary>
        /// Steps from peakIndex while the distance to target strictly shrinks and returns the last
        /// index reached that way; index 0 is never visited and comes back only when the walk
        /// cannot start, as for peakIndex 0, and a walk reaching index 1 stops there.
        /// </summary>
        private static int FindIndex(List<double> collection, int peakIndex, double target, bool searchUpward)
        {
            var currentIndex = peakIndex;
            var step = searchUpward ? -1 : 1;
            var nearest = Double.MaxValue;
            int returnIndex = 0;
            while (currentIndex < collection.Count && currentIndex > 0 && Math.Abs(collection[currentIndex] - target) < nearest)
            {
                nearest = Math.Abs(collection[currentIndex] - target);
                returnIndex = currentIndex;
                currentIndex = currentIndex + step;
            }

            return returnIndex;
        }

        /// <summary>
        /// Calculate the admittance acoording to eq (2)
        /// </summary>
        /// <param name="reflectanceData">reflectance (real, imaginary) per click and frequency</param>
        /// <param name="zcCalValues">frequency dependent - calibration</param>
        /// <param name="frequencyToCalculate"></param>
        /// <param name="yList"></param>
        /// <param name="phaseList"></param>
        public static void CalculateAdmittance(List<List<Tuple<double, double>>> reflectanceData, List<Tuple<double, double>> zcCalValues, double frequencyToCalculate, out List<double> yList, out List<double> phaseList )
        {
           
            List<Complex> admittanceList = new List<Complex>();
            if (reflectanceData?.Count > 0 && zcCalValues?.Count > 0)
            {
                // 1000 Hz gives 1000 / 21.533203125 - 10 ≈ 36.44, rounded to index 36, the grid
                // point 46 * FramSize ≈ 990.5 Hz; the clamp uses only the calibration count, so
                // each click's list needs at least i + 1 entries too.
                int i = (int)Math.Round((frequencyToCalculate / FramSize) - 10);
                i = (i < 0) ? 0 : i;
                i = (i >= zcCalValues.Count) ? zcCalValues.Count - 1 : i;

                for (int j = 0; j < reflectanceData.Count; j++)
                {
                    var reflectanceValue = new Complex(reflectanceData[j][i].Item1, reflectanceData[j][i].Item2);
                    var zcValue = new Complex(zcCalValues[i].Item1, zcCalValues[i].Item2);
                    var numerator = Complex.Subtract(1, reflectanceValue); //(1 - Ys);
                    var denominator = Complex.Multiply(Complex.Add(1, reflectanceValue), zcValue);// * (1 + Ys) * ZC
                    var result = Complex.Multiply(Complex.Divide(numerator, denominator), 1e3);
                    admittanceList.Add(result);
                }
                // Smoothing runs across clicks at one frequency, giving one magnitude and one
                // phase in radians per click; null or empty inputs take the else branch and give
                // two empty lists.
                yList = gaussianFilter(admittanceList.Select(x => x.Magnitude).ToList());
                phaseList = gaussianFilter(admittanceList.Select(x => x.Phase).ToList());
            }
            else
            {
                yList = new List<double>();
                phaseList = new List<double>();
            }
        }

        /// <summary>
        /// Weights sum to 49, the interior divisor.
        /// </summary>
        static int[] gaussianCoefficients = new int[] { 5, 12, 15, 12, 5 };
        private static List<double> gaussianFilter(List<double> input)
        {
            var gOutput = new double[input.Count];
            for (int n = 0; n < input.Count; n++)
            {
                var temp = 0.0;
                if (n >= gaussianCoefficients.Length / 2 && n < input.Count - gaussianCoefficients.Length / 2)
                {
                    for (int m = 0; m < gaussianCoefficients.Length; m++)
                    {
                        temp = temp + gaussianCoefficients[m] * input[m + n - 2];
                    }
                    gOutput[n] = temp/49;
                }
                else
                {
                    // At the ends, weights whose neighbours lie outside the list are dropped and
                    // the sum is divided by the weights kept: n = 0 gives (15*x0 + 12*x1 + 5*x2) /
                    // 32, and a one-element list comes back unchanged.
                    var c = 0;
                    var endIndex = gaussianCoefficients.Length - 1;
                    var startIndex = 0;
                    if(n < gaussianCoefficients.Length/2)
                    {
                        startIndex = (gaussianCoefficients.Length / 2) - n;
                    }
                    if(n >= input.Count - gaussianCoefficients.Length / 2)
                    {
                        endIndex = (gaussianCoefficients.Length - 1) - (n - ((input.Count - 1) - gaussianCoefficients.Length / 2));
                    }
                    for (int m = startIndex; m <= endIndex; m++)
                    {
                        // The index reduces to m + n - 2, the same mapping as the interior branch.
                        temp = temp + gaussianCoefficients[m] * input[m - startIndex + n - (2-startIndex)];
                        c = c + gaussianCoefficients[m];
                    }
                    gOutput[n] = temp / c;
                }               
            }
            return gOutput.ToList();
        }
    }
}
