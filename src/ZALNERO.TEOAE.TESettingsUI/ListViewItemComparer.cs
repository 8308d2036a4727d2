/*
 * Orders ListView rows ascending by the whole number in each row's first column, as a non-generic
 * IComparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZALNERO.TEOAE.TESettingsUI
{
    class ListViewItemComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            ListViewItem itemA = x as ListViewItem;
            ListViewItem itemB = y as ListViewItem;
            if (itemA == null || itemB == null)
                throw new ArgumentException("Expected ListViewItem");
            // Parsing compares numerically, so "9" sorts before "12"; text that isn't an integer
            // makes Int32.Parse throw.
            int frA = Int32.Parse(itemA.SubItems[0].Text);
            int frB = Int32.Parse(itemB.SubItems[0].Text);
            if (frA > frB)
                return 1;
            if (frA == frB)
                return 0;
            return -1;
        }
    };
}
