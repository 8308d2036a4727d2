/*
 * Wraps a DockingManager that lives inside a ToolStripContainer's content panel, which in turn
 * sits in the TabPage exposed as TabControl. The constructor builds that control chain and
 * subscribes to the manager's context-menu and content-hidden events. Callers then read the screen
 * rectangles of docked contents with GetElements, save the layout bytes with GetDockingInfo, and
 * measure the dockable area with GetDisplaySize. GetDisplaySize clears every content, so call it
 * before real contents are added or after their layout is saved.
 */
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Docking;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.DisplayWizard.HelperClasses
{
	public class DockingClass
	{
        /// <summary>
        /// Builds one entry per content, with its size taken from Bounds and its position from
        /// PointToScreen on the top-left corner. No contents gives an empty list.
        /// </summary>
        public List<DockingData> GetElements()
        {
            List<DockingData> allElements = new List<DockingData>();

            for (int i = 0; i < DockingManager.Contents.Count; i++)
            {
                Point p = DockingManager.Contents[i].Control.PointToScreen(new Point(0, 0));
                DockingData dd = new DockingData(DockingManager.Contents[i].Control.Bounds.Height,
                    DockingManager.Contents[i].Control.Bounds.Width, p.X, p.Y);
                // The cast throws InvalidCastException if a content's control is not a
                // UserControl.
                dd.Control = (UserControl)DockingManager.Contents[i].Control;
                allElements.Add(dd);
            }
            return allElements;
        }

        public Byte[] GetDockingInfo()
        {
            return DockingManager.SaveConfigToArray();
        }

        /// <summary>
        /// Measures the area by docking a throwaway panel. A top-docked probe stretches to the full
        /// width, and a right-docked probe stretches to the full height.
        /// </summary>
        public Size GetDisplaySize()
        {
            Content topProbe = DockingManager.Contents.Add(new Panel());
            DockingManager.AddContentWithState(topProbe, State.DockTop);
            Size displaySize = new Size();
            // Index 0 is the probe only when the collection was empty before the Add.
            displaySize.Width = DockingManager.Contents[0].Control.Bounds.Width;
            // Clear removes every content, not just the probe.
            DockingManager.Contents.Clear();
            Content rightProbe = DockingManager.Contents.Add(new Panel());
            DockingManager.AddContentWithState(rightProbe, State.DockRight);
            displaySize.Height = DockingManager.Contents[0].Control.Bounds.Height;
            DockingManager.Contents.Clear();
            return displaySize;
        }

		/// <summary>
		/// Removes a hidden content from the collection. The break matters: going on with the
		/// foreach after Remove would throw, because the collection has changed.
		/// </summary>
		private void DockingManagerContentHidden(Content hiddenContent, EventArgs cea)
		{
			foreach (Content content in this.DockingManager.Contents)
			{
				if (content.Equals(hiddenContent))
				{
					this.DockingManager.Contents.Remove(content);
					break;
				}
			}
		}

		/// <summary>
		/// Cancels the menu when it is not allowed. In custom mode it removes the last two default
		/// entries, so the menu must hold at least two items or RemoveAt throws. It then inserts
		/// "Add item" and a separator at the top and appends two entries.
		/// </summary>
		private void OnContextMenu(ContentCollection ccl, ContextMenuStrip cms, CancelEventArgs cea)
		{
			if (!this.AllowContextMenu)
			{
				cea.Cancel = true;
				return;
			}
			if (this.CustomContextMenu)
			{
				cms.Items.RemoveAt(cms.Items.Count - 1);
				cms.Items.RemoveAt(cms.Items.Count - 1);
				cms.Items.Insert(0, new ToolStripMenuItem("Add item"));
				cms.Items.Insert(1, new ToolStripSeparator());
				cms.Items.Add(new ToolStripMenuItem("Custom 2"));
				cms.Items.Add(new ToolStripMenuItem("Custom 3"));
				return;
			}
		}

        public Crownwood.DotNetMagic.Docking.DockingManager DockingManager;

        public System.Windows.Forms.ImageList ImageList = new ImageList();

		public int Count;

		public int IgnoreClose;

		public bool AllowContextMenu;

		public bool CustomContextMenu;

        public Control TabControl;

        public ToolStripContainer ToolStripContainer;
        public DockingClass()
        {
            // The container must exist before the manager, because the manager is bound to its
            // ContentPanel.
            this.ToolStripContainer = new ToolStripContainer();
            this.ToolStripContainer.Dock = DockStyle.Fill;
            this.TabControl = new ZALNERO.Common.UI.TabPage();
            this.TabControl.Controls.Add(this.ToolStripContainer);
            this.DockingManager = new DockingManager(ToolStripContainer.ContentPanel, (VisualStyle)4);
			this.DockingManager.InsideFill = false;
			// Floating, tabbing and side captions are turned off, so contents can only be docked
			// to the edges.
			this.DockingManager.AllowFloating = false;
			this.DockingManager.AllowTabbed = false;
			this.DockingManager.AllowSideCaptions = false;
			this.DockingManager.FloatingInTaskBar = true;
			this.DockingManager.ContextMenu += new DockingManager.ContextMenuHandler(this.OnContextMenu);
			this.DockingManager.ContentHidden += new DockingManager.ContentHandler(this.DockingManagerContentHidden);
        }
	}
}
