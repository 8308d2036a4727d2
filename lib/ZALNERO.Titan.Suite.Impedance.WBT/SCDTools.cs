using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.WBT
{
    /// <summary>
    /// The absorbance difference used to look for a superior canal dehiscence: per frequency, the
    /// absorbance at the tympanometric peak pressure minus the absorbance at ambient pressure, in
    /// percent. A dehiscence shows as a notch (a dip) of that curve within a frequency range (500 to
    /// 2000 Hz by default).
    /// </summary>
    public static class SCDTools
    {
        /// <summary>
        /// Computes the difference curve of the sweep and the notch within the range: the highest
        /// point of the range (the peak) and its lowest point (the notch), the depth between them,
        /// and the notch region: the frequencies around the notch that lie below halfway between the
        /// peak and the notch, their mean and their width in Hz. A notch counts as found when it
        /// lies below the peak and inside the range, not on one of its ends.
        /// </summary>
        public static void CalculateAll(ref WideBandTympTestDataMatrix data, double rangeStart, double rangeEnd)
        {
            if (data == null)
            {
                return;
            }
            data.ClearAbsDifferenceData();
            data.AbsDiffPeakRangeStart = rangeStart;
            data.AbsDiffPeakRangeEnd = rangeEnd;
            List<double> frequencies = data.Frequencies;
            List<double> peak = data.AbsorbancePeakPressure;
            List<double> ambient = data.AbsorbanceZeroPressure;
            int count = Math.Min(frequencies.Count, Math.Min(peak.Count, ambient.Count));
            var difference = new List<double>(count);
            for (int i = 0; i < count; i++)
            {
                difference.Add(100.0 * (peak[i] - ambient[i]));
            }
            data.AbsorbanceDifference = difference;

            int first = -1;
            int last = -1;
            for (int i = 0; i < count; i++)
            {
                if (frequencies[i] >= rangeStart && frequencies[i] <= rangeEnd)
                {
                    if (first == -1)
                    {
                        first = i;
                    }
                    last = i;
                }
            }
            if (first == -1)
            {
                return;
            }

            int peakIndex = first;
            int notchIndex = first;
            for (int i = first; i <= last; i++)
            {
                if (difference[i] > difference[peakIndex])
                {
                    peakIndex = i;
                }
                if (difference[i] < difference[notchIndex])
                {
                    notchIndex = i;
                }
            }
            data.AbsDiffPeakPoint = new XYPoint(frequencies[peakIndex], difference[peakIndex]);
            data.AbsDiffNotchPoint = new XYPoint(frequencies[notchIndex], difference[notchIndex]);
            data.AbsDiffPeakHeight = difference[peakIndex] - difference[notchIndex];

            double halfway = (difference[peakIndex] + difference[notchIndex]) / 2.0;
            int regionStart = notchIndex;
            while (regionStart > first && difference[regionStart - 1] < halfway)
            {
                regionStart--;
            }
            int regionEnd = notchIndex;
            while (regionEnd < last && difference[regionEnd + 1] < halfway)
            {
                regionEnd++;
            }
            double sum = 0;
            for (int i = regionStart; i <= regionEnd; i++)
            {
                sum += difference[i];
            }
            data.AbsDiffNotchRegionStart = frequencies[regionStart];
            data.AbsDiffNotchRegionEnd = frequencies[regionEnd];
            data.AbsDiffNotchRegionMean = sum / (regionEnd - regionStart + 1);
            data.AbsDiffPeakSize = frequencies[regionEnd] - frequencies[regionStart];
            data.AbsDiffPeakFound = data.AbsDiffPeakHeight > 0 && notchIndex != first && notchIndex != last;
        }
    }
}
