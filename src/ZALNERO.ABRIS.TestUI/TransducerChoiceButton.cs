/*
 * Clickable control filled by a label that remembers which list position it stands for. Label
 * clicks are raised again as this control's Click, so the owner's handler gets the button as
 * sender and reads Index.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZALNERO.Common.UI;

namespace ZALNERO.ABRIS.TestUI
{
    public partial class TransducerChoiceButton : UserControl
    {
        private int cindex = -1;

        public TransducerChoiceButton(string txt, int index)
        {
            InitializeComponent();
            this.label1.BackColor = Color.Gray;
            this.label1.Text = txt;
            cindex = index;
        }

        private void label1_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
        }

        /// <summary>
        /// Turns pale turquoise on hover and goes back to gray on leave.
        /// </summary>
        private void label1_MouseEnter(object sender, EventArgs e)
        {
            this.label1.BackColor = Color.PaleTurquoise;
        }

        private void label1_MouseLeave(object sender, EventArgs e)
        {
            this.label1.BackColor = Color.Gray;
        }

        public int Index { get { return cindex; } }

    }
}
