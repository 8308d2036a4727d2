/*
 * Handles saving sessions to the database, the protocol-settings, show/hide-protocols and
 * general-setup dialogs, switching simulation mode, hardware button hookup around database connect
 * and disconnect, reloading on a patient change, and disposal. The flag canBeDeactivated is set
 * false while a modal dialog is open and set back to true before each of those handlers returns.
 * isTemporaryDialogBox records whether the loaded settings differ from the stored protocol of the
 * same name; when they do, the protocol combo entry is shown with a trailing asterisk.
 * DisconnectFromDB and PatientChanged both take lockObject, so a save on disconnect cannot
 * interleave with a patient reload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface.IMP;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Database;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteUi.Extensions;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ImpTestUI;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ImpCommon;
using UiTools = ZALNERO.SuiteCommon.SuiteUi.UiTools;

namespace ZALNERO.Titan.Suite.Impedance
{
    public partial class IMPMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, ISettingObserver, ISessionObserver, IModuleSync, IPressureData, IModuleCombined, IModuleUi, ISessionAutoSave
    {
        //
        // Save-methods
        private void SafeSave(ISession session)
        {
            // A null session is ignored and nothing is written.
            if (session == null)
                return;

            // The save work is handed to UiTools.SaveToDatabase as a delegate, so images are
            // stored before session.Save(true), and the dirty flag is cleared only after that call
            // returns inside the delegate.
            UiTools.SaveToDatabase(this, configuration, ModuleId, suiteControl.Database, () =>
            {
                SaveSessionImages(session);
                session.Save(true);
                logicManager.IsDirty = false;
            });
        }

        private void ShowTempSettingsDialog(Enums.TitanSetupState setupState)
        {
            // Blocks deactivation while the modal dialog is open; both the cancel path and the
            // normal end restore it.
            canBeDeactivated = false;
            string currentProtocol = "";
            if (protocolComboBox.SelectedItem != null)
            {
                currentProtocol = protocolComboBox.SelectedItem.ToString();
            }

            // protocolNameWithOutAsterix is defined only if protocol was Loaded.
            Enums.TitanSetupState localState = setupState;
            ProtocolSettings tempSettings = null;
            isTemporaryDialogBox = false;

            // Only Edit and New prepare settings; any other state opens the dialog with null
            // settings and the current index.
            switch (setupState)
            {
                case Enums.TitanSetupState.Edit:
                    // Edit works on a clone, so cancelling leaves the live settings untouched;
                    // both the read-only and the editable branch pick index 0 and mark the dialog
                    // as temporary.
                    if (!string.IsNullOrEmpty(currentProtocol) && logicManager.CurrentSettings != null)
                    {
                        tempSettings = logicManager.CurrentSettings.Clone();
                        if (tempSettings != null)
                        {
                            if (tempSettings.ReadOnly)
                            {
                                // tries to edit readonly protocol -> creata a copy
                                localState = Enums.TitanSetupState.Edit;
                                currentSettingsIndex = 0;
                                isTemporaryDialogBox = true;
                            }
                            else
                            {
                                // tries to edit nonreadonly protocol -> creata a copy
                                localState = Enums.TitanSetupState.Edit;
                                currentSettingsIndex = 0;
                                isTemporaryDialogBox = true;
                            }
                        }
                    }

                    break;

                case Enums.TitanSetupState.New:
                    // New passes the live settings object itself, not a clone, and takes the
                    // protocol name from it instead of the combo text.
                    if (logicManager.CurrentSettings != null)
                    {
                        if (logicManager.CurrentSettings.ReadOnly)
                        {
                            localState = Enums.TitanSetupState.New;
                        }

                        tempSettings = logicManager.CurrentSettings;
                        currentProtocol = tempSettings.Name;
                        isTemporaryDialogBox = false;
                    }

                    break;
            }

            // tempSettings is passed by ref, so the dialog may replace it; on Edit the possibly
            // replaced object is what gets loaded below.
            Impedance.TestSettingsUI.SettingsDialog protocolDialog = new Impedance.TestSettingsUI.SettingsDialog(ref tempSettings, currentSettingsIndex,
                localState, isTemporaryDialogBox);
            // On cancel the method returns early and skips both the asterisk check and the
            // norm-data refresh.
            if (protocolDialog.ShowDialog() != DialogResult.OK)
            {
                canBeDeactivated = true;
                return;
            }

            if (setupState == Enums.TitanSetupState.Edit)
            {
                logicManager.LoadSelectedProtocol(tempSettings);
            }

            // no dirty set after asking to save or not.
            if (!string.IsNullOrEmpty(currentProtocol) && logicManager.CurrentSettings != null && isTemporaryDialogBox)
            {
                // Trailing asterisks are stripped before lookup, e.g. a combo entry "Tymp*" is
                // matched against the stored protocol "Tymp".
                string protocolNameWithOutAsterix = currentProtocol.TrimEnd('*');

                ProtocolSettings currentProtocolSettings = null;
                if (protocolNameWithOutAsterix != "" && settingsHolder.AllProtocols.Any(x => x.Name == protocolNameWithOutAsterix))
                {
                    currentProtocolSettings = settingsHolder.AllProtocols.First(x => x.Name == protocolNameWithOutAsterix);
                }

                // When the loaded settings differ from the stored protocol, the entry gets an
                // asterisk; when they are equal, or no stored protocol has that name, the flag is
                // cleared and the combo text is left unchanged.
                if (currentProtocolSettings != null && !currentProtocolSettings.Equals(logicManager.CurrentSettings))
                {
                    isTemporaryDialogBox = true;
                    AddAsterixToProtocolName();
                }
                else
                {
                    isTemporaryDialogBox = false;
                }
            }
            // The absorbance controls are looked up by name anywhere under mainPanel; the
            // null-conditional calls skip any that are not present.
            canBeDeactivated = true;

            ((WideBandAbsorbanceControl)mainPanel.Controls.Find("WideBandAbsorbanceControl", true).FirstOrDefault())?.InitiateNormData();
            ((WideBandTympDualAbsorbanceControl)mainPanel.Controls.Find("WideBandTympDualAbsorbanceControl", true).FirstOrDefault())?.NormData(true);
        }

        private void AddAsterixToProtocolName()
        {
            // Does nothing unless the settings are marked as differing from the stored protocol.
            if (!isTemporaryDialogBox)
                return;

            int currentSelectedIndex = protocolComboBox.SelectedIndex;
            string newProtocolName = logicManager.CurrentProtocolName;

            newProtocolName += "*";

            // Replaces the selected combo item in place, e.g. "Tymp" becomes "Tymp*", using the
            // logic manager's current protocol name.
            protocolComboBox.Items[currentSelectedIndex] = newProtocolName;
        }

        /// <summary>
        /// Same marking as AddAsterixToProtocolName, but it decides by comparing the
        /// currentSettings field with the stored protocol, not by the isTemporaryDialogBox flag.
        /// </summary>
        private void AddAsterixToLoadedProtocol()
        {
            string protocolNameWithOutAsterix = currentSettings.Name.TrimEnd('*');

            ProtocolSettings storedProtocol = null;
            if (protocolNameWithOutAsterix != "" && settingsHolder.AllProtocols.Any(x => x.Name == protocolNameWithOutAsterix))
            {
                storedProtocol = settingsHolder.AllProtocols.First(x => x.Name == protocolNameWithOutAsterix);
            }

            // Returns without change when no stored protocol has that name or when the settings
            // equal it.
            if (storedProtocol == null || storedProtocol.Equals(currentSettings))
                return;

            int currentSelectedIndex = protocolComboBox.SelectedIndex;
            string newProtocolName = currentSettings.Name;

            newProtocolName += "*";

            protocolComboBox.Items[currentSelectedIndex] = newProtocolName;
        }

        public virtual void CheckForLicense()
        {
            // When called off the UI thread, the work is queued with BeginInvoke and this call
            // returns before it runs.
            if (InvokeRequired)
            {
                BeginInvoke(new CheckForLicenseDelegate(CheckForLicense));
                return;
            }

            // The license list is indexed with currentSettingsIndex, so the bounds check keeps an
            // index outside the list from being used.
            List<bool> list = licenseHolder.GetLicenseList(TestManager.Instance().GetTypeList());
            if (0 <= currentSettingsIndex && currentSettingsIndex < list.Count && isManualSelected)
            {
                if (manualTableLayoutPanel.GetControlFromPosition(0, 2) != null)
                {
                    // The control in column 0, row 2 of the manual panel is enabled only if the
                    // test at the current index is licensed.
                    manualTableLayoutPanel.GetControlFromPosition(0, 2).Enabled = list[currentSettingsIndex];
                    radioAuto.Enabled = true;
                    radioManual.Enabled = true;
                }
            }

            // This runs last, so EnableManualRadio overrides the radio states set just above.
            radioAuto.Enabled = radioManual.Enabled = EnableManualRadio;
        }

        private void showHideProtocolsMenuItem1_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            // Protocol Settins are read-only when test is selected.
            if (TestDataManager.Instance().HasData() && logicManager.ViewState == Enums.TitanViewState.Normal)
            {
                ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.str_CannotEnterShowHideProtocol, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                canBeDeactivated = true;
                return;
            }

            var dlg = new SuiteCommon.SuiteUi.ShowHideProtocolsDialog(settingsHolder);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                canBeDeactivated = true;
                return;
            }

            // modify toolbox
            ReadProtocolCombo();

            // If the current protocol is still visible after the combo is reloaded, it is
            // reselected by text and the method returns without loading anything or updating the
            // start button.
            foreach (var protocolFromCombo in protocolComboBox.Items)
            {
                if (protocolFromCombo.ToString() == logicManager.CurrentProtocolName)
                {
                    protocolComboBox.Text = protocolFromCombo.ToString();
                    canBeDeactivated = true;
                    return;
                }
            }

            // Otherwise the first visible protocol is loaded; with an empty combo nothing is
            // loaded.
            if (0 < protocolComboBox.Items.Count)
            {
                logicManager.LoadSelectedProtocol(protocolComboBox.Items[0].ToString(), true);
                CheckForLicense();
            }

            UpdateStartbutton();
            canBeDeactivated = true;
        }

        private void generalSetupToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            // The print-to-file settings are cloned, so cancelling leaves the suite settings
            // unchanged.
            var dlg = new GeneralSetupDialog2
            {
                EarSettings = earSettings,
                PrintToFileSettings = suiteControl.SuiteSetting.PrintToFileSettings.Clone()
            };

            if (dlg.ShowDialog() != DialogResult.OK)
            {
                canBeDeactivated = true;
                return;
            }

            suiteControl.SuiteSetting.PrintToFileSettings = dlg.PrintToFileSettings;
            // The current ear side is reset to the new default, not just the default changed.
            earSettings.DefaultEarSide = dlg.EarSide;
            earSettings.CurrentEarSide = earSettings.DefaultEarSide;
            suiteControl.SuiteSetting.Save(false);
            printButton.Image = dlg.PrintToFileSettings.GetIcon();
            canBeDeactivated = true;
        }

        private void menuToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Menu item states are recomputed each time the menu opens, from the simulation mode,
            // the view state and whether test data exists.
            simulationModeToolStripMenuItem.Checked = suiteControl.SimulationModeControl.IsSimulationMode;
            setupToolStripMenuItem1.Available = logicManager.ViewState != Enums.TitanViewState.CurveMiddleEar;
            exportToolStripMenuItem1.Enabled = TestDataManager.Instance().HasData();
        }

        private void simulationModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem smi = (ToolStripMenuItem)sender;
            // The item's new checked state and a message resource are passed; the switch itself
            // happens in Tools.SwitchSimulationMode.
            Tools.SwitchSimulationMode(this,
                smi.Checked,
                suiteControl,
                SuiteCommon.SuiteResources.Properties.Resources.SwitchSimulationModeSuiteContainsMeasuredData,
                ImpConstants.MessageCaption);
        }

        public void DisconnectFromDB()
        {
            // Uses the same null check as ConnectToDB, so handlers are only removed when they
            // could have been added.
            if (shoulderBoxButton != null && titanHHUButtons != null)
            {
                titanHHUButtons.TitanButtonEarChanged -= TitanHhuButtonsTitanHhuButtonEarChanged;
                shoulderBoxButton.ShoulderBoxButtonPushed -= shoulderBoxButton_ShoulderBoxButtonPushed;
                titanHHUButtons.TitanF3ButtonPushed -= TitanHhuButtonsTitanHhuStartButtonPushed;
            }

            lock (lockObject)
            {
                // The unsaved-data check and the save both run under lockObject.
                if (HasUnsavedData)
                    SaveToDatabaseNoClear(); // If uses Save, it wil in turn fotm new potocol and update left side tree.
            }
        }

        public void ConnectToDB()
        {
            if (shoulderBoxButton != null && titanHHUButtons != null)
            {
                // Subscribes the hardware button handlers that DisconnectFromDB removes; calling
                // this twice without a disconnect would subscribe them twice.
                titanHHUButtons.TitanButtonEarChanged += TitanHhuButtonsTitanHhuButtonEarChanged;
                shoulderBoxButton.ShoulderBoxButtonPushed += shoulderBoxButton_ShoulderBoxButtonPushed;
                titanHHUButtons.TitanF3ButtonPushed += TitanHhuButtonsTitanHhuStartButtonPushed;
            }

            // With no suite control or database, currentClient becomes null.
            currentClient = suiteControl?.Database?.SelectedPatient;
        }

        public void PatientChanged()
        {
            // Inactive modules ignore patient changes; this check runs before the UI-thread
            // marshalling.
            if (!isActive)
                return;

            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(PatientChanged));
                return;
            }

            lock (lockObject)
            {
                Cursor = Cursors.WaitCursor;
                // The order matters: the old session is cleared, the sessions combo is refilled
                // for the new patient, the last protocol is loaded, and then the selected session
                // is looked up in that refilled combo.
                ClearActualSession();
                currentClient = suiteControl.Database.SelectedPatient;
                UpdateSessionsComboBox();
                // Load new Protocol
                logicManager.LoadSelectedProtocol(ProtocolSettingsHolder.Instance().GetLastProtocolName(), true);
                LoadSelectedSessionFromDb();
                Cursor = Cursors.Default;
            }
        }

        private void LoadSelectedSessionFromDb()
        {
            ISession session = suiteControl?.Database?.SelectedPatient.SelectedSession;
            // Only a selected session whose ModuleId equals the Ac module's GUID is loaded; any
            // other session is left alone.
            if (session != null && session.ModuleId == ModuleId.Ac.ToGuid())
            {
                // The combo holds sessions as formatted creation dates, so the session is found by
                // that text.
                string sessionDateName = Tools.SessionDate(session.CreateDate);

                // Just to be sure, otherwize exception thrown on commit.
                if ((sessionComboBox).Items.Contains(sessionDateName))
                {
                    sessionComboBox.SelectedIndex = (sessionComboBox).Items.IndexOf(sessionDateName);
                }

                // The ear side is reset to the default before the commit handler loads the
                // session; the handler runs even if no matching date was found.
                earSettings_CurrentEarSideChanged(earSettings.DefaultEarSide);
                sessionComboBox_SelectionChangeCommitted(sessionComboBox, null);
            }
        }

        #region Dispose

        //- Overrides

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, if there is one, before base disposal.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion
    }
}
