/*
 * Builds the suite settings dialog over a clone of the live settings. The constructor fills each
 * editor from TempSuiteSettings. The Save button runs SaveSettings, which writes the editors back
 * into the clone, copies the clone into the live settings, flags them and stores them. Cancel only
 * closes the dialog, so the live settings are left as they were.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using IConfiguration = ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.IConfiguration;

namespace ZALNERO.SuiteCommon.SuiteUi.Setup
{
    /// <summary>
    /// The suite's settings window (language, start module, window position, instrument clock,
    /// enabled modules), the same for every database. It edits a copy of the settings
    /// (TempSuiteSettings); Save copies them back and stores them.
    /// </summary>
    public class SuiteSetup : Form
    {
        private readonly ISuiteSettings suiteSettings;

        private readonly ComboBox comboBoxLanguage = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };

        private readonly ComboBox comboBoxStartupModule = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };

        private readonly CheckBox checkBoxRememberWindowPosition = new CheckBox { AutoSize = true };

        private readonly CheckBox checkBoxSetTimeOnHardware = new CheckBox { AutoSize = true };

        private readonly CheckedListBox checkedListBoxModules = new CheckedListBox { Width = 220, Height = 90, CheckOnClick = true };

        public SuiteSetup(IConfiguration configuration, ISuiteSettings suiteSettings, DatabaseType databaseType)
        {
            this.suiteSettings = suiteSettings;
            // Cloning keeps edits away from the live settings until SaveSettings commits them, and
            // callers can still read TempSuiteSettings after the dialog closes.
            TempSuiteSettings = (ISuiteSettings)suiteSettings.Clone();
            Text = configuration.SuiteName;
            Icon = configuration.SuiteIcon;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(12) };
            // Each language LanguageSupport lists becomes a combo item, and the one whose Name
            // equals the stored Language is selected. If none matches, nothing is selected, and
            // SaveSettings then keeps the stored language.
            foreach (CultureInfo culture in LanguageSupport.Instance(configuration.InstallPath, new ResourceManager(typeof(Resources))).GetListLanguages())
            {
                comboBoxLanguage.Items.Add(culture);
                if (culture.Name == TempSuiteSettings.Language)
                {
                    comboBoxLanguage.SelectedItem = culture;
                }
            }

            // The combo shows each culture's DisplayName, while the item itself stays the
            // CultureInfo that SaveSettings reads back.
            comboBoxLanguage.DisplayMember = nameof(CultureInfo.DisplayName);
            AddRow(table, Resources.MenuItemLanguage, comboBoxLanguage);
            // The module ids are boxed into objects for AddRange. The stored startup module is
            // selected only if it is one of these items.
            comboBoxStartupModule.Items.AddRange(configuration.AvailableModuleIds.Cast<object>().ToArray());
            comboBoxStartupModule.SelectedItem = TempSuiteSettings.StartupModule;
            AddRow(table, Resources.MenuItemStartupScreen, comboBoxStartupModule);
            checkBoxRememberWindowPosition.Checked = TempSuiteSettings.RememberWindowPosition;
            AddRow(table, Resources.MenuItemRememberWindowPosition, checkBoxRememberWindowPosition);
            checkBoxSetTimeOnHardware.Checked = TempSuiteSettings.SetTimeOnHardware;
            AddRow(table, Resources.MenuItemSetTimeOnHardware, checkBoxSetTimeOnHardware);
            // The module list is filled and shown only when the configuration asks for it.
            // Otherwise it stays empty, the loop in SaveSettings does nothing, and the modules'
            // enabled flags stay unchanged.
            if (configuration.ShowEnableModuleCheckBoxInSettings)
            {
                foreach (ModuleId moduleId in configuration.AvailableModuleIds)
                {
                    checkedListBoxModules.Items.Add(moduleId, TempSuiteSettings.GetModuleSetting(moduleId).IsEnabled);
                }

                // The empty caption keeps the two-column table aligned, with a blank label cell
                // beside the list.
                AddRow(table, string.Empty, checkedListBoxModules);
            }

            // Save has no DialogResult of its own, so a click must pass through SaveSettings,
            // which stores the settings first and then sets OK and closes.
            var buttonSave = new Button { Text = Resources.ButtonSave, Size = new Size(85, 26) };
            buttonSave.Click += (sender, args) => SaveSettings();
            var buttonCancel = new Button { Text = Resources.CancelButton, DialogResult = DialogResult.Cancel, Size = new Size(85, 26) };
            table.Controls.Add(buttonSave);
            table.Controls.Add(buttonCancel);
            AcceptButton = buttonSave;
            CancelButton = buttonCancel;
            Controls.Add(table);
        }

        /// <summary>The copy of the settings the window edits.</summary>
        public ISuiteSettings TempSuiteSettings { get; }

        /// <summary>True once the settings were saved.</summary>
        public bool SettingsWasSaved { get; private set; }

        /// <summary>
        /// The clone must be fully updated before CopyFrom, because only what it holds at that
        /// moment reaches the live settings that Save(true) stores.
        /// </summary>
        private void SaveSettings()
        {
            // The pattern match covers an empty selection: with nothing selected the clone keeps
            // its previous value, and the startup module check below works the same way.
            if (comboBoxLanguage.SelectedItem is CultureInfo culture)
            {
                TempSuiteSettings.Language = culture.Name;
            }

            if (comboBoxStartupModule.SelectedItem is ModuleId startupModule)
            {
                TempSuiteSettings.StartupModule = startupModule;
            }

            TempSuiteSettings.RememberWindowPosition = checkBoxRememberWindowPosition.Checked;
            TempSuiteSettings.SetTimeOnHardware = checkBoxSetTimeOnHardware.Checked;
            // Index i pairs each item with its check state. The items are the ModuleIds added in
            // the constructor, which is why the cast holds.
            for (int i = 0; i < checkedListBoxModules.Items.Count; i++)
            {
                TempSuiteSettings.GetModuleSetting((ModuleId)checkedListBoxModules.Items[i]).IsEnabled = checkedListBoxModules.GetItemChecked(i);
            }

            suiteSettings.CopyFrom(TempSuiteSettings);
            suiteSettings.HasUnsavedSettings = true;
            suiteSettings.Save(true);
            SettingsWasSaved = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// With ColumnCount 2, the caption lands in the first cell and the editor in the next, so
        /// each call forms one row.
        /// </summary>
        private static void AddRow(TableLayoutPanel table, string caption, Control editor)
        {
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(editor);
        }
    }
}
