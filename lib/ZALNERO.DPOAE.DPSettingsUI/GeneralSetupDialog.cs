/*
 * Builds a modal dialog for the DPOAE general setup: the startup ear, the norm group and upper and
 * lower percentiles drawn on the DP-gram, five display marks, and print-to-file. The ear and norm
 * choices start from the LogicManager, the display boxes from DpSettingsDefaultValues, and the
 * EarSettings and PrintToFileSettings properties may then replace the ear and fill the print
 * boxes. Only the OK button runs Apply, which writes the ear and norm choices to the LogicManager
 * and the display boxes to DpSettingsDefaultValues; Cancel writes nothing. IsDirty turns true on
 * any user change to the ear, the norm combos or the display boxes, but not while the dialog
 * itself is filling the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPTestLogic;
using Button = ZALNERO.Common.UI.Button;
using CheckBox = ZALNERO.Common.UI.CheckBox;
using ComboBox = ZALNERO.Common.UI.ComboBox;
using GroupBox = ZALNERO.Common.UI.GroupBox;
using Label = ZALNERO.Common.UI.Label;
using RadioButton = ZALNERO.Common.UI.RadioButton;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    /// <summary>
    /// The DPOAE module's general setup: the ear a session starts with, the norm data drawn on the
    /// DP-gram (group of ears and percentiles), which marks the graphs show, and printing to file.
    /// Choices are applied to the logic and the module's defaults as they are made; the screen
    /// keeps them on OK and restores the saved ones otherwise.
    /// </summary>
    public class GeneralSetupDialog : GradientForm
    {
        private readonly LogicManager logicManager;
        private readonly RadioButton radioButtonRight;
        private readonly RadioButton radioButtonLeft;
        private readonly ComboBox comboBoxNormCategory;
        private readonly ComboBox comboBoxUpper;
        private readonly ComboBox comboBoxLower;
        private readonly CheckBox checkBoxCheckmarks;
        private readonly CheckBox checkBoxTimeout;
        private readonly CheckBox checkBoxResidualNoise;
        private readonly CheckBox checkBoxStability;
        private readonly CheckBox checkBoxAllSessions;
        private readonly CheckBox checkBoxPrintToFile;
        private readonly CheckBox checkBoxOpenAfterCreation;
        /// <summary>
        /// Null until the caller assigns it; only the ear shown comes from it, and Apply never
        /// writes back to it.
        /// </summary>
        private IEarSettings earSettings;
        private IPrintToFileSettings printToFileSettings;
        /// <summary>
        /// True while the dialog sets controls itself, so OnChanged does not count those changes as
        /// edits.
        /// </summary>
        private bool initializing = true;

        public GeneralSetupDialog(LogicManager logicManager)
        {
            this.logicManager = logicManager;
            Text = SuiteResources.MenuItemGeneralSetup;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 430);

            var groupEar = new GroupBox { Text = "Startup ear", Location = new Point(12, 12), Size = new Size(436, 56) };
            radioButtonRight = new RadioButton { Text = SuiteResources.Right, Location = new Point(12, 22), Size = new Size(120, 24) };
            radioButtonLeft = new RadioButton { Text = SuiteResources.Left, Location = new Point(150, 22), Size = new Size(120, 24) };
            groupEar.Controls.Add(radioButtonRight);
            groupEar.Controls.Add(radioButtonLeft);
            radioButtonRight.CheckedChanged += (sender, e) => OnChanged();

            var groupNorm = new GroupBox { Text = "Norm data", Location = new Point(12, 76), Size = new Size(436, 120) };
            // Enum.GetValues lists the categories in ascending numeric order, so None comes first
            // and Neonates last.
            comboBoxNormCategory = NewCombo(groupNorm, "Norm data", 22, Enum.GetValues(typeof(NormCategory)));
            // Percentiles are listed from the highest down to Off; only these values can be
            // picked, because NewCombo makes the box a drop-down list.
            comboBoxUpper = NewCombo(groupNorm, "Upper percentile", 54, new object[] { NormDataPercentile.P99, NormDataPercentile.P95, NormDataPercentile.P90, NormDataPercentile.Off });
            comboBoxLower = NewCombo(groupNorm, "Lower percentile", 86, new object[] { NormDataPercentile.P10, NormDataPercentile.P5, NormDataPercentile.P1, NormDataPercentile.Off });

            var groupView = new GroupBox { Text = "Display", Location = new Point(12, 204), Size = new Size(436, 150) };
            // Each box starts from the module default it stands for, and Apply writes it back to
            // that same default.
            checkBoxCheckmarks = NewCheckBox(groupView, "Mark found DPs", 20, DpSettingsDefaultValues.ShowDPCheckmarks);
            checkBoxTimeout = NewCheckBox(groupView, "Mark points that timed out", 45, DpSettingsDefaultValues.ShowTimeoutIcons);
            checkBoxResidualNoise = NewCheckBox(groupView, "Mark points that reached the residual noise", 70, DpSettingsDefaultValues.ShowResidualNoiseReachedIcons);
            checkBoxStability = NewCheckBox(groupView, "Mark points with stable noise", 95, DpSettingsDefaultValues.ShowNoiseStabilityIcons);
            checkBoxAllSessions = NewCheckBox(groupView, "List all sessions", 120, DpSettingsDefaultValues.ShowAllSessions);

            // Neither print box is wired to OnChanged, so toggling it leaves IsDirty unchanged.
            checkBoxPrintToFile = new CheckBox { Text = "Print to file", Location = new Point(24, 362), Size = new Size(180, 24) };
            checkBoxOpenAfterCreation = new CheckBox { Text = "Open after creation", Location = new Point(210, 362), Size = new Size(200, 24) };

            var ok = new Button { Text = ZALNERO.Common.UI.Properties.Resources.Ok, Location = new Point(272, 394), Size = new Size(80, 28), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = ZALNERO.Common.UI.Properties.Resources.Cancel, Location = new Point(368, 394), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            // Apply runs only from this click; leaving the dialog through Cancel or the close
            // button skips it.
            ok.Click += (sender, e) => Apply();
            Controls.Add(groupEar);
            Controls.Add(groupNorm);
            Controls.Add(groupView);
            Controls.Add(checkBoxPrintToFile);
            Controls.Add(checkBoxOpenAfterCreation);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            // Boxed enum values match the listed items by value, so each combo shows the
            // LogicManager's current choice.
            comboBoxNormCategory.SelectedItem = logicManager.SelectedNormCategory;
            comboBoxUpper.SelectedItem = logicManager.UpperPercentile;
            comboBoxLower.SelectedItem = logicManager.LowerPercentile;
            // Right is checked for every DefaultEar other than Left, so exactly one button is
            // checked.
            radioButtonRight.Checked = logicManager.DefaultEar != EarSide.Left;
            radioButtonLeft.Checked = logicManager.DefaultEar == EarSide.Left;
            // From here on, changes to the controls count as user edits.
            initializing = false;
        }

        /// <summary>
        /// Whether any choice was changed.
        /// </summary>
        public bool IsDirty { get; private set; }

        /// <summary>
        /// The suite's ear settings; their default ear is shown.
        /// </summary>
        public IEarSettings EarSettings
        {
            get => earSettings;
            set
            {
                earSettings = value;
                if (earSettings != null)
                {
                    // Suppresses IsDirty while the suite's default ear replaces the one taken from
                    // the LogicManager in the constructor.
                    initializing = true;
                    radioButtonLeft.Checked = earSettings.DefaultEarSide == EarSide.Left;
                    // Derived from Left, so exactly one of the two buttons ends up checked.
                    radioButtonRight.Checked = !radioButtonLeft.Checked;
                    initializing = false;
                }
            }
        }

        /// <summary>
        /// The print to file settings (a copy of the suite's); the choices are written into it.
        /// </summary>
        public IPrintToFileSettings PrintToFileSettings
        {
            get
            {
                // Each read copies the current check states into the held object, so the caller
                // gets the user's choices even though the boxes have no change handler.
                if (printToFileSettings != null)
                {
                    printToFileSettings.Enabled = checkBoxPrintToFile.Checked;
                    printToFileSettings.OpenAfterCreation = checkBoxOpenAfterCreation.Checked;
                }

                return printToFileSettings;
            }
            set
            {
                printToFileSettings = value;
                // A null value clears both boxes, and a later read then returns null.
                checkBoxPrintToFile.Checked = value?.Enabled ?? false;
                checkBoxOpenAfterCreation.Checked = value?.OpenAfterCreation ?? false;
            }
        }

        private ComboBox NewCombo(Control parent, string text, int top, System.Collections.IEnumerable items)
        {
            // The label sits 3 pixels lower than the combo so their text lines up.
            parent.Controls.Add(new Label { Text = text, Location = new Point(12, top + 3), Size = new Size(160, 22) });
            var combo = new ComboBox { Location = new Point(180, top), Size = new Size(240, 24), DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (object item in items)
            {
                combo.Items.Add(item);
            }

            // Any change of selection, the constructor's included, goes through OnChanged, which
            // counts it only after construction ends.
            combo.SelectedIndexChanged += (sender, e) => OnChanged();
            parent.Controls.Add(combo);
            return combo;
        }

        private CheckBox NewCheckBox(Control parent, string text, int top, bool value)
        {
            // Checked is set in the initializer before the handler is attached, so the starting
            // value never reaches OnChanged.
            var checkBox = new CheckBox { Text = text, Location = new Point(12, top), Size = new Size(400, 22), Checked = value };
            checkBox.CheckedChanged += (sender, e) => OnChanged();
            parent.Controls.Add(checkBox);
            return checkBox;
        }

        private void OnChanged()
        {
            if (!initializing)
            {
                IsDirty = true;
            }
        }

        /// <summary>
        /// Applies the choices to the logic and the module's defaults.
        /// </summary>
        private void Apply()
        {
            // The ear is written even if unchanged; Right is stored whenever Left is not checked.
            logicManager.DefaultEar = radioButtonLeft.Checked ? EarSide.Left : EarSide.Right;
            // With no item selected SelectedItem is null, the pattern fails, and the LogicManager
            // keeps its current category; the percentiles below follow the same rule.
            if (comboBoxNormCategory.SelectedItem is NormCategory category)
            {
                logicManager.SelectedNormCategory = category;
            }

            if (comboBoxUpper.SelectedItem is NormDataPercentile upper)
            {
                logicManager.UpperPercentile = upper;
            }

            if (comboBoxLower.SelectedItem is NormDataPercentile lower)
            {
                logicManager.LowerPercentile = lower;
            }

            // These writes change the module-wide defaults that every later GeneralSetupDialog
            // reads when it fills its boxes.
            DpSettingsDefaultValues.ShowDPCheckmarks = checkBoxCheckmarks.Checked;
            DpSettingsDefaultValues.ShowTimeoutIcons = checkBoxTimeout.Checked;
            DpSettingsDefaultValues.ShowResidualNoiseReachedIcons = checkBoxResidualNoise.Checked;
            DpSettingsDefaultValues.ShowNoiseStabilityIcons = checkBoxStability.Checked;
            DpSettingsDefaultValues.ShowAllSessions = checkBoxAllSessions.Checked;
        }
    }
}
