/*
 * Shows one test as a row with a name label and a checkbox, and shortens names too wide for the
 * label.
 */
using System.Drawing;
using System.Windows.Forms;

using ZALNERO.Common.DisplayWizard.Interfaces;

namespace ZALNERO.Common.DisplayWizard
{
    public partial class ProtocolEntry : UserControl
    {
        public int testType = -1;

        public ProtocolEntry()
        {
            InitializeComponent();
        }

        public ProtocolEntry(int type)
        {
            this.testType = type;
            InitializeComponent();


            // The type -1 hides the checkbox, but the parameterless constructor leaves it visible.
            if (type == -1)
                this.checkBox.Visible = false;
        }

        public string TestName
        {
            get { return this.EntryName.Text; }
            set
            {
                // A name wider than the label minus 10 pixels loses end characters one at a time
                // until it plus "..." fits under width minus 5; if nothing fits, the old text
                // stays.
                if (TextRenderer.MeasureText(value, EntryName.Font).Width > this.EntryName.Width - 10)
                {
                    string toReturn = "";
                    for (int i = value.Length; i > 0; i--)
                    {
                        toReturn = value.Substring(0, i) + "...";
                        if (TextRenderer.MeasureText(toReturn, EntryName.Font).Width < this.EntryName.Width - 5)
                        {
                            this.EntryName.Text = toReturn;
                            break;
                        }
                    }
                }
                else
                    this.EntryName.Text = value;

            }
        }
    }
}
