using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.UI;

namespace ImpCommon
{
    // This class contains various constants used for the Imp Module
    // Which constants that should be used where, is discussed on the ESR forum for Imp
    // the correct thread is called "Model and Imp, common constants".
    public static class ImpConstants
    {
        // The width of all side panels
        public const float menuPanelWidth = 250.0f;

        /// <summary>
        /// Upper limit of the tympanogram y axis.
        /// </summary>
        public const double tympMaxY = 3.5;

        // Theese colors must only be used for the read and blue tymps
        private static Color blueGraphColor = Color.FromArgb(30, System.Drawing.Color.Blue);
        /// <summary>
        /// Alpha 30 of 255 makes these nearly transparent, so overlapping red and blue tymps stay
        /// visible through each other.
        /// </summary>
        private static Color redGraphColor = Color.FromArgb(30, System.Drawing.Color.Red);
        /// <summary>
        /// Has no default; while unset, MessageCaption is just " - IMP".
        /// </summary>
        public static string SuiteName { get; set; }
        public static string MessageCaption
        {
            get
            {
                return SuiteName + " - IMP";
            }
        }

        // Used when retriveving absorbance from the FlexModule
        public static int FlexTympMaxFrequency
        {
            // Frequencies in Hz, so 4000 is 4 kHz.
            get
            {
                // The FlexModule should sent data for frequencies up to 4 kHz
                // for both ME tymps and wide band tymps 
                // If this value is changed then the static const in FlexCommon.FlexInformation.FlexTympMaxFrequency must also be changed (if it still exists...)
                return 4000;
            }
        }

        // Should we be able to save SimulationData?
        public static bool CanSaveSimulationData
        {
            get
            {
                // Reads the process arguments on every call; any argument containing the text, in
                // any case, turns saving on.
                return Environment.GetCommandLineArgs().Any(x => x.ToLowerInvariant().Contains("enablesavingsimulationdata"));
            }
        }

        public static DialogResult IMPMessageBox(
          IWin32Window owner,
          string message,
          MessageBoxButtons buttons,
          MessageBoxIcon icon)
        {
            // Every IMP message box gets the same caption built from SuiteName.
            return ZALNERO.Common.UI.MessageBox.Show(owner, message, ImpConstants.MessageCaption, buttons, icon);
        }


        public static Color ReadGraphColor
        {
            get
            {
                return ImpConstants.redGraphColor;
            }
        }

        public static Color BlueGraphColor
        {
            get
            {
                return ImpConstants.blueGraphColor;
            }
        }

        /// <summary>
        /// These names are public static fields, not constants, so any code can reassign them at
        /// run time.
        /// </summary>
        public static string TympControlName = "Tymp Control";
        public static string ReflexControlName = "Reflex Control";
        public static string ReflexDecayControlName = "Reflex Decay Control";
        public static string ReflexLatencyControlName = "Reflex Latency Control";
        public static string ETF1ControlName = "ETF1 Control";
        public static string ETF2ControlName = "ETF2 Control";
        public static string ETF3ControlName = "ETF3 Control";
        public static string SweptProbeToneControlName = "Swept Probe Tone Control";
        public static string CommentControlName = "Comment Control";
        public static string EntertainmentControlName = "Entertainment Control";
        public static string ClassificationPredictorsControlName = "ClassificationPredictorsControl";
        public static string WideBandAbsorbanceControlName = "WideBandAbsorbanceControl";
        public static string WideBandReflexControlName = "WideBandReflexControl";
        public static string WideBandReflexFrequencyControlName = "WBReflexFrequencyDomainControl";
        public static string WideBandReflexTabControlName = "WideBandReflexTabControl";
        public static string WaveformAcquisitionControlName = "WaveformAcquisitionControl";
        public static string WideBandTympanometryControlName = "WideBandTympanometryControl";
        public static string WideBandTympDualAbsorbanceControlName = "WideBandTympDualAbsorbanceControl";
        public static string WideBandTymp3DControlName = "WideBandTymp3DGraphControl";
        public static string WideBandTympTripleTympControlName = "WideBandTympTripleTympControl";
        public static string WideBandGeneralTympControlName = "WideBandGeneralTympControl";
        public static string ESRTControlName = "ESRTControl";

        /// <summary>
        /// Prefix put in front of session names.
        /// </summary>
        public static string sessionPreName = "IMP440 - ";
    }
}
