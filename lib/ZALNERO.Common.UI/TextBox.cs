using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A text box that can check its text against a pattern (<see cref="RegularExpression"/>)
    /// when it is validated: a text that does not match is marked with a red background and, with
    /// <see cref="AutoValidate"/> set to <see cref="System.Windows.Forms.AutoValidate.EnablePreventFocusChange"/>,
    /// keeps the focus.
    /// </summary>
    public class TextBox : System.Windows.Forms.TextBox
    {
        private static readonly Color InvalidColor = Color.FromArgb(255, 220, 220);

        private AutoValidate autoValidate = AutoValidate.EnablePreventFocusChange;
        private Color textBackColor = SystemColors.Window;
        private string regularExpression;

        /// <summary>
        /// Whether the text box takes part in validation, and whether an invalid text keeps the
        /// focus; <see cref="System.Windows.Forms.AutoValidate.Disable"/> turns validation off.
        /// </summary>
        public AutoValidate AutoValidate
        {
            get
            {
                return autoValidate;
            }

            set
            {
                autoValidate = value;
                CausesValidation = value != AutoValidate.Disable;
            }
        }

        /// <summary>
        /// The background colour of the text area.
        /// </summary>
        public Color TextBackColor
        {
            get
            {
                return textBackColor;
            }

            set
            {
                textBackColor = value;
                BackColor = value;
            }
        }

        /// <summary>
        /// The pattern the whole text must match; null or empty accepts any text.
        /// </summary>
        [DefaultValue(null)]
        public string RegularExpression
        {
            get { return regularExpression; }
            set { regularExpression = value; }
        }

        /// <summary>
        /// Whether the box only grows to fit its text or also shrinks.
        /// </summary>
        public AutoSizeMode AutoSizeMode
        {
            get { return GetAutoSizeMode(); }
            set { SetAutoSizeMode(value); }
        }

        /// <summary>
        /// Whether the text matches <see cref="RegularExpression"/>.
        /// </summary>
        private bool IsTextValid => string.IsNullOrEmpty(regularExpression) || Regex.IsMatch(Text, "^(?:" + regularExpression + ")$");

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            bool valid = IsTextValid;
            BackColor = valid ? textBackColor : InvalidColor;
            if (!valid && autoValidate == AutoValidate.EnablePreventFocusChange)
            {
                e.Cancel = true;
            }
        }
    }
}
