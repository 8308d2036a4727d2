/*
 * Builds the default keyboard shortcut tables for the module. GetDefaultShortcuts is an extension
 * method on TestType. It sends each test type to its own builder. TestType.None gets the set of
 * shortcuts shared by all tests, and a type with no builder gets an empty list. The builders below
 * each create a new list of ShortcutKey entries. Each entry ties a Keys value, which may include
 * modifier flags, to a command id and a test type, and some entries also carry a Command.
 * GetRestrictedShortcutKeys is a separate public list that the dispatch never merges in.
 */
using System.Windows.Forms;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.SettingsData.KeyboardHandling;

namespace ZALNERO.AUD.SettingsData
{
    using System.Collections.Generic;
    using ZALNERO.Common.AudiogramSuiteAndModuleInterface;

    /// <summary>
    /// Has static methods providing the default shortcuts that should be available within the AUD Module.
    /// </summary>
    public static partial class DefaultShortcuts
    {
        /// <summary>
        /// Gets default shortcuts for the given test type. Note that some of these settings can never be changed because of the defaultness of other actions.	
        /// </summary>
        /// <returns>
        /// The default set of shortcuts.
        /// </returns>
        public static List<ShortcutKey> GetDefaultShortcuts(this TestType type)
        {
            // Dispatch depends only on the enum value. A value without its own case reaches the
            // default branch and gets an empty list, not an exception, so a missing case quietly
            // produces no shortcuts.
            switch (type)
            {
                // None returns the shared set of function keys, Alt combinations and letters
                // rather than an empty list.
                case TestType.None: return GetDefaultCommonShortcuts();
                case TestType.Tone: return GetDefaultToneShortcuts();
                case TestType.Speech: return GetDefaultSpeechShortcuts();
                case TestType.MLD: return GetDefaultMLDShortcuts();
                case TestType.Weber: return GetDefaultWeberShortcuts();
                case TestType.SISI: return GetDefaultSISIShortcuts();
                case TestType.HLS: return GetDefaultHLSShortcuts();
                case TestType.MHA: return GetDefaultMHAShortcuts();
                // The Kamm case is handled by GetDefaultKansterShortcuts, so the enum member and
                // the method have different names.
                case TestType.Kamm: return GetDefaultKansterShortcuts();
                case TestType.QuickSIN: return GetDefaultQuickSINShortcuts();
                // SISP_Result, OAE_Result, AEP_Result, HentschelTest and ART have no builder; they
                // break out of the switch and reach the empty-list return below.
                case TestType.SISP_Result:
                    break;
                case TestType.ToneDecay:
                    return GetDefaultToneDecayShortcuts();
                case TestType.OAE_Result:
                    break;
                case TestType.AEP_Result:
                    break;
                case TestType.HentschelTest:
                    break;
                case TestType.ANL:
                    return GetDefaultANLShortCuts();
                case TestType.SIQ:
                    return GetDefaultSIQShortCuts();
                case TestType.SIN:
                    return GetDefaultSINShortCuts();
                case TestType.ART:
                    break;				
                case TestType.VDBExpress:
                    return GetDefaultVDBExpressShortcuts();	
                default: break;
            }

            // Returns a new empty list rather than null, so callers can enumerate or add to the
            // result without a null check.
            return new List<ShortcutKey>();
        }

