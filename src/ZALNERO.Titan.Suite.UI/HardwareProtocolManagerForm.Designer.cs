#pragma warning disable 1591

namespace ZALNERO.Titan.Suite.UI
{
    partial class HardwareProtocolManagerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HardwareProtocolManagerForm));
            this.tableLayoutPanel2 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.groupBox9 = new ZALNERO.Common.UI.GroupBox();
            this.buttonDown = new ZALNERO.Common.UI.Button();
            this.buttonUp = new ZALNERO.Common.UI.Button();
            this.listHwProtocols = new ZALNERO.Common.UI.ListView();
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonRemove = new ZALNERO.Common.UI.Button();
            this.buttonAdd = new ZALNERO.Common.UI.Button();
            this.groupBox10 = new ZALNERO.Common.UI.GroupBox();
            this.listProtocols = new ZALNERO.Common.UI.ListView();
            this.buttonApply = new ZALNERO.Common.UI.Button();
            this.buttonOK = new ZALNERO.Common.UI.Button();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.groupBox9, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.buttonAdd, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupBox10, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // groupBox9
            // 
            this.groupBox9.CaptionFormat = ZALNERO.Common.UI.Wrap.No;
            this.groupBox9.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox9.Controls.Add(this.buttonDown);
            this.groupBox9.Controls.Add(this.buttonUp);
            this.groupBox9.Controls.Add(this.listHwProtocols);
            this.groupBox9.Controls.Add(this.buttonRemove);
            resources.ApplyResources(this.groupBox9, "groupBox9");
            this.groupBox9.ForeColor = System.Drawing.Color.White;
            this.groupBox9.MakeRoomForImage = false;
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.SmallControl;
            this.groupBox9.TabStop = false;
            // 
            // buttonDown
            // 
            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonUp
            // 
            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // listHwProtocols
            // 
            resources.ApplyResources(this.listHwProtocols, "listHwProtocols");
            this.listHwProtocols.CausesValidation = false;
            this.listHwProtocols.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
            this.listHwProtocols.HideSelection = false;
            this.listHwProtocols.Name = "listHwProtocols";
            this.listHwProtocols.ShowGroups = false;
            this.listHwProtocols.UseCompatibleStateImageBehavior = false;
            this.listHwProtocols.View = System.Windows.Forms.View.List;
            this.listHwProtocols.SelectedIndexChanged += new System.EventHandler(this.listHwProtocols_SelectedIndexChanged);
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // groupBox10
            // 
            this.groupBox10.CaptionFormat = ZALNERO.Common.UI.Wrap.No;
            this.groupBox10.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox10.Controls.Add(this.listProtocols);
            resources.ApplyResources(this.groupBox10, "groupBox10");
            this.groupBox10.ForeColor = System.Drawing.Color.White;
            this.groupBox10.MakeRoomForImage = false;
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.SmallControl;
            this.groupBox10.TabStop = false;
            // 
            // listProtocols
            // 
            resources.ApplyResources(this.listProtocols, "listProtocols");
            this.listProtocols.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listProtocols.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listProtocols.Groups1")))});
            this.listProtocols.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listProtocols.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listProtocols.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listProtocols.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listProtocols.Items3")))});
            this.listProtocols.Name = "listProtocols";
            this.listProtocols.TileSize = new System.Drawing.Size(230, 15);
            this.listProtocols.UseCompatibleStateImageBehavior = false;
            this.listProtocols.View = System.Windows.Forms.View.Tile;
            this.listProtocols.DoubleClick += new System.EventHandler(this.listProtocols_DoubleClick);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOK.Name = "buttonOK";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // HardwareProtocolManagerForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Teal;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.tableLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "HardwareProtocolManagerForm";
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HardwareProtocolManagerForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.HardwareProtocolManagerForm_FormClosed);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZALNERO.Common.UI.GroupBox groupBox10;
        private ZALNERO.Common.UI.ListView listProtocols;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel2;
        private ZALNERO.Common.UI.GroupBox groupBox9;
        private ZALNERO.Common.UI.Button buttonDown;
        private ZALNERO.Common.UI.Button buttonUp;
        private ZALNERO.Common.UI.ListView listHwProtocols;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private ZALNERO.Common.UI.Button buttonRemove;
        private ZALNERO.Common.UI.Button buttonAdd;
        private ZALNERO.Common.UI.Button buttonApply;
        private ZALNERO.Common.UI.Button buttonOK;
        private ZALNERO.Common.UI.Button buttonCancel;
    }
}
