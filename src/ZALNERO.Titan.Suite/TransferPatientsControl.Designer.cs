namespace ZALNERO.Titan.Suite
{
	public partial class TransferPatientsControl
	{
		private System.ComponentModel.IContainer components;

		private ZALNERO.Common.UI.Button buttonAdd;
		private ZALNERO.Common.UI.Button buttonApply;
		private ZALNERO.Common.UI.Button buttonDown;
		private ZALNERO.Common.UI.Button buttonUp;
		private ZALNERO.Common.UI.Button buttonRemove;
		private ZALNERO.Common.UI.ListView listDbPatients;
		private ZALNERO.Common.UI.GroupBox groupBoxSearch;
		private System.Windows.Forms.ColumnHeader columnHeaderLastName;
		private System.Windows.Forms.ColumnHeader columnHeaderFirstName;
		private System.Windows.Forms.ColumnHeader columnHeaderBirthDate;
		private System.Windows.Forms.ColumnHeader columnHeaderAddress;
		private System.Windows.Forms.ColumnHeader columnHeaderZip;
		private ZALNERO.Common.UI.ComboBox comboBoxSearchField;
		private ZALNERO.Common.UI.Label searchLabel;
		private ZALNERO.Common.UI.Label fieldLabel;
		private ZALNERO.Common.UI.ListView listHwPatients;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private ZALNERO.Common.UI.GroupBox groupBox1;
		private System.Windows.Forms.ColumnHeader columnHeaderTelephone;
		private ZALNERO.Common.UI.Button buttonResetClientCounter;
		private ZALNERO.Common.UI.TextBox textBoxSearchText;
		private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
		private ZALNERO.Common.UI.GroupBox groupBox2;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferPatientsControl));
			this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
			this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
			this.groupBoxSearch = new ZALNERO.Common.UI.GroupBox();
			this.textBoxSearchText = new ZALNERO.Common.UI.TextBox();
			this.listDbPatients = new ZALNERO.Common.UI.ListView();
			this.columnHeaderLastName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFirstName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderBirthDate = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderAddress = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderZip = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderTelephone = new System.Windows.Forms.ColumnHeader();
			this.searchLabel = new ZALNERO.Common.UI.Label();
			this.comboBoxSearchField = new ZALNERO.Common.UI.ComboBox();
			this.fieldLabel = new ZALNERO.Common.UI.Label();
			this.buttonAdd = new ZALNERO.Common.UI.Button();
			this.groupBox2 = new ZALNERO.Common.UI.GroupBox();
			this.buttonResetClientCounter = new ZALNERO.Common.UI.Button();
			this.buttonDown = new ZALNERO.Common.UI.Button();
			this.buttonRemove = new ZALNERO.Common.UI.Button();
			this.listHwPatients = new ZALNERO.Common.UI.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.buttonUp = new ZALNERO.Common.UI.Button();
			this.buttonApply = new ZALNERO.Common.UI.Button();
			this.groupBox1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBoxSearch.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
			this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBox1.Controls.Add(this.tableLayoutPanel1);
			this.groupBox1.Controls.Add(this.buttonApply);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.MakeRoomForImage = false;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Plain;
			this.groupBox1.TabStop = false;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.groupBoxSearch, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonAdd, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.groupBox2, 2, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// groupBoxSearch
			// 
			this.groupBoxSearch.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
			this.groupBoxSearch.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBoxSearch.Controls.Add(this.textBoxSearchText);
			this.groupBoxSearch.Controls.Add(this.listDbPatients);
			this.groupBoxSearch.Controls.Add(this.searchLabel);
			this.groupBoxSearch.Controls.Add(this.comboBoxSearchField);
			this.groupBoxSearch.Controls.Add(this.fieldLabel);
			resources.ApplyResources(this.groupBoxSearch, "groupBoxSearch");
			this.groupBoxSearch.MakeRoomForImage = false;
			this.groupBoxSearch.Name = "groupBoxSearch";
			this.groupBoxSearch.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Outline;
			this.groupBoxSearch.TabStop = false;
			// 
			// textBoxSearchText
			// 
			this.textBoxSearchText.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
			this.textBoxSearchText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
			resources.ApplyResources(this.textBoxSearchText, "textBoxSearchText");
			this.textBoxSearchText.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.textBoxSearchText.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxSearchText.Name = "textBoxSearchText";
			this.textBoxSearchText.TextBackColor = System.Drawing.SystemColors.Window;
			this.textBoxSearchText.TextChanged += new System.EventHandler(this.textBoxSearchText_TextChanged);
			// 
			// listDbPatients
			// 
			this.listDbPatients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderLastName,
			this.columnHeaderFirstName,
			this.columnHeaderBirthDate,
			this.columnHeaderAddress,
			this.columnHeaderZip,
			this.columnHeaderTelephone});
			resources.ApplyResources(this.listDbPatients, "listDbPatients");
			this.listDbPatients.FullRowSelect = true;
			this.listDbPatients.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.listDbPatients.HideSelection = false;
			this.listDbPatients.Name = "listDbPatients";
			this.listDbPatients.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listDbPatients.UseCompatibleStateImageBehavior = false;
			this.listDbPatients.SelectedIndexChanged += new System.EventHandler(this.listDbPatients_SelectedIndexChanged);
			this.listDbPatients.DoubleClick += new System.EventHandler(this.listDbPatients_DoubleClick);
			// 
			// columnHeaderLastName
			// 
			resources.ApplyResources(this.columnHeaderLastName, "columnHeaderLastName");
			// 
			// columnHeaderFirstName
			// 
			resources.ApplyResources(this.columnHeaderFirstName, "columnHeaderFirstName");
			// 
			// columnHeaderBirthDate
			// 
			resources.ApplyResources(this.columnHeaderBirthDate, "columnHeaderBirthDate");
			// 
			// columnHeaderAddress
			// 
			resources.ApplyResources(this.columnHeaderAddress, "columnHeaderAddress");
			// 
			// columnHeaderZip
			// 
			resources.ApplyResources(this.columnHeaderZip, "columnHeaderZip");
			// 
			// columnHeaderTelephone
			// 
			resources.ApplyResources(this.columnHeaderTelephone, "columnHeaderTelephone");
			// 
			// searchLabel
			// 
			resources.ApplyResources(this.searchLabel, "searchLabel");
			this.searchLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
			this.searchLabel.BorderWidth = 1F;
			this.searchLabel.Name = "searchLabel";
			this.searchLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.searchLabel.SubIndicatorItem01 = true;
			this.searchLabel.SubText = "08-07-2015";
			this.searchLabel.SubTextColor = System.Drawing.Color.DarkGray;
			// 
			// comboBoxSearchField
			// 
			this.comboBoxSearchField.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxSearchField.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			resources.ApplyResources(this.comboBoxSearchField, "comboBoxSearchField");
			this.comboBoxSearchField.FormattingEnabled = true;
			this.comboBoxSearchField.Name = "comboBoxSearchField";
			this.comboBoxSearchField.SelectedIndexChanged += new System.EventHandler(this.textBoxSearchText_TextChanged);
			// 
			// fieldLabel
			// 
			resources.ApplyResources(this.fieldLabel, "fieldLabel");
			this.fieldLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
			this.fieldLabel.BorderWidth = 1F;
			this.fieldLabel.Name = "fieldLabel";
			this.fieldLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.fieldLabel.SubIndicatorItem01 = true;
			this.fieldLabel.SubText = "08-07-2015";
			this.fieldLabel.SubTextColor = System.Drawing.Color.DarkGray;
			// 
			// buttonAdd
			// 
			resources.ApplyResources(this.buttonAdd, "buttonAdd");
			this.buttonAdd.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
			this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBox2.Controls.Add(this.buttonResetClientCounter);
			this.groupBox2.Controls.Add(this.buttonDown);
			this.groupBox2.Controls.Add(this.buttonRemove);
			this.groupBox2.Controls.Add(this.listHwPatients);
			this.groupBox2.Controls.Add(this.buttonUp);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.MakeRoomForImage = false;
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Outline;
			this.groupBox2.TabStop = false;
			// 
			// buttonResetClientCounter
			// 
			resources.ApplyResources(this.buttonResetClientCounter, "buttonResetClientCounter");
			this.buttonResetClientCounter.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonResetClientCounter.Name = "buttonResetClientCounter";
			this.buttonResetClientCounter.Click += new System.EventHandler(this.buttonResetClientCounter_Click);
			// 
			// buttonDown
			// 
			resources.ApplyResources(this.buttonDown, "buttonDown");
			this.buttonDown.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
			// 
			// buttonRemove
			// 
			resources.ApplyResources(this.buttonRemove, "buttonRemove");
			this.buttonRemove.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// listHwPatients
			// 
			this.listHwPatients.CausesValidation = false;
			this.listHwPatients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1});
			resources.ApplyResources(this.listHwPatients, "listHwPatients");
			this.listHwPatients.HideSelection = false;
			this.listHwPatients.Name = "listHwPatients";
			this.listHwPatients.ShowGroups = false;
			this.listHwPatients.UseCompatibleStateImageBehavior = false;
			this.listHwPatients.SelectedIndexChanged += new System.EventHandler(this.listHwPatients_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// buttonUp
			// 
			resources.ApplyResources(this.buttonUp, "buttonUp");
			this.buttonUp.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
			// 
			// buttonApply
			// 
			resources.ApplyResources(this.buttonApply, "buttonApply");
			this.buttonApply.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// TransferPatientsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Controls.Add(this.groupBox1);
			this.Name = "TransferPatientsControl";
			this.groupBox1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.groupBoxSearch.ResumeLayout(false);
			this.groupBoxSearch.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
