/*
 * Handles the TE screen's menu items and icon buttons. Each handler opens a setup dialog, prints,
 * exports, edits the report or switches a view, and saves settings or refreshes the screen once
 * the user confirms. Most handlers set canBeDeactivated to false before opening a modal dialog and
 * back to true after it. Icon buttons act only on a left click. Printing, saved session images and
 * the print menu state all depend on the selected session, and the print template comes from its
 * protocol, falling back to the current protocol.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.ReportWPF;
using ZALNERO.Common.UI;
using ZALNERO.Common.XmlTools;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteUi.UserGuide;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TESettingsUI;
using ZALNERO.TEOAE.TETestData;
using IExportHelpers = SeldavexDiagnostics.Common.DatabaseInterface.IExportHelpers;
using ModuleResources = ZALNERO.TEOAE.TECommon.Properties.Resources;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;
using TestStatus = ZALNERO.TEOAE.TECommon.TestStatus;

namespace ZALNERO.TEOAE.TEMainUI
{
    /// <summary>
    /// The TE screen's menus and buttons: setups, printing, the report, export, the user guide
    /// and the views.
    /// </summary>
    public partial class TEMainUI
    {
        /// <summary>
        /// Any event that is not a mouse event counts as a left click. For example, a keyboard
        /// activation passes plain EventArgs and gives true, while a right mouse click gives false.
        /// </summary>
        private static bool IsLeftClick(EventArgs e)
        {
            return !(e is MouseEventArgs mouse) || mouse.Button == MouseButtons.Left;
        }

        /// <summary>
        /// Runs each time the menu opens, so item states follow the current test status and
        /// selected session rather than what they were when the screen was built.
        /// </summary>
        private void menuToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            bool idle = testManager.TestStatus == TestStatus.Ended;
            TeSession session = testManager.DataManagerObj.SelectedSession;
            temporarySetupToolStripMenuItem.Enabled = idle && testManager.SettingHolderObj.CurrentProtocol != null;
            // The &= can only turn this item off. If other code has already disabled it, it stays
            // disabled even when the test has ended.
            protocolSetupToolStripMenuItem.Enabled &= idle;
            // Export and print need a selected session that has data for EarSide.Both. With no
            // session, both items are disabled.
            exportToolStripMenuItem.Enabled = session != null && session.HasData(EarSide.Both);
            printToolStripMenuItem.Enabled = session != null && session.HasData(EarSide.Both);
            // If suiteControl or its simulation control is null, the item is shown unchecked.
            simulationModeToolStripMenuItem.Checked = suiteControl?.SimulationModeControl?.IsSimulationMode ?? false;
            saveDatabaseReportToolStripMenuItem.Checked = suiteControl?.SuiteSetting.SaveDatabaseReport ?? false;
        }

        private void protocolSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            // Passes the current protocol's GUID string, or an empty string when no protocol is
            // loaded.
            var dialog = new ProtocolSetupDialog(configuration, testManager, testManager.SettingHolderObj, testManager.SettingHolderObj.CurrentProtocol?.GuidString ?? string.Empty);
            DialogResult result = dialog.ShowDialog(this);
            // ApplyPressed lets changes applied in the dialog take effect even when it is then
            // closed without OK.
            if (result == DialogResult.OK || dialog.ApplyPressed)
            {
                ReloadProtocolCombo(true);
                // The loaded protocol is refreshed only for a live session that has no data yet. A
                // historic session, or one already holding data, keeps the settings it had.
                if (!testManager.IsHistoric && !testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both))
                {
                    testManager.SettingHolderObj.UpdateLoadedProtocol();
                }
            }

            canBeDeactivated = true;
        }

        private void temporarySetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            iconButtonTempSetup_Click(sender, e);
        }

        private void showHideProtocolsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            // Temporary protocols are left out, so only stored protocols can be shown or hidden.
            var dialog = new ShowHideProtocolsDialog(testManager.SettingHolderObj.ProtocolList.Where(protocol => !protocol.Temporary).ToList());
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                testManager.SettingHolderObj.SaveSettings();
                ReloadProtocolCombo(true);
                // If the selected protocol was just hidden, the combo has no selection and the
                // first entry is chosen. An empty combo stays without a selection.
                if (comboBoxProtocols.SelectedIndex < 0 && comboBoxProtocols.Items.Count > 0)
                {
                    comboBoxProtocols.SelectedIndex = 0;
                }
            }

            canBeDeactivated = true;
        }

        private void generalSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            // The dialog gets the current ear settings and the suite's print-to-file settings to
            // edit.
            var dialog = new GeneralSetupDialog(testManager)
            {
                EarSettings = earSettings,
                PrintToFileSettings = suiteControl.SuiteSetting.PrintToFileSettings
            };
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // After OK, the new print-to-file settings update the print button's icon, the
                // echo view takes the norm category and limits, and the settings are saved.
                GeneralSettings settings = testManager.SettingHolderObj.GeneralSettings;
                suiteControl.SuiteSetting.PrintToFileSettings = dialog.PrintToFileSettings;
                iconButtonPrint.Image = suiteControl.SuiteSetting.PrintToFileSettings.GetIcon();
                echoView1.SetNormCategory(settings.NormCategory);
                echoView1.SetLimits(settings.LowerNormDataLimit, settings.UpperNormDataLimit);
                testManager.SettingHolderObj.SaveSettings();
            }

            canBeDeactivated = true;
        }

        private void userGuideSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            // Opens with the current startup flag. Only OK writes the new flag back and saves it.
            var setup = new UserGuideSetup(userGuideDataPath, defaultUserGuide, testManager.SettingHolderObj.GeneralSettings.ShowIntroductionDialog);
            if (setup.ShowDialog(this) == DialogResult.OK)
            {
                testManager.SettingHolderObj.GeneralSettings.ShowIntroductionDialog = setup.ShowOnStartup;
                testManager.SettingHolderObj.SaveSettings();
            }

            canBeDeactivated = true;
        }

        private void simulationModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (ToolStripMenuItem)sender;
            // Passes the menu item's Checked state together with the suite message and module name
            // that Tools.SwitchSimulationMode uses.
            Tools.SwitchSimulationMode(this, menuItem.Checked, suiteControl, SuiteResources.SwitchSimulationModeSuiteContainsMeasuredData, ModuleResources.Str_TEOAE);
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print(PrintMode.Print);
        }

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print(PrintMode.Preview);
        }

        private void printTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print(PrintMode.Template);
        }

        private void iconButtonPrint_Click(object sender, EventArgs e)
        {
            if (IsLeftClick(e))
            {
                // The toolbar button honours the print-to-file settings, while the menu entries
                // always go through Print(mode) with both flags false.
                Print(PrintMode.Print, suiteControl.SuiteSetting.PrintToFileSettings.Enabled, suiteControl.SuiteSetting.PrintToFileSettings.OpenAfterCreation);
            }
        }

        private void Print(PrintMode mode)
        {
            Print(mode, false, false);
        }

        /// <summary>
        /// Prints the patient's TE session on screen with its protocol's print template.
        /// </summary>
        private void Print(PrintMode mode, bool doPrintToFile, bool doOpenAfterSave)
        {
            canBeDeactivated = false;
            // The failure message is shown only if Tools.Print invokes this callback.
            Action onFailed = () => TEMessageBox.Show(this, ModuleResources.String_PrintFailed, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            Tools.Print(suiteControl, suiteControl.Database.SelectedPatient, ModuleId, GetPrintTemplateId(), mode, doPrintToFile, doOpenAfterSave, FileType.PDF, onFailed);
            canBeDeactivated = true;
        }

        private string GetPrintTemplateId()
        {
            TeSession session = testManager.DataManagerObj.SelectedSession;
            // A selected session with protocol settings uses its own PrintTemplateID. Otherwise
            // the current protocol's ID is used, and if neither exists, an empty string.
            return session?.ProtocolSettings?.PrintTemplateID ?? testManager.SettingHolderObj.CurrentProtocol?.PrintTemplateID ?? string.Empty;
        }

        /// <summary>
        /// Stores the preview and report pictures of the session with it.
        /// </summary>
        private void SaveSessionImages(ISession session)
        {
            string templateId = GetPrintTemplateId();
            // The same template ID is passed for both template arguments.
            Tools.SaveSessionImages(suiteControl, suiteControl.Database.SelectedPatient, ModuleId, templateId, templateId, session);
        }

        /// <summary>
        /// Writes the session on screen to a file the user chooses.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            // The file dialog offers only XML files and adds the .xml extension when the user
            // leaves it out.
            var dialog = new SaveFileDialog
            {
                Title = SuiteResources.ExportCurrentSessionHeader,
                Filter = "XML (*.xml)|*.xml",
                DefaultExt = "xml",
                AddExtension = true,
                Tag = "ExportSessionDialog"
            };
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // A new ISession is created through the export helper for the selected
                    // patient, filled from the selected TE session, and then written to the chosen
                    // file.
                    IExportHelpers exportHelper = Tools.GetExportHelper(configuration, suiteControl.Database.SelectedPatient, true);
                    ISession session = exportHelper.NewSession(ModuleId);
                    TeSession.GetISession(session, testManager.DataManagerObj.SelectedSession, configuration);
                    Tools.ExportSession(exportHelper, session, dialog.FileName);
                }
                catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is XmlException)
                {
                    TEMessageBox.Show(this, ModuleResources.String_ExportFailed + " " + exception.Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            canBeDeactivated = true;
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            suiteControl.ShowView(InfoType.About);
            canBeDeactivated = true;
        }

        private void operationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            suiteControl.ShowView(InfoType.Documents);
        }

        private void iconButtonExit_Click(object sender, EventArgs e)
        {
            if (IsLeftClick(e))
            {
                // IsAutoSaved is cleared only after SaveAndExit returns.
                suiteControl.SaveAndExit();
                IsAutoSaved = false;
            }
        }

        private void iconButtonSave_Click(object sender, EventArgs e)
        {
            if (IsLeftClick(e))
            {
                SaveToDatabase();
            }
        }

        private void iconButtonGuide_Click(object sender, EventArgs e)
        {
            if (IsLeftClick(e))
            {
                ShowUserGuide();
            }
        }

        /// <summary>
        /// Shows the user guide, from the module's guide file or the built-in pages.
        /// </summary>
        private void ShowUserGuide()
        {
            canBeDeactivated = false;
            // The dialog opens with the stored startup flag.
            var dialog = new UserGuideDialog(userGuideDataPath, defaultUserGuide, testManager.SettingHolderObj.GeneralSettings.ShowIntroductionDialog);
            dialog.ShowDialog(this);
            // The user's startup choice is updated in memory only, since SaveSettings is not
            // called here.
            testManager.SettingHolderObj.GeneralSettings.ShowIntroductionDialog = dialog.ShowUserGuideAtStartup;
            canBeDeactivated = true;
        }

        /// <summary>
        /// Waits for the screen to be shown, so the guide opens over it.
        /// </summary>
        private void guidanceBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Polls every 100 ms on the worker thread until the form has a handle and is visible,
            // or stop early if it is disposed.
            while (!IsDisposed && (!IsHandleCreated || !Visible))
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        private void GuidanceBackgroundWorkerOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The guide opens only if the form still exists and is active when the wait ends.
            if (!IsDisposed && isActive)
            {
                ShowUserGuide();
            }
        }

        /// <summary>
        /// Edits the report of the session on screen; a stored session keeps a changed report in
        /// the database. The report templates are kept in the module's Templates.xml.
        /// </summary>
        private void ReportButton_Click(object sender, EventArgs e)
        {
            if (!IsLeftClick(e))
            {
                return;
            }

            canBeDeactivated = false;
            // Uses the module's Templates.xml. When the file is missing, an empty document with a
            // ReportTemplate root is used instead.
            string templatesPath = Path.Combine(TEConstants.ModuleDataPath, "Templates.xml");
            XmlDocument templates = XmlHelper.CreateDocument("ReportTemplate");
            if (File.Exists(templatesPath))
            {
                templates.Load(templatesPath);
            }

            TeSession session = testManager.DataManagerObj.SelectedSession;
            ISession stored = session?.Session;
            // The stored session's report takes precedence over the in-memory one. With no session
            // at all, the editor starts empty.
            string report = stored?.Report ?? session?.Report ?? string.Empty;
            // Only a stored session can be read-only. An unsaved session is always editable.
            bool readOnly = stored != null && Tools.IsReadOnlyReport(stored, suiteControl.Database.DatabaseType);
            var editor = new ReportEditorWPF(templates.DocumentElement, report, readOnly);
            editor.ShowDialog();
            string updated = editor.GetReport();
            // Writes back only a changed report on an editable session. For example, editing a
            // stored session's report updates both the TE session and the stored session and saves
            // the stored one, while an unchanged report saves nothing.
            if (session != null && updated != report && !readOnly)
            {
                session.Report = updated;
                if (stored != null)
                {
                    stored.Report = updated;
                    stored.Save(true);
                }
            }

            // The editor was given the templates' root element, so the document is saved every
            // time, keeping any template changes made there. CreateDirectory makes sure the folder
            // exists for the first save.
            Directory.CreateDirectory(TEConstants.ModuleDataPath);
            templates.Save(templatesPath);
            canBeDeactivated = true;
        }

        private void checkBoxDualView_CheckStateChanged(object sender, EventArgs e)
        {
            // Rebuilding the layout is enough to switch between single and dual view.
            SetTableLayout();
        }

        private void checkBoxSummary_CheckedChanged(object sender, EventArgs e)
        {
            // Summaries are refreshed only when they are turned on, but the layout is rebuilt in
            // both cases so the summary area appears or disappears.
            testManager.ShowSummary = checkBoxSummary.Checked;
            if (checkBoxSummary.Checked)
            {
                UpdateSummaries();
            }

            SetTableLayout();
        }
    }
}