        /// <summary>
        /// Letters D, F, G, H and J select ANL40dB through ANL80dB in order and use the constructor
        /// overload without a Command. The navigation keys each carry a Command whose id matches
        /// the entry's command id.
        /// </summary>
        private static List<ShortcutKey> GetDefaultANLShortCuts()
        {
            // Keys.Next and Keys.Prior are the WinForms aliases for PageDown and PageUp and have
            // the same enum values. These entries therefore bind the same physical keys as
            // Keys.PageDown and Keys.PageUp elsewhere in this class.
            return new List<ShortcutKey>
            {
                new ShortcutKey(Keys.D, CommandIds.ANL40dB, TestType.ANL),
                new ShortcutKey(Keys.F, CommandIds.ANL50dB, TestType.ANL),
                new ShortcutKey(Keys.G, CommandIds.ANL60dB, TestType.ANL),
                new ShortcutKey(Keys.H, CommandIds.ANL70dB, TestType.ANL),
                new ShortcutKey(Keys.J, CommandIds.ANL80dB, TestType.ANL),
                new ShortcutKey(Keys.Down, CommandIds.Down, new Command(CommandIds.Down), TestType.ANL),
                new ShortcutKey(Keys.Up, CommandIds.Up, new Command(CommandIds.Up), TestType.ANL),
                new ShortcutKey(Keys.Next, CommandIds.PageDown, new Command(CommandIds.PageDown), TestType.ANL),
                new ShortcutKey(Keys.Prior, CommandIds.PageUp, new Command(CommandIds.PageUp), TestType.ANL)
            };
        }
        /// <summary>
        /// Left and right arrows select SIQLeft and SIQRight, and the up, down and page keys
        /// navigate. Every entry carries a Command with the same id as its command id.
        /// </summary>
        private static List<ShortcutKey> GetDefaultSIQShortCuts()
        {
            return new List<ShortcutKey>
            {
               new ShortcutKey(Keys.Right, CommandIds.SIQRight, new Command(CommandIds.SIQRight), TestType.SIQ),
               new ShortcutKey(Keys.Left, CommandIds.SIQLeft, new Command(CommandIds.SIQLeft), TestType.SIQ),
               new ShortcutKey(Keys.Down, CommandIds.Down, new Command(CommandIds.Down), TestType.SIQ),
               new ShortcutKey(Keys.Up, CommandIds.Up, new Command(CommandIds.Up), TestType.SIQ),
               new ShortcutKey(Keys.Prior, CommandIds.PageUp, new Command(CommandIds.PageUp), TestType.SIQ),
               new ShortcutKey(Keys.Next, CommandIds.PageDown, new Command(CommandIds.PageDown), TestType.SIQ)
            };
        }
        /// <summary>
        /// SIN reuses the SIQLeft and SIQRight ids but tags its entries with TestType.SIN, so the
        /// same commands are bound separately for each test type. Changing those ids affects both
        /// lists.
        /// </summary>
        private static List<ShortcutKey> GetDefaultSINShortCuts()
        {
            return new List<ShortcutKey>
            {
               new ShortcutKey(Keys.Right, CommandIds.SIQRight, new Command(CommandIds.SIQRight), TestType.SIN),
               new ShortcutKey(Keys.Left, CommandIds.SIQLeft, new Command(CommandIds.SIQLeft), TestType.SIN),
               new ShortcutKey(Keys.Down, CommandIds.Down, new Command(CommandIds.Down), TestType.SIN),
               new ShortcutKey(Keys.Up, CommandIds.Up, new Command(CommandIds.Up), TestType.SIN),

               new ShortcutKey(Keys.Prior, CommandIds.PageUp, new Command(CommandIds.PageUp), TestType.SIN),
               new ShortcutKey(Keys.Next, CommandIds.PageDown, new Command(CommandIds.PageDown), TestType.SIN)
            };
        }
        /// <summary>
        /// Nothing in GetDefaultShortcuts includes these entries. Digits 1 to 4 map to PTA
        /// commands, and PlayTone is bound twice (a combined value and Space), so one command id
        /// can sit on more than one key in a list.
        /// </summary>
        public static List<ShortcutKey> GetRestrictedShortcutKeys()
        {
            // Each combined key is a single Keys value built by bitwise OR. The order of the
            // operands makes no difference, and two expressions with the same flags denote the
            // same key.
            return new List<ShortcutKey>
            {
                new ShortcutKey(Keys.D1, CommandIds.PTAUpLeft, TestType.None),
                new ShortcutKey(Keys.D2, CommandIds.PTAUpRight, TestType.None),
                new ShortcutKey(Keys.D3, CommandIds.PTAAlt, TestType.None),
                new ShortcutKey(Keys.D4, CommandIds.PTALTAbility, TestType.None),

                new ShortcutKey(Keys.Control | Keys.ShiftKey | Keys.RButton, CommandIds.PlayLeft2SecBurst, TestType.None),
                new ShortcutKey(Keys.Control | Keys.ShiftKey | Keys.LButton, CommandIds.PlayTone, TestType.None),
                new ShortcutKey(Keys.Space, CommandIds.PlayTone, TestType.None),
            };
        }
        /// <summary>
        /// For NumPad0 to NumPad3, the entry's command id is an indicator colour but the Command it
        /// carries is QuickSIN0, 5, 10 or 15; for example, NumPad2 has IndicatorYellow with
        /// QuickSIN10. NumPad4 and NumPad5 use QuickSIN50 and QuickSIN60 for both, so keep each
        /// pair together when editing.
        /// </summary>
        private static List<ShortcutKey> GetDefaultQuickSINShortcuts()
        {
            return new List<ShortcutKey>
            {
                new ShortcutKey(Keys.NumPad0, CommandIds.IndicatorGreen, new Command(CommandIds.QuickSIN0), TestType.QuickSIN),
                new ShortcutKey(Keys.NumPad1, CommandIds.IndicatorRed, new Command(CommandIds.QuickSIN5), TestType.QuickSIN),
                new ShortcutKey(Keys.NumPad2, CommandIds.IndicatorYellow, new Command(CommandIds.QuickSIN10), TestType.QuickSIN),
                new ShortcutKey(Keys.NumPad3, CommandIds.IndicatorBlue, new Command(CommandIds.QuickSIN15), TestType.QuickSIN),
                new ShortcutKey(Keys.NumPad4, CommandIds.QuickSIN50, new Command(CommandIds.QuickSIN50), TestType.QuickSIN),
                new ShortcutKey(Keys.NumPad5, CommandIds.QuickSIN60, new Command(CommandIds.QuickSIN60), TestType.QuickSIN),
            };
        }
        /// <summary>
        /// Uses the same NumPad0 to NumPad3 keys and indicator ids as QuickSIN. Here, though, each
        /// Command id matches the entry's command id, and the TestType tag keeps the two lists
        /// apart.
        /// </summary>
        private static List<ShortcutKey> GetDefaultVDBExpressShortcuts()
        {
            return new List<ShortcutKey>
            {
                new ShortcutKey(Keys.NumPad0, CommandIds.IndicatorGreen, new Command(CommandIds.IndicatorGreen), TestType.VDBExpress),
                new ShortcutKey(Keys.NumPad1, CommandIds.IndicatorRed, new Command(CommandIds.IndicatorRed), TestType.VDBExpress),
                new ShortcutKey(Keys.NumPad2, CommandIds.IndicatorYellow, new Command(CommandIds.IndicatorYellow), TestType.VDBExpress),
                new ShortcutKey(Keys.NumPad3, CommandIds.IndicatorBlue, new Command(CommandIds.IndicatorBlue), TestType.VDBExpress),
            };
        }

