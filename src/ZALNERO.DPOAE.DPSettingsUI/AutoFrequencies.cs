/*
 * Collects a start value, a stop value and a count, checks them as the user types, and on Generate
 * fills GeneratedList with that many values spread between the endpoints, either evenly on a log10
 * scale or linearly. Both text boxes go through TextBoxTextChanged, which updates the shared
 * endpoint fields and validity flags; the count control updates the step flag.
 * UpdateButtonGenerate enables Generate only while all three flags hold. The Generate button
 * carries DialogResult.OK, so the caller can read GeneratedList once the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.DPOAE.DPCommon.Properties;
using CommonResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;
using Button = ZALNERO.Common.UI.Button;
using CheckBox = ZALNERO.Common.UI.CheckBox;
using Label = ZALNERO.Common.UI.Label;
using SuiteGrad = ZALNERO.Common.UI.GradientForm;
using TextBox = ZALNERO.Common.UI.TextBox;
using ToolTip = ZALNERO.Common.UI.ToolTip;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    //-------------------------------------------------------------------------
    /// <summary>
    /// Represents a form used to generate
    /// frequencies.
    /// </summary>
    public partial class AutoFrequencies : SuiteGrad
    {
        #region Variables

        /// <summary>
        /// Validity flags for start, stop and count, combined by UpdateButtonGenerate.
        /// </summary>
        private bool _startValid;
        private bool _stopValid;
        private bool _frequencyStepValid;
        /// <summary>
        /// Last accepted start and stop values; a rejected entry leaves the previous value in
        /// place.
        /// </summary>
        private int _lowerEndPoint;
        private int _upperEndPoint;
        /// <summary>
        /// Inclusive bounds enforced on each typed value by textBox_Validating.
        /// </summary>
        private readonly int _minLimit;
        private readonly int _maxLimit;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the list of generated frequency.
        /// </summary>
        public List<int> GeneratedList { get; private set; }
        /// <summary>
        /// Chooses the labels and whether logarithmic spacing is offered.
        /// </summary>
        public SeriesType SeriesType { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Instantiates a new instance
        /// of <see cref="AutoFrequencies"/> for
        /// generating frequencies.
        /// </summary>
        /// <param name="maxElements">A maximum number of elements.</param>
        /// <param name="minLimit">A minimum value.</param>
        /// <param name="maxLimit">A maximum value.</param>
        public AutoFrequencies(SeriesType type, int maxElements, int minLimit, int maxLimit, int minValue, int maxValue)
        {
            SeriesType = type;
            _minLimit = minLimit;
            _maxLimit = maxLimit;
            GeneratedList = new List<int>();
            _startValid = _stopValid = _frequencyStepValid = true;

            InitializeComponent();
            Initialize(type);

            numericUpDownFrequencies.Maximum = maxElements;
            // Each endpoint field is assigned before its text, because setting the text fires
            // TextChanged, which compares both fields. When the stop text is set, _lowerEndPoint
            // is still 0, so the check is 0 < maxValue; then start is checked as minValue <
            // maxValue.
            _upperEndPoint = maxValue;
            textBoxStopValue.Text = maxValue.ToString();
            _lowerEndPoint = minValue;
            textBoxStartValue.Text = minValue.ToString();
        }

        private void Initialize(SeriesType type)
        {
            Text = Resources.DPSettingAddSeries;
            buttonGenerate.Text = Resources.DPSettingsCreate;
            buttonCancel.Text = CommonResources.CancelButton;
            
            checkBoxLogarithmic.Text = Resources.String_Logarithmic;

            // Any other value keeps the designer state, with Logarithmic checked.
            switch (type)
            {
                case SeriesType.Frequencies:
                    checkBoxLogarithmic.Checked = true;
                    checkBoxLogarithmic.Visible = true;
                    labelFrequencies.Text = Resources.DPProtocol_AddSeries_NumberOfFrequencies;
                    labelStartValue.Text = Resources.LabelStartFrequency;
                    labelStopValue.Text = Resources.LabelStopFrequency;
                    break;

                case SeriesType.Levels:
                    checkBoxLogarithmic.Checked = false;
                    checkBoxLogarithmic.Visible = false;
                    labelFrequencies.Text = Resources.NumberOfLevels;
                    labelStartValue.Text = Resources.LabelStartingLevel;
                    labelStopValue.Text = Resources.LabelEndingLevel;
                    break;
            }
        }

        private void TextBoxStartFrequencyTextChanged(object sender, EventArgs e)
        {
            // The flag and endpoint are passed by reference so the shared helper writes them back
            // directly.
            TextBoxTextChanged(out _startValid, ref textBoxStartValue, ref _lowerEndPoint);
        }

        private void TextBoxStopFrequencyTextChanged(object sender, EventArgs e)
        {
            TextBoxTextChanged(out _stopValid, ref textBoxStopValue, ref _upperEndPoint);
        }

        /// <summary>
        /// Checks the limits first, then the ordering. For example, if start is 1000 while stop
        /// reads 500, start is rejected for ordering. Changing stop to 8000 then accepts stop and,
        /// because the start text still parses to 1000, clears start's error too.
        /// </summary>
        private void TextBoxTextChanged(out bool valid, ref TextBox textBox, ref int endPoint)
        {
            valid = textBox_Validating(textBox);
            if(valid)
            {
                // Parsing cannot fail here, because textBox_Validating has just accepted this
                // text.
                endPoint = Convert.ToInt32(textBox.Text);
                valid = _lowerEndPoint < _upperEndPoint;
                if(valid)
                {
                    // The other endpoint may have been rejected only for ordering, which this
                    // change can resolve.
                    int otherValue;
                    if (textBox == textBoxStopValue)
                    {
                        if (int.TryParse(textBoxStartValue.Text, out otherValue) && otherValue == _lowerEndPoint)
                        {
                            _startValid = true;
                            errorProvider1.SetError(textBoxStartValue, string.Empty);
                        }
                    }
                    else if (int.TryParse(textBoxStopValue.Text, out otherValue) && otherValue == _upperEndPoint)
                    {
                        _stopValid = true;
                        errorProvider1.SetError(textBoxStopValue, string.Empty);
                    }
                    // The step check depends on both endpoints, so it is re-run after either one
                    // changes.
                    _frequencyStepValid = ValidateFrequencySteps();
                }
                else
                {
                    errorProvider1.SetError(textBox, Resources.TextBoxInvalidRangeInput);
                }
            }
            // Runs on failure too, so any rejected input disables Generate.
            UpdateButtonGenerate();

        }

        private void UpdateButtonGenerate()
        {
            buttonGenerate.Enabled = _startValid && _stopValid && _frequencyStepValid;
        }
        
        private bool textBox_Validating(TextBox textBox)
        {
            // Clears the earlier message so only the current problem is shown.
            errorProvider1.SetError(textBox, string.Empty);
            int enteredValue;

            try
            {
                // Convert.ToInt32 throws on empty or non-numeric text and on values outside the
                // int range; each of these lands in the catch.
                enteredValue = Convert.ToInt32(textBox.Text);
            }
            catch (Exception)
            {
                // Someone entered letters or symbols instead of numbers.
                errorProvider1.SetError(textBox, Resources.NotAValidNumber);
                textBox.Focus();
                return false;
            }

            // The value the user entered is outside the allowed limits.
            if (enteredValue < _minLimit || enteredValue > _maxLimit)
            {
                errorProvider1.SetError(textBox, string.Format(Resources.NotInValidRange, _minLimit, _maxLimit));
                return false;
            }
            
            return true;
        }
        /// <summary>
        /// The generate button has been pressed.
        /// </summary>
        private void ButtonGenerateClick(object sender, EventArgs e)
        {
            // The count is at least 3 (the designer's Minimum), so nbrOfFreq - 1 is never zero.
            decimal nbrOfFreq = numericUpDownFrequencies.Value;
            
            if(checkBoxLogarithmic.Checked)
            {
                // Spacing is even in log10. For example, 1000 to 8000 with 4 values gives start 3
                // and delta about 0.301, so 1000, 2000, 4000, 8000.
                double start = Math.Log10(_lowerEndPoint);
                double delta = (Math.Log10(_upperEndPoint) - start) / ((Double)nbrOfFreq - 1);

                for (int i = 0; i < nbrOfFreq; i++)
                {
                    var val = Convert.ToInt32(Math.Round(Math.Pow (10, start + i * delta)));
                    // Values are appended to whatever the list already holds, after rounding to
                    // the nearest integer.
                    GeneratedList.Add(val);
                }
            }
            else
            {
                // For example, 40 to 70 with 4 values gives delta 10, so 40, 50, 60, 70.
                double delta = (_upperEndPoint - _lowerEndPoint) / ((Double)nbrOfFreq - 1);
                for (int i = 0; i < nbrOfFreq; i++)
                {
                    var val = Convert.ToInt32(Math.Round(_lowerEndPoint + i * delta));
                    GeneratedList.Add(val);
                }
            }

            // DialogResult was already set to OK by the button, so closing reports success.
            Close();
        }

        private void ButtonCancelClick(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        private void numericUpDownFrequencies_ValueChanged(object sender, EventArgs e)
        {
            // Changing the count can make the current range too narrow, so the step check is
            // redone.
            _frequencyStepValid = ValidateFrequencySteps();
            UpdateButtonGenerate();
        }

        /// <summary>
        /// Needs at least count units between the endpoints. For linear spacing, this keeps delta
        /// at n/(n-1) or more, which is above 1, so rounded values do not collide. For example,
        /// 1000 to 1002 with 3 values fails because 1003 &gt; 1002.
        /// </summary>
        private bool ValidateFrequencySteps()
        {
            errorProvider1.SetError(numericUpDownFrequencies, string.Empty);

            if (_lowerEndPoint + numericUpDownFrequencies.Value> _upperEndPoint)
            {
                errorProvider1.SetError(numericUpDownFrequencies, Resources.CannotCreateSeriesOfValues);
                return false;
            }
            return true;
        }
    }
}
