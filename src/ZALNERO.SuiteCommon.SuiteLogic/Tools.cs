/*
 * Static helpers for a suite application that cover printing, session lookup, export, hardware
 * information, start-up arguments and window activation. Printing runs through PrintLocal: it
 * finds the module, gets a print wizard from GetPrintWizard, and either prints directly or renders
 * to a file named by GetPrintFileName, then returns that file's bytes. SaveSessionImages uses
 * those bytes to fill a session's Image and Report as Base64 text. Export is done in two steps:
 * GetExportHelper builds a helper holding a copy of the patient, and ExportSession writes that
 * helper's output to disk. The class keeps no mutable fields, so any shared state lives in the
 * ISuiteLogic, database or hardware objects passed in.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SeldavexDiagnostics.Common.DatabaseInterface;
using SELDAVEX.Common.CommonDbTools.Extensions;
using SELDAVEX.Common.CommonDbTools.HL7Settings;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.Data;
using SELDAVEX.Database.StandaloneDatabaseNext;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.HardwareCalibration;
using System.Threading;
using System.Text;
using System.Web;
using ZALNERO.Common.Logic.Tools.IO;
using ZALNERO.Common.PrintWizard;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using IConfiguration = ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.IConfiguration;

namespace ZALNERO.SuiteCommon.SuiteLogic
{
    public static class Tools
    {
        // Managed Windows State of the application (3: Maximized, 5:Normal, 6:Minimized, 9:Restore)
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool ShowWindow(IntPtr hwnd, Int32 nCmdShow);

        // win32 WinAPI pour mettre en avant plan = SetForegroundWindow()
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool SetForegroundWindow(IntPtr hwnd);

        // Windows API to set the focus = SetFocus()
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr SetFocus(IntPtr hWnd);

        private const int SW_SHOWMAXIMIZED = 3;
        private const int SW_SHOW = 5;        // open window normal
        private const int SW_MINIMIZE = 6;
        private const int SW_RESTORE = 9;

        /// <summary>
        /// Builds the name from the configured field selections and delimiter, using the module's
        /// first session as session data. A null module gives an empty product name and a null
        /// session.
        /// </summary>
        public static string GetPrintFileName(ISuiteLogic suiteControl, IPatient currentPatient, IModuleLogic currentModule)
        {
            // get print file name settings from registry
            IEnumerable<HL7FieldSelections> fileNameConfig = (from x in suiteControl.SuiteSetting.PrintToFileSettings.FileNameConfig select x.Item1);
            string fileNameDelimiter = suiteControl.SuiteSetting.PrintToFileSettings.FileNameDelimiter;
            string productName = currentModule?.ModuleName ?? string.Empty;

            // get print file name
            return PrintToFileSettings.GetPrintFileName(fileNameConfig, fileNameDelimiter, currentPatient, currentModule?.Sessions?.FirstOrDefault(), suiteControl.Database.SelectedExaminer, productName);
        }

        /// <summary>
        /// When sessions is null, the sessions of every module are flattened into one list, so the
        /// template can reach data from all modules.
        /// </summary>
        public static IPrintWizard GetPrintWizard(ISuiteLogic suiteControl, string printTemplateId, IEnumerable<ISession> sessions = null)
        {
            IPrintWizard printWizard = suiteControl.GetInterface<IPrintWizard>();
            printWizard.CurrentSessionsList = sessions ?? suiteControl.Modules.SelectMany((module) => { return module.Sessions; });
            printWizard.TemplateId = printTemplateId;
            return printWizard;
        }

        /// <summary>
        /// A template counts as valid only when the wizard returns a non-empty template string for
        /// the id.
        /// </summary>
        public static bool IsValidTemplate(ISuiteLogic suiteControl, string printTemplateId)
        {
            string templateString = GetPrintWizard(suiteControl, printTemplateId).GetTemplate(printTemplateId);
            return !(string.IsNullOrEmpty(templateString));
        }

        /// <summary>
        /// Returns the rendered file's bytes only when a file is produced. An empty array means one
        /// of three cases: suiteControl is null, the user cancelled, or the output went to a
        /// printer.
        /// </summary>
        private static byte[] PrintLocal(ISuiteLogic suiteControl, IPatient currentPatient, ModuleId moduleId, string printTemplateId, PrintMode mode, bool doPrintToFile, bool doOpenAfterSave, FileType fileType, Action errorAction = null)
        {
            byte[] fileBytes = new byte[0];

            if (suiteControl == null)
            {
                return new byte[0];
            }

            // get module that id is moduleId
            IModuleLogic currentModule = suiteControl.Modules.FirstOrDefault(x => x.ModuleId == moduleId);

            // get print wizard
            IPrintWizard printWizard = GetPrintWizard(suiteControl, printTemplateId);

            // print to local printer or to file
            if (doPrintToFile && (mode == PrintMode.SavePDF || mode == PrintMode.SaveToPNG))
            {
                string fileName = GetPrintFileName(suiteControl, currentPatient, currentModule);

                // print
                Cursor.Current = Cursors.WaitCursor;
                // The wait cursor is shown only while the wizard writes the file. An empty or null
                // path is treated as a cancelled print.
                string filePath = printWizard.PrintToFile(suiteControl.SuiteSetting.PrintToFileSettings.Path, fileName, fileType, mode, buildTemplatesFolder: false);
                Cursor.Current = Cursors.Arrow;

                // Test if printing was cancelled
                if (string.IsNullOrEmpty(filePath))
                {
                    return new byte[0];
                }

                // open file
                fileBytes = File.ReadAllBytes(filePath);

                // delete temporary file
                if (filePath.Contains(Path.GetTempPath()))
                {
                    File.Delete(filePath);
                }

                if (doOpenAfterSave && File.Exists(filePath))
                {
                    try
                    {
                        // Opens the file with its associated program. If no program can be
                        // started, errorAction runs instead and the exception goes no further.
                        Process.Start(filePath);
                    }
                    catch
                    {
                        errorAction?.Invoke();
                    }
                }
            }
            else
            {
                printWizard.Print(mode);
            }

            return fileBytes;
        }

        /// <summary>
        /// Print specific template via the print wizard
        /// </summary>
        /// <param name="suiteControl">Suite instance</param>
        /// <param name="printTemplateId">Template to print</param>
        /// <param name="printMode">Printmode</param>
        public static void Print(ISuiteLogic suiteControl, IPatient currentPatient, ModuleId moduleId, string printTemplateId, PrintMode printMode, bool doPrintToFile, bool doOpenAfterSave, FileType fileType, Action errorAction)
        {
            // The bytes returned by PrintLocal are discarded here, because callers of Print only
            // need the side effect of printing or saving.
            PrintLocal(suiteControl, currentPatient, moduleId, printTemplateId, printMode, doPrintToFile, doOpenAfterSave, fileType, errorAction);
        }

        /// <summary>
        /// Save the session Image and the report
        /// </summary>
        /// <param name="suiteControl">Suite instance</param>
        /// <param name="currentPatient">Current Patient Instance</param>
        /// <param name="moduleId">Module Instance Id</param>
        /// <param name="previewPrintTemplateId">Preview Image Template Id</param>
        /// <param name="reportPrintTemplateId">Report Template Id</param>
        /// <param name="sessionForImage">Current Session Instance</param>
        /// <param name="errorAction">Action to be done when error</param>
        public static void SaveSessionImages(ISuiteLogic suiteControl, IPatient currentPatient, ModuleId moduleId, string previewPrintTemplateId, string reportPrintTemplateId, ISession sessionForImage, Action errorAction = null)
        {
            // Both parts are optional. The image is produced only when the database supports
            // session images and a preview template is given. The report needs report support and
            // a template that IsValidTemplate accepts.
            if (sessionForImage == null)
            {
                return;
            }

            if (suiteControl.Database.HasSessionImageSupport() && !string.IsNullOrEmpty(previewPrintTemplateId))
            {
                // Renders in SaveToPNG mode with a JPEG file type and never opens the result. A
                // cancelled render gives an empty array, which Base64-encodes to an empty string.
                sessionForImage.Image = Convert.ToBase64String(PrintLocal(suiteControl, currentPatient, moduleId, previewPrintTemplateId, PrintMode.SaveToPNG, true, false, FileType.JPEG));
            }

            if (suiteControl.Database.HasSessionReportSupport() && !string.IsNullOrEmpty(reportPrintTemplateId) && IsValidTemplate(suiteControl, reportPrintTemplateId))
            {
                // On an MSSQL database with SaveDatabaseReport turned off, the method returns
                // before the report is rendered, and any image set above is kept.
                if (suiteControl.Database.DatabaseType == DatabaseType.MSSQL && !suiteControl.SuiteSetting.SaveDatabaseReport)
                {
                    return;
                }
                // save report in session
                sessionForImage.Report = Convert.ToBase64String(PrintLocal(suiteControl, currentPatient, moduleId, reportPrintTemplateId, PrintMode.SaveToPNG, true, false, FileType.JPEG));
            }
        }

        /// <summary>
        /// Returns false when hardware is null or does not expose IErrorStatusMonitor. Because this
        /// is an event subscription, calling it twice with the same delegate makes the handler run
        /// twice for each error.
        /// </summary>
        public static bool InitErrorStatusMonitor(IGeneralHardware hardware, ErrorStatusDelegate handleErrorInfo)
        {
            IErrorStatusMonitor errorStatusMonitor = hardware?.GetInterface<IErrorStatusMonitor>();
            if (errorStatusMonitor == null)
            {
                return false;
            }

            errorStatusMonitor.ErrorInfo += handleErrorInfo;
            return true;
        }

        public static string ToShortDateTimeString(this DateTime dateTime) { return SessionDate(dateTime); }

        public static string SessionDate(DateTime sessionDateTime)
        {
            // Short date pattern of the current culture, followed by a 24-hour time, for example
            // "05/03/2021 14:07:09" under an en-GB culture.
            return $"{sessionDateTime:d} {sessionDateTime:HH:mm:ss}";
        }

        /// <summary>
        /// Under one hour the output is minutes and seconds: 75 gives "01:15". From one hour up the
        /// seconds are dropped: 3725 gives "01:02". TimeSpan.Hours is the hour within a day, so
        /// 90000 seconds (25 h) also gives "01:00".
        /// </summary>
        public static string SecondsToTestTimeString(this int seconds)
        {
            TimeSpan ts = TimeSpan.FromSeconds(seconds);
            return ts.ToString(ts.Hours == 0 ? @"mm\:ss" : @"hh\:mm");
        }

        public static bool IsReadOnlyReport(ISession session, DatabaseType databaseType)
        {
            return false;
        }

        /// <summary>
        /// Gets the sessions.
        /// </summary>
        /// <remarks>
        /// Fix problem with HearingScreening created session not being immediately found after save operation
        /// </remarks>
        public static IEnumerable<ISession> GetSessions(IDatabase database, ModuleId moduleId)
        {
            // Non-MSSQL databases return the module's sessions, newest first, with no delay.
            if (database.DatabaseType != DatabaseType.MSSQL)
            {
                return database.SelectedPatient.Sessions.Where(session => session.ModuleId == moduleId.ToGuid()).OrderByDescending(session => session.CreateDate);
            }

            IEnumerable<ISession> sessionsSorted = database.SelectedPatient.Sessions.Where(session => session.ModuleId == moduleId.ToGuid()).OrderByDescending(session => session.CreateDate); ;

            // Workaround for problem with newly created session not being immediately found in database query
            for (int retry = 0; retry < 3; retry++)
            {
                Thread.Sleep(100); //Let the process sleep (stop)

                IEnumerable<ISession> rereadSessionsSorted = database.SelectedPatient.Sessions.Where(session => session.ModuleId == moduleId.ToGuid()).OrderByDescending(session => session.CreateDate);

                if (rereadSessionsSorted.Count() > sessionsSorted.Count())
                {
                    sessionsSorted = rereadSessionsSorted;
                    break;
                }
            }

            return sessionsSorted;

        }

        /// <summary>
        /// Reads the link time that the PE header of the entry assembly's file records. If the
        /// assembly location cannot be read, it returns default(DateTime).
        /// </summary>
        public static DateTime RetrieveLinkerTimestamp()
        {
            string filePath;

            try
            {
                filePath = Assembly.GetEntryAssembly().Location;
            }
            catch(Exception ex)
            {
                return new DateTime();
            }

            // Offset 60 of the DOS header holds the file offset of the PE signature. The COFF
            // TimeDateStamp follows 8 bytes after it: 4 for the signature, 2 for Machine and 2 for
            // NumberOfSections. For example, a signature at 128 puts the timestamp at 136. Only
            // the first 2048 bytes are read, so that offset plus 4 must fit within them.
            const int c_PeHeaderOffset = 60;
            const int c_LinkerTimestampOffset = 8;
            var headerBytes = new byte[2048];
            Stream stream = null;

            try
            {
                stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                stream.Read(headerBytes, 0, 2048);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }

            int secondsSince1970 = BitConverter.ToInt32(headerBytes, System.BitConverter.ToInt32(headerBytes, c_PeHeaderOffset) + c_LinkerTimestampOffset);

            // The timestamp counts seconds since the Unix epoch in UTC, and the result is
            // converted to local time.
            var linkTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            linkTime = linkTime.AddSeconds(secondsSince1970);
            linkTime = linkTime.ToLocalTime();

            return linkTime;
        }

        /// <summary>
        /// Combines information from several hardware units. The first value is taken as is, equal
        /// values keep the current one, and any difference gives HardwareInfo.Unknown. Once a
        /// result is Unknown, it stays Unknown unless a later value equals Unknown.
        /// </summary>
        public static IHardwareInfo Aggregate(this IHardwareInfo currentInfo, IHardwareInfo newInfo)
        {
            if (currentInfo == null)
            {
                return newInfo;
            }
            else if (currentInfo.Equals(newInfo))
            {
                return currentInfo;
            }

            return HardwareInfo.Unknown;
        }

        // get the specific property from the object and return as a string
        static string GetPropValue(object src, string propName)
        {
            // Looks the property up by name through reflection. A missing property and a null
            // value both give an empty string.
            var value = src.GetType().GetProperty(propName)?.GetValue(src, null);
            if (value != null)
                return value.ToString();
            else
                return "";
        }

        /// Create the Export Helper to export what is neccessary for the specified patient
        public static IExportHelpers GetExportHelper(this IConfiguration configuration, IPatient patient, 
            bool includePatientData = true)
        {
            /// Create a temporary export helper to create the export data from
            /// This export helper also allow us to decide to include patient data or not

            if (includePatientData == true)
            {
                // Every field is copied as text by its property name. Gender is the exception:
                // below it is assigned straight from patient.Gender.
                string tmpFirstName = GetPropValue(patient, "FirstName");
                string tmpMiddlename = GetPropValue(patient, "Middlename");
                string tmpLastName = GetPropValue(patient, "LastName");
                string tmpBirthDate = GetPropValue(patient, "BirthDate");
                string tmpCreateDate = GetPropValue(patient, "CreateDate");
                string tmpGender = GetPropValue(patient, "Gender");
                string tmpAddress = GetPropValue(patient, "Address");
                string tmpAddress2 = GetPropValue(patient, "Address2");
                string tmpCity = GetPropValue(patient, "City");
                string tmpZipCode = GetPropValue(patient, "ZipCode");
                string tmpCounty = GetPropValue(patient, "County");
                string tmpPhone = GetPropValue(patient, "Phone");
                string tmpMobile = GetPropValue(patient, "Mobile");
                string tmpSocialSecurityNumber = GetPropValue(patient, "SocialSecurityNumber");
                string tmpUniqueId = GetPropValue(patient, "UniqueId");

                /// Create support database to handle patient data subset
                SAInterface exportDatabase = new SAInterface(configuration.SettingsPath + "\\Evrovex\\tmp\\")
                {
                    SelectedPatient =
                    {
                        UniqueId = new Guid(tmpUniqueId),
                        Address = tmpAddress,
                        Address2 = tmpAddress2,
                        BirthDate = DateTime.Parse(tmpBirthDate),
                        City = tmpCity,
                        County = tmpCounty,
                        CreateDate = DateTime.Parse(tmpCreateDate),
                        FirstName = tmpFirstName,
                        Gender = patient.Gender,
                        LastName = tmpLastName,
                        Middlename = tmpMiddlename,
                        ZipCode = tmpZipCode,
                        Phone = tmpPhone,
                        Mobile = tmpMobile,
                        SocialSecurityNumber = tmpSocialSecurityNumber
                    }
                };

                return exportDatabase;
            }
            else
            {
                /// Create support database to handle patient data subset
                SAInterface exportDatabase = new SAInterface(configuration.SettingsPath + "\\Evrovex\\tmp\\");

                /// Prepare clean export set
                return exportDatabase;
            }
        }

        /// Make the Export with the helper and save it to file
        /// Note the caller must supply the filepath including filename and extension
        public static void ExportSession(IExportHelpers exportHelper, ISession session, string filename)
        {
            // A null helper makes the export a silent no-op and creates no file.
            if (exportHelper == null)
                return;

            Stream exportedStream = exportHelper.ExportCurrentSession(session);
            exportedStream.Position = 0;
            // The export is HTML-decoded and then re-encoded as UTF-8, so characters outside ASCII
            // are kept.
            string exportText = new StreamReader(exportedStream).ReadToEnd();
            // For example, "&eacute;" in the exported text becomes "é", which is then written as
            // two UTF-8 bytes.
            exportText = HttpUtility.HtmlDecode(exportText);
            exportedStream = new MemoryStream(Encoding.UTF8.GetBytes(exportText));

            /// Write the export file in a path selected by the user
            using (FileStream exportStream = new FileStream(filename, FileMode.Create))
            {
                exportedStream.Position = 0;
                StreamTools.Copy(exportedStream, exportStream);
                exportStream.Close();

            }
        }

        public static void SwitchSimulationMode(IWin32Window parent, bool isSimulationMode, ISuiteLogic suiteControl, string text, string caption)
        {
            // Only switching into simulation mode checks for unsaved data. Switching out of it
            // sets the flag straight away.
            if (isSimulationMode == true)
            {
                // modules with unsaved data
                if (suiteControl.Modules.Any((module) => { return module.HasUnsavedData; }) == true)
                {
                    // Yes saves and No discards the pending data, and either answer then goes on
                    // to switch modes. Cancel, or closing the dialog, returns without changing the
                    // mode.
                    DialogResult userAnswer = ZALNERO.Common.UI.MessageBox.Show(parent, text, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    switch (userAnswer)
                    {
                        case DialogResult.Yes:
                            suiteControl.Modules.SaveUnsavedData();
                            break;

                        case DialogResult.No:
                            suiteControl.Modules.ClearUnsavedData();
                            break;

                        default:
                            return;
                    }
                }
            }

            suiteControl.SimulationModeControl.IsSimulationMode = isSimulationMode;
        }

        public static void SaveUnsavedData(this IEnumerable<IModuleLogic> modules)
        {
            // Only modules that report unsaved data are saved. The others are left untouched.
            foreach (IModuleLogic module in modules.Where((module) => { return module.HasUnsavedData; }))
                module.SaveToDatabase();
        }

        /// <summary>
        /// ClearUnsavedData should be called when the data are not already trusful.
        /// </summary>
        /// <param name="modules">Modules list to be Cleared</param>
        public static void ClearUnsavedData(this IEnumerable<IModuleLogic> modules)
        {
            // Unlike SaveUnsavedData, this clears the current session of every module, whether or
            // not that module has unsaved data.
            foreach (IModuleLogic module in modules)
                module.ClearActualSession();
        }

        /// <summary>
        /// Remove invalid file name chars.
        /// </summary>
        /// <remarks>
        /// A number of historical bugs have been reported regarding remove invalid chars from 
        /// file names, all of them from forbidden chars being replaced with underscore.
        /// The however reason cannot be found so this is a trial to see if that helps.
        /// </remarks>
        public static string RemoveInvalidFileNameChars(this string filename)
        {
            // Each invalid character is removed rather than replaced, so "a:b?.pdf" becomes
            // "ab.pdf". A name made only of invalid characters becomes an empty string.
            return Path.GetInvalidFileNameChars()
                       .Aggregate(filename, (current, c) => current.Replace(c.ToString(), ""));
        }

        /// <summary>
        /// A null hardware object gives HardwareId.NotDefined. Otherwise the id is asked for
        /// through GetInterface like any other capability.
        /// </summary>
        public static HardwareId GetHardwareId(this IGeneralHardware hardware)
        {
            if (hardware == null)
            {
                return HardwareId.NotDefined;
            }

            return hardware.GetInterface<HardwareId>();
        }

        public static T[] GetEnumValues<T>() where T : struct
        {
            // The struct constraint also admits non-enum value types such as int, so this runtime
            // check throws ArgumentException for them.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("GetValues<T> can only be called for types derived from System.Enum", "T");
            }
            return (T[])Enum.GetValues(typeof(T));
        }

        public static IHardwareInfo GetHardwareInfo(this IGeneralHardware hardware)
        {
            // Returns null unless the hardware exposes both version and calibration interfaces.
            // The serial is passed twice, once as is and once as a string.
            IVersionInfo versionInfo = hardware?.GetInterface<IVersionInfo>();
            if (versionInfo == null)
            {
                return null;
            }

            ICalibrationInformation calibrationInformation = hardware?.GetInterface<ICalibrationInformation>();
            if (calibrationInformation == null)
            {
                return null;
            }

            return new HardwareInfo(hardware.ProductName, hardware.Serial, versionInfo.FirmwareVersion, versionInfo.HardwareVersion, hardware.Serial.ToString(), GetContact(), calibrationInformation.LastCalibrationDate, calibrationInformation.NextCalibrationDate);

            // Any exception thrown while reading the calibration contact is swallowed, and an
            // empty contact is used instead.
            string GetContact()
            {
                try
                {
                    return calibrationInformation.CalibrationContact;
                }
                catch
                {
                }

                return string.Empty;
            }
        }

        public static DatabaseType GetDatabaseType(this string[] arguments)
        {
            // Only the first argument is read, uppercased and stripped of leading dashes, so
            // "--mssql" matches MSSQL. No arguments, or an unrecognised value, gives StandAlone.
            // NoahModule also matches any argument that contains either of the two action or
            // module markers.
            string argument = arguments.Length == 0 ? "" : arguments[0].ToUpper();
            argument = argument.TrimStart('-');
            if (argument == DatabaseType.StandAlone.ToString().ToUpper() || argument == "")
            {
                return DatabaseType.StandAlone;
            }
            else if (argument == DatabaseType.MSSQL.ToString().ToUpper())
            {
                return DatabaseType.MSSQL;
            }
            else if (argument.Contains("NOAHMODULEAPIACTION") || argument.Contains("NOAHMODULEAPIMODULE") || argument == DatabaseType.NoahModule.ToString().ToUpper())
            {
                return DatabaseType.NoahModule;
            }
            else if (argument == DatabaseType.Noah4.ToString().ToUpper())
            {
                return DatabaseType.Noah4;
            }
            else if (argument == DatabaseType.Network.ToString().ToUpper())
            {
                return DatabaseType.Network;
            }

            return DatabaseType.StandAlone;
        }

        public static void SetForeground(Process process, ISuiteLogic suiteControl)
        {
            // With window position remembering on, the window is restored to its previous size and
            // place. Otherwise it is maximized. In both cases it is then brought to the front and
            // given focus.
            if (suiteControl.SuiteSetting.RememberWindowPosition == true)
            {
                ShowWindow(process.MainWindowHandle, SW_RESTORE);
            }
            else
            {
                ShowWindow(process.MainWindowHandle, SW_SHOWMAXIMIZED);
            }

            SetForegroundWindow(process.MainWindowHandle);
            SetFocus(process.MainWindowHandle);
        }
    }
}
