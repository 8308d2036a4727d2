/*
 * A WinForms user control that shows the tag points of one ear for the ESRT test at
 * CurrentTestIndex, one TagLineItem row per marker, in a table layout. Rows are rebuilt from
 * TestDataManager whenever EarSide is set or Activate or ReloadMarkers runs, and AddMarker appends
 * a single row without a reload. When a row asks to rename or delete, the list returned by
 * GetTagPoints is changed first and then the table raises its own matching event. Scroll requests
 * from rows are passed on unchanged.
 */
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ImpTestUI.ESRT
{
    public class TagLineTable : UserControl
    {
        private readonly Color blue;
        private readonly Color red;
        /// <summary>
        /// Every marker row spans all three columns, like the title panel in row 0.
        /// </summary>
        private const int ColumnCount = 3;
        /// <summary>
        /// Pixel height added or removed per marker row, on top of the 85-pixel header area.
        /// </summary>
        private const int ItemHeight = 30;
        private ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide earSide;

        public delegate void ScrollToMarkerHandler(Guid id);

        public event ScrollToMarkerHandler OnScrollToMarkerRequest;
        public event TagLineItem.DeleteMarkerHandler OnDeleteMarkerRequest;
        public event TagLineItem.UpdateMarkerHandler OnUpdateMarkerRequest;

        public TagLineTable()
        {
            InitializeComponent();

            UpdateResources();

            // These must be assigned before EarSide is set, because its setter picks the title
            // colour from them.
            blue = ZALNERO.Common.UI.Colors.Blue;
            red = ZALNERO.Common.UI.Colors.Red;

            // Setting EarSide already runs ReloadMarkers, here with CurrentTestIndex still 0.
            EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right;

            tableLayoutPanel1.SuspendLayout();
            // Three rows with fresh ids and made-up texts go into rows 2 to 4 and only subscribe
            // to delete; RowCount becomes 3 + 3 = 6 and height 85 + 30 × 3 = 175.
            int markersCount = ColumnCount;
            int rowCounted = 2;
            for (int i = 0; i < markersCount; i++)
            {
                var tagLineItem = new TagLineItem(Guid.NewGuid(), $"{i}", $"freq{i}", true);
                tagLineItem.OnDeleteMarkerRequest += RemoveMarker;
                tagLineItem.Dock = DockStyle.Fill;
                tagLineItem.EarSide = earSide;
                tableLayoutPanel1.Controls.Add(tagLineItem, 0, rowCounted++);
                tableLayoutPanel1.SetColumnSpan(tagLineItem, ColumnCount);
            }
            tableLayoutPanel1.RowCount = markersCount + 3;
            tableLayoutPanel1.Height = 85 + (ItemHeight * markersCount);
            tableLayoutPanel1.ResumeLayout();
        }

        private void UpdateResources()
        {
            labelRejSweeps.Text = ImpCommon.Properties.Resources.ElectrodeTableHeader;
        }

        /// <summary>
        /// Write-only: Right gives a red title, any other side blue, and the rows are rebuilt for
        /// the new side.
        /// </summary>
        public ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide EarSide
        {
            set
            {
                earSide = value;
                labelTitle.ForeColor = value == ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right ? red : blue;

                ReloadMarkers();
            }
        }

        private void panel1_Resize(object sender, EventArgs e)
        {
            // While the scroll panel's second control is visible, the table is made 12 pixels
            // narrower than the scroll panel.
            if (scrollPanel1.Controls[1].Visible)
            {
                tableLayoutPanel1.Width = scrollPanel1.Width - 12;
            }
            else
            {
                tableLayoutPanel1.Width = scrollPanel1.Width;
            }
        }

        /// <summary>
        /// Set index in order to know which data is being monitored.
        /// </summary>
        public int CurrentTestIndex { private get; set; }

        /// <summary>
        /// Read only when rows are created, so a change affects only rows built afterwards.
        /// </summary>
        public bool IsEditable { private get; set; }

        public void Activate()
        {
            ReloadMarkers();
        }

        /// <summary>
        /// Show persisted markers on screen
        /// </summary>
        public void ReloadMarkers()
        {
            tableLayoutPanel1.SuspendLayout();
            // Clear also removes the designer header panels, so they are put back in the cells
            // InitializeComponent gave them before the marker rows are added.
            tableLayoutPanel1.Controls.Clear();
            tableLayoutPanel1.Controls.Add(panel2, 0, 1);
            tableLayoutPanel1.Controls.Add(panel22, 0, 0);
            tableLayoutPanel1.Controls.Add(panel9, 1, 1);
            // Height restarts at 85 and grows by ItemHeight per marker; for example, 4 markers
            // give 85 + 120 = 205.
            tableLayoutPanel1.Height = 85;
            var markers = GetTagPoints();
            var count = 1;
            foreach (var marker in markers)
            {
                // Numbering starts at 1, and the row's Name is the marker id so RemoveMarker can
                // find it with RemoveByKey.
                var tagLineItem = new TagLineItem(marker.Id, $"{count++}", marker.Name ?? "", IsEditable) { Dock = DockStyle.Fill, EarSide = earSide, Name = marker.Id.ToString() };
                tagLineItem.OnDeleteMarkerRequest += RemoveMarker;
                tagLineItem.OnUpdateMarkerRequest += UpdateMarker;
                tagLineItem.OnScrollToMarkerRequest += (id) => OnScrollToMarkerRequest?.Invoke(id);
                tableLayoutPanel1.Controls.Add(tagLineItem);
                tableLayoutPanel1.SetColumnSpan(tagLineItem, ColumnCount);
                tableLayoutPanel1.Height += ItemHeight;
            }
            tableLayoutPanel1.ResumeLayout();
        }

        public void AddMarker(Guid id, string name)
        {
            tableLayoutPanel1.SuspendLayout();
            // The number shown is the current tag point count, so it matches the new row's
            // position when the point is already in the list; two existing points plus the new one
            // give "3".
            var tagLineItem = new TagLineItem(id, $"{GetTagPoints().Count}", name ?? "", IsEditable) { Dock = DockStyle.Fill, EarSide = earSide, Name = id.ToString() };
            tagLineItem.OnDeleteMarkerRequest += RemoveMarker;
            tagLineItem.OnUpdateMarkerRequest += UpdateMarker;
            tagLineItem.OnScrollToMarkerRequest += (guid) => OnScrollToMarkerRequest?.Invoke(guid);
            tableLayoutPanel1.Controls.Add(tagLineItem);
            tableLayoutPanel1.SetColumnSpan(tagLineItem, ColumnCount);
            tableLayoutPanel1.Height += ItemHeight;
            tableLayoutPanel1.ResumeLayout();
        }

        /// <summary>
        /// Looks up the tag point by id; if none is found it breaks into an attached debugger and
        /// returns without raising an event. Otherwise it removes the point, renames it and inserts
        /// it back at the same index, so the order is kept.
        /// </summary>
        private void UpdateMarker(Guid id, string newName)
        {
            var tagPoints = GetTagPoints();
            var tagPoint = tagPoints.FirstOrDefault(x => x.Id.Equals(id));
            var tagPointIndex = tagPoints.IndexOf(tagPoint);
            if (tagPointIndex < 0)
            {
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
                return;
            }
            tagPoints.Remove(tagPoint);
            tagPoint.Name = newName;
            tagPoints.Insert(tagPointIndex, tagPoint);
            OnUpdateMarkerRequest?.Invoke(id, newName);
        }

        /// <summary>
        /// Removes the tag point from the list and its row by key, shrinks the table by one
        /// ItemHeight, renumbers the remaining rows 1 to n in control order, and then raises
        /// OnDeleteMarkerRequest. Deleting the second of three rows leaves the labels "1" and "2".
        /// </summary>
        private void RemoveMarker(Guid id)
        {
            var tagPoints = GetTagPoints();
            var tagPoint = tagPoints.FirstOrDefault(x => x.Id.Equals(id));
            tagPoints.Remove(tagPoint);
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel1.Controls.RemoveByKey(id.ToString());
            tableLayoutPanel1.Height -= ItemHeight;
            var count = 0;
            foreach (var control in tableLayoutPanel1.Controls)
            {
                if (control is TagLineItem tagLineItem)
                {
                    tagLineItem.Index = (++count).ToString();
                }
            }
            tableLayoutPanel1.ResumeLayout();

            OnDeleteMarkerRequest?.Invoke(id);
        }

        /// <summary>
        /// Returns the Left or Right tag point list of the ESRT test data at CurrentTestIndex;
        /// callers change this list directly. Null or non-ESRT data gives a new empty list, so
        /// edits to it go nowhere.
        /// </summary>
        private IList<TagPoint> GetTagPoints()
        {
            var testData = TestDataManager.Instance().GetTestData(CurrentTestIndex);
            if (!(testData is null) && testData.TestType == TestType.ESRT)
            {
                var esrtTestData = (ESRTTestData)testData;

                List <TagPoint> markerData = new List<TagPoint>();
                // For a side that is neither Left nor Right, the new empty list is returned.
                if (earSide == ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left)
                {
                    markerData = esrtTestData.LeftTagPoints;
                }
                if (earSide == ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right)
                {
                    markerData = esrtTestData.RightTagPoints;
                }
                return markerData;
            }

            return new List<TagPoint>();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagLineTable));
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.scrollPanel1 = new ZALNERO.Common.UI.ScrollPanel();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.panel2 = new ZALNERO.Common.UI.Panel();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.panel22 = new ZALNERO.Common.UI.Panel();
            this.labelTitle = new ZALNERO.Common.UI.Label();
            this.panel9 = new ZALNERO.Common.UI.Panel();
            this.labelRejSweeps = new ZALNERO.Common.UI.Label();
            panel1.SuspendLayout();
            scrollPanel1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel2.SuspendLayout();
            panel22.SuspendLayout();
            panel9.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(scrollPanel1);
            resources.ApplyResources(panel1, "panel1");
            panel1.DropShadow = true;
            panel1.Name = "panel1";
            panel1.RoundCorners = ZALNERO.Common.UI.Corners.All;
            panel1.Resize += panel1_Resize;
            // 
            // scrollPanel1
            // 
            resources.ApplyResources(scrollPanel1, "scrollPanel1");
            scrollPanel1.Controls.Add(tableLayoutPanel1);
            scrollPanel1.Name = "scrollPanel1";
            scrollPanel1.ScrollPaintType = ZALNERO.Common.UI.HScrollBar.PaintTypes.Opaque;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(panel2, 0, 1);
            tableLayoutPanel1.Controls.Add(panel22, 0, 0);
            tableLayoutPanel1.Controls.Add(panel9, 1, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            panel2.Controls.Add(label2);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            panel2.RoundCorners = ZALNERO.Common.UI.Corners.LeftMiddle;
            // 
            // label2
            // 
            label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            label2.BorderWidth = 1F;
            resources.ApplyResources(label2, "label2");
            label2.ForeColor = System.Drawing.Color.Black;
            label2.Name = "label2";
            label2.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Outlined3d;
            label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label2.SubIndicatorItem01 = true;
            label2.SubText = "";
            label2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // panel22
            // 
            tableLayoutPanel1.SetColumnSpan(panel22, 3);
            panel22.Controls.Add(labelTitle);
            resources.ApplyResources(panel22, "panel22");
            panel22.Name = "panel22";
            // 
            // labelTitle
            // 
            resources.ApplyResources(labelTitle, "labelTitle");
            labelTitle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            labelTitle.BorderWidth = 1F;
            labelTitle.ForeColor = System.Drawing.Color.Black;
            labelTitle.Name = "labelTitle";
            labelTitle.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Outlined3d;
            labelTitle.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            labelTitle.SubIndicatorItem01 = true;
            labelTitle.SubText = "";
            labelTitle.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // panel9
            // 
            panel9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            tableLayoutPanel1.SetColumnSpan(panel9, 2);
            panel9.Controls.Add(labelRejSweeps);
            resources.ApplyResources(panel9, "panel9");
            panel9.Name = "panel9";
            panel9.RoundCorners = ZALNERO.Common.UI.Corners.RightTop;
            // 
            // labelRejSweeps
            // 
            labelRejSweeps.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            labelRejSweeps.BorderWidth = 1F;
            resources.ApplyResources(labelRejSweeps, "labelRejSweeps");
            labelRejSweeps.ForeColor = System.Drawing.Color.Black;
            labelRejSweeps.Name = "labelRejSweeps";
            labelRejSweeps.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Outlined;
            labelRejSweeps.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            labelRejSweeps.SubIndicatorItem01 = true;
            labelRejSweeps.SubText = "";
            labelRejSweeps.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // TagLineTable
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(panel1);
            Name = "TagLineTable";
            panel1.ResumeLayout(false);
            scrollPanel1.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel22.ResumeLayout(false);
            panel9.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private ZALNERO.Common.UI.Panel panel1;
        /// <summary>
        /// Holds the header panels (panel22 in row 0, panel2 and panel9 in row 1) followed by the
        /// marker rows.
        /// </summary>
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.Panel panel22;
        private ZALNERO.Common.UI.Label labelTitle;
        private ZALNERO.Common.UI.ScrollPanel scrollPanel1;
        private ZALNERO.Common.UI.Panel panel2;
        private ZALNERO.Common.UI.Label label2;
        private ZALNERO.Common.UI.Panel panel9;
        private ZALNERO.Common.UI.Label labelRejSweeps;
    }
}
