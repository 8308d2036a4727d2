/*
 * Parses one line-based research recording through a fixed sequence of stages. It exposes the age
 * category, the frequency axis, and the absorbance series chosen as ambient and as tympanometric
 * peak pressure. ReadFile resets all parse state, then hands each line to the handler for the
 * current stage until it reaches Done or the end of the file. A file whose type marker is "WBA"
 * holds a single series; a "WB3" file holds one series per pressure. HasValidData and the
 * absorbance properties describe a file only after ReadFile returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpCommon.NormData
{
    public class WBAResearchDataReader
    {
        /// <summary>
        /// Stages in parse order. WBA files skip Pressures, and AbsorbanceFound means the rows
        /// after the first absorbance line are being read.
        /// </summary>
        enum ReadStage
        {
            Category = 1,
            Pressures = 2,
            Frequencies = 3,
            Absorbance = 4,
            AbsorbanceFound = 5,
            PeakPressure = 6,
            Done = 7,
        }

        ReadStage stage = ReadStage.Category;
        int absorbanceIndex;
        bool isWBT;
        bool isWBA;
        int peakPressure;
        bool runAtPeak;

        List<double> pressures;
        /// <summary>
        /// For WB3 files there is one list per pressure, aligned by index with pressures. WBA files
        /// have one list at index 0 and no pressures.
        /// </summary>
        List<List<double>> absorbances;

        public AgeCategory Age { get; private set; }
        /// <summary>
        /// Each access recomputes the index and returns a copy. An index of -1 yields an empty
        /// list.
        /// </summary>
        public List<double> AmbientAbsorbances { get { return GetList(GetAmbientIndex()); } }
        public List<double> TPPAbsorbances { get { return GetList(GetTPPIndex()); } }            

        public List<double> Frequencies { get; private set; }

        public bool HasValidData
        {
            get
            {
                if (Age == AgeCategory.Undefined)
                    return false;
                if (absorbances.Count < 0)
                    return false;
                if (stage != ReadStage.Done)
                    return false;
                return true;
            }
        }

        public void ReadFile(string file)
        {
            stage = ReadStage.Category;
            isWBA = isWBT = false;
            Frequencies = new List<double>();
            pressures = new List<double>();
            absorbances = new List<List<double>>();
            absorbanceIndex = 0;
            peakPressure = 0;

            var fs = new FileStream(file, FileMode.Open);
            var sr = new StreamReader(fs);
            // The stage checks are separate ifs, so when a handler advances the stage, the next
            // handler sees the same line. Each handler ignores lines that lack its own marker.
            while (!sr.EndOfStream && stage != ReadStage.Done)
            {
                var line = sr.ReadLine();
                ReadType(line);
                if (stage == ReadStage.Category)
                    ReadAgeCategory(line);
                if (stage == ReadStage.Pressures)
                    ReadPressures(line);
                if (stage == ReadStage.Frequencies)
                    ReadFrequencies(line);
                if (stage == ReadStage.Absorbance || stage == ReadStage.AbsorbanceFound)
                    ReadAbsorbance(line);
                if (stage == ReadStage.PeakPressure)
                    ReadPeakPressure(line);
            }
            fs.Close();
            sr.Close();
        }

        private List<double> GetList(int index)
        {
            if (index < 0)
                return new List<double>();
            return absorbances[index].ToList();
        }

        /// <summary>
        /// For WB3 files, the ambient series is taken at the first change to negative pressure,
        /// from whichever neighbour is nearer zero. Pressures 200, 50, -30 pick index 2, because 30
        /// &lt; 50. With no negative pressure, index 0 is used.
        /// </summary>
        private int GetAmbientIndex()
        {
            if (isWBA)
            {
                if (!runAtPeak)
                    return 0;
                return -1;
            }

            for (int i = 1; i < pressures.Count; ++i)
            {
                if (pressures[i] < 0)
                    return (Math.Abs(pressures[i]) < Math.Abs(pressures[i - 1])) ? i : i - 1;
            }
            return 0;
        }

        /// <summary>
        /// For WB3 files, the TPP series is taken at the first pressure below peakPressure, from
        /// the nearer neighbour, with the lower pressure winning a tie. With a peak of -100 and
        /// pressures 0, -50, -120, up is 50 and down is 20, so index 2 is chosen.
        /// </summary>
        private int GetTPPIndex()
        {
            if (isWBA)
            {
                if (!runAtPeak)
                    return -1;
                else
                    return 0;
            }

            for (int i = 1; i < pressures.Count; ++i)
            {
                if (pressures[i] < peakPressure)
                {
                    double up = pressures[i - 1] - peakPressure;
                    double down = peakPressure - pressures[i];
                    return (up < down) ? i - 1 : i;
                }
            }
            return 0;
        }

        /// <summary>
        /// The type is fixed by the first line that starts with "WBA" or "WB3". A WBA file gets its
        /// single list here because it has no pressure line to create one.
        /// </summary>
        private void ReadType(string line)
        {
            if (isWBA || isWBT)
                return;

            if (String.Compare(line.Substring(0, 3), "WBA") == 0)
            {
                absorbances.Add(new List<double>());
                isWBA = true;
            }

            if (String.Compare(line.Substring(0, 3), "WB3") == 0)
                isWBT = true;
        }

        /// <summary>
        /// Age is taken from the text between the first pair of single quotes and must be an exact
        /// AgeCategory member name, or Enum.Parse throws.
        /// </summary>
        private void ReadAgeCategory(string line)
        {
            if (!line.Contains("SELECTED_AGE_CATEGORY"))
                return;

            var split = line.Split('\'');
            Age = (AgeCategory)Enum.Parse(typeof(AgeCategory), split[1]);
            if (isWBT)
                stage = ReadStage.Pressures;
            if (isWBA)
                stage = ReadStage.Frequencies;
        }

        /// <summary>
        /// "NaN" leaves peakPressure at 0, which makes runAtPeak false. Reaching this line always
        /// ends the parse.
        /// </summary>
        private void ReadPeakPressure(string line)
        {
            if (!line.Contains("PEAK_PRESSURE_ABSORBANCE"))
                return;

            int start = line.IndexOf('=');
            string orgline = line.Substring(start + 2, line.Length - start - 3);
            if (String.Compare(orgline, "NaN") != 0)
                peakPressure = (int)Convert.ToInt64(orgline);
            runAtPeak = peakPressure != 0;
            stage = ReadStage.Done;
        }

        /// <summary>
        /// Each pressure also gets an empty absorbance list, which keeps absorbances aligned with
        /// pressures.
        /// </summary>
        private void ReadPressures(string line)
        {
            if (!line.Contains(".PRESSURE ="))
                return;

            int start = line.IndexOf('=');
            int end = line.Length - start - 5;
            string orgline = line.Substring(start + 3, end);

            var parts = orgline.Split(',');
            foreach (string part in parts)
            {
                pressures.Add(Convert.ToDouble(part, System.Globalization.CultureInfo.InvariantCulture));
                absorbances.Add(new List<double>());
            }
            stage = ReadStage.Frequencies;
        }

        private void ReadFrequencies(string line)
        {
            if (!line.Contains(".FREQ ="))
                return;

            int start = line.IndexOf('=');
            int end = line.Length - start - 5;
            string orgline = line.Substring(start + 3, end);

            var parts = orgline.Split(',');
            foreach (string part in parts)
                Frequencies.Add(Convert.ToDouble(part, System.Globalization.CultureInfo.InvariantCulture));

            stage = ReadStage.Absorbance;
        }

        private void ReadAbsorbance(string line)
        {
            int start = 0;
            int end = 0;
            string startString = isWBT ? ".ABSORBANCE =" : ".ABS =";

            if (stage == ReadStage.Absorbance)
            {
                if (line.Contains(startString))
                {
                    start = line.IndexOf('=');
                    end = line.Length - start - 7;
                }
                else
                    return;
            }

            // Continuation rows fix start at -3, so the substring starts at index 1. It is 4
            // characters shorter than the line, or 2 shorter for the last pressure's row: a
            // 30-character line yields 26 or 28 characters.
            if (stage != ReadStage.Absorbance)
            {
                start = -3;
                end = line.Length - start - 7;

                if (absorbanceIndex == pressures.Count - 1)
                    end = end + 2;
            }
            
            stage = ReadStage.AbsorbanceFound;
            var orgline = line.Substring(start + 4, end);

            var parts = orgline.Split(',');
            foreach (string part in parts)
                absorbances[absorbanceIndex].Add(Convert.ToDouble(part, System.Globalization.CultureInfo.InvariantCulture));

            // Once every pressure has a row, parsing moves on to the peak pressure line. A WBA
            // file has no pressures, so it moves on after its first row.
            ++absorbanceIndex;
            if (absorbanceIndex >= pressures.Count)
                stage = ReadStage.PeakPressure;
        }
    }
}
