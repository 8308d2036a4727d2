using System;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    /// <summary>
    /// Values the whole DPOAE module shares: where its data lives, the connected instrument's DP
    /// specifications (sampling, FFT, frequency and level ranges, the highest level it can give at
    /// each frequency), and the user's display choices. The specifications start at the Titan's
    /// and are replaced by the instrument's own when one connects.
    /// </summary>
    public static class DpSettingsDefaultValues
    {
        /// <summary>
        /// The frequencies of the maximal level tables: a table entry is the highest level (dB SPL)
        /// at frequencies above its frequency, up to the next one.
        /// </summary>
        private static readonly int[] MaximalFrequencies = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 10000 };

        private static bool showTimeoutIcons = true;
        private static bool showAllSessions = true;
        private static bool showResidualNoiseReachedIcons = true;
        private static bool showNoiseStabilityIcons = true;
        private static bool showDisclaimer = true;
        private static bool showDPCheckmarks = true;

        /// <summary>
        /// A display choice changed.
        /// </summary>
        public static event EventHandler SettingChanged;

        /// <summary>
        /// The module's data folder (protocols, norm data, user guide, templates), ending with a
        /// separator.
        /// </summary>
        public static string ModuleDataPath { get; set; } = string.Empty;

        /// <summary>
        /// Whether the module measures on the simulated instrument.
        /// </summary>
        public static bool IsSimulated { get; set; }

        /// <summary>
        /// The next probe check is to be saved with the session.
        /// </summary>
        public static bool SaveProbeCheck { get; set; }

        public static int SamplingFrequency { get; set; } = 22050;

        public static int FftLength { get; set; } = 4096;

        public static int FftLengthProbeCheck { get; set; } = 1024;

        /// <summary>
        /// The width of one FFT bin in Hz.
        /// </summary>
        public static double BinWidth { get; set; } = 22050.0 / 4096.0;

        public static int MinFrequency { get; set; } = 500;

        public static int MaxFrequency { get; set; } = 10000;

        public static int MinLevel { get; set; } = 30;

        public static int MaxLevel { get; set; } = 70;

        /// <summary>
        /// The most points a test may have.
        /// </summary>
        public static int MaximumMeasurementPoints { get; set; } = 31;

        /// <summary>
        /// The highest levels of channel 1, one per table frequency.
        /// </summary>
        public static int[] Maximals { get; set; } = { 65, 80, 80, 80, 80, 80, 80, 80, 80, 75, 65, 65 };

        /// <summary>
        /// The highest levels of channel 2, one per table frequency.
        /// </summary>
        public static int[] MaximalsCH2 { get; set; } = { 65, 80, 80, 80, 80, 80, 80, 80, 80, 75, 65, 65 };

        /// <summary>
        /// The highest level (dB SPL) the instrument gives at the frequency: the entry of the highest
        /// table frequency below it, e.g. 80 at 1000 Hz (the 750 Hz entry); 0 at 125 Hz and below,
        /// above 10 kHz, or without a table.
        /// </summary>
        public static int GetMaximal(int frequency)
        {
            int maximal = 0;
            if (Maximals == null || frequency < MaximalFrequencies[0] || frequency > MaximalFrequencies[MaximalFrequencies.Length - 1])
            {
                return maximal;
            }

            for (int i = 0; i < MaximalFrequencies.Length && i < Maximals.Length; i++)
            {
                if (frequency > MaximalFrequencies[i])
                {
                    maximal = Maximals[i];
                }
            }

            return maximal;
        }

        public static bool ShowTimeoutIcons
        {
            get => showTimeoutIcons;
            set => Set(ref showTimeoutIcons, value);
        }

        public static bool ShowAllSessions
        {
            get => showAllSessions;
            set => Set(ref showAllSessions, value);
        }

        public static bool ShowResidualNoiseReachedIcons
        {
            get => showResidualNoiseReachedIcons;
            set => Set(ref showResidualNoiseReachedIcons, value);
        }

        public static bool ShowNoiseStabilityIcons
        {
            get => showNoiseStabilityIcons;
            set => Set(ref showNoiseStabilityIcons, value);
        }

        /// <summary>
        /// Whether the pass/refer disclaimer is shown.
        /// </summary>
        public static bool ShowDisclaimer
        {
            get => showDisclaimer;
            set => Set(ref showDisclaimer, value);
        }

        /// <summary>
        /// Whether found DPs are marked with a check mark.
        /// </summary>
        public static bool ShowDPCheckmarks
        {
            get => showDPCheckmarks;
            set => Set(ref showDPCheckmarks, value);
        }

        private static void Set(ref bool field, bool value)
        {
            if (field == value)
            {
                return;
            }

            field = value;
            SettingChanged?.Invoke(null, EventArgs.Empty);
        }
    }
}
