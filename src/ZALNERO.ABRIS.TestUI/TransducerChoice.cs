/*
 * Fixed-size dialog that shows one button per transducer type in ChoiceList and reports the one
 * clicked. Setting ChoiceList rebuilds the buttons, resizes the form and moves it relative to the
 * parent, so Parent should be set first. A click stores the index, raises onTransducerClick and
 * closes the form. The closing flag makes FormClosing cancel any close that does not come through
 * Close or a button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.Common.UI;

namespace ZALNERO.ABRIS.TestUI
{
    public partial class TransducerChoice : GradientForm
    {
        public delegate void OnTransducerClick(TransducerType item);
        public event OnTransducerClick onTransducerClick;

        List<TransducerType> chList;
        Form parent;
        bool closing;

        /// <summary>
        /// Stays -1 until a button is clicked, and every ChoiceList assignment resets it.
        /// </summary>
        int selectedIndex = -1;
        
        public TransducerChoice()
        {
            InitializeComponent();
            UpdateResources();
        }

        private void UpdateResources()
        {
            labelSelectTransducer.Text = ZALNERO.ABRIS.ABRISCommon.Properties.Resources.SelectWhichTransducerToUse;
        }

        public Form Parent
        {
            set { this.parent = value; }
        }

        public List<TransducerType> ChoiceList
        {
            get { return chList; }
            set
            {
                this.selectedIndex = -1;
                chList = value;

                // A list with fewer than two types is rejected with an exception.
                if (chList.Count < 2)
                {
                    throw new Exception("Invalid parameter");
                }

                // Nu ska de enskilda knapparna läggas till
                int y = 20;
                // Clearing removes every control, the heading label included, so the form holds
                // only the buttons.
                this.Controls.Clear();

                for (int i = 0; i < this.chList.Count; i++)
                {
                    Add(GetString(this.chList[i]), i, y);
                    // Buttons are 30 pixels high, so a 31-pixel step leaves a 1-pixel gap; three
                    // types land at y 20, 51 and 82.
                    y = y + 31;
                }

                Resize();
            }
        }

        /// <summary>
        /// Maps each variant to the display text of its base type, so TripleHeadphones shows the
        /// Headphones text. Unlisted types show "?".
        /// </summary>
        private string GetString(TransducerType tr)
        {
            switch (tr)
            {
                case TransducerType.EarClipType2:
                case TransducerType.TripleEarClipType2:
                    return ABRISConstants.GetTransducerTypeStr(TransducerType.EarClipType2, true);

                case TransducerType.Headphones:
                case TransducerType.TripleHeadphones:
                    return ABRISConstants.GetTransducerTypeStr(TransducerType.Headphones, true);

                case TransducerType.BoneConduction:
                case TransducerType.BoneConductionForehead:
                case TransducerType.TripleFlexibleBCHP:
                    return ABRISConstants.GetTransducerTypeStr(TransducerType.BoneConduction, true);

                case TransducerType.EarBud:
                case TransducerType.CMITripleEarclip:
                    return ABRISConstants.GetTransducerTypeStr(TransducerType.EarBud, true);

                default:
                    return "?";
            }
        }

        public int SelectedChoice
        { get { return selectedIndex; } }

        public new void Close()
        {
            closing = true;
            base.Close();
        }

        private void Add(string txt, int index, int yVal)
        {
            // Each rebuild sets the close guard again.
            closing = false;

            TransducerChoiceButton a = new TransducerChoiceButton(txt, index);
            a.Click += new EventHandler(b_Click);

            Controls.Add(a);

            a.Location = new Point(2, yVal);
        }

        void b_Click(object sender, EventArgs e)
        {
            TransducerChoiceButton tcb = (TransducerChoiceButton)sender;

            selectedIndex = tcb.Index;

            // The event fires before the form closes and passes the chosen type, not the index.
            onTransducerClick?.Invoke(chList[selectedIndex]);

            closing = true;
            Close();
        }

        private void Resize()
        {
            // Allows 31 pixels per button plus 60, which gives 153 for three types. Equal minimum
            // and maximum sizes stop the user from resizing.
            this.Height = (31 * this.chList.Count) + 60;
            this.MaximumSize = new Size(this.Width, this.Height);
            this.MinimumSize = this.MaximumSize;
            ReLocate();
        }

        private void ReLocate()
        {
            // Puts the form's top-left corner, not its centre, at the parent's centre. With no
            // parent set, the location is left alone.
            if (parent != null)
            {
                int myx = parent.Location.X + (parent.Width / 2);
                int myy = parent.Location.Y + (parent.Height / 2);

                this.Location = new Point(myx, myy);
            }
        }

        private void TransducerChoice_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!closing)
            {
                e.Cancel = true;
            }
        }
    }
}
