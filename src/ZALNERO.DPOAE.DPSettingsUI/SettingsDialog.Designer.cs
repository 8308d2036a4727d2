namespace ZALNERO.DPOAE.DPSettingsUI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    /// <summary>
    ///   Summary description for SettingsDialog.
    /// </summary>
    public partial class SettingsDialog
    {

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
		
		#region Windows Form Designer generated code
		/// <summary>
		///   Required method for Designer support.  Do not modify
		///   the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
      this.buttonOK = new ZALNERO.Common.UI.Button();
      this.buttonCancel = new ZALNERO.Common.UI.Button();
      this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
      this.menuGroupBox2 = new ZALNERO.Common.UI.MenuGroupBox();
      this.buttonCommonSettings = new ZALNERO.Common.UI.Button();
      this.testListView = new ZALNERO.Common.UI.ListView();
      this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.TestTypeImages = new System.Windows.Forms.ImageList(this.components);
      this.panel1 = new ZALNERO.Common.UI.ScrollPanel();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.tableLayoutPanel1.SuspendLayout();
      this.menuGroupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonOK
      // 
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.menuGroupBox2, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // menuGroupBox2
      // 
      this.menuGroupBox2.CanToggle = false;
      this.menuGroupBox2.CaptionAlignment = System.Drawing.StringAlignment.Center;
      this.menuGroupBox2.CaptionFormatFlag = ZALNERO.Common.UI.MenuGroupBox.FormatFlag.None;
      this.menuGroupBox2.CaptionStyle = ZALNERO.Common.UI.MenuGroupBox.CaptionStyleEnum.Normal;
      this.menuGroupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.menuGroupBox2.Controls.Add(this.buttonCommonSettings);
      this.menuGroupBox2.Controls.Add(this.testListView);
      resources.ApplyResources(this.menuGroupBox2, "menuGroupBox2");
      this.menuGroupBox2.ForeColor = System.Drawing.Color.White;
      this.menuGroupBox2.HideControlsInCaption = false;
      this.menuGroupBox2.Name = "menuGroupBox2";
      this.menuGroupBox2.RoundedCorners = ZALNERO.Common.UI.Corners.TopLeft | ZALNERO.Common.UI.Corners.TopRight | ZALNERO.Common.UI.Corners.BottomLeft | ZALNERO.Common.UI.Corners.BottomRight;
      // 
      // buttonCommonSettings
      // 
      resources.ApplyResources(this.buttonCommonSettings, "buttonCommonSettings");
      this.buttonCommonSettings.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonCommonSettings.Name = "buttonCommonSettings";
      this.buttonCommonSettings.Click += new System.EventHandler(this.buttonCommonSettings_Click);
      // 
      // testListView
      // 
      resources.ApplyResources(this.testListView, "testListView");
      this.testListView.BackColor = System.Drawing.SystemColors.Window;
      this.testListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.testListView.CausesValidation = false;
      this.testListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
      this.testListView.HideSelection = false;
      this.testListView.MultiSelect = false;
      this.testListView.Name = "testListView";
      this.testListView.Scrollable = false;
      this.testListView.ShowGroups = false;
      this.testListView.SmallImageList = this.TestTypeImages;
      this.testListView.UseCompatibleStateImageBehavior = false;
      this.testListView.SelectedIndexChanged += new System.EventHandler(this.testListView_SelectedIndexChanged);
      // 
      // columnHeader1
      // 
      resources.ApplyResources(this.columnHeader1, "columnHeader1");
      // 
      // TestTypeImages
      // 
      this.TestTypeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TestTypeImages.ImageStream")));
      this.TestTypeImages.TransparentColor = System.Drawing.Color.Transparent;
      this.TestTypeImages.Images.SetKeyName(0, "dsl_logo.bmp");
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      this.panel1.ScrollPaintType = ZALNERO.Common.UI.HScrollBar.PaintTypes.Window_Paint;
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "");
      this.imageList1.Images.SetKeyName(1, "");
      this.imageList1.Images.SetKeyName(2, "");
      this.imageList1.Images.SetKeyName(3, "");
      this.imageList1.Images.SetKeyName(4, "");
      this.imageList1.Images.SetKeyName(5, "");
      this.imageList1.Images.SetKeyName(6, "");
      this.imageList1.Images.SetKeyName(7, "");
      this.imageList1.Images.SetKeyName(8, "");
      // 
      // SettingsDialog
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SettingsDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.tableLayoutPanel1.ResumeLayout(false);
      this.menuGroupBox2.ResumeLayout(false);
      this.ResumeLayout(false);
    }
		#endregion
        private IContainer components;
        private ZALNERO.Common.UI.Button buttonOK;
        private ZALNERO.Common.UI.Button buttonCancel;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBox2;
        private ImageList TestTypeImages;
        private ZALNERO.Common.UI.ListView testListView;
        private ColumnHeader columnHeader1;
        private ImageList imageList1;
        private ZALNERO.Common.UI.ScrollPanel panel1;
        private ZALNERO.Common.UI.Button buttonCommonSettings;
    }

  public enum SeriesType
  {
    Frequencies,
    Levels
  }
}