        /// <summary>
        /// Arrows select SISILeft and SISIRight. L and R repeat the shared TestScreenLeft and
        /// TestScreenRight bindings but add a Command. Alt+F1 is a different value from plain F1,
        /// which is NewTest in the shared list, so both bindings can coexist.
        /// </summary>
        private static List<ShortcutKey> GetDefaultSISIShortcuts()
        {
            return new List<ShortcutKey>
            {
                new ShortcutKey(Keys.Left, CommandIds.SISILeft, new Command(CommandIds.SISILeft), TestType.SISI),
                new ShortcutKey(Keys.Right, CommandIds.SISIRight, new Command(CommandIds.SISIRight), TestType.SISI),
                new ShortcutKey(Keys.L, CommandIds.TestScreenLeft, new Command(CommandIds.TestScreenLeft), TestType.SISI),
                new ShortcutKey(Keys.R, CommandIds.TestScreenRight, new Command(CommandIds.TestScreenRight), TestType.SISI),
                new ShortcutKey(Keys.Alt | Keys.F1, CommandIds.ScreenSISI, new Command(CommandIds.ScreenSISI), TestType.SISI),
                new ShortcutKey(Keys.Shift | Keys.F2, CommandIds.ScreenVIG, new Command(CommandIds.ScreenVIG), TestType.SISI),
                new ShortcutKey(Keys.Shift | Keys.F3, CommandIds.ScreenABLB, new Command(CommandIds.ScreenABLB), TestType.SISI),
                new ShortcutKey(Keys.Shift | Keys.F4, CommandIds.ScreenHistogram, new Command(CommandIds.ScreenHistogram), TestType.SISI)
            };
        }

