using ZALNERO.Common.DisplayWizard.HelperClasses;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.DisplayWizard.Properties;
using ZALNERO.Common.UI;
using Crownwood.DotNetMagic.Docking;
using Label = ZALNERO.Common.UI.Label;
using TableLayoutPanel = ZALNERO.Common.UI.TableLayoutPanel;
using TabControl = ZALNERO.Common.UI.TabControl;

namespace ZALNERO.Common.DisplayWizard
{
	public partial class DisplayWizardForm : GradientForm
	{
		private List<TestEntry> testContainer = null;

		/// <summary>
		/// One entry per tab page, in tab order.
		/// </summary>
		private List<DockingClass> dockingList = new List<DockingClass>();
		private List<int> test2tab = new List<int>();
		/// <summary>
		/// Index of the combined tab in dockingList, or -1 when there is none.
		/// </summary>
		private int combinedTabIndex = -1;

		/// <summary>
		/// Percentage at or below which a column or row no element fills is merged into its
		/// neighbour.
		/// </summary>
		private const int emptyCellSize = 10;


		private int currentTabIndex;
		private bool showInCombinedView;
		private bool endWithCombinedView;
		private List<UserControlClass> controlContainer = null;

		public DisplayWizardForm(List<PanelExport> panels, List<UserControlClass> controls, List<TestEntry> tests, bool showInCombinedViewPar, bool endWithCombinedViewPar)
		{
			InitializeComponent();

			this.tableLayoutPanel2.RowStyles[0].Height = 0;
			// Row 0 of tableLayoutPanel2 holds the combined-view options. It stays collapsed and
			// grouper1 stays hidden until a combined tab is added.
			grouper1.Visible = false;

			this.tabControl1.ClosingTab += new TabControl.ClosingTabEventHandler(tabControl1_ClosingTab);

			// Set up instance variables
			Panels = new List<PanelExport>();
			for (int i = 0; i < panels.Count; i++)
			{
				Panels.Add(panels[i].Copy());
			}
			ShowInCombinedView = showInCombinedViewPar;
			EndWithCombinedView = endWithCombinedViewPar;
			controlContainer = controls;
			testContainer = tests;

			// Load all the available actions
			LoadActiveProtocol();
			// Needs the test rows and test2tab filled by LoadActiveProtocol.
			UpdateCheckMarks();
			UpdateResources();
		}

		private void UpdateResources()
		{
			this.Text = Resources.str_DisplayWizard;

            this.checkBoxRunCombined.Text = Resources.StringRunTestCombined;
            this.checkBoxEndCombined.Text = Resources.StringEndWithCombined;
			this.labelTest.Text = Resources.StringTest;
			this.labelDisplay.Text = Resources.str_Display;
			this.OK.Text = Resources.StringButtonOK;
			this.Cancel.Text = Resources.StringButtonCancel;
		}

        public List<PanelExport> Panels { get; private set; }

