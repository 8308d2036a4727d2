using System;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// Password input form (receive only one textbox for password). 
    /// </summary>
    public partial class PasswordForm : GradientForm
    {
        /// <summary>
        /// Stays empty unless OK is clicked, so Password reads "" after the dialog is closed any
        /// other way.
        /// </summary>
        string password = "";

        /// <summary>
        /// Initialize a new instance of <see cref="PasswordForm"/> class.
        /// </summary>
        public PasswordForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Password
        /// </summary>
        public string Password
        {
            get { return password; }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            password = textBox1.Text;
            this.Close();
        }

        /// <summary>
        /// Entering the box wipes whatever was typed before.
        /// </summary>
        private void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.Text = "";
        }
    }
}