        /// <summary>
        /// Six Alt+letter combinations select Screen20dB through Screen45dB in 5 dB steps, from
        /// Alt+D for 20 to Alt+K for 45. Shift+B for ScreenBinary uses the overload without a
        /// Command, unlike Shift+M.
        /// </summary>
        private static List<ShortcutKey> GetDefaultKansterShortcuts()
        {
            return new List<ShortcutKey>
            {
                new ShortcutKey(Keys.Alt | Keys.D, CommandIds.Screen20dB, new Command(CommandIds.Screen20dB), TestType.Kamm),
                new ShortcutKey(Keys.Alt | Keys.F, CommandIds.Screen25dB, new Command(CommandIds.Screen25dB), TestType.Kamm),
                new ShortcutKey(Keys.Alt | Keys.G, CommandIds.Screen30dB, new Command(CommandIds.Screen30dB), TestType.Kamm),
                new ShortcutKey(Keys.Alt | Keys.H, CommandIds.Screen35dB, new Command(CommandIds.Screen35dB), TestType.Kamm),
                new ShortcutKey(Keys.Alt | Keys.J, CommandIds.Screen40dB, new Command(CommandIds.Screen40dB), TestType.Kamm),
                new ShortcutKey(Keys.Alt | Keys.K, CommandIds.Screen45dB, new Command(CommandIds.Screen45dB), TestType.Kamm),

                new ShortcutKey(Keys.Shift | Keys.M, CommandIds.WUpdateGraphics, new Command(CommandIds.WUpdateGraphics), TestType.Kamm),
                new ShortcutKey(Keys.Shift | Keys.B, CommandIds.ScreenBinary, TestType.Kamm)

            };
        }

        /// <summary>
        /// Reuses SISILeft and SISIRight for the arrows and binds S to NextTest, as the shared list
        /// does, but here with a Command. The last two combined values differ only by the RButton
        /// flag, which keeps MLDLeftDoubler and MLDRightDoubler on distinct keys.
        /// </summary>
        private static List<ShortcutKey> GetDefaultMLDShortcuts()
        {
            return new List<ShortcutKey>
            {
                new ShortcutKey(Keys.Left, CommandIds.SISILeft, new Command(CommandIds.SISILeft), TestType.MLD),
                new ShortcutKey(Keys.Right, CommandIds.SISIRight, new Command(CommandIds.SISIRight), TestType.MLD),
                new ShortcutKey(Keys.S, CommandIds.NextTest, new Command(CommandIds.NextTest), TestType.MLD),
                new ShortcutKey(Keys.Shift | Keys.Space | Keys.LButton | Keys.MButton, CommandIds.MLDLeftDoubler, new Command(CommandIds.MLDLeftDoubler), TestType.MLD),
                new ShortcutKey(Keys.Shift | Keys.Space | Keys.RButton | Keys.LButton | Keys.MButton, CommandIds.MLDRightDoubler, new Command(CommandIds.MLDRightDoubler), TestType.MLD)
            };
        }

