using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix
{
    /// <summary>
    /// The base of the printed reflex views: the ear shown, the probe tone, and the pressure and
    /// probe tone the title names, read from the ear's measured cells (every value found, where
    /// the cells were measured at more than one) or else from the test's settings.
    /// </summary>
    public abstract class PrintReflexControl : UserControl
    {
        private readonly List<int> pressureLevels = new List<int>();
        private readonly List<int> probeToneFrequencies = new List<int>();

        public EarSide EarSide { get; set; } = EarSide.Right;

        /// <summary>The probe tone of the cells, which chooses the admittance axis.</summary>
        public ProbeToneFrequency ProbeToneFrequency { get; set; } = ProbeToneFrequency.Hz220;

        /// <summary>Whether the cells were measured at more than one pressure.</summary>
        public bool HasDifferencesPressureLevel { get; set; }

        /// <summary>Whether the cells were measured with more than one probe tone.</summary>
        public bool HasDifferencesprobeToneFrequency { get; set; }

        /// <summary>The title over the view.</summary>
        protected abstract string GetReflexControlTitle();

        /// <summary>
        /// Reads the pressures and probe tones of the ear's measured cells; with none measured,
        /// the test's pressure (0 without pressure compensation) and probe tone.
        /// </summary>
        protected void SetPressureLevel(ReflexTestData testData)
        {
            pressureLevels.Clear();
            probeToneFrequencies.Clear();
            ReflexMatrixData matrixData = testData?.GetReflexMatrixData(EarSide);
            if (matrixData == null)
            {
                return;
            }

            List<ReflexTestDataLine> measured = matrixData.TestDataLines.Where(line => line.ResultData != null && line.ResultData.GetCount() > 0).ToList();
            if (measured.Count > 0)
            {
                pressureLevels.AddRange(measured.Select(line => (int)line.Pressure).Distinct().OrderBy(pressure => pressure));
                probeToneFrequencies.AddRange(measured.Select(line => ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(line.ProbeToneFrequency)).Distinct().OrderBy(frequency => frequency));
                return;
            }

            if (matrixData.GetTestSettings() is ReflexSettings settings)
            {
                ReflexAdvancedSettings advanced = (settings as StandardReflexSettings)?.ReflexAdvancedSettings;
                pressureLevels.Add(advanced != null && advanced.NoPressureCompensation ? 0 : (int)settings.TestPressure);
                if (advanced != null)
                {
                    probeToneFrequencies.Add(ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(advanced.ProbeToneFrequency));
                }
            }
        }

        /// <summary>The pressure (daPa) the title names: every value found, joined by "/"; "-" when none is known.</summary>
        protected string GetPressureLevel()
        {
            return Join(pressureLevels);
        }

        /// <summary>The probe tone (Hz) the title names: every value found, joined by "/"; "-" when none is known.</summary>
        protected string GetFreqProbeToneFrequency()
        {
            return Join(probeToneFrequencies);
        }

        private static string Join(List<int> values)
        {
            return values.Count == 0 ? "-" : string.Join("/", values.Select(value => value.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
