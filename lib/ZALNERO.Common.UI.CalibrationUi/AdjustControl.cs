/*
 * Provides a stepper for a number: a minus button, a plus button and a centered label that shows
 * the value with as many decimals as the step size needs. Buttons and keys all go through Step,
 * which rounds, clamps to the range and then assigns Value. The Value setter raises ValueChanged
 * only when the number actually changes. The range ends are the smaller and larger of Minimum and
 * Maximum, so a reversed range still works. The control itself takes focus and highlights its
 * label while focused.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ZALNERO.Common.UI.CalibrationUi
{
    /// <summary>
    /// Adjusts a calibration value in steps: buttons step it down and up, the arrow keys by
    /// <see cref="StepSize"/> and Page Up/Down by <see cref="LargeStep"/>. The range lies between
    /// <see cref="Minimum"/> and <see cref="Maximum"/> in either order.
    /// </summary>
    public class AdjustControl : UserControl
    {
        private readonly Button buttonDown;
        private readonly Button buttonUp;
        private readonly Label labelValue;
        private double value;
        private double stepSize = 1;

        public AdjustControl()
        {
            // Selectable lets the control take focus itself, so it receives the arrow and page
            // keys.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable, true);
            // TabStop false keeps the buttons out of the tab order, so focus stays on the control.
            buttonDown = new Button { Text = "-", Dock = DockStyle.Left, Width = 32, TabStop = false };
            buttonUp = new Button { Text = "+", Dock = DockStyle.Right, Width = 32, TabStop = false };
            labelValue = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            buttonDown.Click += (sender, e) => Step(-StepSize);
            buttonUp.Click += (sender, e) => Step(StepSize);
            // Clicking the label focuses the control, so the keys work after a click on the value.
            labelValue.Click += (sender, e) => Focus();
            // The Fill label is added first so it is docked last and takes only the space between
            // the two edge buttons.
            Controls.Add(labelValue);
            Controls.Add(buttonDown);
            Controls.Add(buttonUp);
            Size = new Size(160, 30);
            UpdateText();
        }

        /// <summary>
        /// Raised when the value changed, by the user or by the program.
        /// </summary>
        public event EventHandler ValueChanged;

        public double Minimum { get; set; }

        public double Maximum { get; set; }

        /// <summary>
        /// The step of the buttons and arrow keys; it also sets the decimals shown.
        /// </summary>
        public double StepSize
        {
            get { return stepSize; }
            set
            {
                stepSize = value;
                UpdateText();
            }
        }

        public double LargeStep { get; set; }

        /// <summary>
        /// The value; setting one outside the range throws <see cref="ArgumentOutOfRangeException"/>.
        /// </summary>
        public double Value
        {
            get { return value; }
            set
            {
                // Checks against the ordered ends, so with Minimum 10 and Maximum 0 the value 5 is
                // accepted.
                if (value < Lower || value > Upper)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "The value lies outside " + Lower + " to " + Upper + ".");

                // An equal value returns early, so stepping at a range end raises no ValueChanged.
                if (this.value == value)
                    return;

                this.value = value;
                UpdateText();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private double Lower
        {
            get { return Math.Min(Minimum, Maximum); }
        }

        private double Upper
        {
            get { return Math.Max(Minimum, Maximum); }
        }

        /// <summary>
        /// Claiming the arrow keys as input stops the form from using them to move focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
                default:
                    return base.IsInputKey(keyData);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Right:
                    Step(StepSize);
                    e.Handled = true;
                    break;
                case Keys.Down:
                case Keys.Left:
                    Step(-StepSize);
                    e.Handled = true;
                    break;
                case Keys.PageUp:
                    Step(LargeStep);
                    e.Handled = true;
                    break;
                case Keys.PageDown:
                    Step(-LargeStep);
                    e.Handled = true;
                    break;
            }
            // The base call still runs after a handled key, so KeyDown subscribers see every key,
            // including the Enter handling that CalibrationControl attaches.
            base.OnKeyDown(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            labelValue.BackColor = SystemColors.Highlight;
            labelValue.ForeColor = SystemColors.HighlightText;
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            labelValue.BackColor = Color.Transparent;
            // Restores the control's own ForeColor to the label.
            labelValue.ForeColor = ForeColor;
            base.OnLeave(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            buttonDown.Enabled = Enabled;
            buttonUp.Enabled = Enabled;
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Moves the value by <paramref name="delta"/>, stopping at the range's ends.
        /// </summary>
        private void Step(double delta)
        {
            // Rounds to two more decimals than the step shows, to drop floating error. With
            // StepSize 0.1, 0.1 + 0.2 becomes 0.3 at three decimals. The result is then clamped,
            // so a step past an end lands on that end.
            double next = Math.Round(value + delta, Decimals + 2);
            Value = Math.Max(Lower, Math.Min(Upper, next));
        }

        private int Decimals
        {
            get
            {
                // Multiplies the step by ten until it is whole, at most six times. For example,
                // 0.25 becomes 2.5 and then 25, giving 2; a whole step or a step of 0 gives 0.
                int decimals = 0;
                double step = Math.Abs(stepSize);
                while (step > 0 && decimals < 6 && Math.Abs(step - Math.Round(step)) > 1e-9)
                {
                    step *= 10;
                    decimals++;
                }
                return decimals;
            }
        }

        private void UpdateText()
        {
            // Formats with the current culture's separator and the step's decimals, so 1.234 with
            // step 0.1 shows 1.2.
            labelValue.Text = value.ToString("F" + Decimals, CultureInfo.CurrentCulture);
        }
    }
}
