using System;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;

namespace ZALNERO.Common.UI.CalibrationUi
{
    /// <summary>
    /// The base of a calibration page that runs one measurement of the instrument: it creates the
    /// measurement on activation, stops it on deactivation, and lets Enter on the page's adjust
    /// control step on to the next setting of its combo boxes.
    /// </summary>
    public class CalibrationControl : UserControlBase
    {
        /// <summary>
        /// The instrument while the page is active; null otherwise.
        /// </summary>
        protected IGeneralHardware hardware;

        private IMeasurement measurement;
        private System.Windows.Forms.ComboBox[] autoSelectComboBoxes = new System.Windows.Forms.ComboBox[0];

        /// <summary>
        /// Creates the page's measurement (or takes the feature) <typeparamref name="T"/> of
        /// <paramref name="hardware"/>.
        /// </summary>
        /// <exception cref="NotSupportedException">The instrument has no such measurement.</exception>
        protected T Activate<T>(IGeneralHardware hardware) where T : class
        {
            this.hardware = hardware;
            T created = hardware.CreateMeasurement<T>() ?? hardware.GetInterface<T>();
            if (created == null)
                throw new NotSupportedException(hardware.ProductName + " has no " + typeof(T).Name + ".");

            measurement = created as IMeasurement;
            return created;
        }

        /// <summary>
        /// Stops the page's measurement and lets go of the instrument.
        /// </summary>
        public virtual void Deactivate()
        {
            if (measurement != null && measurement.Running && hardware != null && hardware.Connected)
                measurement.Stop();

            measurement = null;
            hardware = null;
        }

        /// <summary>
        /// The page's values go to the instrument as they are changed and are stored with the
        /// calibration; the page holds nothing more to store.
        /// </summary>
        public virtual void Save()
        {
        }

        public Control Ui
        {
            get { return this; }
        }

        /// <summary>
        /// Lays the page out: the instructions (when given) on top, then a caption and a control
        /// on each row. Returns the instructions' control.
        /// </summary>
        protected InstructionsControl LayoutPage(string instructions, params (string Caption, Control Control)[] rows)
        {
            SuspendLayout();
            var table = new System.Windows.Forms.TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 2,
                AutoScroll = true,
                BackColor = Color.Transparent,
            };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            InstructionsControl instructionsControl = null;
            int row = 0;
            if (instructions != null)
            {
                instructionsControl = new InstructionsControl { Text = instructions, Dock = DockStyle.Fill, Height = 70 };
                table.Controls.Add(instructionsControl, 0, row);
                table.SetColumnSpan(instructionsControl, 2);
                row++;
            }

            foreach ((string caption, Control control) in rows)
            {
                if (caption != null)
                    table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
                control.Anchor = AnchorStyles.Left;
                table.Controls.Add(control, 1, row);
                row++;
            }

            table.RowCount = row + 1;
            for (int index = 0; index < row; index++)
                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));

            Controls.Add(table);
            ResumeLayout();
            return instructionsControl;
        }

        /// <summary>
        /// Runs <paramref name="action"/> on the page's thread; the instrument raises its events
        /// on its own.
        /// </summary>
        protected void OnUiThread(Action action)
        {
            if (IsDisposed)
                return;

            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(action);
                return;
            }

            action();
        }

        /// <summary>
        /// <paramref name="value"/> held to the range of <paramref name="adjustControl"/>.
        /// </summary>
        protected static double Clamp(AdjustControl adjustControl, double value)
        {
            double low = Math.Min(adjustControl.Minimum, adjustControl.Maximum);
            double high = Math.Max(adjustControl.Minimum, adjustControl.Maximum);
            return Math.Max(low, Math.Min(high, value));
        }

        /// <summary>
        /// Makes Enter on <paramref name="adjustControl"/> select the next setting: the last combo
        /// box steps to its next item; when it wraps, the one before it steps too.
        /// </summary>
        protected void RegisterAutoSelectComboBoxes(AdjustControl adjustControl, params System.Windows.Forms.ComboBox[] comboBoxes)
        {
            autoSelectComboBoxes = comboBoxes;
            adjustControl.KeyDown += (sender, e) =>
            {
                if (e.KeyCode != Keys.Enter)
                    return;

                e.Handled = true;
                BeforeAutoSelectComboBox();
                SelectNext();
                adjustControl.Select();
            };
        }

        /// <summary>
        /// Runs before Enter on the adjust control selects the next setting.
        /// </summary>
        protected virtual void BeforeAutoSelectComboBox()
        {
        }

        private void SelectNext()
        {
            for (int index = autoSelectComboBoxes.Length - 1; index >= 0; index--)
            {
                System.Windows.Forms.ComboBox comboBox = autoSelectComboBoxes[index];
                if (comboBox.Items.Count == 0)
                    continue;

                int next = comboBox.SelectedIndex + 1;
                bool wraps = next >= comboBox.Items.Count;
                comboBox.SelectedIndex = wraps ? 0 : next;
                if (!wraps)
                    return;
            }
        }
    }
}
