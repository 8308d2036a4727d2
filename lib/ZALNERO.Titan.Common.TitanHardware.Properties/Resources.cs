using System.Globalization;
using System.Resources;

namespace ZALNERO.Titan.Common.TitanHardware.Properties
{
    /// <summary>
    /// The hardware part's embedded resources: the default settings, standards and norms documents
    /// the instrument's functions load when no file of the same name overrides them.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// Gets the manager of the resources.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("ZALNERO.Titan.Common.TitanHardware.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceManager;
            }
        }

        /// <summary>
        /// Gets or sets the culture resources are looked up for.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>Gets the default calibration norms (CalibrationNorms.xml).</summary>
        internal static string CalibrationNorms => ResourceManager.GetString("CalibrationNorms", Culture);

        /// <summary>Gets the outputs and the transducers each supports (OutputTransducerSetup.xml).</summary>
        internal static string OutputTransducerSetup => ResourceManager.GetString("OutputTransducerSetup", Culture);

        /// <summary>Gets the calibration standards (Standards.xml).</summary>
        internal static string Standards => ResourceManager.GetString("Standards", Culture);

        /// <summary>Gets the default local settings (TitanSettings.xml).</summary>
        internal static string TitanSettings => ResourceManager.GetString("TitanSettings", Culture);

        /// <summary>Gets the default wideband calibration settings.</summary>
        internal static string WbtCalibrationSettings => ResourceManager.GetString("WbtCalibrationSettings", Culture);

        /// <summary>Gets the microphone gain table of the wideband calibration (text, one value a line).</summary>
        internal static byte[] mic_gain_float => (byte[])ResourceManager.GetObject("mic_gain_float", Culture);
    }
}
