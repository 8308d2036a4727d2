using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

namespace ZALNERO.SuiteCommon.SuiteUi.DeActivate
{
    /// <summary>
    /// Covers the suite while its database is out of reach: tells the user so and offers to
    /// reconnect, which closes the cover (its owner then reconnects).
    /// </summary>
    public class DeActivateForm : Form
    {
        /// <summary>The cover after the database was let go, in the suite's language.</summary>
        public DeActivateForm(Form parent, string suiteName, CultureInfo culture)
            : this(parent, suiteName, Resources.ResourceManager.GetString(nameof(Resources.String_DeactivatedMessage), culture), culture)
        {
        }

        /// <summary>The cover after a reconnect failed (unableToReconnect) or the database was let go.</summary>
        public DeActivateForm(Form parent, string suiteName, bool unableToReconnect)
            : this(parent, suiteName, unableToReconnect ? Resources.String_UnableToReconnect : Resources.String_DeactivatedMessage, CultureInfo.CurrentUICulture)
        {
        }

        private DeActivateForm(Form parent, string suiteName, string message, CultureInfo culture)
        {
            Owner = parent;
            Text = suiteName + " - " + Resources.ResourceManager.GetString(nameof(Resources.String_Deactivated), culture);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            BackColor = Color.WhiteSmoke;
            Opacity = 0.9;

            var labelMessage = new Label
            {
                Text = suiteName + "\n\n" + message,
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill,
                Font = new Font(SystemFonts.DefaultFont.FontFamily, 14f),
            };
            var buttonReconnect = new Button
            {
                Text = Resources.ResourceManager.GetString(nameof(Resources.String_ReconnectButton), culture),
                Dock = DockStyle.Bottom,
                Height = 40,
            };
            buttonReconnect.Click += (sender, args) => Close();
            Controls.Add(labelMessage);
            Controls.Add(buttonReconnect);
        }
    }
}