		/// <summary>
		/// Gets or sets a value indicating whether [end with combined view].
		/// </summary>
		/// <value><c>true</c> if [end with combined view]; otherwise, <c>false</c>.</value>
		public bool EndWithCombinedView
		{
			get { return endWithCombinedView; }
			set
			{
				endWithCombinedView = value;
				// Setting the property also syncs its check box. buttonOK_Click writes the field
				// directly, since the value comes from the box.
				this.checkBoxEndCombined.Checked = endWithCombinedView;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [show in combined view].
		/// </summary>
		/// <value><c>true</c> if [show in combined view]; otherwise, <c>false</c>.</value>
		public bool ShowInCombinedView
		{
			get { return showInCombinedView; }
			set
			{
				showInCombinedView = value;
				this.checkBoxRunCombined.Checked = showInCombinedView;
			}
		}


		/// <summary>
		/// Adds the tab.
		/// </summary>
		/// <param name="iscombined">if set to <c>true</c> [iscombined].</param>
		/// <returns></returns>
		private int AddTab(bool iscombined)
		{
			DockingClass tab = new DockingClass();
			int n = dockingList.Count;

			if (iscombined)
			{
				combinedTabIndex = n;

				this.tableLayoutPanel2.RowStyles[0].Height = 50;
				grouper1.Visible = true;

				tab.TabControl.Text = Resources.str_Combined; // combined over all displays
				dockingList.Add(tab);
				this.tabControl1.Controls.Add(tab.TabControl);
			}
			else
			{
				tab.TabControl.Text = Resources.str_Display + " " + n; // single display
				if (combinedTabIndex >= 0)
				{
					// adds second to last
					DockingClass combinedtab = dockingList[n - 1];
					// The combined tab is kept last in both dockingList and the tab pages. A new
					// display is therefore inserted before it, and the returned index points at
					// the new tab, one less than the count taken above.
					dockingList.Remove(combinedtab);
					dockingList.Add(tab);
					dockingList.Add(combinedtab);

					this.tabControl1.Controls.Remove(combinedtab.TabControl);
					this.tabControl1.Controls.Add(tab.TabControl);
					this.tabControl1.Controls.Add(combinedtab.TabControl);

					combinedTabIndex++;
					n--;
				}
				else
				{
					dockingList.Add(tab);
					this.tabControl1.Controls.Add(tab.TabControl);
				}
			}
			return n;
		}

		/// <summary>
		/// Tabs the control1_ closing tab.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		private void tabControl1_ClosingTab(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (combinedTabIndex == tabControl1.SelectedIndex)
			{
				// Items[1] is the add-combined entry created second in LoadActiveProtocol. Only
				// one combined tab may exist at a time.
				this.contextMenuStrip1.Items[1].Enabled = true; // enable "Add Combined Display" in context menu
				combinedTabIndex = -1;
			}
			else
			{
				for (int i = 0; i < test2tab.Count; i++)
				{
					// Closing a display shifts every later tab down by one. Tests on the closed
					// tab are unassigned, and tests on later tabs follow their tab to its new
					// index.
					if (test2tab[i] == tabControl1.SelectedIndex) test2tab[i] = -1;
					else if (test2tab[i] > tabControl1.SelectedIndex) test2tab[i]--;
				}
				// The combined tab is last, so it moves down one as well.
				combinedTabIndex--;
			}
			// dockingList must stay aligned by index with the tab pages, since test2tab and
			// combinedTabIndex refer to both.
			dockingList.RemoveAt(tabControl1.SelectedIndex);

			UpdateCheckMarks();
		}


		private void LoadActiveProtocol()
		{
			ToolStripMenuItem menuItem = new ToolStripMenuItem();
			// Menu order matters: other code reaches the add-combined entry as Items[1].
			this.contextMenuStrip1.Items.Add(menuItem);
			menuItem.Text = Resources.AddDisplay; // single display
			// Tags -2 and -1 mark the add-display and add-combined entries. Section entries get
			// tags 0 and up, matching their index in controlContainer, as toolStripMenuItem_Click
			// reads them.
			menuItem.Tag = -2;
			menuItem.Click += new EventHandler(toolStripMenuItem_Click);
			menuItem = new ToolStripMenuItem();
			this.contextMenuStrip1.Items.Add(menuItem);
			menuItem.Text = Resources.AddCombined; // combined over all displays
			menuItem.Tag = -1;
			menuItem.Click += new EventHandler(toolStripMenuItem_Click);
			// add seperator
			ToolStripSeparator sep = new ToolStripSeparator();
			this.contextMenuStrip1.Items.Add(sep);
			// fill the Test-ListView with all available tests
			for (int i = 0; i < testContainer.Count; i++)
			{
				ProtocolEntry entry = new ProtocolEntry((int)testContainer[i].testType);
				entry.TestName = testContainer[i].testName;
				entry.ForeColor = Color.White;
				entry.Dock = DockStyle.Fill;
				entry.LinkToolTip.SetToolTip(entry, testContainer[i].testName);
				this.TestLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25));
				this.TestLayoutPanel.Controls.Add(entry);
				entry.checkBox.Click += new EventHandler(testItem_Checkbox_Click);
				// One entry per test, in the same order as the rows of TestLayoutPanel. A value of
				// -1 means the test feeds no display.
				test2tab.Add(-1);
			}

