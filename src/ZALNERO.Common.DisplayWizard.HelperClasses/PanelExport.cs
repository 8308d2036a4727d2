/*
 * Holds a table-layout panel together with its saved docking bytes, the displays it belongs to and
 * its DisplayType. Copy makes a new instance that has its own panel, with copied styles and cloned
 * child controls.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Common.DisplayWizard.Interfaces;
using System.Drawing;
using ZALNERO.Common.UI;
using System.Windows.Forms;

namespace ZALNERO.Common.DisplayWizard.HelperClasses
{
	public class PanelExport
	{
        public PanelExport Copy()
        {
            PanelExport pe = new PanelExport();
            // The list and the byte array are shared by reference, so a change made through one
            // instance shows in the other.
            pe.associatedDisplays = this.associatedDisplays;
            pe.dockingInfo = this.dockingInfo;
            pe.Type = this.Type;
            pe.panel.BackColor = this.panel.BackColor;
            pe.panel.Bounds = this.panel.Bounds;
            pe.panel.ClientSize = this.panel.ClientSize;
            pe.panel.Dock = this.panel.Dock;
            pe.panel.ForeColor = this.panel.ForeColor;
            pe.panel.Location = this.panel.Location;

            // New style objects are made with the same size type and value, so the two panels do
            // not share any style instance.
            foreach (ColumnStyle cs in this.panel.ColumnStyles)
                pe.panel.ColumnStyles.Add(new ColumnStyle(cs.SizeType, cs.Width));

            foreach (RowStyle rs in this.panel.RowStyles)
                pe.panel.RowStyles.Add(new RowStyle(rs.SizeType, rs.Height));

            TableLayoutControlCollection controls = panel.Controls;
            // Every child is cast to IDockingControl, and a child that does not implement it
            // throws InvalidCastException.
            foreach(IDockingControl control in controls)
            {
                TableLayoutPanelCellPosition cellPos =  this.panel.GetCellPosition((Control)control);
                // The clone must also be a Control. It goes into the same cell with the same
                // column and row spans.
                Control ctrl = (Control)control.Clone();
                pe.panel.Controls.Add(ctrl, cellPos.Column, cellPos.Row);
                pe.panel.SetColumnSpan(ctrl, this.panel.GetColumnSpan((Control)control));
                pe.panel.SetRowSpan(ctrl, this.panel.GetRowSpan((Control)control));
            }
            return pe;
        }

		public ZALNERO.Common.UI.TableLayoutPanel panel = new ZALNERO.Common.UI.TableLayoutPanel();
		public byte[] dockingInfo;
		public List<int> associatedDisplays = new List<int>();
		public DisplayType Type = DisplayType.SingleDisplay;
		public List<Size> sizeList = new List<Size>();
	}
}
