namespace ZALNERO.SuiteCommon.SuiteUi
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    public class CheckComboBox : ZALNERO.Common.UI.ComboBox
    {
        /// <summary>
        /// Raised with the toggled SessionListItem as sender, after any other entry has been
        /// unchecked.
        /// </summary>
        public event EventHandler CheckChanged;
        public event EventHandler IndexChanged;
        public bool EnableMultiCheck
        {
            get; set;
        } = true;

        public CheckComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;

        }

        protected override void OnDropDown(EventArgs e)
        {
            // If not visible, declare that the event has been handled.
            if (!Visible)
            {
                if (e is System.Windows.Forms.HandledMouseEventArgs handled) handled.Handled = true;
                return;
            }

            base.OnDropDown(e);
        }
        protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            // Declare that the event has been handled by the MouseWheel event.
            ((System.Windows.Forms.HandledMouseEventArgs)e).Handled = true;
        }

        public SessionListItem GetItem(int index)
        {
            return (SessionListItem)Items[index];
        }
        public override string ToString()
        {
            return ((SessionListItem)SelectedItem).Text;
        }

        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            // Index -1 is drawn for an empty edit area; there is no item to cast then.
            if (e.Index == -1 || !Visible)
            {
                return;
            }
            // Draw the background of the item.
            base.OnDrawItem(e);
            Color backgroundcolor = (e.State & DrawItemState.Selected) > 0 || (e.State & DrawItemState.Focus) > 0 ? Color.Wheat : Color.White;
            // The stored selection gets its own colour and is told to DrawItem as selected,
            // whatever the draw state.
            if (e.Index == selectedindex) backgroundcolor = Color.BurlyWood;

            SessionListItem item = Items[e.Index] as SessionListItem;
            item.Tag = e.Index;

            item.DrawItem(e.Graphics, new Rectangle(new Point(e.Bounds.X, e.Bounds.Y), new Size(e.Bounds.Width, e.Bounds.Height)), backgroundcolor, e.Index == selectedindex);
            // Stores the screen X of client X 20; OnSelectedIndexChanged treats any cursor left of
            // it as a click on the check box. It stays -1 until an item has been drawn.
            checkboxRightLimit = PointToScreen(new Point(20, 0)).X;
        }

        private int selectedindex = -1;
        int checkboxRightLimit = -1;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (!Visible)
            {
                selectedindex = SelectedIndex;
                base.OnSelectedIndexChanged(e);
                return;
            }

            // A small optimisation.
            // If we don't have a check box on the first place... sure - we don't have to check for the position.
            if (checkboxRightLimit == -1)
            {
                selectedindex = SelectedIndex;
                base.OnSelectedIndexChanged(e);
                return;
            }

            // if we don't have at least... whatever. Get out.
            if (SelectedItem == null)
            {
                selectedindex = SelectedIndex;
                base.OnSelectedIndexChanged(e);
                return;
            }

            // Aha, let's assume that no one will click super fast on every item in the list for us to lose the
            // last clicked index and therefore having troubles with implementing the check box and normal selection.
            SessionListItem item = (SessionListItem)SelectedItem;

            // Reads the cursor's screen position at the moment of the change, not the position of
            // the click that caused it, so the box test depends on the pointer not having moved
            // since.
            Point mouseposition = MousePosition;

            // Looks like we decide what can and what cannot be checked.
            // Then we are certain what action is planed in this thing.
            if ((mouseposition.X < checkboxRightLimit) && (mouseposition.X >= PointToScreen(Point.Empty).X) && selectedindex >= 0)
            {
                // This we want to check. Let's assume true and make out minds.
                bool canToggle = true;

                // So this is something that seemingly happens sometimes: the index never changed and therefore somebody is hitting the
                // index changed event right in the box and there will be a rapid checking and unchecking. Do not use that functionality - exit.
                if (Convert.ToInt16(item.Tag) == selectedindex)
                {
                    return;
                }

                // Let's take a look at the state it currently has and make sure it's lateral
                // compatible with checked and unchecked state. If it's one of them - carry out.

                if (item.GetState() == CheckBoxState.UncheckedDisabled)
                {
                    canToggle = false;
                }

                // Do the inverted draw if allowed to do so.
                if (canToggle)
                {
                    item.Checked = !item.Checked;
                    // With single check, every other checked entry is cleared.
                    if (item.Checked == true && EnableMultiCheck == false)
                    {
                        foreach (SessionListItem otherItem in Items)
                        {
                            if (!ReferenceEquals(otherItem, item) && otherItem.Checked == true)
                            {
                                otherItem.Checked = false;
                            }
                        }
                    }

                    CheckChanged?.Invoke(item, e);
                }

                // Undo the selection in the box that would have happened from this mouse click because we are saving this
                // index to get back to it and not actually change the selection because of the check.
                SelectedIndex = selectedindex;
                DroppedDown = true;

                return;
            }

            // Okay, we know that something new is selected and we need to make sure that no non-selected items are harassed by the hard-insistent check and unchecked...
            // If that's not the case we will have a terrible experience because in that case this is what will be seen in the box in this case:
            // __________________________________________________________________________
            // | ☑ Item 1 ☑ Item 2 ☑ Item 3 ☑ Item  ...
            // |    Item 5 ☑ Item 4 ☑ Item 2 ☑ Item 1 ...
            //
            // When true it will shift selection by one after each change. That doesn't make a sense.
            // Solution? Lower every check down to false unless selected - go for that.
            foreach (SessionListItem listItem in Items)
            {
                listItem.Checked = false;
            }

            // Store the index for a possible use later.
            selectedindex = SelectedIndex;
            base.OnSelectedIndexChanged(e);

            // Sender is the newly selected SessionListItem.
            IndexChanged?.Invoke(item, e);
        } // End of Override 
    } // End of Class
} // End of namesapce 