			// context menu add entries
			int sectionIndex = 0;
			for (int i = 0; i < controlContainer.Count; i++)
			{
				menuItem = new ToolStripMenuItem();
				this.contextMenuStrip1.Items.Add(menuItem);
				menuItem.Text = Resources.Add + " " + controlContainer[i].MenuName + " " + Resources.Section;
				menuItem.Tag = sectionIndex++;
				menuItem.Click += new EventHandler(toolStripMenuItem_Click);
			}

			// Load any previously generated displays
			if (this.Panels == null || this.Panels.Count == 0)
			{
				// SetUp a default display
				AddTab(false);
			}
			else
			{
				//Create the tabs first
				int currenttabindex;
				foreach (PanelExport panelexport in Panels)
				{
					if (panelexport.Type == DisplayType.CombinedDisplay)
					{
						currenttabindex = AddTab(true);
						// Only one combined tab may exist, so its menu entry is disabled once one
						// is loaded.
						this.contextMenuStrip1.Items[1].Enabled = false;
					}
					else
					{
						currenttabindex = AddTab(false);

						// Saved displays list their tests by index into testContainer.
						foreach (int testIndex in panelexport.associatedDisplays)
							test2tab[testIndex] = currenttabindex;
					}

					// get container
					DockingClass tab = dockingList[currenttabindex];

					// get controls
					List<Size> panelWidth = new List<Size>();
					int panelControlSize = panelexport.panel.Controls.Count;
					int skipped = 0; // unknown controls left in the panel ahead of the next one
					for (int i = 0; i < panelControlSize; i++)
					{
						// ...get control type index
						Type controlType = panelexport.panel.Controls[skipped].GetType();
						int controlTypeIndex = GetControlIndex(controlType);

						// error handling diplay user control type not found
						if (controlTypeIndex == -1)
						{
							skipped++;
							continue;
						}

						// get basic info
						Control control = panelexport.panel.Controls[skipped];
						TableLayoutPanelCellPosition position = panelexport.panel.GetCellPosition(control);
						Size percentage = new Size(0, 0);
						// Sums the percentage heights of the rows the control spans. A position of
						// -1 means the control had no fixed cell and is taken as full height.
						if (!(position.Row == -1))
							for (int j = position.Row; j < (position.Row + panelexport.panel.GetRowSpan(control)); j++)
								percentage.Height += (int)panelexport.panel.RowStyles[j].Height;
						else percentage.Height = 100;
						if (!(position.Column == -1))
							for (int j = position.Column; j < (position.Column + panelexport.panel.GetColumnSpan(control)); j++)
								percentage.Width += (int)panelexport.panel.ColumnStyles[j].Width;
						else percentage.Width = 100;
						// calc width/height of control <= percentage(panel-width/-height) * tab-width/tab-height / 100
						percentage.Width = percentage.Width * tab.TabControl.Width / 100;
						percentage.Height = percentage.Height * tab.TabControl.Height / 100;
						panelWidth.Add(percentage);

						// ...get interface instance
						UserControl uc = (UserControl)control;
						IDockingControl idc = (IDockingControl)uc;
						idc.LoadedByDisplayWizard(testContainer);

						// ...add controls depending on there panel type to add
						Content content;
						// The image index cycles through 0 to 5 as sections are added.
						content = tab.DockingManager.Contents.Add(uc, uc.Name + " " + i.ToString(), tab.ImageList, tab.Count++ % 6);
						content.HideButton = false;
						// set the width/height of docked elements
						Size defSize = controlContainer[controlTypeIndex].UserControl.GetDefaultSize();
						// The default size is in percent of the tab, e.g. 40 by 50 on an 800 by
						// 600 tab gives 320 by 300 pixels.
						int width = Convert.ToInt32(0.01 * defSize.Width * tab.TabControl.Width);
						int height = Convert.ToInt32(0.01 * defSize.Height * tab.TabControl.Height);
						Size defSizeConv = new Size(width, height);
						content.DisplaySize = defSizeConv;
						tab.DockingManager.AddContentWithState(content, GetDockState(controlContainer[controlTypeIndex].UserControl.GetDockStyle()));
					}

					// apply loaded config
					dockingList[currenttabindex].DockingManager.LoadConfigFromArray(panelexport.dockingInfo);

					// write content-collection to xml-file
					XmlTextWriter writer = new XmlTextWriter("DWtest.xml", System.Text.Encoding.UTF8);
					tab.DockingManager.SaveConfigToXml(writer);
					writer.Close();

					// scale displaysizes to new table-size; sizes will empty from previous size as they saved only the values changed from the original size
					for (int i = 0; i < tab.DockingManager.Contents.Count; i++)
					{
						Content content = tab.DockingManager.Contents[i];
						// panelWidth was filled in the order the contents were added, so index i
						// matches content i.
						content.DisplaySize = panelWidth[i];
						content.FloatingSize = panelWidth[i];
						content.DockingManager.Container.MinimumSize = new Size(50, 50);
					}
				}
			}
		}