        private static List<ShortcutKey> GetDefaultMHAShortcuts()
        {
            // Built with Add calls instead of a collection initializer; the result is the same
            // list, in insertion order.
            var shortcuts = new List<ShortcutKey>();
            shortcuts.Add(new ShortcutKey(Keys.Shift | Keys.M, CommandIds.WUpdateGraphics, new Command(CommandIds.WUpdateGraphics), TestType.MHA));
            shortcuts.Add(new ShortcutKey(Keys.Shift | Keys.F, CommandIds.TestScreenFrequency, new Command(CommandIds.TestScreenFrequency), TestType.MHA)); // TestScreenFrequency
            shortcuts.Add(new ShortcutKey(Keys.Shift | Keys.G, CommandIds.TestScreenDifferential, new Command(CommandIds.TestScreenDifferential), TestType.MHA)); // TestScreenDifferential
            // Unlike the other entries, this Command is given a second argument, an array of the
            // Left and Right command ids.
            shortcuts.Add(new ShortcutKey(Keys.D5, CommandIds.TestScreenLow, new Command(CommandIds.TestScreenLow, new[] { CommandIds.Left, CommandIds.Right }), TestType.MHA));
            // The entry's command id is TestScreenHigh, but its Command uses TestScreenHighRange
            // with LeftLow and RightLow, so the id and the Command differ here.
            shortcuts.Add(new ShortcutKey(Keys.D7, CommandIds.TestScreenHigh, new Command(CommandIds.TestScreenHighRange, new[] { CommandIds.LeftLow, CommandIds.RightLow }), TestType.MHA));
            // Uses the overload without a Command, as Kamm and HLS do for the same Shift+B
            // binding.
            shortcuts.Add(new ShortcutKey(Keys.Shift | Keys.B, CommandIds.ScreenBinary, TestType.MHA));
            return shortcuts;
        }

        /// <summary>
        /// Binds only Shift+M and Shift+B, both through the overload without a Command, whereas
        /// Kamm and MHA give Shift+M a Command.
        /// </summary>
        private static List<ShortcutKey> GetDefaultHLSShortcuts()
        {
            return new List<ShortcutKey>
            {
                new ShortcutKey(Keys.Shift | Keys.M, CommandIds.WUpdateGraphics, TestType.HLS),
                new ShortcutKey(Keys.Shift | Keys.B, CommandIds.ScreenBinary, TestType.HLS)
            };
        }

