/*
 * Lets the user pick which norm data set TestManager holds as chosen, and add sets to or remove
 * them from both the NormData folder and TestManager's in-memory list. The dialog and TestManager
 * share that list, so imports and deletes change it directly. After each change, Fill rebuilds the
 * list box from it. The pick is written back only when OK is clicked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPTestLogic;
using Button = ZALNERO.Common.UI.Button;
using ListBox = ZALNERO.Common.UI.ListBox;
using MessageBox = ZALNERO.Common.UI.MessageBox;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    /// <summary>
    /// Chooses the DPOAE norm data set the DP-gram draws, among the sets in the module's
    /// "NormData" folder; sets can be imported from XML files into the folder and deleted from it.
    /// The licence decides whether sets may be edited (imported, deleted) or only chosen.
    /// </summary>
    public class NormDataSetupDialog : GradientForm
    {
        private readonly LogicManager logicManager;
        private readonly ListBox list;
        private readonly Button importButton;
        private readonly Button deleteButton;

        public NormDataSetupDialog(LogicManager logicManager)
        {
            this.logicManager = logicManager;
            Text = SuiteResources.MenuItemNormDataSetup;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 330);
            list = new ListBox { Location = new Point(12, 12), Size = new Size(280, 270) };
            importButton = new Button { Text = SuiteResources.ButtonImport, Location = new Point(304, 12), Size = new Size(104, 28) };
            deleteButton = new Button { Text = SuiteResources.ButtonDelete, Location = new Point(304, 48), Size = new Size(104, 28) };
            // The DialogResult closes the dialog after its Click handler has run Choose, so the
            // pick is stored only through OK; Cancel stores nothing.
            var ok = new Button { Text = ZALNERO.Common.UI.Properties.Resources.Ok, Location = new Point(232, 292), Size = new Size(80, 28), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = ZALNERO.Common.UI.Properties.Resources.Cancel, Location = new Point(328, 292), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            importButton.Click += (sender, e) => Import();
            deleteButton.Click += (sender, e) => Delete();
            ok.Click += (sender, e) => Choose();
            Controls.Add(list);
            Controls.Add(importButton);
            Controls.Add(deleteButton);
            Controls.Add(ok);
            Controls.Add(cancel);
            // Enter and Esc press OK and Cancel, so Enter also runs Choose.
            AcceptButton = ok;
            CancelButton = cancel;

            LicenseHolder license = logicManager.GetLicense;
            // Importing needs both rights while deleting needs only the edit right; with the
            // import right but no edit right, both buttons stay disabled.
            importButton.Enabled = license.HasLicenseToImportTemplateData && license.HasLicenseToEditTemplateData;
            deleteButton.Enabled = license.HasLicenseToEditTemplateData;
            // Fill runs last, once the list box exists and has been added.
            Fill();
        }

        /// <summary>
        /// Recomputed on each use from the module data path.
        /// </summary>
        private static string NormDataPath => Path.Combine(DpSettingsDefaultValues.ModuleDataPath, "NormData");

        private void Fill()
        {
            // Clearing first keeps repeated calls after an import or delete from listing sets
            // twice.
            list.Items.Clear();
            TestManager testManager = TestManager.Instance();
            // The set TestManager returns here is taken before the list is rebuilt and selected
            // again at the end, so the stored choice shows highlighted.
            IDPNormDataCollection selected = testManager.GetNormData(string.Empty);
            foreach (IDPNormDataCollection collection in testManager.NormDataCollections)
            {
                list.Items.Add(collection);
            }

            list.SelectedItem = selected;
        }

        /// <summary>
        /// Copies a norm data file into the folder and lists its set; a file that holds no set is
        /// refused.
        /// </summary>
        private void Import()
        {
            using (var dialog = new OpenFileDialog { Filter = "XML (*.xml)|*.xml", CheckFileExists = true })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // A null result means the file holds no set; the check below relies on that.
                DPNormDataCollection collection = DPNormDataCollection.Load(dialog.FileName);
                if (collection == null)
                {
                    MessageBox.Show(this, DPCommon.Properties.Resources.ErrorImportingFile, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Creates the folder if it is missing; an existing folder is left as it is.
                Directory.CreateDirectory(NormDataPath);
                // The file is named by the set's Guid, so importing a set with the same Guid again
                // overwrites its file instead of adding another.
                collection.Save(Path.Combine(NormDataPath, collection.Guid + ".xml"));
                var known = TestManager.Instance().NormDataCollections;
                // Removing entries with the same Guid before adding keeps one entry per Guid in
                // the shared list.
                known.RemoveAll(item => item.Guid == collection.Guid);
                known.Add(collection);
                Fill();
                // Fill selects TestManager's chosen set, so the imported set is selected
                // afterwards to override that.
                list.SelectedItem = collection;
            }
        }

        /// <summary>
        /// Deletes the chosen set's file and forgets the set.
        /// </summary>
        private void Delete()
        {
            // With nothing selected, Delete does nothing.
            if (!(list.SelectedItem is IDPNormDataCollection collection))
            {
                return;
            }

            if (Directory.Exists(NormDataPath))
            {
                // File names are not trusted to match the Guid, so each XML file is loaded and
                // compared. A file that fails to load gives null and is skipped.
                foreach (string file in Directory.GetFiles(NormDataPath, "*.xml"))
                {
                    if (DPNormDataCollection.Load(file)?.Guid == collection.Guid)
                    {
                        File.Delete(file);
                    }
                }
            }

            // The set is removed from the list even when no file in the folder matched it.
            TestManager.Instance().NormDataCollections.RemoveAll(item => item.Guid == collection.Guid);
            Fill();
        }

        /// <summary>
        /// Makes the chosen set the one drawn.
        /// </summary>
        private void Choose()
        {
            // With no selection, an empty string is stored.
            TestManager.Instance().NormDataGuid = (list.SelectedItem as IDPNormDataCollection)?.Guid ?? string.Empty;
        }
    }
}
