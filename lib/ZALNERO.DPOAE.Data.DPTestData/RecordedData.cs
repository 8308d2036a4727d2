using System.Linq;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// The result of one test in one ear, with the settings it was measured with. Its pass/refer
    /// rule: a result passes when the DP was found at every mandatory F2 frequency of the settings
    /// and at no fewer points than the settings' minimum number of passes; otherwise it is
    /// referred.
    /// </summary>
    public class RecordedData
    {
        public RecordedData()
        {
            Settings = new CommonSettings();
            Measured = new MeasuredData();
            PrivateData = new PrivateData();
        }

        public RecordedData(EarSide side, CommonSettings settings)
            : this()
        {
            Measured.Earside = side;
            Settings = settings;
        }

        public CommonSettings Settings { get; set; }

        public MeasuredData Measured { get; set; }

        public PrivateData PrivateData { get; set; }

        /// <summary>
        /// Whether any point was measured.
        /// </summary>
        public bool HasData => Measured.TestLines.Count > 0;

        /// <summary>
        /// The points at which the DP was found.
        /// </summary>
        public int PassedCount => Measured.TestLines.Count(line => line.DPFound);

        /// <summary>
        /// Whether the result meets the pass rule (see the class): every mandatory frequency found
        /// and at least MinPasses points found. A result without points does not pass.
        /// </summary>
        public bool MeetsPassCriteria()
        {
            if (!HasData)
            {
                return false;
            }

            foreach (Frequency frequency in Settings.Frequencies.Where(frequency => frequency.Mandatory))
            {
                DPTestLine line = Measured.TestLines.FirstOrDefault(l => l.FrequencyGuid == frequency.Guid);
                if (line == null || !line.DPFound)
                {
                    return false;
                }
            }

            return PassedCount >= Settings.MinPasses;
        }

        /// <summary>
        /// The verdict the pass/refer rule gives: ResultPass or ResultRefer.
        /// </summary>
        public TestStatus Verdict()
        {
            return MeetsPassCriteria() ? TestStatus.ResultPass : TestStatus.ResultRefer;
        }
    }
}