        /// <summary>
        /// The shared set: F1 to F12 map one-to-one to application commands, followed by Alt
        /// combinations, bare letters and Shift+letter combinations. S and Return both map to
        /// NextTest. Every entry uses the overload without a Command and is tagged TestType.None.
        /// </summary>
        private static List<ShortcutKey> GetDefaultCommonShortcuts()
        {
            // Shift is a modifier flag ORed into the letter, so a bare letter and its Shift form
            // are different values. For example, T is RestoreTest while Shift+T is StoreTest.
            return new List<ShortcutKey>
            {
                new ShortcutKey(Keys.F1, CommandIds.NewTest, TestType.None),
                new ShortcutKey(Keys.F2, CommandIds.CloseTest, TestType.None),
                new ShortcutKey(Keys.F3, CommandIds.Calibration, TestType.None),
                new ShortcutKey(Keys.F4, CommandIds.Defaults, TestType.None),
                new ShortcutKey(Keys.F5, CommandIds.Options, TestType.None),
                new ShortcutKey(Keys.F6, CommandIds.Connections, TestType.None),
                new ShortcutKey(Keys.F7, CommandIds.Patient, TestType.None),
                new ShortcutKey(Keys.F8, CommandIds.Help, TestType.None),
                new ShortcutKey(Keys.F9, CommandIds.Letters, TestType.None),
                new ShortcutKey(Keys.F10, CommandIds.AddComment, TestType.None),
                new ShortcutKey(Keys.F11, CommandIds.Printing, TestType.None),
                new ShortcutKey(Keys.F12, CommandIds.SaveTest, TestType.None),

                new ShortcutKey(Keys.Alt | Keys.S, CommandIds.SaveNewTest, TestType.None),
                new ShortcutKey(Keys.Alt | Keys.X, CommandIds.CloseApplication, TestType.None),
                new ShortcutKey(Keys.Alt | Keys.P, CommandIds.PrintPreview, TestType.None),
                new ShortcutKey(Keys.B, CommandIds.AssignTest, TestType.None),
                new ShortcutKey(Keys.E, CommandIds.CloseSession, TestType.None),
                new ShortcutKey(Keys.N, CommandIds.NextIndicator, TestType.None),
                new ShortcutKey(Keys.S, CommandIds.NextTest, TestType.None),
                new ShortcutKey(Keys.C, CommandIds.ReCalibrateTest, TestType.None),
                new ShortcutKey(Keys.U, CommandIds.UnassignTest, TestType.None),
                new ShortcutKey(Keys.L, CommandIds.TestScreenLeft, TestType.None),
                new ShortcutKey(Keys.R, CommandIds.TestScreenRight, TestType.None),
                new ShortcutKey(Keys.Return, CommandIds.NextTest, TestType.None),

                new ShortcutKey(Keys.Up, CommandIds.Down,  TestType.None),
                new ShortcutKey(Keys.Down, CommandIds.Up,  TestType.None),
                new ShortcutKey(Keys.PageUp, CommandIds.PageDown,  TestType.None),
                new ShortcutKey(Keys.PageDown, CommandIds.PageUp,  TestType.None),
                new ShortcutKey(Keys.RButton | Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Shift, CommandIds.RequestTestOutcomesDialog, TestType.None),
                new ShortcutKey(Keys.Shift |Keys.E, CommandIds.ExportData, TestType.None),
                new ShortcutKey(Keys.Shift |Keys.N, CommandIds.NewPatient, TestType.None),
                new ShortcutKey(Keys.Shift |Keys.R, CommandIds.PerformRetest, TestType.None),
                new ShortcutKey(Keys.Shift |Keys.S, CommandIds.SetTestStatus, TestType.None),
                new ShortcutKey(Keys.Shift |Keys.C, CommandIds.CreateTest, TestType.None),
                new ShortcutKey(Keys.Shift |Keys.U, CommandIds.UnStoreTest, TestType.None),
                new ShortcutKey(Keys.Shift |Keys.T, CommandIds.StoreTest, TestType.None),

                new ShortcutKey(Keys.T, CommandIds.RestoreTest, TestType.None),
                new ShortcutKey(Keys.Z, CommandIds.MyTaskList, TestType.None),
                new ShortcutKey(Keys.X, CommandIds.Exit, TestType.None),

                new ShortcutKey(Keys.Alt | Keys.E, CommandIds.InsertMediaLibEntryFromShortCut, TestType.None),
                new ShortcutKey(Keys.W, CommandIds.WebClient, TestType.None)
            };
        }

        /// <summary>
        /// Binds only the left and right arrows, reusing SISILeft and SISIRight with matching
        /// Commands, as the SISI and MLD lists do.
        /// </summary>
        private static List<ShortcutKey> GetDefaultToneDecayShortcuts()
        {
            return new List<ShortcutKey>
            {
                new ShortcutKey(Keys.Left, CommandIds.SISILeft, new Command(CommandIds.SISILeft), TestType.ToneDecay),
                new ShortcutKey(Keys.Right, CommandIds.SISIRight, new Command(CommandIds.SISIRight), TestType.ToneDecay),
            };
        }
    }
}
