using System.Drawing;
using System.Globalization;
using System.IO;
using ZALNERO.Common.Logic.Tools;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The fixed values of the TE module: limits of the test settings, the colours of the response
    /// buffers and the folders the module keeps its data in.
    /// </summary>
    public static class TEConstants
    {
        /// <summary>
        /// The value of a setting that is switched off (no time limit, no minimum total OAE).
        /// </summary>
        public const int OFF = -1;

        public const int MinMeasurementSeconds = 1;

        public const int MaxMeasurementSeconds = 600;

        /// <summary>
        /// The longest test in seconds with the extended duration licence.
        /// </summary>
        public const int MaxMeasurementSecondsExtended = 1800;

        public const int MinMeasurementSweeps = 1;

        public const int MaxMeasurementSweeps = 2000;

        public const int MaxMeasurementSweepsExtended = 5000;

        /// <summary>
        /// The test time in seconds of a new test.
        /// </summary>
        public const int DefaultProtocolTime = 60;

        /// <summary>
        /// The number of sweeps of a new test counted in sweeps.
        /// </summary>
        public const int DefaultProtocolSweeps = 260;

        /// <summary>
        /// The most bands a protocol for the hand-held unit may have.
        /// </summary>
        public const int HHUBandLimit = 6;

        /// <summary>
        /// The most bands the instrument evaluates in one test.
        /// </summary>
        public const int MaxBandCount = 12;

        /// <summary>
        /// The stimulus level (dB peSPL) at or below which the instrument runs no probe check while testing.
        /// </summary>
        public const int MinLevelWithProbeCheck = 60;

        /// <summary>
        /// The overlap, in octaves, from which a new custom band overlaps an existing one too much.
        /// </summary>
        public const double MaxBandOverlap = 0.5;

        /// <summary>
        /// The extension of exported TE protocol files.
        /// </summary>
        public const string sessionExtension = "tep";

        /// <summary>
        /// The colour of the A buffer of the response waveform.
        /// </summary>
        public static readonly Color ResponseColorA = Color.FromArgb(0, 128, 0);

        /// <summary>
        /// The colour of the B buffer of the response waveform.
        /// </summary>
        public static readonly Color ResponseColorB = Color.FromArgb(128, 0, 128);

        /// <summary>
        /// The folder the suite keeps its settings and data in.
        /// </summary>
        public static string SuiteDataPath { get; set; } = string.Empty;

        /// <summary>
        /// The name of the suite the module runs in.
        /// </summary>
        public static string SuiteName { get; set; } = string.Empty;

        /// <summary>
        /// The folder of the TE module's own data (protocols, settings, norm data, guides).
        /// </summary>
        public static string ModuleDataPath
        {
            get { return Path.Combine(SuiteDataPath ?? string.Empty, "TEOAE"); }
        }

        /// <summary>
        /// Makes the module's texts follow the current UI language and lets the TE enums show
        /// their names from the module's resources.
        /// </summary>
        public static void InitRessourceManager()
        {
            Properties.Resources.Culture = CultureInfo.CurrentUICulture;
            EnumWrapper<NormCategory>.SetResourceManager(Properties.Resources.ResourceManager);
            EnumWrapper<StimulusType>.SetResourceManager(Properties.Resources.ResourceManager);
        }
    }
}
