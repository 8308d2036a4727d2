/*
 * Holds static lookup tables for test stimuli and converts between their enum values, localized
 * display texts, XML tokens, frequency numbers and label parts. The tables are built on first use:
 * one maps each stimulus to its display text, one lists the stimuli allowed on the ipsi output,
 * and two hold the highest level each stimulus may reach on ipsi and on contra. Hardware setters
 * can overwrite single levels, InitSimulationMaximumLevel restores the built-in values, and the
 * ToZero methods clear them. GetMaxLevel, GetMaxIpsiLevel and GetMaxContraLevel read these levels
 * under a fixed ceiling, and IsValidCombination uses them to accept or reject a requested level.
 * All of this state is static and shared by every caller in the process.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon.Properties;
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Only static members; the class is used as a shared registry and never needs an instance.
    /// </summary>
    public class StimulusDictionary
    {
        /// <summary>
        /// Stimulus to display text; GetStimulusText reads it one way and GetStimulusEnum searches
        /// it the other way.
        /// </summary>
        private static readonly Dictionary<Stimulus, string> Dictionary = new Dictionary<Stimulus, string>(20);
        /// <summary>
        /// Membership here decides whether IsValidCombination accepts a stimulus on the ipsi output
        /// at all, whatever its level.
        /// </summary>
        private static readonly List<Stimulus> IpsiEnumsList = new List<Stimulus>(14);
        /// <summary>
        /// Per-stimulus ipsi limit; a stimulus missing here falls back to 80 in
        /// GetMaximumIpsiLevel.
        /// </summary>
        private static readonly Dictionary<Stimulus, int> IpsiMaximumLevelDictionary = new Dictionary<Stimulus, int>();
        /// <summary>
        /// Per-stimulus contra limit; a stimulus missing here falls back to 80 in
        /// GetMaximumContraLevel.
        /// </summary>
        private static readonly Dictionary<Stimulus, int> ContraMaximumLevelDictionary = new Dictionary<Stimulus, int>();

        /// <summary>
        /// Hard ceiling applied in GetMaxContraLevel, so a larger value written by
        /// SetHWContraMaximumLevel is still reported as 120.
        /// </summary>
        public const int MaxContraLevel = 120;
        /// <summary>
        /// Hard ceiling applied in GetMaxIpsiLevel; for example a hardware value of 130 for 1 kHz
        /// reads back as min(130, 110) = 110.
        /// </summary>
        public const int MaxIpsiLevel = 110;

        /// <summary>
        /// Set once InitDictionary has run; every method that touches the four tables checks it
        /// first.
        /// </summary>
        private static bool isDictionaryInit;

        /// <summary>
        /// Fills all four tables with Add, which throws on a key that is already present, so this
        /// must run only once; the flag guard in each caller keeps that rule.
        /// </summary>
        private static void InitDictionary()
        {
            // Set before filling so the flag is already true while the tables are being built.
            isDictionaryInit = true;

            Dictionary.Add(Stimulus._250_Hz, Resources._250_Hz);
            Dictionary.Add(Stimulus._500_Hz, Resources._500_Hz);
            Dictionary.Add(Stimulus._1_kHz, Resources._1_kHz);
            Dictionary.Add(Stimulus._2_kHz, Resources._2_kHz);
            Dictionary.Add(Stimulus._3_kHz, Resources._3_kHz);
            Dictionary.Add(Stimulus._4_kHz, Resources._4_kHz);
            Dictionary.Add(Stimulus._6_kHz, Resources._6_kHz);
            Dictionary.Add(Stimulus._8_kHz, Resources._8_kHz);

            Dictionary.Add(Stimulus._250_NB, Resources._250_NB);
            Dictionary.Add(Stimulus._500_NB, Resources._500_NB);
            Dictionary.Add(Stimulus._1_kNB, Resources._1_kNB);
            Dictionary.Add(Stimulus._2_kNB, Resources._2_kNB);
            Dictionary.Add(Stimulus._3_kNB, Resources._3_kNB);
            Dictionary.Add(Stimulus._4_kNB, Resources._4_kNB);
            Dictionary.Add(Stimulus._6_NB, Resources._6_NB);
            Dictionary.Add(Stimulus._8_NB, Resources._8_NB);

            Dictionary.Add(Stimulus.WB, Resources.WB);
            Dictionary.Add(Stimulus.LP, Resources.LP);
            Dictionary.Add(Stimulus.HP, Resources.HP);

            Dictionary.Add(Stimulus._750_Hz, Resources._750_Hz);
            Dictionary.Add(Stimulus._1500_Hz, Resources._1500_Hz);
            Dictionary.Add(Stimulus._125_Hz, Resources._125_Hz);

            // The ipsi set is the tone and narrow-band stimuli from 500 Hz to 4 kHz plus WB, LP
            // and HP; the 250 Hz, 6 kHz and 8 kHz stimuli and the 125, 750 and 1500 Hz tones are
            // left out.
            IpsiEnumsList.Add(Stimulus._500_Hz);
            IpsiEnumsList.Add(Stimulus._1_kHz);
            IpsiEnumsList.Add(Stimulus._2_kHz);
            IpsiEnumsList.Add(Stimulus._3_kHz);
            IpsiEnumsList.Add(Stimulus._4_kHz);
            IpsiEnumsList.Add(Stimulus._1_kNB);
            IpsiEnumsList.Add(Stimulus._2_kNB);
            IpsiEnumsList.Add(Stimulus._3_kNB);
            IpsiEnumsList.Add(Stimulus._4_kNB);
            IpsiEnumsList.Add(Stimulus.WB);
            IpsiEnumsList.Add(Stimulus.LP);
            IpsiEnumsList.Add(Stimulus.HP);

            // Default ipsi limits; they match the list above key for key, so every ipsi-allowed
            // stimulus has its own limit rather than the 80 fallback.
            IpsiMaximumLevelDictionary.Add(Stimulus._500_Hz, 105);
            IpsiMaximumLevelDictionary.Add(Stimulus._1_kHz, MaxIpsiLevel);
            IpsiMaximumLevelDictionary.Add(Stimulus._2_kHz, MaxIpsiLevel);
            IpsiMaximumLevelDictionary.Add(Stimulus._3_kHz, 105);
            IpsiMaximumLevelDictionary.Add(Stimulus._4_kHz, 100);
            IpsiMaximumLevelDictionary.Add(Stimulus._1_kNB, 95);
            IpsiMaximumLevelDictionary.Add(Stimulus._2_kNB, 95);
            IpsiMaximumLevelDictionary.Add(Stimulus._3_kNB, 90);
            IpsiMaximumLevelDictionary.Add(Stimulus._4_kNB, 85);
            IpsiMaximumLevelDictionary.Add(Stimulus.WB, 105);
            IpsiMaximumLevelDictionary.Add(Stimulus.LP, MaxIpsiLevel);
            IpsiMaximumLevelDictionary.Add(Stimulus.HP, MaxIpsiLevel);

            // Default contra limits cover every stimulus that has a display text, including the
            // 125, 750 and 1500 Hz tones.
            ContraMaximumLevelDictionary.Add(Stimulus._250_Hz, 100);
            ContraMaximumLevelDictionary.Add(Stimulus._500_Hz, 115);
            ContraMaximumLevelDictionary.Add(Stimulus._1_kHz, MaxContraLevel);
            ContraMaximumLevelDictionary.Add(Stimulus._2_kHz, MaxContraLevel);
            ContraMaximumLevelDictionary.Add(Stimulus._3_kHz, MaxContraLevel);
            ContraMaximumLevelDictionary.Add(Stimulus._4_kHz, MaxContraLevel);
            ContraMaximumLevelDictionary.Add(Stimulus._6_kHz, MaxContraLevel);
            ContraMaximumLevelDictionary.Add(Stimulus._8_kHz, 105);
            ContraMaximumLevelDictionary.Add(Stimulus._250_NB, 85);
            ContraMaximumLevelDictionary.Add(Stimulus._500_NB, 100);
            ContraMaximumLevelDictionary.Add(Stimulus._1_kNB, 105);
            ContraMaximumLevelDictionary.Add(Stimulus._2_kNB, 105);
            ContraMaximumLevelDictionary.Add(Stimulus._3_kNB, 105);
            ContraMaximumLevelDictionary.Add(Stimulus._4_kNB, 105);
            ContraMaximumLevelDictionary.Add(Stimulus._6_NB, 100);
            ContraMaximumLevelDictionary.Add(Stimulus._8_NB, 95);
            ContraMaximumLevelDictionary.Add(Stimulus.WB, MaxContraLevel);
            ContraMaximumLevelDictionary.Add(Stimulus.LP, MaxContraLevel);
            ContraMaximumLevelDictionary.Add(Stimulus.HP, MaxContraLevel);
            ContraMaximumLevelDictionary.Add(Stimulus._750_Hz, 115);
            ContraMaximumLevelDictionary.Add(Stimulus._1500_Hz, 115);
            ContraMaximumLevelDictionary.Add(Stimulus._125_Hz, 115);
        }

        /// <summary>
        /// Returns the localized display text, or an empty string for a stimulus with no entry,
        /// such as Undefined or WAV.
        /// </summary>
        public static string GetStimulusText(Stimulus ps)
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }
            if (Dictionary.ContainsKey(ps))
            {
                return Dictionary[ps];
            }
            return "";
        }

        /// <summary>
        /// Reverse lookup by linear search over the text table, comparing with ordinal string
        /// equality; the first entry whose text equals the argument wins, and any text with no
        /// match gives Undefined.
        /// </summary>
        public static Stimulus GetStimulusEnum(string str)
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }
            foreach (KeyValuePair<Stimulus, string> s in Dictionary)
            {
                if (s.Value == str)
                {
                    return s.Key;
                }
            }
            return Stimulus.Undefined;
        }

        /// <summary>
        /// Writes the default ipsi and contra limits back over whatever the hardware setters or the
        /// ToZero methods left there. The contra limits for the 750, 1500 and 125 Hz tones are not
        /// rewritten here, so they keep their current value.
        /// </summary>
        public static void InitSimulationMaximumLevel()
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }
            // Indexer assignment is used instead of Add, so it overwrites existing keys and can
            // run any number of times.
            IpsiMaximumLevelDictionary[Stimulus._500_Hz] = 105;
            IpsiMaximumLevelDictionary[Stimulus._1_kHz] = MaxIpsiLevel;
            IpsiMaximumLevelDictionary[Stimulus._2_kHz] = MaxIpsiLevel;
            IpsiMaximumLevelDictionary[Stimulus._3_kHz] = 105;
            IpsiMaximumLevelDictionary[Stimulus._4_kHz] = 100;
            IpsiMaximumLevelDictionary[Stimulus._1_kNB] = 95;
            IpsiMaximumLevelDictionary[Stimulus._2_kNB] = 95;
            IpsiMaximumLevelDictionary[Stimulus._3_kNB] = 90;
            IpsiMaximumLevelDictionary[Stimulus._4_kNB] = 85;
            IpsiMaximumLevelDictionary[Stimulus.WB] = 105;
            IpsiMaximumLevelDictionary[Stimulus.LP] = MaxIpsiLevel;
            IpsiMaximumLevelDictionary[Stimulus.HP] = MaxIpsiLevel;
            ContraMaximumLevelDictionary[Stimulus._250_Hz] = 100;
            ContraMaximumLevelDictionary[Stimulus._500_Hz] = 115;
            ContraMaximumLevelDictionary[Stimulus._1_kHz] = MaxContraLevel;
            ContraMaximumLevelDictionary[Stimulus._2_kHz] = MaxContraLevel;
            ContraMaximumLevelDictionary[Stimulus._3_kHz] = MaxContraLevel;
            ContraMaximumLevelDictionary[Stimulus._4_kHz] = MaxContraLevel;
            ContraMaximumLevelDictionary[Stimulus._6_kHz] = MaxContraLevel;
            ContraMaximumLevelDictionary[Stimulus._8_kHz] = 105;
            ContraMaximumLevelDictionary[Stimulus._250_NB] = 85;
            ContraMaximumLevelDictionary[Stimulus._500_NB] = 100;
            ContraMaximumLevelDictionary[Stimulus._1_kNB] = 105;
            ContraMaximumLevelDictionary[Stimulus._2_kNB] = 105;
            ContraMaximumLevelDictionary[Stimulus._3_kNB] = 105;
            ContraMaximumLevelDictionary[Stimulus._4_kNB] = 105;
            ContraMaximumLevelDictionary[Stimulus._6_NB] = 100;
            ContraMaximumLevelDictionary[Stimulus._8_NB] = 95;
            ContraMaximumLevelDictionary[Stimulus.WB] = MaxContraLevel;
            ContraMaximumLevelDictionary[Stimulus.LP] = MaxContraLevel;
            ContraMaximumLevelDictionary[Stimulus.HP] = MaxContraLevel;
        }

        /// <summary>
        /// Overwrites or adds the ipsi limit for one stimulus. Adding a stimulus here does not put
        /// it in IpsiEnumsList, so IsValidCombination still rejects it on ipsi.
        /// </summary>
        public static void SetHWIpsiMaximumLevel(Stimulus stim, int level)
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }
            IpsiMaximumLevelDictionary[stim] = level;
        }

        /// <summary>
        /// Overwrites or adds the contra limit for one stimulus; the value is still capped at
        /// MaxContraLevel when read.
        /// </summary>
        public static void SetHWContraMaximumLevel(Stimulus stim, int level)
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }
            ContraMaximumLevelDictionary[stim] = level;
        }

        /// <summary>
        /// Sets every ipsi limit to 0. IsValidCombination treats a 0 ipsi limit as no limit, so
        /// after this call any level is accepted for the ipsi-allowed stimuli.
        /// </summary>
        public static void SetHWIpsiMaximumLevelToZero()
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }
            IpsiMaximumLevelDictionary[Stimulus._500_Hz] = 0;
            IpsiMaximumLevelDictionary[Stimulus._1_kHz] = 0;
            IpsiMaximumLevelDictionary[Stimulus._2_kHz] = 0;
            IpsiMaximumLevelDictionary[Stimulus._3_kHz] = 0;
            IpsiMaximumLevelDictionary[Stimulus._4_kHz] = 0;
            IpsiMaximumLevelDictionary[Stimulus._1_kNB] = 0;
            IpsiMaximumLevelDictionary[Stimulus._2_kNB] = 0;
            IpsiMaximumLevelDictionary[Stimulus._3_kNB] = 0;
            IpsiMaximumLevelDictionary[Stimulus._4_kNB] = 0;
            IpsiMaximumLevelDictionary[Stimulus.WB] = 0;
            IpsiMaximumLevelDictionary[Stimulus.LP] = 0;
            IpsiMaximumLevelDictionary[Stimulus.HP] = 0;
        }

        /// <summary>
        /// Sets every contra limit to 0. Contra has no zero exception in IsValidCombination, so
        /// after this call only levels of 0 or below pass on contra.
        /// </summary>
        public static void SetHWContraMaximumLevelToZero()
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }
            ContraMaximumLevelDictionary[Stimulus._250_Hz] = 0;
            ContraMaximumLevelDictionary[Stimulus._500_Hz] = 0;
            ContraMaximumLevelDictionary[Stimulus._1_kHz] = 0;
            ContraMaximumLevelDictionary[Stimulus._2_kHz] = 0;
            ContraMaximumLevelDictionary[Stimulus._3_kHz] = 0;
            ContraMaximumLevelDictionary[Stimulus._4_kHz] = 0;
            ContraMaximumLevelDictionary[Stimulus._6_kHz] = 0;
            ContraMaximumLevelDictionary[Stimulus._8_kHz] = 0;
            ContraMaximumLevelDictionary[Stimulus._250_NB] = 0;
            ContraMaximumLevelDictionary[Stimulus._500_NB] = 0;
            ContraMaximumLevelDictionary[Stimulus._1_kNB] = 0;
            ContraMaximumLevelDictionary[Stimulus._2_kNB] = 0;
            ContraMaximumLevelDictionary[Stimulus._3_kNB] = 0;
            ContraMaximumLevelDictionary[Stimulus._4_kNB] = 0;
            ContraMaximumLevelDictionary[Stimulus._6_NB] = 0;
            ContraMaximumLevelDictionary[Stimulus._8_NB] = 0;
            ContraMaximumLevelDictionary[Stimulus.WB] = 0;
            ContraMaximumLevelDictionary[Stimulus.LP] = 0;
            ContraMaximumLevelDictionary[Stimulus.HP] = 0;
            ContraMaximumLevelDictionary[Stimulus._750_Hz] = 0;
            ContraMaximumLevelDictionary[Stimulus._1500_Hz] = 0;
            ContraMaximumLevelDictionary[Stimulus._125_Hz] = 0;
        }

        /// <summary>
        /// Builds a fresh list on each call in the same order as IpsiEnumsList, taking the texts
        /// straight from the resources; callers may change the returned list without touching the
        /// tables.
        /// </summary>
        public static List<object> GetIpsiStimulusTextList()
        {
            List<object> texts = new List<object>(15);
            // The texts below do not come from the tables, but the call still ensures they are
            // built.
            if (!isDictionaryInit)
            {
                InitDictionary();
            }

            texts.Add(Resources._500_Hz);
            texts.Add(Resources._1_kHz);
            texts.Add(Resources._2_kHz);
            texts.Add(Resources._3_kHz);
            texts.Add(Resources._4_kHz);
            texts.Add(Resources._1_kNB);
            texts.Add(Resources._2_kNB);
            texts.Add(Resources._3_kNB);
            texts.Add(Resources._4_kNB);
            texts.Add(Resources.WB);
            texts.Add(Resources.LP);
            texts.Add(Resources.HP);
            return texts;
        }

        /// <summary>
        /// Returns the display text of every entry in the text table except the 125, 750 and 1500
        /// Hz tones, in the table's enumeration order.
        /// </summary>
        public static List<object> GetContraStimulusTextList()
        {
            List<object> texts = new List<object>(4);
            if (!isDictionaryInit)
            {
                InitDictionary();
            }
            foreach (KeyValuePair<Stimulus, string> entry in Dictionary)
            {
                // These three tones have texts and contra limits, yet they are left out of the
                // list offered for contra.
                if (entry.Key != Stimulus._750_Hz && entry.Key != Stimulus._1500_Hz && entry.Key != Stimulus._125_Hz)
                {
                    texts.Add(entry.Value);
                }
            }
            return texts;
        }

        /// <summary>
        /// Produces the culture-independent token used in XML. GetEnumFromXMLString maps these
        /// tokens back, so the two switches must change together. The 125, 750 and 1500 Hz tones
        /// have no case here and give an empty string, which reads back as Undefined.
        /// </summary>
        public static string GetXMLStringFromEnum(Stimulus enumValue)
        {
            switch (enumValue)
            {
                case Stimulus.Undefined:
                    return "Undefined";
                case Stimulus._250_Hz:
                    return "250_Hz";
                case Stimulus._500_Hz:
                    return "500_Hz";
                case Stimulus._1_kHz:
                    return "1_kHz";
                case Stimulus._2_kHz:
                    return "2_kHz";
                case Stimulus._3_kHz:
                    return "3_kHz";
                case Stimulus._4_kHz:
                    return "4_kHz";
                case Stimulus._6_kHz:
                    return "6_kHz";
                case Stimulus._8_kHz:
                    return "8_kHz";
                case Stimulus._250_NB:
                    return "250_NB";
                case Stimulus._500_NB:
                    return "500_NB";
                case Stimulus._1_kNB:
                    return "1_kNB";
                case Stimulus._2_kNB:
                    return "2_kNB";
                case Stimulus._3_kNB:
                    return "3_kNB";
                case Stimulus._4_kNB:
                    return "4_kNB";
                // The _6_NB and _8_NB members are written as "6_kNB" and "8_kNB"; the reverse
                // switch uses the same spelling, so a value written here reads back unchanged.
                case Stimulus._6_NB:
                    return "6_kNB";
                case Stimulus._8_NB:
                    return "8_kNB";
                case Stimulus.WB:
                    return "WB";
                case Stimulus.LP:
                    return "LP";
                case Stimulus.HP:
                    return "HP";
                // WAV has an XML token even though it has no display text, no limit and no place
                // in the contra or ipsi lists.
                case Stimulus.WAV:
                    return "WAV";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Inverse of GetXMLStringFromEnum; matching is exact and case-sensitive, and any unknown
        /// token, including the empty string, returns Undefined.
        /// </summary>
        public static Stimulus GetEnumFromXMLString(string enumString)
        {
            switch (enumString)
            {
                case "Undefined":
                    return Stimulus.Undefined;
                case "250_Hz":
                    return Stimulus._250_Hz;
                case "500_Hz":
                    return Stimulus._500_Hz;
                case "1_kHz":
                    return Stimulus._1_kHz;
                case "2_kHz":
                    return Stimulus._2_kHz;
                case "3_kHz":
                    return Stimulus._3_kHz;
                case "4_kHz":
                    return Stimulus._4_kHz;
                case "6_kHz":
                    return Stimulus._6_kHz;
                case "8_kHz":
                    return Stimulus._8_kHz;
                case "250_NB":
                    return Stimulus._250_NB;
                case "500_NB":
                    return Stimulus._500_NB;
                case "1_kNB":
                    return Stimulus._1_kNB;
                case "2_kNB":
                    return Stimulus._2_kNB;
                case "3_kNB":
                    return Stimulus._3_kNB;
                case "4_kNB":
                    return Stimulus._4_kNB;
                case "6_kNB":
                    return Stimulus._6_NB;
                case "8_kNB":
                    return Stimulus._8_NB;
                case "WB":
                    return Stimulus.WB;
                case "LP":
                    return Stimulus.LP;
                case "HP":
                    return Stimulus.HP;
                case "WAV":
                    return Stimulus.WAV;
                default:
                    return Stimulus.Undefined;
            }
        }

        /// <summary>
        /// Gives the frequency in hertz. A tone and its narrow-band counterpart share a number, so
        /// _2_kHz and _2_kNB both give 2000 and the result cannot be mapped back to a unique
        /// stimulus.
        /// </summary>
        public static int GetStimulusAsInt(Stimulus stim)
        {
            switch (stim)
            {
                case Stimulus.Undefined:
                    return 0;
                case Stimulus._250_Hz:
                    return 250;
                case Stimulus._500_Hz:
                    return 500;
                case Stimulus._1_kHz:
                    return 1000;
                case Stimulus._2_kHz:
                    return 2000;
                case Stimulus._3_kHz:
                    return 3000;
                case Stimulus._4_kHz:
                    return 4000;
                case Stimulus._6_kHz:
                    return 6000;
                case Stimulus._8_kHz:
                    return 8000;
                case Stimulus._250_NB:
                    return 250;
                case Stimulus._500_NB:
                    return 500;
                case Stimulus._1_kNB:
                    return 1000;
                case Stimulus._2_kNB:
                    return 2000;
                case Stimulus._3_kNB:
                    return 3000;
                case Stimulus._4_kNB:
                    return 4000;
                case Stimulus._6_NB:
                    return 6000;
                case Stimulus._8_NB:
                    return 8000;
                // WB, LP, HP and WAV have no single frequency and all report 1000.
                case Stimulus.WB:
                    return 1000;
                case Stimulus.LP:
                    return 1000;
                case Stimulus.HP:
                    return 1000;
                case Stimulus.WAV:
                    return 1000;
                case Stimulus._750_Hz:
                    return 750;
                case Stimulus._1500_Hz:
                    return 1500;
                case Stimulus._125_Hz:
                    return 125;
            }
            // Reached for any member without a case, in the same way as Undefined.
            return 0;
        }

        /// <summary>
        /// Returns the numeric part of a label as written, for pairing with
        /// GetStimulusLastPartAsString: 250 Hz gives "250", but 2 kHz gives "2" because the unit
        /// part carries the thousand.
        /// </summary>
        public static string GetStimulusValueAsString(Stimulus stim)
        {
            string noText = "";
            switch (stim)
            {
                case Stimulus.Undefined:
                    return noText;
                case Stimulus._250_Hz:
                    return "250";
                case Stimulus._500_Hz:
                    return "500";
                case Stimulus._1_kHz:
                    return "1";
                case Stimulus._2_kHz:
                    return "2";
                case Stimulus._3_kHz:
                    return "3";
                case Stimulus._4_kHz:
                    return "4";
                case Stimulus._6_kHz:
                    return "6";
                case Stimulus._8_kHz:
                    return "8";
                case Stimulus._250_NB:
                    return "250";
                case Stimulus._500_NB:
                    return "500";
                case Stimulus._1_kNB:
                    return "1";
                case Stimulus._2_kNB:
                    return "2";
                case Stimulus._3_kNB:
                    return "3";
                case Stimulus._4_kNB:
                    return "4";
                case Stimulus._6_NB:
                    return "6";
                case Stimulus._8_NB:
                    return "8";
                // Stimuli without a number return their whole localized name here instead of
                // digits.
                case Stimulus.WB:
                    return Resources.WB;
                case Stimulus.LP:
                    return Resources.LP;
                case Stimulus.HP:
                    return Resources.HP;
                case Stimulus.WAV:
                    return Resources.WAV;
                // Covers the 125, 750 and 1500 Hz tones as well as any other member without a
                // case.
                default:
                    return noText;
            }
        }

        /// <summary>
        /// Returns the unit part of a label. Values at 1 kHz and up use the kHz or kNB unit text,
        /// and lower ones use Hz or NB, so for example "2" plus KHz makes the 2 kHz label.
        /// </summary>
        public static string GetStimulusLastPartAsString(Stimulus stim)
        {
            string noText = "";
            switch (stim)
            {
                case Stimulus.Undefined:
                    return noText;
                case Stimulus._250_Hz:
                    return Resources.StringHz;
                case Stimulus._500_Hz:
                    return Resources.StringHz;
                case Stimulus._1_kHz:
                    return Resources.KHz;
                case Stimulus._2_kHz:
                    return Resources.KHz;
                case Stimulus._3_kHz:
                    return Resources.KHz;
                case Stimulus._4_kHz:
                    return Resources.KHz;
                case Stimulus._6_kHz:
                    return Resources.KHz;
                case Stimulus._8_kHz:
                    return Resources.KHz;
                case Stimulus._250_NB:
                    return Resources.NB;
                case Stimulus._500_NB:
                    return Resources.NB;
                case Stimulus._1_kNB:
                    return Resources.KNB;
                case Stimulus._2_kNB:
                    return Resources.KNB;
                case Stimulus._3_kNB:
                    return Resources.KNB;
                case Stimulus._4_kNB:
                    return Resources.KNB;
                case Stimulus._6_NB:
                    return Resources.KNB;
                case Stimulus._8_NB:
                    return Resources.KNB;
                // WB returns its own name here too, so joining the two parts repeats it; LP, HP
                // and WAV give an empty unit.
                case Stimulus.WB:
                    return Resources.WB;
                case Stimulus.LP:
                    return "";
                case Stimulus.HP:
                    return "";
                case Stimulus.WAV:
                    return "";
            }
            // The 125, 750 and 1500 Hz tones have no case here and get an empty unit.
            return noText;
        }

        /// <summary>
        /// Any output other than Ipsi is treated as contra.
        /// </summary>
        public static int GetMaxLevel(Output outpu, Stimulus stim)
        {
            if (outpu == Output.Ipsi)
            {
                return GetMaxIpsiLevel(stim);
            }
            return GetMaxContraLevel(stim);
        }

        /// <summary>
        /// Takes the smaller of the table value and 120. A stimulus without a contra entry, such as
        /// WAV, gets min(80, 120) = 80.
        /// </summary>
        public static int GetMaxContraLevel(Stimulus stim)
        {
            return System.Math.Min(GetMaximumContraLevel(stim), MaxContraLevel);
        }

        /// <summary>
        /// Takes the smaller of the table value and 110; for example 4 kHz gives min(100, 110) =
        /// 100 and 250 Hz, which has no ipsi entry, gives min(80, 110) = 80.
        /// </summary>
        public static int GetMaxIpsiLevel(Stimulus stim)
        {
            return System.Math.Min(GetMaximumIpsiLevel(stim), MaxIpsiLevel);
        }

        /// <summary>
        /// Reads the raw ipsi value with no ceiling; callers outside the class go through
        /// GetMaxIpsiLevel instead.
        /// </summary>
        private static int GetMaximumIpsiLevel(Stimulus stim)
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }
            if (IpsiMaximumLevelDictionary.ContainsKey(stim))
            {
                return IpsiMaximumLevelDictionary[stim];
            }
            // Fallback limit for a stimulus with no ipsi entry.
            return 80;
        }

        /// <summary>
        /// Reads the raw contra value with no ceiling; callers outside the class go through
        /// GetMaxContraLevel instead.
        /// </summary>
        private static int GetMaximumContraLevel(Stimulus stim)
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }
            if (ContraMaximumLevelDictionary.ContainsKey(stim))
            {
                return ContraMaximumLevelDictionary[stim];
            }
            // Fallback limit for a stimulus with no contra entry.
            return 80;
        }

        /// <summary>
        /// Decides whether a level may be used for a stimulus on an output. On ipsi the stimulus
        /// must be in IpsiEnumsList and the level must not exceed the capped limit; on any other
        /// output only the capped contra limit is checked. For example ipsi at 3 kNB with 95 is
        /// rejected because the limit is 90, while contra at 6 NB with 100 passes and 101 fails.
        /// </summary>
        public static bool IsValidCombination(Output output, Stimulus stim, int value)
        {
            if (!isDictionaryInit)
            {
                InitDictionary();
            }
            if (output == Output.Ipsi)
            {
                if (IpsiEnumsList.IndexOf(stim) != -1)
                {
                    // An ipsi limit of 0 is read as "no limit" and accepts every value;
                    // SetHWIpsiMaximumLevelToZero relies on this.
                    if (GetMaxIpsiLevel(stim) == 0)
                    {
                        return true;
                    }
                    return value <= GetMaxIpsiLevel(stim);
                }
                // A stimulus outside the ipsi list is refused on ipsi whatever the level, e.g. 250
                // Hz at level 50.
                return false;
            }
            // Contra has no membership check, so a stimulus without a contra entry is still
            // accepted up to the 80 fallback.
            return value <= GetMaxContraLevel(stim);
        }
    }
}