		/// <summary>
		/// Gets the index of the control.
		/// </summary>
		/// <param name="controlType">The control type.</param>
		/// <returns></returns>
		private int GetControlIndex(Type controlType)
		{
			int i = 0;

			foreach (UserControlClass ucc in controlContainer)
			{
				if (controlType == ucc.GetTypeOf()) return i;
				i++;
			}

			return -1;
		}

		private static State GetDockState(DockStyle s)
		{
			switch (s)
			{
				case DockStyle.Bottom: return State.DockBottom;
				case DockStyle.Left: return State.DockLeft;
				case DockStyle.Right: return State.DockRight;
				case DockStyle.Top: return State.DockTop;
			}
			// Fill and None have no dock edge, so they fall back to the right side.
			return State.DockRight;
		}

		private void testItem_Checkbox_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < TestLayoutPanel.Controls.Count; i++)
			{
				ProtocolEntry pe = ((ProtocolEntry)TestLayoutPanel.Controls[i]);
				if (sender.Equals(pe.checkBox))
				{
					// Row i of TestLayoutPanel is test i, so the row index doubles as the test2tab
					// index.
					if (pe.checkBox.Checked) Associate(i);
					else UnAssociate(i);
				}
			}
		}

		/// <summary>
		/// Handles the Click event of the toolStripMenuItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void toolStripMenuItem_Click(object sender, EventArgs e)
		{
			int index = (int)((ToolStripMenuItem)sender).Tag;

			// index for add single display
			if (index == -2)
			{
				currentTabIndex = AddTab(false);
				tabControl1.SelectedIndex = currentTabIndex;
				return;
			}
			// index for add combined display
			if (index == -1)
			{
				currentTabIndex = AddTab(true);
				tabControl1.SelectedIndex = currentTabIndex;
				this.contextMenuStrip1.Items[1].Enabled = false;
				return;
			}
			// else for add control
			if (currentTabIndex < 0 || currentTabIndex >= dockingList.Count) return;

			// recieve test types to add to displays at init
			List<DWTestType> testList = new List<DWTestType>();
			for (int i = 0; i < test2tab.Count; i++)
			{
				if (test2tab[i] == currentTabIndex)
					testList.Add(testContainer[i].testType);
			}
			// get container
			DockingClass tab = dockingList[currentTabIndex];
			// get instance
			UserControl uc = controlContainer[index].UserControl.Create();
			IDockingControl idc = (IDockingControl)uc;
			idc.LoadedByDisplayWizard(testContainer);
			// add controls depending on there panel type to add
			Content content;
			content = tab.DockingManager.Contents.Add(uc, controlContainer[index].MenuName + " " + Resources.Section + " " + tab.Count,
				tab.ImageList, tab.Count++ % 6);
			content.HideButton = false;
			// set the width/height of docked elements
			Size defSize = controlContainer[index].UserControl.GetDefaultSize();
			int width = Convert.ToInt32(0.01 * defSize.Width * tab.TabControl.Width);
			int height = Convert.ToInt32(0.01 * defSize.Height * tab.TabControl.Height);
			Size defSizeConv = new Size(width, height);
			content.DisplaySize = defSizeConv;
			tab.DockingManager.AddContentWithState(content, GetDockState(controlContainer[index].UserControl.GetDockStyle()));
		}

		private void Associate(int checkIndex)
		{
			test2tab[checkIndex] = currentTabIndex;
		}

		private void UnAssociate(int checkIndex)
		{
			test2tab[checkIndex] = -1;
		}

		/// <summary>
		/// Updates the assignment.
		/// </summary>
		private void UpdateAssignment()
		{
			for (int i = 0; i < TestLayoutPanel.Controls.Count; i++)
			{
				ProtocolEntry pe = ((ProtocolEntry)TestLayoutPanel.Controls[i]);
				// Only unassigned tests may be ticked here. UpdateCheckMarks then unlocks the ones
				// on the current tab.
				if (test2tab[i] < 0) pe.checkBox.Enabled = true;
				else pe.checkBox.Enabled = false;
			}
		}

		/// <summary>
		/// Updates the check marks.
		/// </summary>
		private void UpdateCheckMarks()
		{
			UpdateAssignment();

			for (int i = 0; i < TestLayoutPanel.Controls.Count; i++)
			{
				ProtocolEntry pe = ((ProtocolEntry)TestLayoutPanel.Controls[i]);

				// On the combined tab the boxes only show whether a test feeds any display and
				// cannot be changed.
				if (currentTabIndex == combinedTabIndex)
				{
					if (test2tab[i] == -1) pe.checkBox.Checked = false;
					else pe.checkBox.Checked = true;
					pe.checkBox.Enabled = false;
				}
				else if (test2tab[i] == currentTabIndex)
				{
					pe.checkBox.Checked = true;
					pe.checkBox.Enabled = true;
				}
				else if (test2tab[i] == -1)
				{
					pe.checkBox.Checked = false;
					pe.checkBox.Enabled = true;
				}
				else
				{
					// A test assigned to another display shows checked but locked, so each test
					// feeds at most one display.
					pe.checkBox.Checked = true;
					pe.checkBox.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Handles the SelectedIndexChanged event of the tabControl1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			TabControl temptab = (TabControl)sender;
			currentTabIndex = temptab.SelectedIndex;
			UpdateCheckMarks();
		}

		/// <summary>
		/// Handles the Click event of the buttonOK control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// check if a tab with elements but without tests exists
			for (int i = 0; i < dockingList.Count; i++)
			{
				// skip combined tab
				if (i == combinedTabIndex) continue;
				int count = 0;
				foreach (int index in test2tab)
					if (index == i) count++;
				List<DockingData> dockings = dockingList[i].GetElements();
				if (count == 0 && dockings.Count > 0)
				{
					// The OK button carries DialogResult.OK from the designer. Resetting it to
					// None keeps the dialog open so the user can assign tests.
					this.DialogResult = DialogResult.None;
					Common.UI.MessageBox.Show(Resources.str_DisplayWithoutAssoc, Resources.str_DisplayWizard, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			List<PanelExport> newPanels = new List<PanelExport>();

			// handle user control
			Point destPoint = dockingList.Count > 0 ? dockingList[0].TabControl.PointToScreen(new Point(0, 0)) : Point.Empty;
			int exportIndex = 0;
			for (int i = 0; i < dockingList.Count; i++)
			{
				if (dockingList[i].GetElements().Count > 0)
				{
					tabControl1.SelectedIndex = i;
					List<DockingData> dda = dockingList[i].GetElements();
					for (int j = 0; j < dda.Count; j++)
					{
						dda[j].XPos -= destPoint.X;
						dda[j].YPos -= destPoint.Y;
					}
					PanelExport export = ParseDockInfo(dda, dockingList[i].GetDockingInfo());
					// mark combined display
					if (combinedTabIndex == i)
						export.Type = DisplayType.CombinedDisplay;
					newPanels.Add(export);
					exportIndex++;
				}
				else
				{
					for (int j = 0; j < test2tab.Count; j++)
					{
						// Empty tabs are not exported, so test assignments are renumbered to
						// export positions. Tests on the dropped tab are cleared and tests on
						// later tabs shift down by one. exportIndex counts only exported panels, so it
						// matches values already shifted.
						if (test2tab[j] == exportIndex) test2tab[j] = -1;
						else if (test2tab[j] > exportIndex) test2tab[j]--;
					}
				}
			}

			Panels = newPanels;
			for (int j = 0; j < test2tab.Count; j++)
				if (test2tab[j] >= 0)
				{
					// test2tab now holds export positions, so each test is recorded on the panel
					// it feeds.
					Panels[test2tab[j]].associatedDisplays.Add(j);
				}

			showInCombinedView = checkBoxRunCombined.Checked;
			endWithCombinedView = checkBoxEndCombined.Checked;

			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// add some dock info from .dwd-file
		/// </summary>
		/// <param name="list">all docking info about a single tab</param>
		/// <param name="dockInfo">byte-array for dockinginfo</param>
		/// <returns>panelexportstructure for the tab-content</returns>
		private static PanelExport ParseDockInfo(List<DockingData> list, byte[] dockInfo)
		{
			// The distinct top and left edges of the docked elements become the row and column
			// boundaries of the table.
			List<int> row = new List<int>();
			List<int> col = new List<int>();

			// These end up as the far right and bottom edges across all elements.
			int maxWidth = 1;
			int maxHeight = 1;

			int i;
			for (i = 0; i < list.Count; i++)
			{
				if (!row.Contains(list[i].YPos))
					row.Add(list[i].YPos);
				if (!col.Contains(list[i].XPos))
					col.Add(list[i].XPos);

				if (list[i].XPos + list[i].Width > maxWidth)
					maxWidth = list[i].XPos + list[i].Width;
				if (list[i].YPos + list[i].Height > maxHeight)
					maxHeight = list[i].YPos + list[i].Height;
			}
			row.Sort();
			col.Sort();
			// widht and height fixes
			for (i = 0; i < list.Count; i++)
			{
				int rightEdge = list[i].XPos + list[i].Width;
				// Snaps the element's right edge to the first column start beyond it, e.g. columns
				// 0 and 205 with an element at 0 of width 200 give width 205. With no column
				// beyond, the edge extends to maxWidth.
				foreach (int columnStart in col)
				{
					if (rightEdge < columnStart)
					{
						list[i].Width = columnStart - list[i].XPos;
						rightEdge = -1;
						break;
					}
				}
				if (rightEdge != -1) list[i].Width = maxWidth - list[i].XPos;

				int bottomEdge = list[i].YPos + list[i].Height;
				foreach (int rowStart in row)
				{
					if (bottomEdge < rowStart)
					{
						list[i].Height = rowStart - list[i].YPos;
						bottomEdge = -1;
						break;
					}
				}
				if (bottomEdge != -1) list[i].Height = maxHeight - list[i].YPos;
			}
			// fill panel
			PanelExport export = new PanelExport();
			export.panel.BackColor = System.Drawing.Color.Transparent;
			export.dockingInfo = dockInfo;
			// set columns (width)
			for (i = 0; i < col.Count; i++)
			{
				int percent = 0;
				// last element?
				if (i == col.Count - 1)
					percent = Convert.ToInt32(100d * (maxWidth - col[i]) / (maxWidth - col[0]));
				else
					percent = Convert.ToInt32(100d * (col[i + 1] - col[i]) / (maxWidth - col[0]));

				// A column of at most emptyCellSize percent that no element fills exactly is
				// merged away instead of getting its own style, so ColumnStyles stays in step with
				// col.
				if (percent <= emptyCellSize)
				{
					bool empty = true;
					foreach (var d in list)
						if ((d.XPos == col[i]) && ((i == col.Count - 1) || (col[i] + d.Width == col[i + 1])))
							empty = false;
					if (empty)
					{
						if (i < col.Count - 1)
						{
							// Elements starting at the next boundary are pulled back to this one
							// and widened. The next boundary then takes this value, this entry is
							// dropped, and the same index is checked again.
							for (int j = 0; j < list.Count; j++)
							{
								if (list[j].XPos == col[i + 1])
								{
									list[j].XPos = col[i];
									list[j].Width += (col[i + 1] - col[i]);
								}
								if (list[j].XPos + list[j].Width == col[i])
									list[j].Width -= (col[i + 1] - col[i]);
							}
							col[i + 1] = col[i];
						}
						col.RemoveAt(i);
						i--;
						continue;
					}
				}

				export.panel.ColumnStyles.Add(
					new ColumnStyle(SizeType.Percent, percent)
				);
			}
			// set rows (height)
			for (i = 0; i < row.Count; i++)
			{
				int percent = 0;
				// last element?
				if (i == row.Count - 1)
					percent = Convert.ToInt16(100d * (maxHeight - row[i]) / (maxHeight - row[0]));
				else
					percent = Convert.ToInt16(100d * (row[i + 1] - row[i]) / (maxHeight - row[0]));

				// Narrow empty rows are merged the same way as columns.
				if (percent <= emptyCellSize)
				{
					bool empty = true;
					foreach (DockingData d in list)
						if ((d.YPos == row[i]) && ((i == row.Count - 1) || (row[i] + d.Height == row[i + 1])))
							empty = false;
					if (empty)
					{
						if (i < row.Count - 1)
						{
							for (int j = 0; j < list.Count; j++)
							{
								if (list[j].YPos == row[i + 1])
								{
									list[j].YPos = row[i];
									list[j].Height += (row[i + 1] - row[i]);
								}
								if (list[j].YPos + list[j].Height == row[i])
									list[j].Height -= (row[i + 1] - row[i]);
							}
							row[i + 1] = row[i];
						}
						row.RemoveAt(i);
						i--;
						continue;
					}
				}

				export.panel.RowStyles.Add(
					new RowStyle(SizeType.Percent, percent)
				);
			}
			// set controls
			for (i = 0; i < list.Count; i++)
			{
				Control dockControl = list[i].Control;
				dockControl.Dock = DockStyle.Fill;

				int startColumn = -1;
				int startRow = -1;
				int rowSpan = 1;
				int columnSpan = 1;
				int j;
				// startRow is the row where the element starts, and rowSpan is the number of rows before
				// its bottom edge, e.g. rows 0, 100, 200 and an element at 0 with height 200 give
				// row 0, span 2.
				for (j = 0; j < row.Count; j++)
				{
					if (startRow >= 0)
					{
						if (row[j] >= (list[i].YPos + list[i].Height))
						{
							break;
						}
						rowSpan++;
					}
					if (row[j] == list[i].YPos)
						startRow = j;
				}
				for (j = 0; j < col.Count; j++)
				{
					if (startColumn >= 0)
					{
						if (col[j] >= (list[i].XPos + list[i].Width))
						{
							break;
						}
						columnSpan++;
					}
					if (col[j] == list[i].XPos)
						startColumn = j;
				}
				// If no boundary matches, startColumn or startRow stays -1 and the control gets no fixed cell.
				// Loading treats such a control as full size.
				export.panel.Controls.Add(dockControl, startColumn, startRow);
				export.panel.SetColumnSpan(dockControl, columnSpan);
				export.panel.SetRowSpan(dockControl, rowSpan);
			}
			// return export structure with tableLayout-panel element
			return export;
		}

		/// <summary>
		/// closing form may call unload for controls
		/// </summary>
		private void DisplayWizardForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (Panels != null)
				for (int i = 0; i < Panels.Count; i++)
				{
					PanelExport per = Panels[i];
					// Every control in Panels must implement IDockingControl for this cast.
					foreach (var o in per.panel.Controls)
						((IDockingControl)o).UnloadedByDisplayWizard();
				}
		}
	}
}
