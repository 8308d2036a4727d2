/*
 * Holds the module's shared settings: display names and folder paths built from two settable
 * properties, file names, display colors, numeric signal limits, and helpers that turn transducer
 * and stimulus enum values into resource display strings. SuiteName and SuiteDataPath are plain
 * static properties with no defaults, so they must be assigned before MessageCaption or
 * ModuleDataPath is read. The remaining values are mutable public static fields, so a write
 * anywhere changes what every reader sees.
 */
using System;
using System.Drawing;
using System.IO;
using GeneralSuiteAndModuleInterface;
using ZALNERO.ABRIS.ABRISCommon.Properties;
using CommonDb;

namespace ZALNERO.ABRIS.ABRISCommon
{
	public static class ABRISConstants
	{
		public static String SuiteName
		{
			get;
			set;
		}

		public static string MessageCaption
		{
			get
			{
				// Built fresh on each read, so a later change to SuiteName shows up in the next
				// caption; an unset SuiteName concatenates as empty, giving " - ABRIS".
				return SuiteName + " - ABRIS";
			}
		}

		public static String SuiteDataPath
		{
			// The private getter lets outside code only assign this path; callers read the module
			// folder through ModuleDataPath.
			private get;
			set;
		}

		public static String ModuleDataPath
		{
			get
			{
				// No separator is inserted before "ABRIS", so SuiteDataPath must already end with
				// one: "data/" gives "data/ABRIS/" where the separator is '/'.
				return SuiteDataPath + "ABRIS" + Path.DirectorySeparatorChar;
			}
		}

		public static String ImagePath
		{
			get
			{
				// Rooted in the machine-wide application data folder and ending in a separator, so
				// callers can append an image file name directly.
				return System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar
				    + "Evrovex" + Path.DirectorySeparatorChar + "Common" + Path.DirectorySeparatorChar + "Images" + Path.DirectorySeparatorChar;
			}
		}

		public static String XmlTemplateFile = "ReportTemplate.xml";
		public static String userProtocolname = "ABRISUserSettings.xml";
		public static String sessionName = "Sessions.xml";

		public static int maxGuidanceLength = 350;

        public static Color PassColor = Color.FromArgb(60, 200, 60);
        /// <summary>
        /// Refer and Warning share the same RGB value, so the two states look identical wherever
        /// these colors are used.
        /// </summary>
        public static Color ReferColor = Color.FromArgb(255, 190, 0);
        public static Color ConditionalPassColor = Color.FromArgb(90, 90, 90);
		public static Color WarningColor = Color.FromArgb(255, 190, 0);

		public static int maxDspPreValue = 32700;
		public static int maxDspPostValue = 30000;
		public static int dataBlockSize = 6480; //6.75*960
		public static int noiseLimit = 15000;
		public static int sampleLength = 324; //6480[ks]/20ms=324
		public static int epochSize = 30000;
		public static int ABRISNULL = 32700;

		public static int minRMS = 300;

		public static int maxNoiseReductionDelay = 10000; //10sec delay for noisereduction
		public static int dischargeRMSValueLimit = 500;   //rms less than this value is enough for relay adjust


		public static bool ShowDisclaimer { get; set; }
		public static int defaultStimulusIntensity = 35;//dBnHL
		public static int defaultTimeLimit = 180;
		public static string sessionPreName = "ABRIS440 -  ";

        /// <summary>
        /// Only the headset, insert and ear-cup kinds use the plural flag; every other kind returns
        /// one name whatever the flag is.
        /// </summary>
        public static String GetTransducerTypeStr(TransducerType trt, bool plural)
        {
            switch (trt)
            {
                case TransducerType.TDH39:
                    if (plural == true)
                        return Resources.String_Headsets;
                    else
                        return Resources.String_Headset;
                case TransducerType.EARABR:
                    if (plural == true)
                        return Resources.String_Inserts;
                    else
                        return Resources.String_Insert;
                case TransducerType.BERAPhone:
                    return Resources.String_BERAPhone;
                case TransducerType.B71:
                    return Resources.String_B71;
                case TransducerType.IOW:
                    return Resources.String_Probe;
                // Unknown and any value not listed below both yield an empty string, so callers
                // cannot tell them apart by the result.
                case TransducerType.Unknown:
                    return "";
                case TransducerType.DD45:
                    if (plural == true)
                        return Resources.String_Headsets;
                    else
                        return Resources.String_Headset;
                case TransducerType.CIR55:
                    // A literal rather than a resource string, so this name is not localized.
                    return "CIR55";
                case TransducerType.EarMuffin:
                // Both ear-cup kinds fall through to the same ear-cup wording.
                case TransducerType.EarCupSanibelIP30:
                    if (plural == true)
                        return Resources.String_EarCups;
                    else
                        return Resources.String_EarCup;
                case TransducerType.IP30ABR:
                    if (plural == true)
                        return Resources.String_Inserts;
                    else
                        return Resources.String_Insert;
                default:
                    return "";
            }
        } 
        

        public static string GetStimuliTypeString(StimuliType type)
        {
            // Delegates with the registered mark turned off.
            return GetStimuliTypeString(type, false);
        }

        /// <summary>
        /// The mark is appended only to the three chirp kinds; a click never gets it.
        /// </summary>
        public static string GetStimuliTypeString(StimuliType type, bool useRegistretedMark)
        {
            switch (type)
            {
                case StimuliType.CLICK:
                    return Resources.String_Click;
                case StimuliType.CHIRP:
                    if (useRegistretedMark) {
                        return Resources.String_Chirp + Resources.String_RegistratedMark;
                    }
                    return Resources.String_Chirp;
                case StimuliType.HILOCHIRP:
                    if (useRegistretedMark) {
                        return Resources.String_HILOChirp + Resources.String_RegistratedMark;
                    }
                    return Resources.String_HILOChirp;

                case StimuliType.NBCHIRP:
                    if (useRegistretedMark) {
                        return Resources.String_NBChirp + Resources.String_RegistratedMark;
                    }
                    return Resources.String_NBChirp;
            }

            // Stimulus values outside the four handled cases fall through to "---", unlike the
            // transducer helper, which returns an empty string.
            return "---";
        }
    }

}
