/*
 * Builds an auto-sizing top-down column: the suite name in bold, the suite version, the build
 * version, then one group per instrument, then OK. A connected instrument that offers ILicense
 * also gets its current key, a text box and a set button. SetLicense passes an entered key to that
 * instrument's licence, warns when the key is rejected, and otherwise runs the callback and
 * possibly closes the box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.License;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// The suite's about box: name, version and build, and for each connected instrument its
    /// name, serial number and licence, where a new licence key can be entered.
    /// </summary>
    public class SuiteAboutBox : Form
    {
        /// <summary>
        /// Both fields are taken from the constructor and read only in SetLicense.
        /// </summary>
        private readonly Action licenseChanged;

        private readonly bool closeOnLicenseChange;

        /// <summary>
        /// licenseChanged runs after an instrument accepted a new licence key; with
        /// closeOnLicenseChange the box then closes.
        /// </summary>
        public SuiteAboutBox(IEnumerable<IGeneralHardware> hardware, IConfiguration configuration, Action licenseChanged, bool closeOnLicenseChange)
        {
            this.licenseChanged = licenseChanged;
            this.closeOnLicenseChange = closeOnLicenseChange;
            Text = Resources.MenuItemAbout + " " + configuration.SuiteName;
            Icon = configuration.SuiteIcon;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12), WrapContents = false };
            layout.Controls.Add(new Label { Text = configuration.SuiteName, AutoSize = true, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) });
            layout.Controls.Add(new Label { Text = Resources.SuiteVersionLabel + " " + configuration.SuiteVersion, AutoSize = true });
            layout.Controls.Add(new Label { Text = Resources.BuildVersion + " " + configuration.BuildVersion, AutoSize = true });
            // A null collection counts as empty, and null entries are skipped, so only real
            // instruments get a group.
            foreach (IGeneralHardware instrument in (hardware ?? Enumerable.Empty<IGeneralHardware>()).Where(instrument => instrument != null))
            {
                layout.Controls.Add(CreateInstrumentGroup(instrument));
            }

            var buttonOk = new Button { Text = Resources.OkButton, DialogResult = DialogResult.OK, Size = new Size(85, 26) };
            layout.Controls.Add(buttonOk);
            AcceptButton = buttonOk;
            // OK is both the accept and the cancel button, so Enter and Esc both close the box
            // with DialogResult OK.
            CancelButton = buttonOk;
            Controls.Add(layout);
        }

        private GroupBox CreateInstrumentGroup(IGeneralHardware instrument)
        {
            var group = new GroupBox { Text = instrument.ProductName, Size = new Size(420, 120) };
            group.Controls.Add(new Label { Text = instrument.Serial.ToString(), Location = new Point(10, 20), AutoSize = true });
            // A disconnected instrument is not asked for its licence. With no licence the group
            // shrinks to 50 pixels, holding only the serial number.
            ILicense license = instrument.Connected ? instrument.GetInterface<ILicense>() : null;
            if (license == null)
            {
                group.Height = 50;
                return group;
            }

            // Trailing NUL characters are trimmed from the key before display. A null key leaves
            // just the label text and the space.
            group.Controls.Add(new Label { Text = Resources.CurrentLicense + " " + license.GetLicenseKey()?.TrimEnd('\0'), Location = new Point(10, 44), AutoSize = true });
            group.Controls.Add(new Label { Text = Resources.NewLicense, Location = new Point(10, 74), AutoSize = true });
            var textBoxKey = new TextBox { Location = new Point(120, 70), Size = new Size(200, 20) };
            var buttonSet = new Button { Text = Resources.OkButton, Location = new Point(328, 68), Size = new Size(80, 24) };
            // The lambda captures this group's licence and text box, so each button sets the key
            // of its own instrument. Surrounding spaces are trimmed first.
            buttonSet.Click += (sender, args) => SetLicense(license, textBoxKey.Text.Trim());
            group.Controls.Add(textBoxKey);
            group.Controls.Add(buttonSet);
            return group;
        }

        private void SetLicense(ILicense license, string key)
        {
            // A key that is empty after trimming is ignored without a message.
            if (key.Length == 0)
            {
                return;
            }

            // When the instrument rejects the key, a warning is shown, the box stays open and the
            // callback does not run.
            if (!license.SetLicenseKey(key))
            {
                MessageBox.Show(this, Resources.String_InvalidLicenseKey, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            licenseChanged?.Invoke();
            if (closeOnLicenseChange)
            {
                // DialogResult is set before Close, so ShowDialog returns OK when a licence change
                // closes the box.
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
